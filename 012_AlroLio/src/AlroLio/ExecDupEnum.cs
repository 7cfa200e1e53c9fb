namespace AlroLio
{
/// <summary>
/// Marks execution reports that may repeat earlier ones (sent again by Recover). Only the members the program (008) uses, numbered here.
/// </summary>
public enum ExecDupEnum
{
    None = 0,
    PossDupBegin = 1,
    PossDupEnd = 2,
}
}
