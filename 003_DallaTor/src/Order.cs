namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of OrderClass, as the type library import declares it: the default
    /// interface IOrder, with CoClass naming the class that
    /// `new Order()` creates.
    /// </summary>
    [ComImport, Guid("E5F34023-E5D1-4396-A5A0-8983E376DD92"), CoClass(typeof(OrderClass))]
    public interface Order : IOrder
    {
    }
}
