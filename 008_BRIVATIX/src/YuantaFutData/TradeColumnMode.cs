namespace YuantaFutData
{
    /// <summary>
    /// Values of Global.PersonalSetting.MiniTradeColumn (set in BRIVATIX7103): with SellQty the
    /// sell quantity stands left of the price and the buy quantity right of it.
    /// </summary>
    public static class TradeColumnMode
    {
        public const byte SellQty = 2;
    }
}
