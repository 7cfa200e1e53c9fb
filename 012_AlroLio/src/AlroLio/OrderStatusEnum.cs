namespace AlroLio
{
/// <summary>
/// Order status carried by an execution report. Only the members the program (008) uses, numbered here.
/// </summary>
public enum OrderStatusEnum
{
    New = 0,
    PartiallyFilled = 1,
    Filled = 2,
    Canceled = 3,
    Replaced = 4,
    PendingCancel = 5,
    Rejected = 6,
    PendingNew = 7,
    PendingReplace = 8,
    QuoteAccepted = 9,
}
}
