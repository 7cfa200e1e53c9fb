namespace AlroLio
{
/// <summary>
/// Market of a message: domestic futures (Futures) and options (FO), foreign futures (Foreign) and options (FE). Only the members the program (008) uses, numbered here.
/// </summary>
public enum MarketEnum
{
    Futures = 0,
    FO = 1,
    Foreign = 2,
    FE = 3,
}
}
