/*
 * Wraps a Windows Forms financial chart and adds stock-chart behaviour to it. Double-clicking
 * shows the candle under the X cursor, the arrow and paging keys zoom and scroll the X view, and
 * every X view change refits the right-hand Y axis to the highs and lows of the first candlestick
 * series in view. AddArea styles new chart areas, and AdjustChartAreaSize stacks all areas
 * vertically by weight. Print converts the colours for paper the first time it runs and then opens
 * a print preview. Toggle helpers flip series visibility and X indexing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace BRIVATIX
{
    public class ChartControl
    {
        /// <summary>
        /// The wrapped chart. The constructor subscribes to its DoubleClick, AxisViewChanged and
        /// KeyDown events, so the handlers below run against this instance.
        /// </summary>
        public global::System.Windows.Forms.DataVisualization.Charting.Chart canvas;
        /// <summary>
        /// Padding of the last Y2 zoom: 5% of the visible high-low span, written by SetScaleZoom.
        /// </summary>
        private double pos;
        /// <summary>
        /// Zero until Print has recoloured the series once. After that, Print only re-previews.
        /// </summary>
        private int printCount;
        /// <summary>
        /// Registered areas keyed by area name, each with its relative height weight. AddArea fills
        /// it and AdjustChartAreaSize reads it to place the areas.
        /// </summary>
        private Dictionary<string, ChartAreaSize> AreaList = new Dictionary<string, ChartAreaSize>();
        /// <summary>
        /// ymax and ymin start as opposite sentinels so that any real price replaces them.
        /// SetScaleZoom resets them before every scan.
        /// </summary>
        private double ymax = int.MinValue;
        private double ymin = int.MaxValue;
        /// <summary>
        /// Margin added above the maximum and below the minimum by MaxY2Change and MinY2Change.
        /// </summary>
        public double Y2Pos = 3;

        public ChartControl(System.Windows.Forms.DataVisualization.Charting.Chart c)
        {
            canvas = c;
            canvas.DoubleClick += new EventHandler(canvas_DoubleClick);
            canvas.AxisViewChanged += new EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(canvas_AxisViewChanged);
            canvas.KeyDown += new System.Windows.Forms.KeyEventHandler(canvas_KeyDown);
            // Tells the chart to suppress its non-critical exceptions instead of throwing them.
            canvas.SuppressExceptions = true;
        }

        /// <summary>
        /// Shows time, open, high, low, close and volume for the bar at the X cursor of the first
        /// chart area. It does nothing when there is no candlestick series, the cursor has no
        /// position, or the cursor lies outside the point range.
        /// </summary>
        void canvas_DoubleClick(object sender, EventArgs e)
        {
            System.Windows.Forms.DataVisualization.Charting.Series S = null;
            int ix;
            StringBuilder entryItem = new StringBuilder();
            double Xbega;
            int i;

            // Takes the first candlestick series. Later candlestick series are ignored.
            for (i = 0; i <= canvas.Series.Count - 1; i++)
            {
                if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Candlestick)
                {
                    S = canvas.Series[i];
                    break;
                }
            }

            ix = 0;
            entryItem = new StringBuilder();

            Xbega = canvas.ChartAreas[0].CursorX.Position;
            if (double.IsNaN(Xbega))
            {
                return;
            }

            // The index is looked up on Series[0], then used on the candlestick series and on
            // Series[4]. These series must therefore hold their points at matching indices.
            ix = GetSeriesPos(canvas.Series[0], Xbega);
            if (ix < 0 || S == null)
            {
                return;
            }

            entryItem.AppendLine("時 " + DateTime.FromOADate(Xbega).ToString("yyyy/MM/dd HH:mm:ss"));
            // The candle's Y values are read in high, low, open, close order, so index 2 is open
            // and index 3 is close.
            entryItem.AppendLine("開 " + S.Points[ix].YValues[2].ToString());
            entryItem.AppendLine("高 " + S.Points[ix].YValues[0].ToString());
            entryItem.AppendLine("低 " + S.Points[ix].YValues[1].ToString());
            entryItem.AppendLine("收 " + S.Points[ix].YValues[3].ToString());
            // Volume comes from the first Y value of the series at position 4, followed by the 億
            // suffix.
            entryItem.AppendLine("量 " + canvas.Series[4].Points[ix].YValues[0].ToString() + "億");
            System.Windows.Forms.MessageBox.Show(entryItem.ToString());
            return;
        }

        private int GetSeriesPos(System.Windows.Forms.DataVisualization.Charting.Series s, double x)
        {
            return GetSeriesPos(s, x, "");
        }
        /// <summary>
        /// With kind "=" it returns the index of the first point whose X equals x exactly.
        /// Otherwise it returns the index of the last point before the first X greater than x.
        /// Example: for X values 10, 20, 30, x = 25 gives 1 and x = 5 gives -1. Any x at or past
        /// the last X also gives -1, because no point exceeds it.
        /// </summary>
        private int GetSeriesPos(System.Windows.Forms.DataVisualization.Charting.Series s, double x, string kind)
        {
            for (int i = 0; i < s.Points.Count; i++)
            {
                if (kind == "=")
                {
                    if (s.Points[i].XValue == x)
                    {
                        return i;
                    }
                }
                else if (s.Points[i].XValue > x)
                {
                    return i - 1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Up and Down zoom the X view by moving its start a quarter of the view size, rounded up,
        /// while keeping the end fixed. Example: Start 100, Size 40 gives Zoom(110, 140) for Up and
        /// Zoom(90, 140) for Down. The other handled keys scroll by small or large steps or jump to
        /// either end.
        /// </summary>
        private void canvas_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            double Size = canvas.ChartAreas[0].AxisX.ScaleView.Size;
            double Start = canvas.ChartAreas[0].AxisX.ScaleView.Position;
            double end = Start + Size;
            if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                canvas.ChartAreas[0].AxisX.ScaleView.Zoom(Start + Math.Ceiling(Size / 4), end);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                canvas.ChartAreas[0].AxisX.ScaleView.Zoom(Start - Math.Ceiling(Size / 4), end);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                canvas.ChartAreas[0].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.SmallIncrement);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                canvas.ChartAreas[0].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.SmallDecrement);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Next)
            {
                canvas.ChartAreas[0].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.LargeIncrement);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Prior)
            {
                canvas.ChartAreas[0].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.LargeDecrement);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Home)
            {
                canvas.ChartAreas[0].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.First);
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.End)
            {
                canvas.ChartAreas[0].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.Last);
            }
            // Called directly so the Y2 range is refitted to the new view after every key,
            // whichever key it was.
            canvas_AxisViewChanged(null, null);
        }

        void canvas_AxisViewChanged(object sender, System.Windows.Forms.DataVisualization.Charting.ViewEventArgs e)
        {
            // Both view bounds are shifted down by one before they are handed to SetScaleZoom.
            double xmax = canvas.ChartAreas[0].AxisX.ScaleView.ViewMaximum - 1;
            double xmin = canvas.ChartAreas[0].AxisX.ScaleView.ViewMinimum - 1;

            for (int i = 0; i <= canvas.Series.Count - 1; i++)
            {
                if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Candlestick)
                {
                    // Y value 0 is the high and Y value 1 is the low of a candlestick point, so
                    // the fit covers the full wick range.
                    SetScaleZoom(0, 1, xmax, xmin, canvas.ChartAreas[0], canvas.Series[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the first point with X at or after xmin, then scans forward collecting the lowest
        /// yIndexL value and highest yIndexH value until a point with X at or after xmax, that
        /// point included. It then zooms AxisY2 to that span.
        /// </summary>
        void SetScaleZoom(int yIndexH, int yIndexL, double xmax, double xmin, System.Windows.Forms.DataVisualization.Charting.ChartArea ca, System.Windows.Forms.DataVisualization.Charting.Series s)
        {
            ymax = int.MinValue;
            ymin = int.MaxValue;

            try
            {
                // If no point reaches xmax, the inner loop finishes without zooming. The outer
                // loop then rescans from the next point, and the method ends with the Y2 view
                // unchanged.
                for (int i = 0; i <= s.Points.Count - 1; i++)
                {
                    if (s.Points[i].XValue >= xmin)
                    {
                        for (int j = i; j <= s.Points.Count - 1; j++)
                        {
                            if (s.Points[j].YValues[yIndexL] < ymin)
                            {
                                ymin = s.Points[j].YValues[yIndexL];
                            }
                            if (s.Points[j].YValues[yIndexH] > ymax)
                            {
                                ymax = s.Points[j].YValues[yIndexH];
                            }
                            if (s.Points[j].XValue >= xmax)
                            {
                                // A flat range would give zero padding and an empty view, so a
                                // fixed margin of 3 is used instead.
                                if (ymin == ymax)
                                {
                                    ca.AxisY2.ScaleView.Zoom(ymin - 3, ymax + 3);
                                }
                                else
                                {
                                    // Example: lows down to 95 and highs up to 110 give pos = 0.75
                                    // and a view of 94.25 to 110.75.
                                    pos = (ymax - ymin) * 0.05;
                                    ca.AxisY2.ScaleView.Zoom(ymin - pos, ymax + pos);
                                }
                                return;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 橫印 sets the page orientation: true is landscape. The page margins are 0 on the left and
        /// top and 20 on the right and bottom in both branches.
        /// </summary>
        public void Print(bool 橫印)
        {
            if (printCount > 0)
            {
                canvas.Printing.PrintDocument.DefaultPageSettings.Landscape = 橫印;
                canvas.Printing.PrintDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 20, 0, 20);
                canvas.Printing.PrintPreview();
            }
            else
            {
                // Counted before recolouring, so the colour conversion below runs once per
                // instance, and every later call goes straight to preview.
                printCount = printCount + 1;

                for (int i = 0; i <= canvas.Series.Count - 1; i++)
                {
                    // Empty series and series whose first point is transparent are left untouched,
                    // including all of their points.
                    if (canvas.Series[i].Points.Count > 0 && canvas.Series[i].Points[0].Color != System.Drawing.Color.Transparent)
                    {
                        if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Candlestick)
                        {
                            // Candlesticks get black falling bodies and white rising bodies. Stock
                            // bars are drawn entirely in black.
                            canvas.Series[i].CustomProperties = "PriceDownColor=Black,PriceUpColor=White";
                        }

                        if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Stock)
                        {
                            canvas.Series[i].CustomProperties = "PriceDownColor=Black,PriceUpColor=Black";
                        }

                        for (int j = 0; j <= canvas.Series[i].Points.Count - 1; j++)
                        {
                            //柱狀
                            if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Bar)
                            {
                                canvas.Series[i].Points[j].Color = System.Drawing.Color.Yellow;
                                canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Yellow;
                            }
                            else
                            {
                                if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point)
                                {
                                    canvas.Series[i].Points[j].LabelForeColor = System.Drawing.Color.Black;
                                    canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                    canvas.Series[i].Points[j].MarkerSize = 6;
                                }

                                if ((canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine))
                                {
                                    // A white point in a fast line turns the whole series black,
                                    // and `continue` skips the colour switch for that point.
                                    if (canvas.Series[i].Points[j].Color.Name == System.Drawing.Color.White.Name)
                                    {
                                        canvas.Series[i].Color = System.Drawing.Color.Black;
                                        continue;
                                    }
                                }

                                if ((canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line))
                                {
                                    canvas.Series[i].LabelForeColor = System.Drawing.Color.Black;
                                }

                                // Remaps each point by its current colour name. For a colour that
                                // is not a named one, Name is its ARGB hex string, which is why
                                // "ff212121" can be matched. Any colour not listed becomes black.
                                switch (canvas.Series[i].Points[j].Color.Name)
                                {
                                    case "Red":
                                        if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline)
                                        {
                                            canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                            // On splines, red points are drawn as black dashed
                                            // lines so they can still be told apart from other
                                            // black lines on paper.
                                            canvas.Series[i].Points[j].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
                                        }
                                        else
                                        {
                                            canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                        }
                                        break;
                                    case "LimeGreen":
                                        if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline)
                                        {
                                            canvas.Series[i].Points[j].Color = System.Drawing.Color.LimeGreen;
                                        }
                                        else
                                        {
                                            canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                        }
                                        break;
                                    case "Peru":
                                        canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                        canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                        canvas.Series[i].Points[j].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
                                        break;
                                    case "Violet":
                                        canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                        canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                        canvas.Series[i].Points[j].BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
                                        break;
                                    case "White":
                                        canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                        canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                        canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                        break;
                                    case "DarkRed":
                                        if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline)
                                        {
                                            canvas.Series[i].Points[j].Color = System.Drawing.Color.Red;
                                            canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                        }
                                        else
                                        {
                                            // Candlestick and stock points go fully black. Other
                                            // chart types get a white fill with a black border.
                                            if ((canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Candlestick | canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Stock))
                                            {
                                                canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                                canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                            }
                                            else
                                            {
                                                canvas.Series[i].Points[j].Color = System.Drawing.Color.White;
                                                canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                            }
                                        }
                                        break;
                                    case "DarkGreen":
                                        if (canvas.Series[i].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline)
                                        {
                                            canvas.Series[i].Points[j].Color = System.Drawing.Color.LimeGreen;
                                            canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.LimeGreen;
                                        }
                                        else
                                        {
                                            canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                            canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Black;
                                        }
                                        break;
                                    case "ff212121":
                                        canvas.Series[i].Points[j].Color = System.Drawing.Color.Yellow;
                                        canvas.Series[i].Points[j].BorderColor = System.Drawing.Color.Yellow;
                                        break;
                                    default:
                                        canvas.Series[i].Points[j].Color = System.Drawing.Color.Black;
                                        break;
                                }

                            }
                        }
                    }
                }
                // Sets a white page background. Elements that are transparent stay transparent,
                // and the visible elements are drawn in the inverted colour, black.
                ChangeBackground(System.Drawing.Color.White);
                canvas.Printing.PrintDocument.DefaultPageSettings.Landscape = 橫印;
                canvas.Printing.PrintDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 20, 0, 20);
                canvas.Printing.PrintPreview();
            }

        }

        /// <summary>
        /// Flips the Enabled flag of every series rather than clearing data. A second call restores
        /// the previous visibility.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i <= (canvas.Series.Count - 1); i++)
            {
                canvas.Series[i].Enabled = !canvas.Series[i].Enabled;
            }
        }

        /// <summary>
        /// Flips IsXValueIndexed on every series. When it is on, points are spaced by index instead
        /// of by X value, which closes gaps such as non-trading periods.
        /// </summary>
        public void XIndex()
        {
            for (int i = 0; i <= canvas.Series.Count - 1; i++)
            {
                canvas.Series[i].IsXValueIndexed = !canvas.Series[i].IsXValueIndexed;
            }
        }

        /// <summary>
        /// Flips visibility of every series whose name equals seriesName. An unknown name changes
        /// nothing.
        /// </summary>
        public void EnabledOrderPoint(string seriesName)
        {
            for (int i = 0; i <= canvas.Series.Count - 1; i++)
            {
                if (canvas.Series[i].Name == seriesName)
                {
                    canvas.Series[i].Enabled = !canvas.Series[i].Enabled;
                }
            }
        }

        /// <summary>
        /// Sets the chart and area backgrounds to color, and sets the cursor, scroll buttons, X
        /// labels and line, and Y2 labels and line to its RGB inverse. Properties that are
        /// currently transparent are skipped, so the transparent areas created by AddArea stay
        /// see-through.
        /// </summary>
        public void ChangeBackground(System.Drawing.Color color)
        {
            canvas.BackColor = color;
            System.Drawing.Color rev = this.ContrastColor(color);
            for (int i = 0; i <= canvas.ChartAreas.Count - 1; i++)
            {
                if (canvas.ChartAreas[i].BackColor != System.Drawing.Color.Transparent)
                {
                    canvas.ChartAreas[i].BackColor = color;
                }
                if (canvas.ChartAreas[i].CursorX.LineColor != System.Drawing.Color.Transparent)
                {
                    canvas.ChartAreas[i].CursorX.LineColor = rev;
                }
                if (canvas.ChartAreas[i].AxisX.ScrollBar.ButtonColor != System.Drawing.Color.Transparent)
                {
                    canvas.ChartAreas[i].AxisX.ScrollBar.ButtonColor = rev;
                }
                if (canvas.ChartAreas[i].AxisX.LabelStyle.ForeColor != System.Drawing.Color.Transparent)
                {
                    canvas.ChartAreas[i].AxisX.LabelStyle.ForeColor = rev;
                }
                if (canvas.ChartAreas[i].AxisX.LineColor != System.Drawing.Color.Transparent)
                {
                    canvas.ChartAreas[i].AxisX.LineColor = rev;
                }
                if (canvas.ChartAreas[i].AxisY2.LabelStyle.ForeColor != System.Drawing.Color.Transparent)
                {
                    canvas.ChartAreas[i].AxisY2.LabelStyle.ForeColor = rev;
                }
                if (canvas.ChartAreas[i].AxisY2.LineColor != System.Drawing.Color.Transparent)
                {
                    canvas.ChartAreas[i].AxisY2.LineColor = rev;
                }
            }
        }

        /// <summary>
        /// Zooms the X view from the point at one sixth of the count to the last point. Example: 60
        /// points gives index 10 to index 59. Series[0] must have at least one point, or the
        /// indexing fails.
        /// </summary>
        public void ZoonIn()
        {
            canvas.ChartAreas[0].AxisX.ScaleView.Zoom(canvas.Series[0].Points[Math.Abs(canvas.Series[0].Points.Count / 6)].XValue, canvas.Series[0].Points[(canvas.Series[0].Points.Count - 1)].XValue);
        }

        public void ZoonOut()
        {
            // Scrolls the current view back one large step. The view size is left unchanged.
            canvas.ChartAreas[0].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.LargeDecrement);
        }

        /// <summary>
        /// Inverts each RGB channel with a bitwise complement, for example white 255,255,255
        /// becomes black 0,0,0. The result is always fully opaque.
        /// </summary>
        private System.Drawing.Color ContrastColor(System.Drawing.Color inputColor)
        {
            byte redComponent = (byte)~inputColor.R;
            byte greenComponent = (byte)~inputColor.G;
            byte blueComponent = (byte)~inputColor.B;
            return System.Drawing.Color.FromArgb(redComponent, greenComponent, blueComponent);
        }

        /// <summary>
        /// Changes the limit when forced, when the named area's X maximum is NaN (automatic), or
        /// when value exceeds it. The new maximum is then written to every area whose name does not
        /// contain "CNP" and is not "ZOON", not only to the named area.
        /// </summary>
        private void MaxX1Change(string areaName, double value, bool isObligate)
        {
            if (isObligate || double.IsNaN(canvas.ChartAreas[areaName].AxisX.Maximum) || value > canvas.ChartAreas[areaName].AxisX.Maximum)
            {
                for (int i = 0; i <= canvas.ChartAreas.Count - 1; i++)
                {
                    if (canvas.ChartAreas[i].Name.IndexOf("CNP") == -1 & canvas.ChartAreas[i].Name != "ZOON")
                    {
                        canvas.ChartAreas[i].AxisX.Maximum = value;
                    }
                }
            }
        }

        /// <summary>
        /// MaxY1Change and MinY1Change only widen the named area's primary Y range unless
        /// isObligate forces the new value. A NaN limit counts as unset and is always replaced.
        /// </summary>
        private void MaxY1Change(string areaName, double value, bool isObligate)
        {
            if (isObligate || double.IsNaN(canvas.ChartAreas[areaName].AxisY.Maximum) || value > canvas.ChartAreas[areaName].AxisY.Maximum)
            {
                canvas.ChartAreas[areaName].AxisY.Maximum = value;
            }
        }

        private void MinY1Change(string areaName, double value, bool isObligate)
        {
            if (isObligate || double.IsNaN(canvas.ChartAreas[areaName].AxisY.Minimum) || value < canvas.ChartAreas[areaName].AxisY.Minimum)
            {
                canvas.ChartAreas[areaName].AxisY.Minimum = value;
            }
        }

        /// <summary>
        /// The stored maximum includes Y2Pos, so the comparison removes it first. Example: with
        /// Y2Pos 3 and maximum 103, value 101 changes nothing, while value 105 sets the maximum to
        /// 108.
        /// </summary>
        private void MaxY2Change(string areaName, double value, bool isObligate)
        {
            if (isObligate || double.IsNaN(canvas.ChartAreas[areaName].AxisY2.Maximum) || value > (canvas.ChartAreas[areaName].AxisY2.Maximum - Y2Pos))
            {
                canvas.ChartAreas[areaName].AxisY2.Maximum = value + Y2Pos;
                for (int i = 0; i <= canvas.ChartAreas.Count - 1; i++)
                {
                    // Also updates areas whose names start with areaName and are longer. The one
                    // named areaName + ".CNP" gets the limit on its X axis, and the others get it
                    // on Y2.
                    if (canvas.ChartAreas[i].Name.Length > areaName.Length && canvas.ChartAreas[i].Name.Substring(0, areaName.Length) == areaName)
                    {
                        if (canvas.ChartAreas[i].Name == areaName + ".CNP")
                        {
                            canvas.ChartAreas[i].AxisX.Maximum = value + Y2Pos;
                        }
                        else
                        {
                            canvas.ChartAreas[i].AxisY2.Maximum = value + Y2Pos;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of MaxY2Change. The margin is subtracted, and the limit is only lowered unless
        /// forced.
        /// </summary>
        private void MinY2Change(string areaName, double value, bool isObligate)
        {
            if (isObligate || double.IsNaN(canvas.ChartAreas[areaName].AxisY2.Minimum) || value < (canvas.ChartAreas[areaName].AxisY2.Minimum + Y2Pos))
            {
                canvas.ChartAreas[areaName].AxisY2.Minimum = value - Y2Pos;
                for (int i = 0; i <= canvas.ChartAreas.Count - 1; i++)
                {
                    if (canvas.ChartAreas[i].Name.Length > areaName.Length && canvas.ChartAreas[i].Name.Substring(0, areaName.Length) == areaName)
                    {
                        if (canvas.ChartAreas[i].Name == areaName + ".CNP")
                        {
                            canvas.ChartAreas[i].AxisX.Minimum = value - Y2Pos;
                        }
                        else
                        {
                            canvas.ChartAreas[i].AxisY2.Minimum = value - Y2Pos;
                        }
                    }
                }
            }
        }

        private void ScopeXChange(string areaName, double value, bool isMin)
        {
            if (isMin)
            {
                canvas.ChartAreas[areaName].AxisX.Minimum = value;
            }
            else
            {
                canvas.ChartAreas[areaName].AxisX.Maximum = value;
            }
            // Forces a repaint so the new X limit shows at once.
            canvas.Invalidate();
        }

        /// <summary>
        /// Splits the chart height into vertical bands, in percent, proportional to each area's
        /// weight, in the dictionary's enumeration order. Example: weights 2, 1, 1 give bands 1–50,
        /// 50–75 and 75–100.
        /// </summary>
        private void AdjustChartAreaSize()
        {
            decimal totalWeighted = default(decimal);
            foreach (KeyValuePair<string, ChartAreaSize> kv in AreaList)
            {
                totalWeighted += kv.Value.weighted;
            }
            // With all weights zero, nothing is resized or hidden, which also avoids dividing by
            // zero.
            if (totalWeighted == 0)
            {
                return;
            }

            int index = 0;
            float lastEnd = 0;
            foreach (KeyValuePair<string, ChartAreaSize> kv in AreaList)
            {
                index++;
                if (index == 1)
                {
                    // The first band starts at 1 instead of 0.
                    kv.Value.begin = 1;
                }
                else
                {
                    kv.Value.begin = lastEnd;
                }
                if (index == AreaList.Count)
                {
                    // The last band always ends at 100, so rounding the other shares to two
                    // decimals cannot leave a gap at the bottom.
                    lastEnd = 100;
                }
                else
                {
                    lastEnd += Convert.ToSingle(Math.Round(kv.Value.weighted / totalWeighted * 100, 2));
                }
                kv.Value.end = lastEnd;
            }

            foreach (KeyValuePair<string, ChartAreaSize> kv in AreaList)
            {
                // Areas with zero weight are hidden. Their share was zero, so they take no height
                // away from the others.
                if (kv.Value.weighted == 0)
                {
                    kv.Value.area.Visible = false;
                }
                else
                {
                    kv.Value.area.Position.Y = kv.Value.begin;
                    kv.Value.area.Position.Height = kv.Value.end - kv.Value.begin;
                    kv.Value.area.Visible = true;
                }
            }
        }

        /// <summary>
        /// When an area of that name already exists, only its weight is updated. That name must
        /// also be registered in AreaList, or the lookup throws. Either way the bands are
        /// recomputed.
        /// </summary>
        public void AddArea(ChartSetting cs)
        {
            if (canvas.ChartAreas.IndexOf(cs.Name) > -1)
            {
                AreaList[cs.Name].weighted = (decimal)cs.Weighted;
            }
            else
            {
                ChartAreaSize cas = new ChartAreaSize();
                // The setting object is itself the ChartArea added to the chart, so the styling
                // below applies directly to it.
                cas.area = cs;
                cs.AxisX.LabelStyle.ForeColor = System.Drawing.Color.White;
                cs.AxisX.LabelStyle.Format = "HH:mm";
                cs.AxisX.IsLabelAutoFit = false;
                cs.AxisX.MajorGrid.Enabled = true;
                cs.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(70, 70, 70);
                cs.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.DashDotDot;
                cs.AxisX.MinorGrid.Enabled = false;
                cs.AxisX.ScrollBar.Enabled = false;
                cs.AxisX.ScrollBar.IsPositionedInside = false;
                cs.AxisY2.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
                cs.AxisY2.LabelAutoFitMinFontSize = 5;
                cs.AxisY2.LabelAutoFitMaxFontSize = 8;
                cs.AxisY2.LabelAutoFitStyle = System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.IncreaseFont | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont;
                cs.AxisY2.LabelStyle.ForeColor = System.Drawing.Color.White;
                cs.AxisY2.MajorGrid.LineColor = System.Drawing.Color.DimGray;
                cs.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
                cs.AxisY2.ScrollBar.Enabled = false;
                cs.BackColor = System.Drawing.Color.Transparent;
                // Manual positioning is needed for AdjustChartAreaSize to set Y and Height. Until
                // then the area fills the whole chart.
                cs.Position.Auto = false;
                cs.Position.Height = 100;
                cs.Position.Width = 100;
                // An area flagged FollowFirst is aligned with the first existing area, so their
                // plot regions line up.
                if (canvas.ChartAreas.Count > 0 && cs.FollowFirst)
                {
                    cas.area.AlignWithChartArea = canvas.ChartAreas[0].Name;
                }
                cas.weighted = (decimal)cs.Weighted;
                AreaList.Add(cs.Name, cas);
                canvas.ChartAreas.Add(cas.area);
            }
            AdjustChartAreaSize();
        }

    }

}
