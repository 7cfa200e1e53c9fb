namespace BRIVATIX
{
    /// <summary>
    /// The steps of MainFrm.LoadFormShow: 0 the main window, 1 the screens that need quotes only,
    /// 2 (SHOWALL) the rest, the account and order screens, once the reports are loaded.
    /// </summary>
    public static class LoadStatus
    {
        public const byte SHOWALL = 2;
    }
}
