namespace AlroLio
{
/// <summary>
/// A news item (OnNews).
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
public class NewsMessage
{
    public string Headline;
    public string Text;
}
}
