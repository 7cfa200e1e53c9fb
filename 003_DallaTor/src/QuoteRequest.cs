namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of QuoteRequestClass, as the type library import declares it: the default
    /// interface IQuoteRequest, with CoClass naming the class that
    /// `new QuoteRequest()` creates.
    /// </summary>
    [ComImport, Guid("1088B6D0-4E03-43F2-8FA4-917DCACCA3DB"), CoClass(typeof(QuoteRequestClass))]
    public interface QuoteRequest : IQuoteRequest
    {
    }
}
