/*
 * A ChartArea subclass that adds two public fields and write-only properties forwarding to the
 * area's X and Y2 axis settings. This lets callers set those axis values straight from the area
 * object.
 */
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// 為原本的ChartArea擴充設定原物件的值。
    /// </summary>
    public class ChartSetting : ChartArea
    {
        public int Weighted = 0;
        public bool FollowFirst = false;
        /// <summary>
        /// Y2座標軸的劃分段數
        /// </summary>
        public double Y2Interval { set { AxisY2.Interval = value; } }
        /// <summary>
        /// Setters only; read the values back through AxisY2 or AxisX themselves.
        /// </summary>
        public double Y2LabelStyleInterval { set { AxisY2.LabelStyle.Interval = value; } }
        public bool XLabelStyleEnabled { set { AxisX.LabelStyle.Enabled = value; } }
        public bool Y2LabelStyleEnabled { set { AxisY2.LabelStyle.Enabled = value; } }
        /// <summary>
        /// Y2座標軸顯示圖表的最小值
        /// </summary>
        public double Y2Minimum { set { AxisY2.Minimum = value; } }
        /// <summary>
        /// Y2座標軸顯示圖表的最大值
        /// </summary>
        public double Y2Maximum { set { AxisY2.Maximum = value; } }
        public ChartSetting() { }
    }
}
