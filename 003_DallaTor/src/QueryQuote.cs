namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of QueryQuoteClass, as the type library import declares it: the default
    /// interface IQueryQuote, with CoClass naming the class that
    /// `new QueryQuote()` creates.
    /// </summary>
    [ComImport, Guid("6A1032D2-EDBD-4B67-B457-83809C46F474"), CoClass(typeof(QueryQuoteClass))]
    public interface QueryQuote : IQueryQuote
    {
    }
}
