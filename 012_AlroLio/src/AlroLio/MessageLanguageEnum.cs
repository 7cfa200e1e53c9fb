namespace AlroLio
{
/// <summary>
/// Encoding of the text in reports. Only the members the program (008) uses, numbered here.
/// </summary>
public enum MessageLanguageEnum
{
    Big5 = 0,
    Unicode = 1,
}
}
