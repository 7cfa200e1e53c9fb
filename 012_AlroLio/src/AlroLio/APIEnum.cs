namespace AlroLio
{
/// <summary>
/// Service a connection is created for (Create6). Only the members the program (008) uses, numbered here.
/// </summary>
public enum APIEnum
{
    ConnectionService = 0,
}
}
