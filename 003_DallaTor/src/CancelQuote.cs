namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of CancelQuoteClass, as the type library import declares it: the default
    /// interface ICancelQuote, with CoClass naming the class that
    /// `new CancelQuote()` creates.
    /// </summary>
    [ComImport, Guid("F7EED64C-10DD-46EB-91B9-ADA484DBAB89"), CoClass(typeof(CancelQuoteClass))]
    public interface CancelQuote : ICancelQuote
    {
    }
}
