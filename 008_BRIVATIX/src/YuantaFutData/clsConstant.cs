namespace YuantaFutData
{
    public class clsConstant
    {
        /// <summary>
        /// Bits of a bid/ask ladder row's PriceMark: the limit-up row, the limit-down row and the
        /// row of the last trade (or reference) price.
        /// </summary>
        [System.Flags]
        public enum MOffEquAskPriceMark
        {
            LimitUp = 1,
            LimitDown = 2,
            Result = 4,
        }
    }
}
