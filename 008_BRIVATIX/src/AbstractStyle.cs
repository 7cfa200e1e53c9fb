/*
 * A base class for chart styles that owns one charting Series, colours each added point by its
 * direction, and tracks running axis bounds for it. SeriesInit must run first: it copies scope,
 * colours, the obligate flag and the Y2 bounds from a StyleSetting and stores that setting as
 * Index, which every Notify method reads for its ChartArea. The Notify methods move a stored bound
 * only when a new value passes it, then hand the chart area name, the new bound and a flag to the
 * matching RegionChange delegate, if one is attached. The parameterless Notify methods recompute
 * bounds from the points already in the series.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace BRIVATIX
{
    public abstract class AbstractStyle
    {
        #region 圖表元件
        public Series Index;
        #endregion 圖表元件

        #region 區域控制
        /// <summary>
        /// Maxima start at double.MinValue and minima at double.MaxValue, so the first value seen
        /// always passes the comparison and becomes the bound.
        /// </summary>
        private double MaxX1 = double.MinValue;
        public RegionChange MaxX1Change;
        private double MaxY1 = double.MinValue;
        public RegionChange MaxY1Change;
        private double MinY1 = double.MaxValue;
        public RegionChange MinY1Change;
        private double MaxY2 = double.MinValue;
        public RegionChange MaxY2Change;
        private double MinY2 = double.MaxValue;
        public RegionChange MinY2Change;
        public RegionChange ScopeChange;
        public RegionChange LayerX1Adjustment;
        #endregion 區域控制

        #region 繪圖屬性
        public Color PureColor = Color.DarkRed;
        public Color MinusColor = Color.Green;
        public Color DefaultColor = Color.White;

        public Color Color1 = Color.Blue;
        public Color Color2 = Color.CadetBlue;
        public Color Color3 = Color.DodgerBlue;
        public Color Color4 = Color.White;
        public Color Color5 = Color.Yellow;
        #endregion 繪圖屬性

        protected Stopwatch sw = new Stopwatch();

        #region 時間數列
        protected double BeginTime, EndTime;
        protected bool IsTimeSet;
        protected int Scope;    // chartScope
        #endregion 時間數列

        /// <summary>
        /// Passed as the flag to both delegates by NotifyY2Change(double).
        /// </summary>
        protected bool isObligate;

        protected void SeriesInit(StyleSetting setting)
        {
            Scope = setting.Scope;
            PureColor = setting.PureColor;
            MinusColor = setting.MinusColor;
            DefaultColor = setting.DefaultColor;
            isObligate = setting.isObligate;
            MaxY2 = setting.MaxY2;
            MinY2 = setting.MinY2;

            // A BeginTime of zero or less leaves IsTimeSet false and the stored begin and end
            // times untouched.
            if (setting.BeginTime > 0)
            {
                IsTimeSet = true;
                BeginTime = setting.BeginTime;
                EndTime = setting.EndTime;
            }
            // The setting itself becomes the series that InsertPont adds points to and whose
            // ChartArea is reported.
            Index = setting;
        }

        #region 區域變化 區域調整
        public void NotifyX1Change(double value)
        {
            // With >=, a value equal to the current maximum still fires the delegate again.
            if (value >= MaxX1)
            {
                MaxX1 = value;
                if (MaxX1Change != null)
                {
                    MaxX1Change(Index.ChartArea, MaxX1, false);
                }
            }
        }

        public void NotifyY1Change(double value)
        {
            if (value >= MaxY1)
            {
                // Adds one unit of headroom: with MaxY1 at 5, a value of 10 stores and reports 11,
                // and a later 10.5 is then ignored. NotifyMaxY1Change instead stores the exact
                // value and needs a strictly larger one.
                MaxY1 = value + 1.0;
                if (MaxY1Change != null)
                {
                    MaxY1Change(Index.ChartArea, MaxY1, true);
                }
            }
        }

        public void NotifyMaxY1Change(double value)
        {
            if (value > MaxY1)
            {
                MaxY1 = value;
                if (MaxY1Change != null)
                {
                    MaxY1Change(Index.ChartArea, MaxY1, false);
                }
            }
        }

        public void NotifyMinY1Change(double value)
        {
            if (value < MinY1)
            {
                MinY1 = value;
                if (MinY1Change != null)
                {
                    MinY1Change(Index.ChartArea, MinY1, false);
                }
            }
        }

        public void NotifyY2Change(double value)
        {
            // The two checks are independent, so one value can move both bounds when it reaches
            // both.
            if (value >= MaxY2)
            {
                MaxY2 = value;
                if (MaxY2Change != null)
                {
                    MaxY2Change(Index.ChartArea, MaxY2, isObligate);
                }
            }

            if (value <= MinY2)
            {
                MinY2 = value;
                if (MinY2Change != null)
                {
                    MinY2Change(Index.ChartArea, MinY2, isObligate);
                }
            }
        }

        public void NotifyY2MaxChange(double value)
        {
            if (value >= MaxY2)
            {
                MaxY2 = value;
                if (MaxY2Change != null)
                {
                    MaxY2Change(Index.ChartArea, MaxY2, true);
                }
            }
        }

        public void NotifyY2MinChange(double value)
        {
            if (value <= MinY2)
            {
                MinY2 = value;
                if (MinY2Change != null)
                {
                    MinY2Change(Index.ChartArea, MinY2, true);
                }
            }
        }

        //Add for Force Refresh Recalculate
        public void NotifyY2Change()
        {
            if (MaxY2Change != null)
            {
                // A largest Y of zero returns before either delegate runs, so the minimum is not
                // reported either; otherwise the minimum is always reported as 0 with flag false.
                if (Index.Points.FindMaxByValue().YValues[0] == 0) return;
                MaxY2Change(Index.ChartArea, Index.Points.FindMaxByValue().YValues[0], true);
            }
            if (MinY2Change != null)
            {
                MinY2Change(Index.ChartArea, 0, false);
            }
        }


        //Add for Recalculate X1 Scope
        public void NotifyX1ScopeChange()
        {
            if (ScopeChange != null)
            {
                // Needs at least one point. Reports the first point's X with true and then the
                // last point's X with false, in that order.
                ScopeChange(Index.ChartArea, Index.Points[0].XValue, true);
                ScopeChange(Index.ChartArea, Index.Points[Index.Points.Count - 1].XValue, false);
            }
        }

        //Add for  Recalculate Y2 Max & Min
        public void NotifyY2ScopeChange()
        {
            if (MaxY2Change != null)
            {
                if (Index.Points.FindMaxByValue().YValues[0] == 0) return;
                // Candlestick and Stock points carry high/low/open/close, so index 0 and 1 are
                // used for the range, with the point chosen by the high or the low respectively.
                // The high is index 0, the value the other chart types use too.
                MaxY2Change(Index.ChartArea, Index.Points.FindMaxByValue().YValues[0], true);
            }
            if (MinY2Change != null)
            {
                // A smallest first Y of zero skips the minimum report. For Candlestick and Stock,
                // FindMinByValue("Y2") picks the point with the smallest low and reports that low.
                if (Index.Points.FindMinByValue().YValues[0] != 0)
                    if (Index.ChartType == SeriesChartType.Candlestick || Index.ChartType == SeriesChartType.Stock)
                        MinY2Change(Index.ChartArea, Index.Points.FindMinByValue("Y2").YValues[1], true);
                    else
                        MinY2Change(Index.ChartArea, Index.Points.FindMinByValue().YValues[0], true);
            }
        }

        public void NotifyLayerX1Adjustment(double X1)
        {
            // Shares MaxX1 with NotifyX1Change, so each raises the threshold the other compares
            // against; the delegate gets 0, not X1.
            if (X1 <= MaxX1) return;
            MaxX1 = X1;
            if (LayerX1Adjustment != null)
            {
                LayerX1Adjustment(Index.ChartArea, 0, false);
            }
        }
        #endregion 區域變化 區域調整

        //設定顏色差異
        public void InsertPont(DataPoint dp, char direction)
        {
            // '+' takes PureColor, '-' MinusColor, and any other character DefaultColor.
            switch (direction)
            {
                case '+':
                    dp.Color = PureColor;
                    break;
                case '-':
                    dp.Color = MinusColor;
                    break;
                default:
                    dp.Color = DefaultColor;
                    break;
            }
            // Matching the border to the fill draws each point in a single colour before it is
            // appended to the series.
            dp.BorderColor = dp.Color;
            Index.Points.Add(dp);
        }
    }
}
