namespace AlroLio
{
/// <summary>
/// Result reported through OnCancelWorking. Only the members the program (008) uses, numbered here.
/// </summary>
public enum CancelWorkingResultEnum
{
    Success = 0,
    Failed = 1,
}
}
