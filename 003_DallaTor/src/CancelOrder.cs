namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of CancelOrderClass, as the type library import declares it: the default
    /// interface ICancelOrder, with CoClass naming the class that
    /// `new CancelOrder()` creates.
    /// </summary>
    [ComImport, Guid("6FC25486-E7FA-4040-8A63-D6FD76A22BD9"), CoClass(typeof(CancelOrderClass))]
    public interface CancelOrder : ICancelOrder
    {
    }
}
