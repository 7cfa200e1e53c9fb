using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// The web browser control's automation interface (shdocvw.dll, dispatch part), with the one
    /// property EWebBrowser sets: Silent, no script-error or other dialog boxes.
    /// </summary>
    [ComImport]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWebBrowser2
    {
        [DispId(551)]
        bool Silent { get; set; }
    }
}
