namespace DallaTor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of NewQuoteClass, as the type library import declares it: the default
    /// interface INewQuote, with CoClass naming the class that
    /// `new NewQuote()` creates.
    /// </summary>
    [ComImport, Guid("74BEEFA3-5A1C-4413-A393-E4D717756488"), CoClass(typeof(NewQuoteClass))]
    public interface NewQuote : INewQuote
    {
    }
}
