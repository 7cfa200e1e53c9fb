namespace AlroLio
{
/// <summary>
/// Kind of request a unique message ID (NID) is generated for. Only the members the program (008) uses, numbered here.
/// </summary>
public enum MessageTypeEnum
{
    New = 0,
    Cancel = 1,
    Replace = 2,
    Quote = 3,
    QuoteCancel = 4,
}
}
