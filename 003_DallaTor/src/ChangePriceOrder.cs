namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ChangePriceOrderClass, as the type library import declares it: the default
    /// interface IChangePriceOrder, with CoClass naming the class that
    /// `new ChangePriceOrder()` creates.
    /// </summary>
    [ComImport, Guid("47C479F5-12F2-4133-B8D0-6449FBB27AD1"), CoClass(typeof(ChangePriceOrderClass))]
    public interface ChangePriceOrder : IChangePriceOrder
    {
    }
}
