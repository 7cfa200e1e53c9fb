namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of NewOrderClass, as the type library import declares it: the default
    /// interface INewOrder, with CoClass naming the class that
    /// `new NewOrder()` creates.
    /// </summary>
    [ComImport, Guid("EBD4CF33-D6BA-48FD-A354-B995B91A1D76"), CoClass(typeof(NewOrderClass))]
    public interface NewOrder : INewOrder
    {
    }
}
