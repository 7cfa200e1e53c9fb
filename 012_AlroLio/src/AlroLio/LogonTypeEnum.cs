namespace AlroLio
{
/// <summary>
/// How the session logs on: through risk checks (RQ) or direct market access (DMA). Only the members the program (008) uses, numbered here.
/// </summary>
public enum LogonTypeEnum
{
    RQ = 0,
    DMA = 1,
}
}
