/*
 * Holds three public values, 點擊價格, 當時市場價格 and 總停損口數, which the constructor fills.
 */
namespace BRIVATIX
{
    public class SpreadOrderInfoOld
    {
        //價差槓桿用
        public decimal 點擊價格;
        public decimal 當時市場價格;
        public int 總停損口數;
        public SpreadOrderInfoOld(decimal stopPrice, decimal marketPrice, int lot)
        {
            // The stopPrice argument is stored as 點擊價格.
            點擊價格 = stopPrice;
            當時市場價格 = marketPrice;
            總停損口數 = lot;

        }
    }
}
