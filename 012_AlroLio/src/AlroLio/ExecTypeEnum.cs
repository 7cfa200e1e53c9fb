namespace AlroLio
{
/// <summary>
/// What an execution report reports. Only the members the program (008) uses, numbered here.
/// </summary>
public enum ExecTypeEnum
{
    New = 0,
    PartialFill = 1,
    Fill = 2,
    Canceled = 3,
    Replaced = 4,
    PendingCancel = 5,
    Rejected = 6,
    PendingNew = 7,
    PendingReplace = 8,
    Trade = 9,
    OrderStatus = 10,
}
}
