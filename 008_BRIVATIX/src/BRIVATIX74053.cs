/*
 * Shows a live tick-by-tick trade list for one symbol in a C1FlexGrid, with two possible data
 * sources. When 只收即時 is on and the symbol is not foreign, the form builds its own table Dt one row
 * per L1 quote callback (Quote_ItemChanged, then L1_ItemChangeed, then UIRefresh, optionally
 * through a background queue thread). Otherwise it binds to the symbol's table in Global.DsTS and
 * waits, through tChartCheckDataSource, until that table has nearly caught up with the quote's
 * cumulative volume. SelectSymbol registers the symbol and calls SetOnlyRuntime, which picks the
 * source and calls ShowGrid to build columns, styles and owner-draw colouring. SyncColIndex must
 * run after any column change, because cell colouring reads cells through the cached column
 * indices.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    /// <summary>
    /// 即時 Tick 成交明細表
    /// </summary>
    public class BRIVATIX74053 : BRIVATIX.TBrivatixForm
    {
        //私有變數
        private double RefPrc = 0, TopPrc = 0, BtmPrc = 0;
        /// <summary>
        /// View the grid is bound to: either Dt.DefaultView in live-only mode or the DefaultView of
        /// the symbol's Global.DsTS table; it is null right after a symbol change.
        /// </summary>
        private DataView TS;
        /// <summary>
        /// Grid column positions found by name in SyncColIndex; they go stale if columns move and
        /// SyncColIndex has not run since.
        /// </summary>
        private Int32 colBidPrc, colAskPrc, colPrc, colSz;
        private TMessagePacket _Packet = null;
        /// <summary>
        /// Scratch value shared by the colouring branches of GridTS_OwnerDrawCell.
        /// </summary>
        private double dPrice;
        /// <summary>
        /// From the 提示-大於n口 setting; 0 turns the sound alert off.
        /// </summary>
        private int notifyLot;
        /// <summary>
        /// Running row number written into Dt; reset to 0 whenever SetOnlyRuntime restarts the live
        /// table.
        /// </summary>
        private uint SeqNo;
        private Thread l1Thread;
        /// <summary>
        /// Set once per queued quote so the dequeue thread wakes from WaitOne.
        /// </summary>
        private AutoResetEvent l1Reset;
        /// <summary>
        /// Delegate that ItemDequeueL1 hands to BeginInvoke; it points at UIRefresh.
        /// </summary>
        private Global.EventHandlerArg4 UIItemChanged;
        private string thisSymbol = "";
        /// <summary>
        /// Numeric format applied to every Single column in ShowGrid; set per symbol in
        /// SelectSymbol.
        /// </summary>
        private string strPriceFormat = "0";
        /// <summary>
        /// Highest cumulative volume accepted so far. UIRefresh drops any quote whose Vol is not
        /// greater than this value.
        /// </summary>
        private int LastVol;
        /// <summary>
        /// Quote row cached by UIRefresh on first use and cleared when the live table restarts.
        /// </summary>
        private DataRow rowQuote = null;
        /// <summary>
        /// Local tick table for live-only mode. Its columns are created once, and the table is
        /// cleared and reused on each symbol change.
        /// </summary>
        private DataTable Dt = new DataTable();
        private RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();
        private string notifyWav = "";
        private double dPriceUnit = 1;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private C1.Win.C1FlexGrid.C1FlexGrid GridTS;
        /// <summary>
        /// Quotes waiting for the UI thread when the separate-thread option is on.
        /// </summary>
        private Queue<YesClntSymL1> l1Queue = new Queue<YesClntSymL1>(512);
        private ContextMenu contextMenu2;
        private Panel panel1;
        public UserControls.CommoditySelect commoditySelect1;
        private Button btnSetting;

        /// <summary>
        /// #公開事件、方法和屬性
        /// </summary>
        public BRIVATIX74053()
            : base()
        {
            this.Is顯示右上小框 = false;
            InitializeComponent();

            // Hooks the grid and contextMenu2 through the base form; the menu's 欄位設定 item is
            // handled in OnContactMenuClick.
            this.AddFlexGridEvent(this.GridTS, null, this.contextMenu2);

            // With the separate-thread option, L1_ItemChangeed queues the quotes and this thread
            // hands them to UIRefresh on the form's thread (as MiniTradePlus does); closing the
            // form stops it and takes the form off FormThreadList.
            if (Global.isMini開啟用獨立Thread)
            {
                // Assigned before the thread starts, because the thread passes this delegate to
                // BeginInvoke.
                UIItemChanged = UIRefresh;
                l1Reset = new AutoResetEvent(false);
                l1Thread = new Thread(new ThreadStart(ItemDequeueL1));
                // Background thread, so it does not keep the process alive after the main thread
                // ends.
                l1Thread.IsBackground = true;
                l1Thread.Start();
                Global.FormThreadList.Add(this);
            }
        }

        private void BRIVATIX74053_Load(object sender, EventArgs e)
        {
            // Saved settings are loaded first so the SettingItem rows read below hold the stored
            // values.
            this.LoadFormSetting();

            this.SetFlexGrid = GridTS;
            // The handler is attached before the saved symbol is replayed into commoditySelect1,
            // so any ChangeSymbolEven raised by that call reaches SelectSymbol.
            commoditySelect1.ChangeSymbolEven += new  BRIVATIX.UserControls.ChangeSymbol(commoditySelect1_ChangeSymbolEven);
            SettingInit(false);
            // Looks for the SelectSymbol item written by BRIVATIX74053_FormClosing.
            foreach (DataRow dr in SettingItem.Rows)
            {
                string itemText = dr["ItemText"].ToString();
                if (itemText == "SelectSymbol")
                {
                    commoditySelect1.SetSymbol(dr["ItemValue"].ToString());
                }
            }
            // Applies font, colours, sort order and the alert values after the symbol is restored.
            this.TitleBarButton_SettingChange();
        }

        void commoditySelect1_ChangeSymbolEven(TMessagePacket packet)
        {
            this.SelectSymbol(packet);
        }

        /// <summary>
        /// 設定商品代號
        /// </summary>
        /// <param name="Packet">商品內容</param>
        public void SetSymbol(TMessagePacket Packet)
        {
            // Goes through the selector control instead of calling SelectSymbol, so the control
            // shows the same symbol the form uses.
            this.commoditySelect1.SetSymbol(Packet.Symbol);
        }

        private void SelectSymbol(TMessagePacket Packet)
        {
            _Packet = Packet;
            // Unbinds and empties the grid, keeping one fixed header row, so rows of the previous
            // symbol do not stay on screen.
            if (GridTS.DataSource != null)
            {
                GridTS.DataSource = null;
                TS = null;
                GridTS.Clear(C1.Win.C1FlexGrid.ClearFlags.Content);
                GridTS.Rows.Count = 1;
                GridTS.Refresh();
            }

            // The third argument is true exactly when SetOnlyRuntime will take the Global.DsTS
            // path, that is, when live-only is off or the symbol is foreign.
            if (!symbolHelper.RegistrySymbol(Packet, false, !this.GetSettingItem<bool>("只收即時") || this._Packet.IsForeign, false))
            {
                MessageBox.Show("74053報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On failure thisSymbol and the price limits keep the previous symbol's values;
                // only _Packet has changed.
                return;
            }

            // Cleared so the previous symbol's limits never colour the new one. If the Quote row
            // is missing they stay 0, and colouring retries the lookup later.
            RefPrc = TopPrc = BtmPrc = 0;
            thisSymbol = Packet.Symbol; //將 Symbol 記憶起來
            this.Name = "BRIVATIX74053." + thisSymbol;
            DataRow quoteRow = Global.Ds.Tables["Quote"].Rows.Find(Packet.Symbol);
            if (quoteRow != null)
            {
                RefPrc = (double)quoteRow["ReferencePrice"];
                TopPrc = (double)quoteRow["TopmostPrice"];
                BtmPrc = (double)quoteRow["ButtommostPrice"];
            }

            // The format must be known before SetOnlyRuntime, because ShowGrid applies it to the
            // price columns.
            strPriceFormat = lib.PriceFormat(Packet);
            SetOnlyRuntime();
        }

        //行資料更新完成後, 調整捲軸位置
        private void GridTS_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Only row additions move the view; other list changes leave the scroll position
            // alone.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                C1FlexGrid GridTmp = (C1FlexGrid)sender;

                if (this.GetSettingItem<bool>("最新價在下"))
                {
                    // With newest at the bottom, the view scrolls only once the last row reaches
                    // past the visible height; Y is set to minus that row's bottom edge to move
                    // the view toward the end.
                    if (GridTmp.Rows[GridTmp.Rows.Count - 1].Bottom > GridTmp.Height)
                    {
                        Point po = GridTmp.ScrollPosition;
                        po.Y = -GridTmp.Rows[GridTmp.Rows.Count - 1].Bottom;
                        GridTmp.ScrollPosition = po;
                    }
                }
                else
                {
                    // With newest at the top, the view goes back to the first row.
                    Point po = GridTmp.ScrollPosition;
                    po.Y = 0;
                    GridTmp.ScrollPosition = po;
                }
            }
        }

        //依變化設定 字梯顏色
        private void GridTS_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Header rows keep their own fixed style.
            if (e.Row < ((C1FlexGrid)sender).Rows.Fixed)
            {
                return;
            }

            // Starts every data cell from Default so a style chosen for an earlier cell is not
            // carried over.
            e.Style = GridTS.Styles["Default"];

            // Size is coloured by where the trade price sits against the bid and ask. Example: bid
            // 100, ask 101, price 100 gives Decline; price 101 gives Rising; a price between them
            // stays Default.
            if (e.Col == colSz)
            {
                try
                {
                    dPrice = Convert.ToDouble(GridTS[e.Row, colPrc]);
                    if (dPrice <= Convert.ToDouble(GridTS[e.Row, colBidPrc]))
                    {
                        e.Style = GridTS.Styles["Decline"];
                    }
                    else if (dPrice >= Convert.ToDouble(GridTS[e.Row, colAskPrc]))
                    {
                        e.Style = GridTS.Styles["Rising"];
                    }
                }
                catch (Exception)
                {
                }
            }
            else if ((e.Col == colPrc) || (e.Col == colBidPrc) || (e.Col == colAskPrc))
            {
                // Zero prices are shown blank, and the trade price is also blank on rows whose
                // size is 0.
                if ((Convert.ToDouble(GridTS[e.Row, e.Col]) == 0) || (e.Col == colPrc && Convert.ToInt32(GridTS[e.Row, colSz]) == 0))
                {
                    e.Text = "";
                    return;
                }
                if (RefPrc == 0)
                {
                    DataRow quoteRow = Global.Ds.Tables["Quote"].Rows.Find(thisSymbol);
                    if (quoteRow != null)
                    {
                        RefPrc = (double)quoteRow["ReferencePrice"];
                        TopPrc = (double)quoteRow["TopmostPrice"];
                        BtmPrc = (double)quoteRow["ButtommostPrice"];
                    }
                }
                // Coloured against the reference price. Example: reference 50 and top 55, so 55
                // gives TopPrc and 53 gives Rising; a price equal to the reference keeps Default.
                // Limit styles apply only when that limit is above 0.
                if (RefPrc > 0)
                {
                    dPrice = Convert.ToDouble(GridTS[e.Row, e.Col]);

                    if (dPrice > RefPrc)
                    {
                        if (dPrice >= TopPrc && TopPrc > 0)
                        {
                            e.Style = GridTS.Styles["TopPrc"];
                        }
                        else
                        {
                            e.Style = GridTS.Styles["Rising"];
                        }
                    }
                    else if (dPrice < RefPrc)
                    {
                        if (dPrice <= BtmPrc && BtmPrc > 0)
                        {
                            e.Style = GridTS.Styles["BtmPrc"];
                        }
                        else
                        {
                            e.Style = GridTS.Styles["Decline"];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 將欄位初首化成設定值
        /// </summary>
        private void ShowGrid()
        {
            // The sort is set before binding, so the first draw already has the wanted row order.
            SetTsOrder();
            GridTS.DataSource = TS;
            GridTS.Styles["Fixed"].Font = new Font("新細明體", 10, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(136)));
            // Each style is created only if missing, so its colours come from ColorSetting at the
            // first ShowGrid call and are not changed by later calls.
            if (GridTS.Styles["TopPrc"] == null)
            {
                CellStyle style = GridTS.Styles.Add("TopPrc");
                style.ForeColor = System.Drawing.Color.White;
                style.BackColor = ColorSetting.Instance.ColorTopPrc;
            }
            if (GridTS.Styles["BtmPrc"] == null)
            {
                CellStyle style = GridTS.Styles.Add("BtmPrc");
                style.ForeColor = System.Drawing.Color.White;
                style.BackColor = ColorSetting.Instance.ColorBtmPrc;
            }
            if (GridTS.Styles["Rising"] == null)
            {
                CellStyle style = GridTS.Styles.Add("Rising");
                style.ForeColor = ColorSetting.Instance.ColorRising;
                style.BackColor = ColorSetting.Instance.ColorTextBackground;
            }
            if (GridTS.Styles["Decline"] == null)
            {
                CellStyle style = GridTS.Styles.Add("Decline");
                style.ForeColor = ColorSetting.Instance.ColorDecline;
                style.BackColor = ColorSetting.Instance.ColorTextBackground;
            }
            if (GridTS.Styles["Default"] == null)
            {
                CellStyle style = GridTS.Styles.Add("Default");
                style.BackColor = ColorSetting.Instance.ColorTextBackground;
                style.ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            }

            // Columns are built in a fixed order: SeqNo, Time, BidPrc, AskPrc, Prc, Sz, Vol. Their
            // names match the Dt columns and the names SyncColIndex and the resize code look for.
            int idx = -1;

            GridTS.Cols.Add();
            idx++;
            GridTS.Cols[idx].Caption = "序號";
            GridTS.Cols[idx].Name = "SeqNo";
            GridTS.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
            GridTS.Cols[idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            // The sequence number is kept for the data but not shown.
            GridTS.Cols[idx].Visible = false;

            GridTS.Cols.Add();
            idx++;
            GridTS.Cols[idx].Caption = "時間";
            GridTS.Cols[idx].Name = "Time";
            GridTS.Cols[idx].Width = 120;
            GridTS.Cols[idx].DataType = typeof(System.DateTime);
            GridTS.Cols[idx].Format = "HH:mm:ss";
            GridTS.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
            GridTS.Cols[idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            GridTS.Cols[idx].StyleFixed.ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            GridTS.Cols[idx].StyleFixed.BackColor = ColorSetting.Instance.ColorTextBackground;

            GridTS.Cols.Add();
            idx++;
            GridTS.Cols[idx].Caption = "委買價";
            GridTS.Cols[idx].Name = "BidPrc";
            GridTS.Cols[idx].DataType = typeof(Single);
            GridTS.Cols[idx].Width = 55;
            GridTS.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
            GridTS.Cols[idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            GridTS.Cols[idx].StyleFixed.BackColor = Color.Pink;

            GridTS.Cols.Add();
            idx++;
            GridTS.Cols[idx].Caption = "委賣價";
            GridTS.Cols[idx].Name = "AskPrc";
            GridTS.Cols[idx].DataType = typeof(Single);
            GridTS.Cols[idx].Width = 55;
            GridTS.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
            GridTS.Cols[idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            GridTS.Cols[idx].StyleFixed.BackColor = Color.LightBlue;

            GridTS.Cols.Add();
            idx++;
            GridTS.Cols[idx].Caption = "成交價";
            GridTS.Cols[idx].Name = "Prc";
            GridTS.Cols[idx].DataType = typeof(Single);
            GridTS.Cols[idx].Width = 55;
            GridTS.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
            GridTS.Cols[idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            GridTS.Cols[idx].StyleFixed.BackColor = Color.Red;
            GridTS.Cols[idx].StyleFixed.ForeColor = Color.White;

            GridTS.Cols.Add();
            idx++;
            GridTS.Cols[idx].Caption = "單量";
            GridTS.Cols[idx].Name = "Sz";
            GridTS.Cols[idx].DataType = typeof(Int32);
            GridTS.Cols[idx].Width = 40;
            GridTS.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
            GridTS.Cols[idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            GridTS.Cols[idx].StyleFixed.ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            GridTS.Cols[idx].StyleFixed.BackColor = ColorSetting.Instance.ColorTextBackground;

            GridTS.Cols.Add();
            idx++;
            GridTS.Cols[idx].Caption = "總量";
            GridTS.Cols[idx].Name = "Vol";
            GridTS.Cols[idx].DataType = typeof(Int32);
            GridTS.Cols[idx].Width = 40;
            GridTS.Cols[idx].TextAlign = TextAlignEnum.RightCenter;
            GridTS.Cols[idx].TextAlignFixed = TextAlignEnum.CenterCenter;
            GridTS.Cols[idx].StyleFixed.ForeColor = lib.ContrastColor(ColorSetting.Instance.ColorTextBackground);
            GridTS.Cols[idx].StyleFixed.BackColor = ColorSetting.Instance.ColorTextBackground;

            // Sets the count to 7, dropping any columns beyond the ones defined here.
            GridTS.Cols.Count = ++idx;
            // Price columns are the only Single columns, so this applies the symbol's price format
            // to exactly those.
            for (int i = 0; i < GridTS.Cols.Count; i++)
            {
                if (GridTS.Cols[i].DataType == typeof(Single))
                    GridTS.Cols[i].Format = strPriceFormat;
            }
            // Runs before SyncColIndex, so the cached indices match the columns as
            // TChangeStyleForm.ModifyField leaves them.
            TChangeStyleForm f = new TChangeStyleForm(GridTS, false);
            f.ModifyField();

            SyncColIndex();

            // The DrawMode check means repeated ShowGrid calls attach the owner-draw handler only
            // once.
            if (GridTS.DrawMode != DrawModeEnum.OwnerDraw)
            {
                GridTS.DrawMode = DrawModeEnum.OwnerDraw;
                GridTS.OwnerDrawCell += new OwnerDrawCellEventHandler(GridTS_OwnerDrawCell);
            }

            // Passing null event arguments skips the resize handler's early exit, so column widths
            // are always recalculated here.
            BRIVATIX74053_Resize(null, null);
        }

        /// <summary>
        /// Each call gives type, name, default value and a flag. Load passes false for setDefault,
        /// and TitleBarButton_Default passes true.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            InitSettingItem("Int", "字型大小", "12", "true", setDefault);
            InitSettingItem("Bool", "粗體", "是", "true", setDefault);
            InitSettingItem("Color", "背景", "White", "true", setDefault);
            InitSettingItem("FlexGrid", "欄位", "設定", "true", setDefault);
            InitSettingItem("Bool", "最新價在下", "是", "true", setDefault);
            InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            InitSettingItem("Bool", "只收即時", "是", "true", setDefault);

            // 0 disables the large-lot sound; the sound file defaults to Deal.wav in the startup
            // folder.
            InitSettingItem("Int", "提示-大於n口", "0", "true", setDefault);
            InitSettingItem("File", "提示-音效", System.IO.Path.Combine(Application.StartupPath, "Deal.wav"), "true", setDefault);
        }

        /// <summary>
        /// 收到點的 抬頭按鈕Button1 時要執行的動作
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            SaveGridToCsvFile(GridTS, "TICK表");
        }

        public override void TitleBarButton_SettingChange()
        {
            // Font size is in pixels, and the 粗體 setting picks bold or regular.
            GridTS.Font = new System.Drawing.Font("Arial", this.GetSettingItem<int>("字型大小"), this.GetSettingItem<bool>("粗體") ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(136)));

            GridTS.Styles["Normal"].BackColor = this.GetSettingItem<System.Drawing.Color>("背景");
            GridTS.Styles["Normal"].ForeColor = lib.ContrastColor(this.GetSettingItem<System.Drawing.Color>("背景"));
            BRIVATIX74053_Resize(null, null);

            // Rebuilds the data source only when TS does not match the current mode:
            // Dt.DefaultView in live-only mode, or the symbol's Global.DsTS view otherwise.
            if (this._Packet != null)
            {
                if (this.GetSettingItem<bool>("只收即時") && !_Packet.IsForeign)
                {
                    if (TS == null || Dt == null || TS != Dt.DefaultView)
                    {
                        SetOnlyRuntime();
                    }
                }
                else if (TS == null || Global.DsTS.Tables[thisSymbol] == null || TS != Global.DsTS.Tables[thisSymbol].DefaultView)
                {
                    SetOnlyRuntime();
                }
                SetTsOrder();
            }
            notifyLot = this.GetSettingItem<int>("提示-大於n口");
            notifyWav = this.GetSettingItem<string>("提示-音效");

            if (this._Packet == null)
            {
                return;
            }
            // The sound alert is played only by UIRefresh on the live-only path, so a lot
            // threshold set in the other mode gets a warning.
            if (!this.GetSettingItem<bool>("只收即時") || this._Packet.IsForeign)
            {
                if (notifyLot > 0)
                {
                    MessageBox.Show("\"提示-大於n口\"必需使用\"只接即時\"才有效!!");
                }
            }

            // Columns may have changed through the settings, so the colouring indices are found
            // again.
            SyncColIndex();
        }

        private void SetTsOrder()
        {
            // Does nothing before a data source exists.
            if (TS == null)
            {
                return;
            }
            // Vol is cumulative, so sorting by it puts ticks in trade order. For bottom-newest,
            // ascending is applied only when a sort is already set; an unsorted Dt view keeps
            // insertion order, which is already ascending Vol.
            if (this.GetSettingItem<bool>("最新價在下"))
            {
                if (TS.Sort.Length > 0)
                {
                    TS.Sort = "Vol ASC";
                }
            }
            else
            {
                TS.Sort = "Vol DESC";
            }
        }

        /// <summary>
        /// Chooses the data source: the local table Dt fed by L1 quotes, or the shared Global.DsTS
        /// table for the symbol.
        /// </summary>
        private void SetOnlyRuntime()
        {
            if (GridTS.DataSource != null)
            {
                GridTS.DataSource = null;
                GridTS.Clear(C1.Win.C1FlexGrid.ClearFlags.Content);
                GridTS.Rows.Count = 1;
                GridTS.Refresh();
            }
            if (this.GetSettingItem<bool>("只收即時") && !this._Packet.IsForeign)
            {
                // Columns are added once; later calls only clear rows and reset the counters.
                if (Dt.Columns.Count == 0)
                {
                    Dt.Columns.Add("SeqNo", System.Type.GetType("System.UInt32"));
                    Dt.Columns.Add("Sz", System.Type.GetType("System.UInt32"));
                    Dt.Columns.Add("Vol", System.Type.GetType("System.UInt32"));
                    Dt.Columns.Add("Prc", System.Type.GetType("System.Double"));
                    Dt.Columns.Add("BidPrc", System.Type.GetType("System.Double"));
                    Dt.Columns.Add("AskPrc", System.Type.GetType("System.Double"));
                    Dt.Columns.Add("Time", System.Type.GetType("System.DateTime"));
                }

                Dt.Clear();
                SeqNo = 0;
                LastVol = 0;
                rowQuote = null;
                TS = Dt.DefaultView;

                // Delegate equality compares target and method, so scanning the invocation list
                // finds an existing Quote_ItemChanged subscription and avoids adding a second one.
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(thisSymbol))
                {
                    //待屬性資料出來後執行的方法
                    bool IsHas7205Events = false;
                    if (ThreadCallBack.dictGotQuote_7205[thisSymbol] != null)
                    {
                        Delegate[] invkList = ThreadCallBack.dictGotQuote_7205[thisSymbol].GetInvocationList();
                        foreach (Delegate del in invkList)
                        {
                            if (del.Equals(new Global.EventHandlerArg1(Quote_ItemChanged)))
                            {
                                IsHas7205Events = true;
                                break;
                            }
                        }
                    }
                    if (!IsHas7205Events)
                    {
                        ThreadCallBack.dictGotQuote_7205[thisSymbol] += new Global.EventHandlerArg1(Quote_ItemChanged);
                    }
                }
                else
                {
                    ThreadCallBack.dictGotQuote_7205.Add(thisSymbol, new Global.EventHandlerArg1(Quote_ItemChanged));
                }
                // Dt is local and can be shown at once, even while empty.
                this.ShowGrid();
                return;
            }
            else
            {
                // When the symbol has no table yet, it is unregistered and registered again with
                // the third argument true, and the new table is then read.
                if (Global.DsTS.Tables[thisSymbol] != null)
                {
                    TS = Global.DsTS.Tables[thisSymbol].DefaultView;
                }
                else
                {
                    this.symbolHelper.UnregistrySymbol();
                    if (!this.symbolHelper.RegistrySymbol(this._Packet, false, true, false))
                    {
                        MessageBox.Show("74053報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    TS = Global.DsTS.Tables[thisSymbol].DefaultView;
                }

                //確認報表是否有資料
                if (Global.DsTS.Tables[thisSymbol] != null && Global.DsTS.Tables[thisSymbol].Rows.Count > 0)
                {
                    tChartCheckDataSource(thisSymbol);
                }

                //註冊TS成交明細封包回傳的事件, 待資料足夠時強制顯示之
                if (ThreadCallBack.dictGotTS_7405.ContainsKey(thisSymbol))
                {
                    //待屬性資料出來後執行的方法
                    bool IsHas7205Events = false;
                    if (ThreadCallBack.dictGotTS_7405[thisSymbol] != null)
                    {
                        Delegate[] invkList = ThreadCallBack.dictGotTS_7405[thisSymbol].GetInvocationList();
                        foreach (Delegate del in invkList)
                        {
                            if (del.Equals(new Global.EventHandlerArg1(tChartCheckDataSource)))
                            {
                                IsHas7205Events = true;
                                break;
                            }
                        }
                    }
                    if (!IsHas7205Events)
                    {
                        ThreadCallBack.dictGotTS_7405[thisSymbol] += new Global.EventHandlerArg1(tChartCheckDataSource);
                    }
                }
                else
                {
                    ThreadCallBack.dictGotTS_7405.Add(thisSymbol, new Global.EventHandlerArg1(tChartCheckDataSource));
                }
            }
        }

        private void Quote_ItemChanged(object objItem)
        {
            // Converts the untyped callback argument to the L1 quote item.
            L1_ItemChangeed((YesClntSymL1)objItem);
        }

        private void L1_ItemChangeed(YesClntSymL1 item)
        {
            // Drops quotes for other symbols and quotes that arrive after the form is disposed or
            // before its handle exists.
            if (this.IsDisposed || !this.IsHandleCreated || item.Sym.Sym != thisSymbol)
                return;
            // With the separate thread, quotes are queued and the waiting thread is woken;
            // otherwise UIRefresh runs on the calling thread.
            if (Global.isMini開啟用獨立Thread)
            {
                l1Queue.Enqueue(item);
                l1Reset.Set();
            }
            else
            {
                UIRefresh(item);
            }
        }

        /// <summary>
        /// Endless loop: while the queue has items, it posts each one to the form's thread through
        /// BeginInvoke; when the queue is empty, it blocks until the next Set.
        /// </summary>
        private void ItemDequeueL1()
        {
            while (true)
            {
                if (l1Queue.Count > 0)
                {
                    BeginInvoke(UIItemChanged, l1Queue.Dequeue());
                }
                else
                {
                    l1Reset.WaitOne();
                }
            }
        }

        private void UIRefresh(YesClntSymL1 item)
        {
            try
            {
                // Keeps only quotes with rising cumulative volume. Example: LastVol 1200, so a
                // quote with Vol 1200 is dropped and one with Vol 1205 is recorded. LastVol is
                // updated before the quote-row check, so a quote skipped below is not retried.
                if (LastVol >= item.Vol)
                    return;
                LastVol = item.Vol;

                if (rowQuote == null)
                {
                    rowQuote = Global.Ds.Tables["Quote"].Rows.Find(this._Packet.Symbol); ;
                }

                if (rowQuote == null)
                {
                    return;
                }

                DataRow newRow = Dt.NewRow();
                newRow["SeqNo"] = SeqNo++;
                newRow["Sz"] = item.Sz;
                newRow["Vol"] = item.Vol;
                // Price, bid and ask come from the shared Quote row, not from the tick. The trade
                // price falls back to ReferencePrice while Price is 0.
                newRow["Prc"] = (double)rowQuote["Price"] != 0 ? (double)rowQuote["Price"] : (double)rowQuote["ReferencePrice"];
                newRow["BidPrc"] = (double)rowQuote["BidPrice"];
                newRow["AskPrc"] = (double)rowQuote["AskPrice"];
                try
                {
                    // A time that is not in HHmmss form leaves Time empty in this row.
                    newRow["Time"] = DateTime.ParseExact(item.Time, "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                }
                catch (System.FormatException)
                {
                }
                Dt.Rows.Add(newRow);

                //notify 音效通知
                if (this.notifyLot > 0 && item.Sz > this.notifyLot)
                {
                    if (System.IO.File.Exists(this.notifyWav))
                    {
                        Sound pacsound = new Sound();
                        try
                        {
                            pacsound.PlaySoundFile(this.notifyWav);
                        }
                        catch
                        { }
                        finally { pacsound = null; }
                    }
                }

                // Above 200 rows, and only when the last row is more than one second after the
                // fifth-from-last, rows Count-100 down to 1 are removed. Example: 201 rows remove
                // indices 101 to 1, leaving row 0 and the newest 99.
                if (Dt.Rows.Count > 200)
                {

                    if (((DateTime)Dt.Rows[Dt.Rows.Count - 1]["Time"]).Subtract((DateTime)Dt.Rows[Dt.Rows.Count - 5]["Time"]).TotalSeconds > 1) //最後5筆秒差
                    {
                        for (int i = Dt.Rows.Count - 100; i > 0; i--)
                        {
                            Dt.Rows.RemoveAt(i);
                        }
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// 收到點的 抬頭按鈕 時要執行的動作
        /// </summary>
        public override void TitleBarButton_Default()
        {
            // Resets every setting to its default value.
            SettingInit(true);
        }

        private void BRIVATIX74053_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Global.clsMcastClnt != null)
            {
                // Detaches this form's quote handler from the multicast client's L1 event.
                Global.clsMcastClnt.L1Even -= L1_ItemChangeed;
            }
            // Saved so BRIVATIX74053_Load can restore the symbol next time.
            this.SetSettingItem("String", "SelectSymbol", thisSymbol, "false");
            symbolHelper.UnregistrySymbol();

            if (Global.isMini開啟用獨立Thread)
            {
                if (l1Thread != null)
                {
                    // Abort is requested first, then the form waits up to 3 seconds for the thread
                    // to end before calling Interrupt.
                    l1Thread.Abort();
                    if (!l1Thread.Join(3000))
                    {
                        l1Thread.Interrupt();
                    }
                    l1Thread = null;
                }
                Global.FormThreadList.Remove(this);
            }
        }

        private void BRIVATIX74053_LocationChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // Stores the owner's offset from this form as {dx, dy}. Example: owner at (100,50)
                // and form at (300,80) give {-200,-30}.
                this.Tag = new int[] { Owner.Location.X - Location.X, Owner.Location.Y - Location.Y };
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // Opens the same menu as the base form's top-right button.
            this.btn右上小框按鈕1_Click(null);
        }

        private void BRIVATIX74053_Resize(object sender, EventArgs e)
        {
            // A real resize is skipped when the last column's right edge is already within 5
            // pixels of the grid width.
            if (e != null && Math.Abs(this.GridTS.Width - GridTS.Cols[GridTS.Cols.Count - 1].Right) < 5)
            {
                return;
            }

            // Before ShowGrid has built the columns there is nothing to size.
            if (this.GridTS.Cols["SeqNo"] == null)
            {
                return;
            }
            float flexTotalWidth = 0;
            int eachColWidth = 0;

            // Visible columns share the width by weight: Sz 0.7, Time 1.3, others 1. Example:
            // Time, BidPrc, AskPrc, Prc, Sz and Vol total 6.0, so a 252 px grid gives 42 per unit,
            // Sz 29 and Time 55.
            for (int i = 0; i < this.GridTS.Cols.Count; ++i)
            {
                if (this.GridTS.Cols[i].Visible == true)
                {
                    if (this.GridTS.Cols[i].Name == "Sz")
                    {
                        flexTotalWidth += 0.7f;
                    }
                    else if (this.GridTS.Cols[i].Name == "Time")
                    {
                        flexTotalWidth += 1.3f;
                    }
                    else flexTotalWidth += 1;
                }
            }

            if (flexTotalWidth == 0) return;

            eachColWidth = (int)(this.GridTS.Width / flexTotalWidth);
            for (int i = 0; i < this.GridTS.Cols.Count; ++i)
            {
                if (this.GridTS.Cols[i].Visible == true)
                {
                    if (this.GridTS.Cols[i].Name == "Sz")
                    {
                        this.GridTS.Cols[i].Width = Convert.ToInt32(eachColWidth * 0.7f); ;
                    }
                    else if (this.GridTS.Cols[i].Name == "Time")
                    {
                        this.GridTS.Cols[i].Width = Convert.ToInt32(eachColWidth * 1.3f); ;
                    }
                    else
                    {
                        this.GridTS.Cols[i].Width = eachColWidth;
                    }
                }
            }            
        }

        //(必須用事件觸發)確認報表是否有DataSource, 故本Function無法使用檢查事件旗標的方式記住是否註冊
        private void tChartCheckDataSource(object iptSym)
        {
            // Removes itself from the packet event when the form is gone or the symbol changed, so
            // old forms and old symbols stop receiving calls.
            if (this.IsDisposed || iptSym.ToString() != thisSymbol)
            {
                if (ThreadCallBack.dictGotTS_7405.ContainsKey(iptSym.ToString()))
                {
                    ThreadCallBack.dictGotTS_7405[iptSym.ToString()] -= tChartCheckDataSource;
                }
                return;
            }

            // Acts only while the grid is unbound, that is, before the DsTS data has been shown.
            if (GridTS.DataSource == null)
            {
                if (Global.DsTS.Tables[thisSymbol] == null || Global.DsTS.Tables[thisSymbol].Rows.Count <= 0)
                {
                    return;
                }

                DataRow rowQuote = Global.Ds.Tables["Quote"].Rows.Find(thisSymbol);
                // Shows the table once its last cumulative volume reaches 49/50 of the quote's
                // CumVolume, with integer division. Example: CumVolume 1000 gives 1000/50*49 =
                // 980, so a last Vol of 985 passes.
                if (rowQuote != null && Convert.ToDouble(rowQuote["ReferencePrice"]) > 0 &&
                    (uint)Global.DsTS.Tables[thisSymbol].Rows[Global.DsTS.Tables[thisSymbol].Rows.Count - 1]["Vol"] >=
                    (Int32)rowQuote["CumVolume"] / 50 * 49)
                {
                    if (ThreadCallBack.dictGotTS_7405.ContainsKey(iptSym.ToString()))
                    {
                        ThreadCallBack.dictGotTS_7405[iptSym.ToString()] -= tChartCheckDataSource;
                    }

                    this.ShowGrid();
                    // Simulates a row addition so the scroll position is set the same way as for
                    // new ticks.
                    this.GridTS_AfterDataRefresh(this.GridTS, new ListChangedEventArgs(ListChangedType.ItemAdded, this.GridTS.Rows.Count, -1));
                }
            }
        }

        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            // Handles 欄位設定 only for menus opened on the grid; every other item goes to the base
            // form.
            if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                string menuItemText = ((MenuItem)sender).Text;

                if (menuItemText == "欄位設定")
                {
                    TChangeStyleForm f = new TChangeStyleForm(this.GridTS, false);
                    f.ShowDialog();
                    // The dialog can reorder or hide columns, so the colouring indices are found
                    // again.
                    SyncColIndex();
                    return;
                }
            }
            base.OnContactMenuClick(sender, e);
        }

        public override void FlexGrid_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            // Saves the new column order after a drag and updates the cached indices.
            TChangeStyleForm f = new TChangeStyleForm((C1FlexGrid)sender, true);
            f.UpdateTableByGrid();
            f.SaveColumnSetting();
            this.SyncColIndex();
        }

        private void SyncColIndex()
        {
            // A name that is not found leaves that index at its earlier value.
            for (int i = 0; i < this.GridTS.Cols.Count; i++)
            {
                switch (this.GridTS.Cols[i].Name)
                {
                    case "BidPrc":
                        colBidPrc = i;
                        break;
                    case "AskPrc":
                        colAskPrc = i;
                        break;
                    case "Prc":
                        colPrc = i;
                        break;
                    case "Sz":
                        colSz = i;
                        break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: a fixed 25 px row holds the symbol selector and settings button, and
        /// the grid fills the rest. The grid has no scroll bars and no editing or sorting, so
        /// GridTS_AfterDataRefresh positions the view.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX.BRIVATIX74053));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.GridTS = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.commoditySelect1 = new BRIVATIX.UserControls.CommoditySelect();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.btnSetting = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridTS)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.GridTS, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(252, 536);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // GridTS
            // 
            this.GridTS.AllowEditing = false;
            this.GridTS.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.GridTS.AutoResize = false;
            this.GridTS.BackColor = System.Drawing.SystemColors.Window;
            this.GridTS.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.GridTS.ColumnInfo = "10,0,0,0,0,120,Columns:";
            this.GridTS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridTS.ExtendLastCol = true;
            this.GridTS.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.GridTS.ForeColor = System.Drawing.SystemColors.WindowText;
            this.GridTS.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.GridTS.Location = new System.Drawing.Point(0, 25);
            this.GridTS.Margin = new System.Windows.Forms.Padding(0);
            this.GridTS.Name = "GridTS";
            this.GridTS.Rows.Count = 1;
            this.GridTS.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.GridTS.ScrollTrack = false;
            this.GridTS.ShowSort = false;
            this.GridTS.Size = new System.Drawing.Size(252, 511);
            this.GridTS.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("GridTS.Styles"));
            this.GridTS.TabIndex = 3;
            this.GridTS.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.GridTS_AfterDataRefresh);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.commoditySelect1);
            this.panel1.Controls.Add(this.btnSetting);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(252, 25);
            this.panel1.TabIndex = 0;
            // 
            // commoditySelect1
            // 
            this.commoditySelect1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commoditySelect1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commoditySelect1.Location = new System.Drawing.Point(0, 0);
            this.commoditySelect1.Name = "commoditySelect1";
            this.commoditySelect1.Size = new System.Drawing.Size(232, 25);
            this.commoditySelect1.TabIndex = 0;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(232, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 25);
            this.btnSetting.TabIndex = 73;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // BRIVATIX74053
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 536);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BRIVATIX74053";
            this.Text = "BRIVATIX[74053]即時Tick";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX74053_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX74053_Load);
            this.LocationChanged += new System.EventHandler(this.BRIVATIX74053_LocationChanged);
            this.Resize += new System.EventHandler(this.BRIVATIX74053_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridTS)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
