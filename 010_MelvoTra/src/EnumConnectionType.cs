namespace MelvoTra {
    /// <summary>
    /// 連線類別: the primary or the secondary (backup) session of a logon.
    /// </summary>
    public enum EnumConnectionType {
        PRIMARY,
        SECONDARY
    };
}
