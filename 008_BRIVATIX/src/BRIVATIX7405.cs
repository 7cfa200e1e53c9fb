/*
 * Shows a live quote window for one symbol: summary grids, a best-quote control, a chart and a
 * tick-by-tick grid. Load runs ShowQuote first, because it creates the shared DataView DvDetal,
 * and then passes a saved or default symbol to OnRecvMessage. OnRecvMessage registers the symbol,
 * repoints every child control, caches the reference and limit prices, and subscribes
 * tChartCheckDataSource in ThreadCallBack.dictGotTS_7405 under that symbol. Once enough tick data
 * exists, the callback unsubscribes itself and calls ShowGrid to bind GridTS. The owner-draw
 * handlers colour prices against the cached reference, limit-up and limit-down prices. Buy and
 * Sell send the current packet, priced at the best ask or bid, to an order form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace BRIVATIX
{
    public class BRIVATIX7405 : TBrivatixForm
    {
        /// <summary>
        /// Empty means no symbol is loaded yet. Load uses that to decide whether to restore a
        /// symbol, and OnRecvMessage uses the previous value to decide whether GridTS must be
        /// cleared.
        /// </summary>
        private string thisSymbol = "";
        /// <summary>
        /// Reference, limit-up and limit-down prices for the current symbol. OnRecvMessage resets
        /// them to 0 on each switch, and 0 means unknown: GridTS_OwnerDrawCell requires them to be
        /// above 0 before applying the reference or limit styles.
        /// </summary>
        private double RefPrc;
        private double TopPrc;
        private double BtmPrc;
        /// <summary>
        /// Display format for every float-typed price column. OnRecvMessage sets it from
        /// lib.PriceFormat, and ShowGrid and SetGridFloatFormat read it.
        /// </summary>
        private string strPriceFormat = "0";
        /// <summary>
        /// Created once per form. OnRecvMessage adds it to panelBest on the first symbol and
        /// afterwards only updates its Packet.
        /// </summary>
        private BRIVATIX.UserControls.BestQuote bestQuote = new BRIVATIX.UserControls.BestQuote(true);
        /// <summary>
        /// Like bestQuote, it is docked into panel1 on the first OnRecvMessage and only repointed
        /// after that.
        /// </summary>
        private BRIVATIX.UserControls.CurrentChartControl chart = new BRIVATIX.UserControls.CurrentChartControl();
        /// <summary>
        /// Shared by all five quote grids, so setting its RowFilter once in OnRecvMessage switches
        /// every grid to the new symbol.
        /// </summary>
        private DataView DvDetal;

        /// <summary>
        /// Set to a new GUID string per instance in the constructor.
        /// </summary>
        private string uid = string.Empty;
        /// <summary>
        /// Holds the subscription made in OnRecvMessage. The FormClosing handler releases it.
        /// </summary>
        private RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();

        public BRIVATIX7405()
        {
            // Assigned before InitializeComponent runs.
            this.Is顯示右上小框 = false;
            InitializeComponent();

            this.uid = Guid.NewGuid().ToString();
        }

        private void BRIVATIX7405_Load(object sender, EventArgs e)
        {
            this.ShowQuote();
            // Lets pending window messages be handled after the grids are built and before a
            // symbol is loaded.
            Application.DoEvents();

            if (this.thisSymbol == "")
            {
                //初始化上次開啟的7405商品
                string strLastSetting = MDBPersonalSetting.GetMDBPersonalSetting(this.Name + "Symbol");
                if (strLastSetting != null)
                {
                    // The value has the form symbol;connection id;commodity type, as OnRecvMessage
                    // writes it. For example, "ABC;10;1" gives Symbol "ABC", MarketConnId 10 and
                    // CommodityType 1. A value with fewer than three parts is ignored and nothing
                    // is loaded.
                    string[] strTmp = strLastSetting.Split(';');
                    if (strTmp.Length >= 3)
                    {
                        TMessagePacket TmpPacket
                            = new TMessagePacket();
                        TmpPacket.Symbol = strTmp[0];
                        TmpPacket.MarketConnId = lib.ConvertSafe<int>(strTmp[1]);
                        TmpPacket.CommodityType = lib.ConvertSafe<int>(strTmp[2]);
                        // The saved symbol is restored only for connection id 10 or when
                        // Global.isForeignTrader is set. Otherwise the form opens with no symbol,
                        // and the default branch below is not taken either.
                        if (TmpPacket.MarketConnId == 10 || Global.isForeignTrader) //台灣期貨市場
                            this.OnRecvMessage(TmpPacket);
                    }
                }
                else
                {//預設TX1
                    // Used only when no setting is stored at all: Global.FITX1stSymbol with
                    // connection id 10 and commodity type 1.
                    TMessagePacket TmpPacket = new TMessagePacket();
                    TmpPacket.Symbol = Global.FITX1stSymbol;
                    TmpPacket.MarketConnId = 10;
                    TmpPacket.CommodityType = 1;
                    this.OnRecvMessage(TmpPacket);
                }
            }
        }

        /// <summary>
        /// 關閉時取消所有訂閱
        /// </summary>
        private void BRIVATIX7405_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pairs with the RegistrySymbol call in OnRecvMessage.
            symbolHelper.UnregistrySymbol();
        }

        /// <summary>
        /// Builds the columns of the five quote grids and binds them to DvDetal, a view of
        /// Global.Ds "Quote" table. Columns are matched to table fields by their Name, so each Name
        /// here must equal a field of that table. The starting filter matches only rows whose
        /// Symbol is empty, so the grids show no symbol until OnRecvMessage replaces the filter.
        /// </summary>
        private void ShowQuote()
        {
            DvDetal = new DataView(Global.Ds.Tables["Quote"], "[Symbol] = ''", "", DataViewRowState.CurrentRows);
            QuoteGrid_1.SetDataBinding(DvDetal, "");
            QuoteGrid_2.SetDataBinding(DvDetal, "");
            QuoteGrid_3.SetDataBinding(DvDetal, "");
            QuoteGrid_4.SetDataBinding(DvDetal, "");
            QuoteGrid_5.SetDataBinding(DvDetal, "");

            // The TopPrc and BtmPrc styles are looked up by name in QuoteGrid_OwnerDrawCell, so
            // each owner-drawn grid needs its own copy.
            C1.Win.C1FlexGrid.CellStyle CST_TopPrc = QuoteGrid_1.Styles.Add("TopPrc");
            CST_TopPrc.ForeColor = System.Drawing.Color.White;
            CST_TopPrc.BackColor = ColorSetting.Instance.ColorTopPrc;
            C1.Win.C1FlexGrid.CellStyle CST_BtmPrc = QuoteGrid_1.Styles.Add("BtmPrc");
            CST_BtmPrc.ForeColor = System.Drawing.Color.White;
            CST_BtmPrc.BackColor = ColorSetting.Instance.ColorBtmPrc;

            // cnt1 starts at -1 and is raised after each Add, so it always indexes the column just
            // added.
            int cnt1 = -1;
            this.QuoteGrid_1.Cols.Add();
            cnt1++;
            this.QuoteGrid_1.Cols[cnt1].Caption = "Symbol";
            this.QuoteGrid_1.Cols[cnt1].Name = "Symbol";
            // Symbol is bound but hidden; the RowFilter in OnRecvMessage filters on that field of
            // the view.
            this.QuoteGrid_1.Cols[cnt1].Visible = false;

            this.QuoteGrid_1.Cols.Add();
            cnt1++;
            this.QuoteGrid_1.Cols[cnt1].Caption = "成交價";
            this.QuoteGrid_1.Cols[cnt1].Name = "Price";
            this.QuoteGrid_1.Cols[cnt1].DataType = typeof(float);
            this.QuoteGrid_1.Cols[cnt1].Width = 74;
            this.QuoteGrid_1.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_1.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_1.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid_1.Cols.Add();
            cnt1++;
            this.QuoteGrid_1.Cols[cnt1].Caption = "漲　跌";
            this.QuoteGrid_1.Cols[cnt1].Name = "Diff";
            this.QuoteGrid_1.Cols[cnt1].DataType = typeof(float);
            this.QuoteGrid_1.Cols[cnt1].Width = 74;
            this.QuoteGrid_1.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_1.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_1.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid_1.Cols.Add();
            cnt1++;
            this.QuoteGrid_1.Cols[cnt1].Caption = "漲跌幅";
            this.QuoteGrid_1.Cols[cnt1].Name = "DiffPer";
            this.QuoteGrid_1.Cols[cnt1].DataType = typeof(double);
            this.QuoteGrid_1.Cols[cnt1].Format = "0.00";
            this.QuoteGrid_1.Cols[cnt1].Width = 74;
            this.QuoteGrid_1.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_1.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_1.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid_1.Cols.Add();
            cnt1++;
            this.QuoteGrid_1.Cols[cnt1].Caption = "昨　收";
            this.QuoteGrid_1.Cols[cnt1].Name = "ReferencePrice";
            this.QuoteGrid_1.Cols[cnt1].DataType = typeof(float);
            this.QuoteGrid_1.Cols[cnt1].Width = 74;
            this.QuoteGrid_1.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_1.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_1.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;

            // Sets the column count to cnt1 + 1. Here cnt1 is 4, so the count is 5 and only the
            // columns configured above remain. The post-increment does not change the value
            // assigned.
            this.QuoteGrid_1.Cols.Count = (cnt1++) + 1;

            C1.Win.C1FlexGrid.CellStyle CST_TopPrc2 = QuoteGrid_2.Styles.Add("TopPrc");
            CST_TopPrc2.ForeColor = System.Drawing.Color.White;
            CST_TopPrc2.BackColor = ColorSetting.Instance.ColorTopPrc;
            C1.Win.C1FlexGrid.CellStyle CST_BtmPrc2 = QuoteGrid_2.Styles.Add("BtmPrc");
            CST_BtmPrc2.ForeColor = System.Drawing.Color.White;
            CST_BtmPrc2.BackColor = ColorSetting.Instance.ColorBtmPrc;

            cnt1 = -1;
            this.QuoteGrid_2.Cols.Add();
            cnt1++;
            this.QuoteGrid_2.Cols[cnt1].Caption = "開盤價";
            this.QuoteGrid_2.Cols[cnt1].Name = "OpenPrice";
            this.QuoteGrid_2.Cols[cnt1].DataType = typeof(float);
            this.QuoteGrid_2.Cols[cnt1].Width = 74;
            this.QuoteGrid_2.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_2.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_2.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid_2.Cols.Add();
            cnt1++;

            this.QuoteGrid_2.Cols[cnt1].Caption = "最高價";
            this.QuoteGrid_2.Cols[cnt1].Name = "HighestPrice";
            this.QuoteGrid_2.Cols[cnt1].DataType = typeof(float);
            this.QuoteGrid_2.Cols[cnt1].Width = 74;
            this.QuoteGrid_2.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_2.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_2.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid_2.Cols.Add();
            this.QuoteGrid_2.Cols.Add();

            cnt1++;
            this.QuoteGrid_2.Cols[cnt1].Caption = "最低價";
            this.QuoteGrid_2.Cols[cnt1].Name = "LowestPrice";
            this.QuoteGrid_2.Cols[cnt1].DataType = typeof(float);
            this.QuoteGrid_2.Cols[cnt1].Width = 74;
            this.QuoteGrid_2.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_2.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_2.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;

            this.QuoteGrid_2.Cols.Add();
            cnt1++;
            this.QuoteGrid_2.Cols[cnt1].Caption = "漲停價";
            this.QuoteGrid_2.Cols[cnt1].Name = "TopmostPrice";
            this.QuoteGrid_2.Cols[cnt1].DataType = typeof(float);
            this.QuoteGrid_2.Cols[cnt1].Width = 74;
            this.QuoteGrid_2.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_2.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_2.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;
            // The limit-up column always uses the limit-up colours, whatever its value.
            this.QuoteGrid_2.Cols[cnt1].Style.ForeColor = Color.White;
            this.QuoteGrid_2.Cols[cnt1].Style.BackColor = ColorSetting.Instance.ColorTopPrc;

            // cnt1 ends at 3 here, so the grid keeps columns 0 to 3, the four that were given
            // names.
            this.QuoteGrid_2.Cols.Count = (cnt1++) + 1;

            this.QuoteGrid_3.Cols.Add();
            this.QuoteGrid_3.Cols[0].Caption = "跌停價";
            this.QuoteGrid_3.Cols[0].Name = "ButtommostPrice";
            this.QuoteGrid_3.Cols[0].DataType = typeof(float);
            this.QuoteGrid_3.Cols[0].Width = 63;
            this.QuoteGrid_3.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_3.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_3.Cols[0].StyleFixed.BackColor = Color.LightBlue;
            this.QuoteGrid_3.Cols[0].Style.ForeColor = Color.White;
            // The limit-down column always uses the limit-down colours.
            this.QuoteGrid_3.Cols[0].Style.BackColor = ColorSetting.Instance.ColorBtmPrc;
            this.QuoteGrid_3.Cols.Count = 1;

            this.QuoteGrid_4.Cols.Add();
            // No DataType is given, so SetGridFloatFormat never applies the price format to this
            // column.
            this.QuoteGrid_4.Cols[0].Caption = "昨　量";
            this.QuoteGrid_4.Cols[0].Name = "PreviousVolume";
            this.QuoteGrid_4.Cols[0].Width = 63;
            this.QuoteGrid_4.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_4.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_4.Cols[0].StyleFixed.BackColor = Color.LightBlue;
            this.QuoteGrid_4.Cols.Count = 1;

            this.QuoteGrid_5.Cols.Add();
            this.QuoteGrid_5.Cols[0].Caption = "股本/未平倉";
            this.QuoteGrid_5.Cols[0].Name = "OpenInterest";
            this.QuoteGrid_5.Cols[0].Width = 63;
            this.QuoteGrid_5.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_5.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.QuoteGrid_5.Cols[0].StyleFixed.BackColor = Color.LightBlue;
            this.QuoteGrid_5.Cols.Count = 1;

            // Grids 1, 2, 4 and 5 get the configured background with a contrasting text colour.
            // Grid 3 relies on the column style set above.
            this.QuoteGrid_1.Styles["Normal"].BackColor = ColorSetting.Instance.ColorTextBackground;
            this.QuoteGrid_1.Styles["Normal"].ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            this.QuoteGrid_2.Styles["Normal"].BackColor = ColorSetting.Instance.ColorTextBackground;
            this.QuoteGrid_2.Styles["Normal"].ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            this.QuoteGrid_4.Styles["Normal"].BackColor = ColorSetting.Instance.ColorTextBackground;
            this.QuoteGrid_4.Styles["Normal"].ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            this.QuoteGrid_5.Styles["Normal"].BackColor = ColorSetting.Instance.ColorTextBackground;
            this.QuoteGrid_5.Styles["Normal"].ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
        }

        /// <summary>
        /// The packet of the symbol now shown. Buy_Click and Sell_Click change and send this same
        /// instance, which is also the object given to bestQuote.Packet and chart.Packet.
        /// </summary>
        TMessagePacket currentPacket;
        /// <summary>
        /// 切換商品
        /// </summary>
        public override void OnRecvMessage(TMessagePacket Packet)
        {
            // On failure the method returns before touching any state, so the form keeps showing
            // the previous symbol.
            if (!symbolHelper.RegistrySymbol(Packet, true, true, true))
            {
                MessageBox.Show("7405報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.currentPacket = Packet;

            #region 顯示買／賣價結算價試合量控制項設定

            // The check by Name makes sure the control is added only once, however many times the
            // symbol changes.
            if (!this.panelBest.Controls.ContainsKey(this.bestQuote.Name))
            {
                this.panelBest.Controls.Add(this.bestQuote);
                this.bestQuote.Dock = DockStyle.Fill;
            }

            this.bestQuote.Packet = Packet;
            this.bestQuote.SetSymbol();
            #endregion

            #region 顯示統計圖表
            if (!this.panel1.Controls.ContainsKey(this.chart.Name))
            {
                this.panel1.Controls.Add(this.chart);
                this.chart.Dock = DockStyle.Fill;
                this.chart.PriceAxisVisible = true;
                this.chart.ShowBottomLine = true;
                this.chart.ShowMidLine = true;
                this.chart.ShowTopLine = true;
            }

            this.chart.Packet = Packet;
            this.chart.SetSymbol();
            #endregion

            // Cleared so that no limits from the previous symbol are used. If the quote row is not
            // found below, QuoteGrid_OwnerDrawCell fills them in later while they are still 0.
            RefPrc = 0;
            TopPrc = 0;
            BtmPrc = 0;

            string PreviousSymbol = this.thisSymbol;

            this.thisSymbol = Packet.Symbol;
            Quote_Label.Text = lib.chg_option(this.thisSymbol);
            // The symbol is trimmed before filtering. Prices are cached only when exactly one row
            // matches; zero or several matches leave them at 0.
            DvDetal.RowFilter = "[Symbol] = '" + this.thisSymbol.Trim() + "'";
            if (DvDetal.Count == 1)
            {
                RefPrc = Convert.ToDouble(DvDetal[0]["ReferencePrice"]);
                TopPrc = Convert.ToDouble(DvDetal[0]["TopmostPrice"]);
                BtmPrc = Convert.ToDouble(DvDetal[0]["ButtommostPrice"]);
            }

            // When switching away from a bound symbol, GridTS is unbound and emptied down to its
            // header row. Its DataSource must be null, because tChartCheckDataSource binds the
            // grid only in that state.
            if (PreviousSymbol != "")
            {
                if (GridTS.DataSource != null)
                {
                    GridTS.DataSource = null;
                    GridTS.Clear(C1.Win.C1FlexGrid.ClearFlags.Content);
                    GridTS.Rows.Count = 1;
                    GridTS.Refresh();
                }
            }

            // Must be set before tChartCheckDataSource and SetGridFloatFormat, since both apply it
            // to price columns.
            strPriceFormat = lib.PriceFormat(Packet);
            // If ticks for the symbol are already loaded, a bind is tried at once instead of
            // waiting for the next notification.
            if (Global.DsTS.Tables[this.thisSymbol] != null &&
                Global.DsTS.Tables[this.thisSymbol].Rows.Count > 0)
            {
                this.tChartCheckDataSource(this.thisSymbol);
            }

            // Subscribes the callback under the symbol key. Delegates compare equal when they
            // share target and method, so scanning the invocation list stops this form from being
            // added twice. If the immediate attempt above already bound the grid, any later call
            // does nothing while GridTS.DataSource is set.
            if (ThreadCallBack.dictGotTS_7405.ContainsKey(this.thisSymbol))
            {
                bool flagIsExist = false;
                if (ThreadCallBack.dictGotTS_7405[this.thisSymbol] != null)
                {
                    foreach (var del in ThreadCallBack.dictGotTS_7405[this.thisSymbol].GetInvocationList())
                    {
                        if (del.Equals(new Global.EventHandlerArg1(this.tChartCheckDataSource)))
                        {
                            flagIsExist = true; break;
                        }
                    }
                }
                if (!flagIsExist)
                {
                    ThreadCallBack.dictGotTS_7405[this.thisSymbol]
                        += this.tChartCheckDataSource;
                }
            }
            else
            {
                ThreadCallBack.dictGotTS_7405.Add(
                    this.thisSymbol, this.tChartCheckDataSource);
            }

            // Starts from the form itself so that float columns in every nested quote grid get the
            // new price format.
            this.SetGridFloatFormat(this);

            // 記錄最後開啟的商品
            MDBPersonalSetting.SetMDBPersonalSetting("BRIVATIX7405Symbol"
                    , Packet.Symbol + ";" + Packet.MarketConnId + ";" + Packet.CommodityType);

            // Load builds its setting key from this.Name + "Symbol". That is "BRIVATIX7405Symbol"
            // while Name still holds its designer value. After this line Name becomes
            // "BRIVATIX7405|" plus the symbol, which is why the key above is written as a literal.
            this.Name = "BRIVATIX7405|" + this.thisSymbol;
            Logger.TraceLog(this.Name);
            base.OnRecvMessage(Packet);
        }

        /// <summary>
        /// Walks the control tree recursively. A control with children is only searched further; a
        /// childless control whose type name is C1FlexGrid has its float columns set to
        /// strPriceFormat. GridTS is skipped because ShowGrid formats its own columns.
        /// </summary>
        private void SetGridFloatFormat(Control iptControl)
        {
            foreach (Control item in iptControl.Controls)
            {
                if (item.Controls.Count > 0)
                    SetGridFloatFormat(item);
                else if (item.GetType().Name == "C1FlexGrid" && item.Name != "GridTS")
                {
                    for (int i = 0; i < ((C1.Win.C1FlexGrid.C1FlexGrid)item).Cols.Count; i++)
                    {
                        if (((C1.Win.C1FlexGrid.C1FlexGrid)item).Cols[i].DataType == typeof(float))
                            ((C1.Win.C1FlexGrid.C1FlexGrid)item).Cols[i].Format = this.strPriceFormat;
                    }
                }
            }
        }

        /// <summary>
        /// Binds GridTS to the symbol's tick table in Global.DsTS and builds its columns. It also
        /// caches the column indexes used by GridTS_OwnerDrawCell and turns on owner drawing.
        /// </summary>
        private void ShowGrid()
        {
            GridTS.DataSource = Global.DsTS.Tables[this.thisSymbol];

            // Each style is added only when missing, so a repeated call keeps the existing style.
            if (GridTS.Styles["TopPrc"] == null)
            {
                C1.Win.C1FlexGrid.CellStyle CST_TopPrc = GridTS.Styles.Add("TopPrc");
                CST_TopPrc.ForeColor = System.Drawing.Color.White;
                CST_TopPrc.BackColor = ColorSetting.Instance.ColorTopPrc;
            }
            if (GridTS.Styles["BtmPrc"] == null)
            {
                C1.Win.C1FlexGrid.CellStyle CST_BtmPrc = GridTS.Styles.Add("BtmPrc");
                CST_BtmPrc.ForeColor = System.Drawing.Color.White;
                CST_BtmPrc.BackColor = ColorSetting.Instance.ColorBtmPrc;
            }

            if (GridTS.Styles["Rising"] == null)
            {
                GridTS.Styles.Add("Rising").ForeColor = ColorSetting.Instance.ColorRising;
            }
            if (GridTS.Styles["Decline"] == null)
            {
                GridTS.Styles.Add("Decline").ForeColor = ColorSetting.Instance.ColorDecline;
            }

            int cnt1 = -1;
            this.GridTS.Cols.Add();
            cnt1++;
            this.GridTS.Cols[cnt1].Caption = "序號";
            this.GridTS.Cols[cnt1].Name = "SeqNo";
            this.GridTS.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            this.GridTS.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.GridTS.Cols[cnt1].Visible = false;

            this.GridTS.Cols.Add();
            cnt1++;
            this.GridTS.Cols[cnt1].Caption = "時間";
            this.GridTS.Cols[cnt1].Name = "Time";
            this.GridTS.Cols[cnt1].Width = 63;
            this.GridTS.Cols[cnt1].DataType = typeof(System.DateTime);
            this.GridTS.Cols[cnt1].Format = "HH:mm:ss";
            this.GridTS.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.GridTS.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            this.GridTS.Cols.Add();
            cnt1++;
            this.GridTS.Cols[cnt1].Caption = "委買價";
            this.GridTS.Cols[cnt1].Name = "BidPrc";
            this.GridTS.Cols[cnt1].DataType = typeof(float);
            this.GridTS.Cols[cnt1].Width = 59;
            this.GridTS.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            this.GridTS.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.GridTS.Cols[cnt1].StyleFixed.BackColor = Color.Pink;

            this.GridTS.Cols.Add();
            cnt1++;
            this.GridTS.Cols[cnt1].Caption = "委賣價";
            this.GridTS.Cols[cnt1].Name = "AskPrc";
            this.GridTS.Cols[cnt1].DataType = typeof(float);
            this.GridTS.Cols[cnt1].Width = 59;
            this.GridTS.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            this.GridTS.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.GridTS.Cols[cnt1].StyleFixed.BackColor = Color.LightBlue;

            this.GridTS.Cols.Add();
            cnt1++;
            this.GridTS.Cols[cnt1].Caption = "成交價";
            this.GridTS.Cols[cnt1].Name = "Prc";
            this.GridTS.Cols[cnt1].DataType = typeof(float);
            this.GridTS.Cols[cnt1].Width = 59;
            this.GridTS.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            this.GridTS.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            this.GridTS.Cols[cnt1].StyleFixed.BackColor = Color.Red;
            this.GridTS.Cols[cnt1].StyleFixed.ForeColor = Color.White;

            this.GridTS.Cols.Add();
            cnt1++;
            this.GridTS.Cols[cnt1].Caption = "單量";
            this.GridTS.Cols[cnt1].Name = "Sz";
            this.GridTS.Cols[cnt1].DataType = typeof(int);
            this.GridTS.Cols[cnt1].Width = 40;
            this.GridTS.Cols[cnt1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            this.GridTS.Cols[cnt1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // cnt1 is 5 after six columns, so the count becomes 6.
            this.GridTS.Cols.Count = (cnt1++) + 1;

            for (int i = 0; i < GridTS.Cols.Count; i++)
                if (GridTS.Cols[i].DataType == typeof(float))
                    GridTS.Cols[i].Format = this.strPriceFormat;

            // The indexes are found by column Name, so GridTS_OwnerDrawCell stays correct even if
            // the column order changes.
            for (int i = 0; i < GridTS.Cols.Count; i++)
            {
                switch (GridTS.Cols[i].Name)
                {
                    case "BidPrc": colBidPrc = i; break;
                    case "AskPrc": colAskPrc = i; break;
                    case "Prc": colPrc = i; break;
                    case "Sz": colSz = i; break;
                    default: break;
                }
            }

            GridTS.Styles["Normal"].BackColor = ColorSetting.Instance.ColorTextBackground;
            GridTS.Styles["Normal"].ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            // Owner drawing and its handler start only here, so colBidPrc and the other indexes
            // are always set before the handler reads them.
            GridTS.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            GridTS.OwnerDrawCell
                += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.GridTS_OwnerDrawCell);
        }

        /// <summary>
        /// Callback run through ThreadCallBack.dictGotTS_7405 with a symbol. It binds GridTS once
        /// enough ticks for the current symbol exist. A call for a symbol other than the current
        /// one, or arriving after the form is disposed, removes this handler from that symbol's
        /// entry and returns.
        /// </summary>
        private void tChartCheckDataSource(object iptSym)
        {
            if (this.IsDisposed || iptSym.ToString() != this.thisSymbol)
            {
                System.Collections.Generic.Dictionary<string, Global.EventHandlerArg1>
                    dictEvtHandler = ThreadCallBack.dictGotTS_7405;
                if (dictEvtHandler.ContainsKey(iptSym.ToString()))
                    dictEvtHandler[iptSym.ToString()] -=
                        new Global.EventHandlerArg1(this.tChartCheckDataSource);
                return;
            }

            // Runs only while the grid is unbound. After binding, later notifications do nothing.
            if (GridTS.DataSource == null)
            {
                if (Global.DsTS.Tables[this.thisSymbol] == null ||
                    Global.DsTS.Tables[this.thisSymbol].Rows.Count <= 0)
                    return;

                // Rows.Find looks up the Quote table by primary key, so that table must have a key
                // whose value is the symbol.
                DataRow dr = Global.Ds.Tables["Quote"].Rows.Find(this.thisSymbol);

                // The grid binds when the reference price is positive and the last tick's Vol has
                // reached 49/50 of CumVolume, using integer division. For CumVolume 1000: 1000 /
                // 50 * 49 = 980, so Vol must be at least 980. For CumVolume 30 the threshold is 0.
                // The casts unbox, so Vol must be stored as uint and CumVolume as int.
                if (dr != null && Convert.ToDouble(dr["ReferencePrice"]) > 0 &&
                    (uint)Global.DsTS.Tables[this.thisSymbol]
                    .Rows[Global.DsTS.Tables[this.thisSymbol].Rows.Count - 1]["Vol"]
                    >= (int)dr["CumVolume"] / 50 * 49)
                {
                    // Unsubscribes before ShowGrid, so no further notification rebinds or adds
                    // columns again.
                    System.Collections.Generic.Dictionary<string, Global.EventHandlerArg1>
                        dictEvtHandler = ThreadCallBack.dictGotTS_7405;
                    if (dictEvtHandler.ContainsKey(iptSym.ToString()))
                        dictEvtHandler[iptSym.ToString()] -=
                            new Global.EventHandlerArg1(this.tChartCheckDataSource);

                    ShowGrid();

                    // Calls the scroll handler by hand so a freshly bound grid jumps to its newest
                    // row when auto-scroll is on.
                    this.GridTS_AfterDataRefresh(
                        GridTS, new System.ComponentModel.ListChangedEventArgs(
                            ListChangedType.ItemAdded, GridTS.Rows.Count, -1));
                }
            }
        }

        /// <summary>
        /// Keeps the newest tick in view while chkScroll is checked. When the last row's bottom
        /// edge lies below the visible height, the vertical scroll position is set to minus that
        /// bottom edge, since C1FlexGrid expresses scrolling as negative offsets.
        /// </summary>
        private void GridTS_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            if (this.chkScroll.Checked && e.ListChangedType == ListChangedType.ItemAdded)
            {
                C1.Win.C1FlexGrid.C1FlexGrid GD = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                if (GD.Rows[GD.Rows.Count - 1].Bottom > GD.Height)
                {
                    Point P = GD.ScrollPosition;
                    P.Y = -GD.Rows[GD.Rows.Count - 1].Bottom;
                    GD.ScrollPosition = P;
                }
            }
        }

        private void Symbol_Set_Click(object sender, EventArgs e)
        {
            // Opens the modal symbol picker with this form as its argument. pic_Setup_Click does
            // the same.
            BRIVATIX_Symbol OrderForm = new BRIVATIX_Symbol(this);
            OrderForm.ShowDialog();
        }

        /// <summary>
        /// Colours GridTS cells. The size column is coloured by which side of the spread the trade
        /// hit. Price columns are coloured against the cached RefPrc, TopPrc and BtmPrc, and zero
        /// values are blanked.
        /// </summary>
        private void GridTS_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Row < ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed) return;
            // With bid 100 and ask 101, a trade at 100 gets Decline, a trade at 101 gets Rising,
            // and a trade at 100.5 keeps the default style. Conversion errors are swallowed and
            // leave the default style.
            if (e.Col == colSz)
            {
                try
                {
                    this.dPrice = Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, "Prc"]);
                    if (this.dPrice <= Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, "BidPrc"]))
                    {
                        e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["Decline"];
                    }
                    else if (this.dPrice >= Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, "AskPrc"]))
                    {
                        e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["Rising"];
                    }
                }
                catch (Exception)
                {

                }
            }
            else if (e.Col == colPrc || e.Col == colBidPrc || e.Col == colAskPrc)
            {
                // A zero price is drawn blank, and so is a trade price on a row whose size is 0.
                if (Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, e.Col]) == 0 ||
                    (e.Col == colPrc && Convert.ToInt32(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, "Sz"]) == 0))
                { e.Text = ""; return; }

                this.dPrice = Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, e.Col]);
                // With RefPrc 100, TopPrc 110 and BtmPrc 90: 110 gets TopPrc, 105 gets Rising, 95
                // gets Decline, 90 gets BtmPrc, and 100 keeps the default. While RefPrc is 0 no
                // positive price matches either branch.
                if (this.dPrice > this.RefPrc && this.RefPrc > 0)
                {
                    if (this.dPrice >= this.TopPrc && this.TopPrc > 0)
                    {
                        e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["TopPrc"];
                    }
                    else
                    {
                        e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["Rising"];
                    }
                }
                else if (this.dPrice < this.RefPrc)
                {
                    if (this.dPrice <= this.BtmPrc && this.BtmPrc > 0)
                    {
                        e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["BtmPrc"];
                    }
                    else
                    {
                        e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["Decline"];
                    }
                }
            }

        }

        /// <summary>
        /// Draw handler wired to QuoteGrid_1 and QuoteGrid_2. It reads the reference and limit
        /// prices straight from DvDetal[0] rather than from the cached fields.
        /// </summary>
        private void QuoteGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (e.Row < ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Rows.Fixed) return;

            string ColName = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Cols[e.Col].Name;
            switch (ColName)
            {
                #region Any Grid
                case "OpenPrice":
                case "HighestPrice":
                case "LowestPrice":
                case "Price":
                case "Diff":
                case "DiffPer":
                    // A zero value is shown as "--" in a contrasting colour, and no up or down
                    // styling is applied.
                    if (Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, e.Col]) == 0)
                    {
                        e.Text = "--";
                        e.Style.ForeColor = lib.ContrastColor(e.Style.BackColor);
                        return;
                    }
                    if (DvDetal.Count > 0 && Convert.ToDouble(DvDetal[0]["ReferencePrice"]) != 0)
                    {
                        double xx;
                        // Diff and DiffPer are compared using the row's current Price, so their
                        // arrow follows price against reference. The other columns compare their
                        // own cell value.
                        if (ColName == "Volume" || ColName == "Diff" || ColName == "DiffPer")
                            xx = Convert.ToDouble(DvDetal[0]["Price"]);
                        else
                            xx = Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, ColName]);
                        if (Convert.ToDouble(DvDetal[0]["ReferencePrice"]) < xx)
                        {
                            if (Convert.ToDouble(DvDetal[0]["TopmostPrice"]) > 0 && xx >= Convert.ToDouble(DvDetal[0]["TopmostPrice"]))
                                e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["TopPrc"];
                            else e.Style.ForeColor = ColorSetting.Instance.ColorRising;

                            switch (ColName)
                            {
                                case "Diff": e.Text = "▲" + e.Text; break;
                                case "DiffPer": e.Text = "▲" + e.Text + "%"; break;
                                default: break;
                            }
                        }
                        else if (Convert.ToDouble(DvDetal[0]["ReferencePrice"]) > xx)
                        {
                            if (Convert.ToDouble(DvDetal[0]["ButtommostPrice"]) > 0 && xx <= Convert.ToDouble(DvDetal[0]["ButtommostPrice"]))
                                e.Style = ((C1.Win.C1FlexGrid.C1FlexGrid)sender).Styles["BtmPrc"];
                            else e.Style.ForeColor = ColorSetting.Instance.ColorDecline;

                            switch (ColName)
                            {
                                // The minus sign is replaced by the arrow. For example, Diff text
                                // "-2" becomes "▼2", and DiffPer "-1.25" becomes "▼1.25%".
                                case "Diff": e.Text = "▼" + e.Text.Replace("-", ""); break;
                                case "DiffPer": e.Text = "▼" + e.Text.Replace("-", "") + "%"; break;
                                default: break;
                            }
                        }
                        else
                            e.Style.ForeColor = lib.ContrastColor(e.Style.BackColor);
                    }
                    break;
                #endregion
                case "ReferencePrice":
                case "PreviousVolume":
                case "OpenInterest":
                    // Fills the cached prices while they are still 0, for example when the quote
                    // row was missing at symbol switch time. GridTS_OwnerDrawCell relies on these
                    // cached values.
                    if (RefPrc == 0)
                    {
                        RefPrc = Convert.ToDouble(DvDetal[0]["ReferencePrice"]);
                        TopPrc = Convert.ToDouble(DvDetal[0]["TopmostPrice"]);
                        BtmPrc = Convert.ToDouble(DvDetal[0]["ButtommostPrice"]);
                    }
                    if (Convert.ToDouble(((C1.Win.C1FlexGrid.C1FlexGrid)sender)[e.Row, ColName]) == 0)
                        e.Text = "--";
                    e.Style.ForeColor = lib.ContrastColor(e.Style.BackColor);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Turns the current packet into a buy order at the best ask. When chk7205 is checked, the
        /// order goes to a single reused BRIVATIX72052 window; otherwise it goes to
        /// Global.frmMain.OpenForm. Sell_Click mirrors this with side "S" and the best bid.
        /// </summary>
        private void Buy_Click(object sender, EventArgs e)
        {
            if (currentPacket == null)
                return;
            currentPacket.FormID = "";
            currentPacket.Type = "B";
            currentPacket.Price = this.bestQuote.AskPrc;
            currentPacket.Status = "Order";

            if (chk7205.Checked)
            {
                // A new window is shown before SetSymbol is called and is then owned by this form.
                // A live window is only given the new packet and focused.
                if (this.frm7205 == null || this.frm7205.IsDisposed)
                {
                    frm7205 = new BRIVATIX72052();
                    frm7205.TopMost = false;
                    frm7205.SetFormsTab(Global.frmMain.FFormsTab);
                    frm7205.Show();
                    frm7205.SetSymbol(currentPacket);
                    frm7205.TopLevel = true;
                    frm7205.Owner = this;
// ReSharper disable once RedundantJumpStatement
                    return;
                }
                else
                {
                    frm7205.SetSymbol(currentPacket);
                    frm7205.Focus();
                }
// ReSharper disable once RedundantJumpStatement
                return;
            }
            Global.frmMain.OpenForm(currentPacket);
        }

        /// <summary>
        /// Mirror of Buy_Click. It marks the packet as side "S" priced at bestQuote.BidPrc.
        /// </summary>
        private void Sell_Click(object sender, EventArgs e)
        {
            if (currentPacket == null)
                return;
            currentPacket.FormID = "";
            currentPacket.Type = "S";
            currentPacket.Price = this.bestQuote.BidPrc;
            currentPacket.Status = "Order";

            if (chk7205.Checked)
            {
                if (this.frm7205 == null || this.frm7205.IsDisposed)
                {
                    frm7205 = new BRIVATIX72052();
                    frm7205.TopMost = false;
                    frm7205.SetFormsTab(Global.frmMain.FFormsTab);
                    frm7205.Show();
                    frm7205.SetSymbol(currentPacket);
                    frm7205.TopLevel = true;
                    frm7205.Owner = this;
                    // ReSharper disable once RedundantJumpStatement
                    return;
                }
                else
                {
                    frm7205.SetSymbol(currentPacket);
                    frm7205.Focus();
                }
                // ReSharper disable once RedundantJumpStatement
                return;
            }
            Global.frmMain.OpenForm(currentPacket);
        }

        private void pic_Setup_Click(object sender, EventArgs e)
        {
            BRIVATIX_Symbol Form_obj = new BRIVATIX_Symbol(this);
            Form_obj.ShowDialog();
        }

        private void Buy_Move(object sender, EventArgs e)
        {
            // Buy is docked right, so its position moves whenever the header resizes. The label is
            // resized to end where chk7205 begins.
            Quote_Label.Width = chk7205.Left;
        }

        private void chkScroll_CheckedChanged(object sender, EventArgs e)
        {
            // Growing and shrinking the height by one forces a layout pass after the scroll bar
            // setting changes.
            this.Height++;
            // With auto-scroll off, the user gets a vertical scroll bar. With it on, the bar is
            // hidden and the grid jumps straight to the last row.
            if (!this.chkScroll.Checked)
            {
                this.GridTS.ScrollBars = ScrollBars.Vertical;
            }
            else
            {
                this.GridTS.ScrollBars = ScrollBars.None;

                this.GridTS_AfterDataRefresh(this.GridTS, new ListChangedEventArgs(
                    ListChangedType.ItemAdded, GridTS.Rows.Count - 1, -1));
            }
            this.Height--;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        ///// <summary>
        ///// 設計工具支援所需的方法 - 請勿使用程式碼編輯器
        ///// 修改這個方法的內容。
        ///// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7405));
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Quote_Label = new System.Windows.Forms.Label();
            this.chk7205 = new System.Windows.Forms.CheckBox();
            this.chkScroll = new System.Windows.Forms.CheckBox();
            this.Sell = new System.Windows.Forms.Button();
            this.Buy = new System.Windows.Forms.Button();
            this.pic_Setup = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.GridTS = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panelBest = new System.Windows.Forms.Panel();
            this.QuoteGrid_5 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.QuoteGrid_4 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.QuoteGrid_3 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.QuoteGrid_2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.QuoteGrid_1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Setup)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridTS)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(427, 437);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.Quote_Label);
            this.panel2.Controls.Add(this.chk7205);
            this.panel2.Controls.Add(this.chkScroll);
            this.panel2.Controls.Add(this.Sell);
            this.panel2.Controls.Add(this.Buy);
            this.panel2.Controls.Add(this.pic_Setup);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(421, 21);
            this.panel2.TabIndex = 9;
            // 
            // Quote_Label
            // 
            this.Quote_Label.BackColor = System.Drawing.Color.White;
            this.Quote_Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Quote_Label.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Quote_Label.Location = new System.Drawing.Point(0, 0);
            this.Quote_Label.Name = "Quote_Label";
            this.Quote_Label.Size = new System.Drawing.Size(170, 21);
            this.Quote_Label.TabIndex = 8;
            this.Quote_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chk7205
            // 
            this.chk7205.AutoSize = true;
            this.chk7205.BackColor = System.Drawing.Color.Black;
            this.chk7205.Checked = true;
            this.chk7205.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk7205.Dock = System.Windows.Forms.DockStyle.Right;
            this.chk7205.ForeColor = System.Drawing.Color.White;
            this.chk7205.Location = new System.Drawing.Point(170, 0);
            this.chk7205.Name = "chk7205";
            this.chk7205.Size = new System.Drawing.Size(96, 21);
            this.chk7205.TabIndex = 10;
            this.chk7205.Text = "買賣使用7205";
            this.chk7205.UseVisualStyleBackColor = false;
            // 
            // chkScroll
            // 
            this.chkScroll.AutoSize = true;
            this.chkScroll.BackColor = System.Drawing.Color.Black;
            this.chkScroll.Checked = true;
            this.chkScroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkScroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkScroll.ForeColor = System.Drawing.Color.White;
            this.chkScroll.Location = new System.Drawing.Point(266, 0);
            this.chkScroll.Name = "chkScroll";
            this.chkScroll.Size = new System.Drawing.Size(48, 21);
            this.chkScroll.TabIndex = 9;
            this.chkScroll.Text = "捲動";
            this.chkScroll.UseVisualStyleBackColor = false;
            this.chkScroll.CheckedChanged += new System.EventHandler(this.chkScroll_CheckedChanged);
            // 
            // Sell
            // 
            this.Sell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Sell.Dock = System.Windows.Forms.DockStyle.Right;
            this.Sell.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Sell.Location = new System.Drawing.Point(314, 0);
            this.Sell.Name = "Sell";
            this.Sell.Size = new System.Drawing.Size(32, 21);
            this.Sell.TabIndex = 6;
            this.Sell.Text = "賣";
            this.Sell.Click += new System.EventHandler(this.Sell_Click);
            // 
            // Buy
            // 
            this.Buy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Buy.Dock = System.Windows.Forms.DockStyle.Right;
            this.Buy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.Buy.Location = new System.Drawing.Point(346, 0);
            this.Buy.Name = "Buy";
            this.Buy.Size = new System.Drawing.Size(32, 21);
            this.Buy.TabIndex = 5;
            this.Buy.Text = "買";
            this.Buy.Click += new System.EventHandler(this.Buy_Click);
            this.Buy.Move += new System.EventHandler(this.Buy_Move);
            // 
            // pic_Setup
            // 
            this.pic_Setup.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            this.pic_Setup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_Setup.Dock = System.Windows.Forms.DockStyle.Right;
            this.pic_Setup.Location = new System.Drawing.Point(378, 0);
            this.pic_Setup.Name = "pic_Setup";
            this.pic_Setup.Size = new System.Drawing.Size(43, 21);
            this.pic_Setup.TabIndex = 7;
            this.pic_Setup.TabStop = false;
            this.pic_Setup.Click += new System.EventHandler(this.pic_Setup_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(421, 403);
            this.panel1.TabIndex = 8;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(427, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 437);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.GridTS);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(430, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(298, 437);
            this.panel3.TabIndex = 6;
            // 
            // GridTS
            // 
            this.GridTS.AllowEditing = false;
            this.GridTS.AutoResize = false;
            this.GridTS.BackColor = System.Drawing.SystemColors.Window;
            this.GridTS.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.GridTS.ColumnInfo = "10,0,0,0,0,120,Columns:";
            this.GridTS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridTS.ExtendLastCol = true;
            this.GridTS.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GridTS.ForeColor = System.Drawing.SystemColors.WindowText;
            this.GridTS.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.GridTS.Location = new System.Drawing.Point(0, 189);
            this.GridTS.Name = "GridTS";
            this.GridTS.Rows.Count = 1;
            this.GridTS.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.GridTS.ScrollTrack = false;
            this.GridTS.Size = new System.Drawing.Size(298, 248);
            this.GridTS.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("GridTS.Styles"));
            this.GridTS.TabIndex = 2;
            this.GridTS.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.GridTS_AfterDataRefresh);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panelBest);
            this.panel4.Controls.Add(this.QuoteGrid_5);
            this.panel4.Controls.Add(this.QuoteGrid_4);
            this.panel4.Controls.Add(this.QuoteGrid_3);
            this.panel4.Controls.Add(this.QuoteGrid_2);
            this.panel4.Controls.Add(this.QuoteGrid_1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(298, 189);
            this.panel4.TabIndex = 3;
            // 
            // panelBest
            // 
            this.panelBest.Location = new System.Drawing.Point(0, 77);
            this.panelBest.Name = "panelBest";
            this.panelBest.Size = new System.Drawing.Size(232, 110);
            this.panelBest.TabIndex = 7;
            // 
            // QuoteGrid_5
            // 
            this.QuoteGrid_5.AllowEditing = false;
            this.QuoteGrid_5.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.QuoteGrid_5.AutoResize = false;
            this.QuoteGrid_5.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteGrid_5.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteGrid_5.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.QuoteGrid_5.ExtendLastCol = true;
            this.QuoteGrid_5.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteGrid_5.Location = new System.Drawing.Point(234, 151);
            this.QuoteGrid_5.Name = "QuoteGrid_5";
            this.QuoteGrid_5.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteGrid_5.Size = new System.Drawing.Size(63, 36);
            this.QuoteGrid_5.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteGrid_5.Styles"));
            this.QuoteGrid_5.TabIndex = 6;
            // 
            // QuoteGrid_4
            // 
            this.QuoteGrid_4.AllowEditing = false;
            this.QuoteGrid_4.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.QuoteGrid_4.AutoResize = false;
            this.QuoteGrid_4.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteGrid_4.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteGrid_4.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.QuoteGrid_4.ExtendLastCol = true;
            this.QuoteGrid_4.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteGrid_4.Location = new System.Drawing.Point(234, 114);
            this.QuoteGrid_4.Name = "QuoteGrid_4";
            this.QuoteGrid_4.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteGrid_4.Size = new System.Drawing.Size(63, 37);
            this.QuoteGrid_4.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteGrid_4.Styles"));
            this.QuoteGrid_4.TabIndex = 5;
            // 
            // QuoteGrid_3
            // 
            this.QuoteGrid_3.AllowEditing = false;
            this.QuoteGrid_3.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.QuoteGrid_3.AutoResize = false;
            this.QuoteGrid_3.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteGrid_3.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteGrid_3.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.QuoteGrid_3.ExtendLastCol = true;
            this.QuoteGrid_3.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteGrid_3.Location = new System.Drawing.Point(234, 77);
            this.QuoteGrid_3.Name = "QuoteGrid_3";
            this.QuoteGrid_3.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteGrid_3.Size = new System.Drawing.Size(63, 37);
            this.QuoteGrid_3.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteGrid_3.Styles"));
            this.QuoteGrid_3.TabIndex = 4;
            // 
            // QuoteGrid_2
            // 
            this.QuoteGrid_2.AllowEditing = false;
            this.QuoteGrid_2.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.QuoteGrid_2.AutoResize = false;
            this.QuoteGrid_2.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteGrid_2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteGrid_2.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.QuoteGrid_2.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.QuoteGrid_2.ExtendLastCol = true;
            this.QuoteGrid_2.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteGrid_2.Location = new System.Drawing.Point(0, 38);
            this.QuoteGrid_2.Name = "QuoteGrid_2";
            this.QuoteGrid_2.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteGrid_2.Size = new System.Drawing.Size(297, 37);
            this.QuoteGrid_2.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteGrid_2.Styles"));
            this.QuoteGrid_2.TabIndex = 3;
            this.QuoteGrid_2.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.QuoteGrid_OwnerDrawCell);
            // 
            // QuoteGrid_1
            // 
            this.QuoteGrid_1.AllowEditing = false;
            this.QuoteGrid_1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.QuoteGrid_1.AutoResize = false;
            this.QuoteGrid_1.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteGrid_1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteGrid_1.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.QuoteGrid_1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.QuoteGrid_1.ExtendLastCol = true;
            this.QuoteGrid_1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteGrid_1.Location = new System.Drawing.Point(0, 0);
            this.QuoteGrid_1.Name = "QuoteGrid_1";
            this.QuoteGrid_1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteGrid_1.Size = new System.Drawing.Size(297, 37);
            this.QuoteGrid_1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteGrid_1.Styles"));
            this.QuoteGrid_1.TabIndex = 1;
            this.QuoteGrid_1.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.QuoteGrid_OwnerDrawCell);
            // 
            // BRIVATIX7405
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(728, 437);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7405";
            this.Text = "BRIVATIX[7405]即時走勢";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7405_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX7405_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Setup)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridTS)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid_1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Splitter splitter1;
        private C1.Win.C1FlexGrid.C1FlexGrid QuoteGrid_1;
        private C1.Win.C1FlexGrid.C1FlexGrid QuoteGrid_2;
        private C1.Win.C1FlexGrid.C1FlexGrid QuoteGrid_3;
        private C1.Win.C1FlexGrid.C1FlexGrid QuoteGrid_4;
        private C1.Win.C1FlexGrid.C1FlexGrid QuoteGrid_5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel1;
        private ContextMenu contextMenu1;

        private C1.Win.C1FlexGrid.C1FlexGrid GridTS;

        /// <summary>
        /// Column indexes in GridTS, filled by ShowGrid and compared with e.Col in
        /// GridTS_OwnerDrawCell.
        /// </summary>
        private int colBidPrc;
        private int colAskPrc;
        private int colPrc;
        private int colSz;

        private System.Windows.Forms.Panel panelBest;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chkScroll;
        private PictureBox pic_Setup;
        private Button Sell;
        private Button Buy;
        private Label Quote_Label;
        private TableLayoutPanel tableLayoutPanel1;
        private CheckBox chk7205;

        /// <summary>
        /// Kept between clicks, so Buy and Sell reuse one window until it is disposed.
        /// </summary>
        private BRIVATIX72052 frm7205;

        /// <summary>
        /// Scratch value shared by the GridTS_OwnerDrawCell branches; it holds the price being
        /// compared.
        /// </summary>
        private double dPrice;
    }
}
