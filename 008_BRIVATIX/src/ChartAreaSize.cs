using System.Windows.Forms.DataVisualization.Charting;

namespace BRIVATIX
{
    /// <summary>
    /// 本來是一個內部使用的結構，最近關於圖表的需求增加紀錄一值就是依computer 的 radio最為基礎
    /// 但是必且在Chart1_AxisViewChanged之後才能計算比Chart1_Paint後courser才會有值
    /// </summary>
    public class ChartAreaSize
    {
        /// <summary>
        /// Decimal keeps the area's height ratio more precisely than the float position fields.
        /// </summary>
        public decimal weighted; //紀錄area高度比較准的浮點數
        public float begin; //原本的area上方位置
        public float end; //原本的area高度
        public ChartArea area; //原本的area，做此儲存才不用好在找一次
        public ChartAreaSize()
        {
        }
    }
}
