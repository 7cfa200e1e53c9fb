namespace AlroLio
{
/// <summary>
/// Call or put of an option order. Only the members the program (008) uses, numbered here.
/// </summary>
public enum EventTypeEnum
{
    None = 0,
    Call = 1,
    Put = 2,
}
}
