/*
 * Shows one symbol as one-minute candles, with close and volume series, and marks that symbol's
 * fills on them as buy and sell points. On load it subscribes the symbol through the main window,
 * draws once and starts a timer that calls Draw again. Each Draw builds the bars from a fresh copy
 * of the tick table with MinuteBar.FromTicks. It then empties every series and fills it again, so
 * a redraw never keeps the points of an earlier one. Closing the form stops the timer and
 * unsubscribes the symbol. The context menu passes its actions straight to ChartControl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace BRIVATIX
{
    /// <summary>
    /// [7407] Tick走勢圖: one-minute candles of the front-month index future built from its ticks,
    /// with the session's fills as buy/sell points and the volume under them, drawn through
    /// ChartControl (keys zoom and scroll, double-click shows the bar). MainFrm runs it on a
    /// thread of its own, so the tick table and the fills are copied on the main window's
    /// thread and drawn here; it refreshes every two seconds. While it is open
    /// Global.是否使用Tick圖 is set, so MainFrm reopens it next time.
    /// </summary>
    public class ChartForm : Form
    {
        private Chart chart1;
        private ContextMenu contextMenu1;
        private Timer timer1;
        private System.ComponentModel.IContainer components;
        private ChartControl cc;
        private RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();
        private string symbol = "";
        /// <summary>
        /// Cleared after the first draw that has at least one bar, so the zoom to the whole session
        /// happens once and later timer redraws keep the user's zoom and scroll.
        /// </summary>
        private bool isFirstDraw = true;

        public ChartForm()
        {
            InitializeComponent();
            cc = new ChartControl(chart1);

            ChartSetting price = new ChartSetting();
            price.Name = "Price";
            price.Weighted = 3;
            cc.AddArea(price);
            ChartSetting volume = new ChartSetting();
            volume.Name = "Volume";
            volume.Weighted = 1;
            volume.FollowFirst = true;
            cc.AddArea(volume);

            // ChartControl reads the candles from the first candlestick series and the volume
            // from Series[4].
            AddSeries("K", "Price", SeriesChartType.Candlestick, Color.White);
            chart1.Series["K"].CustomProperties = "PriceDownColor=LimeGreen,PriceUpColor=Red";
            chart1.Series["K"].YValuesPerPoint = 4;
            // The close line starts hidden; the 收盤線 menu item passes this series to
            // cc.EnabledOrderPoint.
            AddSeries("Close", "Price", SeriesChartType.FastLine, Color.Yellow);
            chart1.Series["Close"].Enabled = false;
            AddSeries("BuyPoint", "Price", SeriesChartType.Point, Color.Red);
            chart1.Series["BuyPoint"].MarkerStyle = MarkerStyle.Triangle;
            AddSeries("SellPoint", "Price", SeriesChartType.Point, Color.LimeGreen);
            chart1.Series["SellPoint"].MarkerStyle = MarkerStyle.Triangle;
            // Volume is added fifth, so it is Series[4], where ChartControl reads the volume;
            // adding or reordering a series before it would change that index.
            AddSeries("Volume", "Volume", SeriesChartType.Column, Color.Yellow);
            cc.ChangeBackground(Color.Black);
        }

        private void AddSeries(string name, string area, SeriesChartType type, Color color)
        {
            Series s = new Series(name);
            s.ChartArea = area;
            s.ChartType = type;
            s.Color = color;
            s.XValueType = ChartValueType.DateTime;
            // Every series uses the secondary Y axis of its area, so settings meant for these
            // scales belong on AxisY2.
            s.YAxisType = AxisType.Secondary;
            chart1.Series.Add(s);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add("放大", new System.EventHandler(this.menuZoomIn_Click));
            this.contextMenu1.MenuItems.Add("縮小", new System.EventHandler(this.menuZoomOut_Click));
            this.contextMenu1.MenuItems.Add("買賣點", new System.EventHandler(this.menuOrderPoint_Click));
            this.contextMenu1.MenuItems.Add("收盤線", new System.EventHandler(this.menuCloseLine_Click));
            this.contextMenu1.MenuItems.Add("連續時間軸", new System.EventHandler(this.menuXIndex_Click));
            this.contextMenu1.MenuItems.Add("白底", new System.EventHandler(this.menuWhite_Click));
            this.contextMenu1.MenuItems.Add("黑底", new System.EventHandler(this.menuBlack_Click));
            this.contextMenu1.MenuItems.Add("列印", new System.EventHandler(this.menuPrint_Click));
            // 
            // chart1
            // 
            this.chart1.BackColor = System.Drawing.Color.Black;
            this.chart1.ContextMenu = this.contextMenu1;
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart1.Location = new System.Drawing.Point(0, 0);
            this.chart1.Name = "chart1";
            this.chart1.Size = new System.Drawing.Size(292, 270);
            this.chart1.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ChartForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 270);
            this.Controls.Add(this.chart1);
            this.Name = "BRIVATIXChartForm";
            this.Text = "BRIVATIX[7407]Tick走勢圖";
            this.Load += new System.EventHandler(this.ChartForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChartForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
        }

        private void ChartForm_Load(object sender, EventArgs e)
        {
            // Set first so the flag is already up while the chart is open; ChartForm_FormClosed
            // clears it.
            Global.是否使用Tick圖 = true;
            symbol = Global.FITX1stSymbol;
            Text = "BRIVATIX[7407]Tick走勢圖 " + lib.chg_option(symbol);
            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = symbol;
            packet.MarketConnId = 10;
            packet.CommodityType = 1;
            // The subscription belongs to the main window's thread, as every other screen's does.
            Global.frmMain.Invoke(new MethodInvoker(() => symbolHelper.RegistrySymbol(packet, false, true, false)));
            // The first Draw runs before the timer starts, so the window has bars at once instead
            // of after the first interval.
            Draw();
            timer1.Start();
        }

        private void ChartForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer1.Stop();
            Global.是否使用Tick圖 = false;
            // Invoke can throw if the main window is already closing; the error is logged and not
            // passed on, so this form still finishes closing.
            try
            {
                Global.frmMain.Invoke(new MethodInvoker(() => symbolHelper.UnregistrySymbol()));
            }
            catch (Exception ex)
            {
                Logger.TraceLog("ChartForm UnregistrySymbol", ex);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            Draw();
        }

        /// <summary>
        /// Copies the ticks and this symbol's fills on the main thread and redraws the series.
        /// </summary>
        private void Draw()
        {
            DataTable ticks = null;
            DataRow[] fills = new DataRow[0];
            try
            {
                // Both copies are taken inside one Invoke, so the shared tables are read only on
                // the main window's thread, and the rest of Draw touches only the copies.
                Global.frmMain.Invoke(new MethodInvoker(() =>
                {
                    if (Global.DsTS != null && Global.DsTS.Tables[symbol] != null)
                        ticks = Global.DsTS.Tables[symbol].Copy();
                    // Single quotes in the symbol are doubled so they cannot end the filter
                    // string, and the fills come back ordered by reply_date; with no TradeTable,
                    // fills stays the empty array.
                    if (Global.TradeTable != null)
                        fills = Global.TradeTable.Copy().Select("Sym = '" + symbol.Replace("'", "''") + "'", "reply_date ASC");
                }));
            }
            catch (Exception ex)
            {
                Logger.TraceLog("ChartForm Draw", ex);
                return;
            }
            // If there is no tick table for the symbol, the chart keeps whatever it showed after
            // the last draw.
            if (ticks == null) return;

            List<MinuteBar> bars = MinuteBar.FromTicks(ticks);
            Series k = chart1.Series["K"], close = chart1.Series["Close"], volume = chart1.Series["Volume"];
            Series buy = chart1.Series["BuyPoint"], sell = chart1.Series["SellPoint"];
            // Clearing all five series before refilling lets the bar of the current, unfinished
            // minute be redrawn with its new high, low, close and volume.
            k.Points.Clear();
            close.Points.Clear();
            volume.Points.Clear();
            buy.Points.Clear();
            sell.Points.Clear();
            foreach (MinuteBar bar in bars)
            {
                // The x value is the bar's minute as an OLE automation date, which matches the
                // DateTime x value type set in AddSeries.
                double x = bar.Time.ToOADate();
                // Candlestick values go high, low, open, close.
                k.Points.AddXY(x, bar.High, bar.Low, bar.Open, bar.Close);
                close.Points.AddXY(x, bar.Close);
                volume.Points.AddXY(x, bar.Volume);
            }
            foreach (DataRow fill in fills)
            {
                // Fills without a time or a price are skipped; any bs value other than "B" is
                // drawn as a sell point.
                if (fill["reply_date"] == DBNull.Value || fill["price"] == DBNull.Value) continue;
                DateTime t = Convert.ToDateTime(fill["reply_date"]);
                // The fill time is cut to its minute so the marker shares the candle's x; a fill
                // at 09:31:47 plots at 09:31:00 on the 09:31 bar.
                double x = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0).ToOADate();
                (fill["bs"].ToString() == "B" ? buy : sell).Points.AddXY(x, Convert.ToDouble(fill["price"]));
            }
            // Makes the axes work out their automatic ranges again from the refilled points.
            chart1.ResetAutoValues();
            if (isFirstDraw && bars.Count > 0)
            {
                isFirstDraw = false;
                // Zooms from the first bar's minute to the last bar's minute.
                chart1.ChartAreas[0].AxisX.ScaleView.Zoom(bars[0].Time.ToOADate(), bars[bars.Count - 1].Time.ToOADate());
            }
        }

        private void menuZoomIn_Click(object sender, EventArgs e)
        {
            // Zoom in needs points in the candle series (Series[0]); zoom out has no such check.
            if (chart1.Series[0].Points.Count > 0) cc.ZoonIn();
        }

        private void menuZoomOut_Click(object sender, EventArgs e)
        {
            cc.ZoonOut();
        }

        private void menuOrderPoint_Click(object sender, EventArgs e)
        {
            // Both point series are passed one after the other, so one menu item acts on the buy
            // and sell markers together.
            cc.EnabledOrderPoint("BuyPoint");
            cc.EnabledOrderPoint("SellPoint");
        }

        private void menuCloseLine_Click(object sender, EventArgs e)
        {
            cc.EnabledOrderPoint("Close");
        }

        private void menuXIndex_Click(object sender, EventArgs e)
        {
            cc.XIndex();
        }

        private void menuWhite_Click(object sender, EventArgs e)
        {
            cc.ChangeBackground(Color.White);
        }

        private void menuBlack_Click(object sender, EventArgs e)
        {
            cc.ChangeBackground(Color.Black);
        }

        private void menuPrint_Click(object sender, EventArgs e)
        {
            cc.Print(true);
        }

        /// <summary>
        /// One minute of ticks: first, highest, lowest and last price and the lots traded.
        /// </summary>
        public class MinuteBar
        {
            /// <summary>
            /// The minute of the bar, with the seconds set to zero; it is both the grouping key and
            /// the x value.
            /// </summary>
            public DateTime Time;
            public double Open, High, Low, Close;
            public double Volume;

            /// <summary>
            /// Ticks with a size (the first row of the table is the seed row of the reference
            /// price, with none) are grouped by the minute of their Time, in table order.
            /// </summary>
            public static List<MinuteBar> FromTicks(DataTable ticks)
            {
                List<MinuteBar> bars = new List<MinuteBar>();
                MinuteBar bar = null;
                foreach (DataRow row in ticks.Rows)
                {
                    // Rows without a time or a price are skipped; a missing size counts as 0, and
                    // the next check then drops that row.
                    if (row["Time"] == DBNull.Value || row["Prc"] == DBNull.Value) continue;
                    double sz = row["Sz"] == DBNull.Value ? 0 : Convert.ToDouble(row["Sz"]);
                    double prc = Convert.ToDouble(row["Prc"]);
                    // A tick with no positive size or with a zero price opens no bar, so the seed
                    // row never becomes a candle.
                    if (sz <= 0 || prc == 0) continue;
                    DateTime t = Convert.ToDateTime(row["Time"]);
                    DateTime minute = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0);
                    // Ticks are not sorted here; a bar is opened whenever the minute differs from
                    // the previous kept tick's minute. For example, 100 at 09:30:05 and 102 at
                    // 09:30:40 give a 09:30 bar with open 100, high 102, low 100 and close 102. A
                    // following 99 at 09:31:02 opens a 09:31 bar.
                    if (bar == null || bar.Time != minute)
                    {
                        bar = new MinuteBar();
                        bar.Time = minute;
                        bar.Open = bar.High = bar.Low = prc;
                        bars.Add(bar);
                    }
                    bar.High = Math.Max(bar.High, prc);
                    bar.Low = Math.Min(bar.Low, prc);
                    // Close is always the last kept tick of the minute, and volume adds up the
                    // sizes of that minute's ticks.
                    bar.Close = prc;
                    bar.Volume += sz;
                }
                return bars;
            }
        }
    }
}
