/*
 * A Series subclass that carries extra per-series data set by callers: a form, field names,
 * parameters, colors, a time range and Y2 bounds. Both constructors hide the series from the
 * legend and use DateTime X and Int32 Y values. The parameterless one fixes the series on the
 * secondary Y axis and turns off X indexing. The other takes the axis and leaves indexing at the
 * Series default.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// 為原本的Series擴充可用的功能自己偷偷用
    /// </summary>
    public class StyleSetting : Series
    {
        public Form UIThread;
        public string Filed;
        public string Filed1;
        public string Filed2;
        public string Filed3;
        public object Param1;
        public object Param2;
        public object Param3;
        public Color PureColor = Color.DarkRed;
        public Color MinusColor = Color.Green;
        public Color DefaultColor = Color.White;
        public Color CurrentColor = Color.Goldenrod;
        public double BeginTime;
        public double EndTime;

        /// <summary>
        /// The starting values sit at opposite extremes, so the first real value compared against
        /// them replaces each bound.
        /// </summary>
        public double MaxY2 = double.MinValue;
        public double MinY2 = double.MaxValue;
        public int Scope = int.MaxValue;
        public bool isObligate = false;

        public StyleSetting()
            : base()
        {
            this.IsVisibleInLegend = false;
            this.XValueType = ChartValueType.DateTime;
            this.YValueType = ChartValueType.Int32;
            this.YAxisType = AxisType.Secondary;
            this.IsXValueIndexed = false;
        }

        public StyleSetting(AxisType axis)
            : base()
        {
            this.IsVisibleInLegend = false;
            this.XValueType = ChartValueType.DateTime;
            this.YValueType = ChartValueType.Int32;
            this.YAxisType = axis;
        }

        //因為SGS的顏色同時放在三個地方所以做一次
        public Color SameColor
        {
            // Write-only: assigns one color to the default, minus and pure colors, but not to
            // CurrentColor.
            set
            {
                this.DefaultColor = this.MinusColor = this.PureColor = value;
            }
        }
    }
}
