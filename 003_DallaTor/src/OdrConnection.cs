namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of OdrConnectionClass, as the type library import declares it: the default
    /// interface IOdrConnection plus the event interface, with CoClass naming the class that
    /// `new OdrConnection()` creates.
    /// </summary>
    [ComImport, Guid("C5BF0605-65E5-4EB3-B9F9-12AF4CD980B4"), CoClass(typeof(OdrConnectionClass))]
    public interface OdrConnection : IOdrConnection, IOdrConnectionEvents_Event
    {
    }
}
