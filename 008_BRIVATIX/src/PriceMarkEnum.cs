namespace BRIVATIX
{
    /// <summary>
    /// Bits of the ladder's PriceMark column that the marking routines set; BestGrid_OwnerDrawCell
    /// picks the cell style from them (1 the plain mark, 8 the day's high, 16 the day's low).
    /// </summary>
    public enum PriceMarkEnum : ushort
    {
        十的倍數 = 0x0001,
        最高價 = 0x0008,
        最低價 = 0x0010
    }
}
