namespace AlroLio
{
/// <summary>
/// Purpose of the connection given to Logon. Only the members the program (008) uses, numbered here.
/// </summary>
public enum ConnectionTypeEnum
{
    Order = 0,
    Report = 1,
}
}
