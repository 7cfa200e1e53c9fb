namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of NameValueClass, as the type library import declares it: the default
    /// interface INameValue, with CoClass naming the class that
    /// `new NameValue()` creates.
    /// </summary>
    [ComImport, Guid("721B6740-D9A6-427D-BF8A-0B20A0116B1A"), CoClass(typeof(NameValueClass))]
    public interface NameValue : INameValue
    {
    }
}
