namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ASyncConnectionClass, as the type library import declares it: the default
    /// interface IASyncConnection plus the event interface, with CoClass naming the class that
    /// `new ASyncConnection()` creates.
    /// </summary>
    [ComImport, Guid("D39156AA-D3E4-4F7E-B6D7-266521DF836F"), CoClass(typeof(ASyncConnectionClass))]
    public interface ASyncConnection : IASyncConnection, IASyncConnectionEvents_Event
    {
    }
}
