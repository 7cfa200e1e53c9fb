namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ReduceOrderClass, as the type library import declares it: the default
    /// interface IReduceOrder, with CoClass naming the class that
    /// `new ReduceOrder()` creates.
    /// </summary>
    [ComImport, Guid("65836722-9A9B-4180-9379-E00BE5FC2C5F"), CoClass(typeof(ReduceOrderClass))]
    public interface ReduceOrder : IReduceOrder
    {
    }
}
