namespace BRIVATIX
{
    /// <summary>
    /// Kind of user, set at login (clsInitial) into Global.UserType.
    /// </summary>
    public enum xx使用者分類
    {
        外部客戶,
        內部客戶,
        期貨自營,
        證券自營,
        證券法人,
        測試
    }
}
