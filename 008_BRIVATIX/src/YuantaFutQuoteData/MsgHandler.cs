namespace YuantaFutQuoteData
{
    /// <summary>
    /// Quote message constants. The commodity type goes into YesClntSym's Nat; the domestic
    /// futures feed takes 1 (as lib.FillPacketBySymbol sets for a domestic symbol).
    /// </summary>
    public class MsgHandler
    {
        public enum EE_CommodityType
        {
            Futures = 1,
        }
    }
}
