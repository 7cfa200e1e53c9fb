namespace BRIVATIX
{
    /// <summary>
    /// Quote source of a product's price (Global.xx多報價整合 keeps the one in use).
    /// </summary>
    public enum xx報價源
    {
        無,
        Yuanta,
        Mcast,
        BradeRia,
        Kway
    }
}
