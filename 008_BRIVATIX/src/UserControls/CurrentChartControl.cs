/*
 * Draws a price line for one symbol, and all the work is done in OnPaint. SetSymbol copies the
 * symbol from Packet and starts or stops a one-second timer whose ticks only invalidate the
 * control. Each paint rereads the symbol's table and drops unusable rows. It takes the reference
 * price from the Quote table when that price is positive, builds a scale symmetric about it, and
 * maps time and price into the client area. Packet must be set before SetSymbol, and replacing
 * Packet alone changes nothing until SetSymbol runs again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Intraday line of one symbol's trade price, drawn from its minute table in Global.DsTS
    /// (symbol + "Min", else the tick table), which ThreadCallBack fills once the owner has
    /// registered the symbol's ticks. The scale is centred on the reference price; the mid line
    /// marks it, the top and bottom lines the day's high and low, and the price axis sits on the
    /// right. Redrawn every second while a symbol is set.
    /// </summary>
    public class CurrentChartControl : UserControl
    {
        public TMessagePacket Packet;
        /// <summary>
        /// These flags are read only at paint time, so a change appears on the next repaint.
        /// </summary>
        public bool PriceAxisVisible;
        public bool ShowTopLine;
        public bool ShowMidLine;
        public bool ShowBottomLine;

        /// <summary>
        /// Width of one session on the time axis, in days (the day session runs 08:45-13:45).
        /// </summary>
        private const double SessionSpan = 5.0 / 24.0;
        /// <summary>
        /// Pixels taken from the right of the plot for the price labels when PriceAxisVisible is
        /// set.
        /// </summary>
        private const int AxisWidth = 55;

        private string symbol = "";
        private Timer timer;

        public CurrentChartControl()
        {
            Name = "CurrentChartControl";
            BackColor = Color.Black;
            ForeColor = Color.White;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += timer_Tick;
        }

        /// <summary>
        /// Shows Packet's symbol.
        /// </summary>
        public void SetSymbol()
        {
            // A null Packet or symbol gives "", which stops the timer and makes PriceTable return
            // null, leaving only the background.
            symbol = Packet == null ? "" : (Packet.Symbol ?? "");
            timer.Enabled = symbol != "";
            Invalidate();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is created in the constructor and released here.
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }

        private DataTable PriceTable()
        {
            if (symbol == "" || Global.DsTS == null) return null;
            DataTable table = Global.DsTS.Tables[symbol + "Min"];
            // The tick table is the fallback when the minute table is missing or empty, and the
            // result can still be null.
            if (table == null || table.Rows.Count == 0) table = Global.DsTS.Tables[symbol];
            return table;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DataTable table = PriceTable();
            if (table == null || table.Rows.Count == 0) return;

            List<double> times = new List<double>();
            List<double> prices = new List<double>();
            foreach (DataRow row in table.Rows)
            {
                // Deleted rows are skipped before their values are read, and zero prices are
                // skipped below.
                if (row.RowState == DataRowState.Deleted || row["Prc"] == DBNull.Value || row["TimeSpans"] == DBNull.Value) continue;
                double prc = Convert.ToDouble(row["Prc"]);
                if (prc == 0) continue;
                times.Add(Convert.ToDouble(row["TimeSpans"]));
                prices.Add(prc);
            }
            if (prices.Count == 0) return;

            // The first usable price serves as the reference unless the Quote row for the symbol
            // holds a positive ReferencePrice.
            double refPrc = prices[0];
            if (Global.Ds != null && Global.Ds.Tables["Quote"] != null)
            {
                DataRow quote = Global.Ds.Tables["Quote"].Rows.Find(symbol);
                if (quote != null && quote["ReferencePrice"] != DBNull.Value && Convert.ToDouble(quote["ReferencePrice"]) > 0)
                    refPrc = Convert.ToDouble(quote["ReferencePrice"]);
            }
            double high = double.MinValue, low = double.MaxValue;
            foreach (double p in prices)
            {
                if (p > high) high = p;
                if (p < low) low = p;
            }
            // Half the range is the larger gap from the reference to the high or the low, but at
            // least 0.1% of the reference. Example: ref 100, high 101, low 99.5 gives max(1, 0.5,
            // 0.1) = 1, then top 101.1 and bottom 98.9 after the 10% margin.
            double half = Math.Max(Math.Max(high - refPrc, refPrc - low), Math.Abs(refPrc) * 0.001);
            if (half == 0) half = 1;
            double top = refPrc + half * 1.1, bottom = refPrc - half * 1.1;

            double start = times[0];
            // The axis spans at least one session from the first point, so early data fills only
            // the left part, and later data stretches the axis.
            double end = Math.Max(times[times.Count - 1], start + SessionSpan);

            Rectangle area = ClientRectangle;
            // This leaves margins of 2 px on each side and 4 px above and below, and the label
            // column comes off the width after that. If nothing is left, nothing is drawn.
            area.Inflate(-2, -4);
            if (PriceAxisVisible) area.Width -= AxisWidth;
            if (area.Width <= 0 || area.Height <= 0) return;

            // Example: with top 101.1, bottom 98.9 and a height of 220, price 100 lands 110 px
            // below area.Top.
            Func<double, float> y = p => (float)(area.Top + (top - p) / (top - bottom) * area.Height);
            Func<double, float> x = t => (float)(area.Left + (t - start) / (end - start) * area.Width);

            Graphics g = e.Graphics;
            using (Pen framePen = new Pen(Color.DimGray))
            {
                g.DrawRectangle(framePen, area);
            }
            using (Pen midPen = new Pen(Color.Yellow) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            using (Pen topPen = new Pen(ColorSetting.Instance.ColorRising) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
            using (Pen bottomPen = new Pen(ColorSetting.Instance.ColorDecline) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
            {
                if (ShowMidLine) g.DrawLine(midPen, area.Left, y(refPrc), area.Right, y(refPrc));
                if (ShowTopLine) g.DrawLine(topPen, area.Left, y(high), area.Right, y(high));
                if (ShowBottomLine) g.DrawLine(bottomPen, area.Left, y(low), area.Right, y(low));
            }

            // DrawLines needs at least two points, so a single price shows only the frame and the
            // reference lines.
            if (prices.Count > 1)
            {
                PointF[] points = new PointF[prices.Count];
                for (int i = 0; i < prices.Count; i++)
                {
                    points[i] = new PointF(x(times[i]), y(prices[i]));
                }
                using (Pen linePen = new Pen(Color.White))
                {
                    g.DrawLines(linePen, points);
                }
            }

            if (PriceAxisVisible)
            {
                // Without a Packet, labels use up to two decimals.
                string format = Packet == null ? "0.##" : lib.PriceFormat(Packet);
                using (Brush risingBrush = new SolidBrush(ColorSetting.Instance.ColorRising))
                using (Brush declineBrush = new SolidBrush(ColorSetting.Instance.ColorDecline))
                using (Brush refBrush = new SolidBrush(Color.Yellow))
                {
                    float left = area.Right + 3;
                    // Each label sits 3 px right of the plot and is centred on its price by half
                    // the font height. The labels are drawn even when the matching line flag is
                    // off.
                    g.DrawString(high.ToString(format), Font, risingBrush, left, y(high) - Font.Height / 2f);
                    g.DrawString(refPrc.ToString(format), Font, refBrush, left, y(refPrc) - Font.Height / 2f);
                    g.DrawString(low.ToString(format), Font, declineBrush, left, y(low) - Font.Height / 2f);
                }
            }
        }
    }
}
