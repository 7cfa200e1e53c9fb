namespace AlroLio
{
/// <summary>
/// Result of a logon, reported through OnLogonReply. Only the members the program (008) uses, numbered here.
/// </summary>
public enum LogonResultEnum
{
    Success = 0,
    Failed = 1,
    PasswordError = 2,
    Timeout = 3,
}
}
