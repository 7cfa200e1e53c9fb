/*
 * Shows a futures quote board: a grid bound to a filtered view of the shared Quote table, with the
 * commodity selector deciding which symbols are shown and subscribed. On load the form restores
 * its settings and binds the grid to a view that starts empty. It then calls comFTQuote_Change,
 * either directly or through the selector's change event. That call registers level-one quotes for
 * the selected symbols, releases the previous set and narrows the view to the new symbols.
 * OldRegistrySymbol carries the last registered list between calls and on to close. Grid clicks
 * and context-menu items open order, five-level and trend forms, push the symbol to a Mini window
 * or the owner, and edit the five favourite lists through the routing service and
 * Global.CombineCommoditySetting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Threading;
using BRIVATIX.UserControls;
using C1.Win.C1FlexGrid;
using Newtonsoft.Json.Linq;
using System.Text;

namespace BRIVATIX
{
    #region Class 『BRIVATIX7401-期貨報價表』
    /// <summary>
    /// BRIVATIX7401 的摘要描述。
    /// </summary>
    public class BRIVATIX7401 : TBrivatixForm
    {
        #region Type Define
        enum WaitSymbolType
        {
            NONE = 0,
            WaitSymbol = 1,
            WaitQuote = 2,
        };
        #endregion

        #region Variable Define
        private System.Data.DataView DvcomFTQuote;
        /// <summary>
        /// View over Global.Ds.Tables["Quote"] that the grid is bound to; its RowFilter is
        /// rewritten on every selection change, and its Sort switches between Name and ind.
        /// </summary>
        private System.Data.DataView DvFTQuote;
        /// <summary>
        /// Commodity view registered by the latest comFTQuote_Change; UnRegistryL1 walks it to
        /// release those symbols, and it stays null until the first registration.
        /// </summary>
        private System.Data.DataView OldRegistrySymbol;
        /// <summary>
        /// Fixed-row count of the grid, captured on load after the saved settings are applied.
        /// </summary>
        private int GridRowsFixed = 0;
        private C1.Win.C1FlexGrid.C1FlexGrid FTQuoteFlexGrid;
        private System.Windows.Forms.Button ChangeStyleButton;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.Button btnChangeStyle;
        private System.Windows.Forms.Panel Future_Panel;
        private System.Windows.Forms.Button button2;
        private BRIVATIX.UserControls.CommoditySelectList comFTQuote;
        private System.Windows.Forms.CheckBox cbxIsCross;
        private FontSize fontSize1;
        private Button btnSetting;
        private System.ComponentModel.Container components;

        #endregion

        #region Constructor, Distructor
        public BRIVATIX7401()
        {
            // Set before InitializeComponent so that the base form already sees the value while
            // the designer controls are built.
            this.Is顯示右上小框 = false;

            InitializeComponent();

            // Attaches the grid to the two context menus; contextMenu1 is then extended on each
            // popup with the favourite-list items.
            AddFlexGridEvent(FTQuoteFlexGrid, contextMenu1, contextMenu2);
            this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
            
            // Traders who are not foreign traders see only the TIMEX exchange in the selector.
            if (!Global.isForeignTrader)
            {
                this.comFTQuote.OnlyShowTIMEX = true;
            }

            // These two assignments run after InitializeComponent, so they override the designer
            // values; IsShowCombine in particular becomes true, which lets the COMBINE favourite
            // lists appear.
            this.comFTQuote.IsOP = false;
            this.comFTQuote.IsShowCombine = true;
        }
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal are designer components released; the base class then
            // disposes the form itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 從這裡開始的5行程式碼，請不要去改動它
        /// <summary>
        /// 設計工具支援所需的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7401));
            this.ChangeStyleButton = new System.Windows.Forms.Button();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.FTQuoteFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Future_Panel = new System.Windows.Forms.Panel();
            this.btnSetting = new System.Windows.Forms.Button();
            this.fontSize1 = new BRIVATIX.FontSize();
            this.cbxIsCross = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.comFTQuote = new BRIVATIX.UserControls.CommoditySelectList();
            this.btnChangeStyle = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTQuoteFlexGrid)).BeginInit();
            this.Future_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChangeStyleButton
            // 
            this.ChangeStyleButton.Location = new System.Drawing.Point(150, 9);
            this.ChangeStyleButton.Name = "ChangeStyleButton";
            this.ChangeStyleButton.Size = new System.Drawing.Size(75, 27);
            this.ChangeStyleButton.TabIndex = 3;
            this.ChangeStyleButton.Text = "畫面設定";
            // 
            // FTQuoteFlexGrid
            // 
            this.FTQuoteFlexGrid.AllowEditing = false;
            this.FTQuoteFlexGrid.AutoResize = false;
            this.FTQuoteFlexGrid.BackColor = System.Drawing.SystemColors.Window;
            this.FTQuoteFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.FTQuoteFlexGrid.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.FTQuoteFlexGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FTQuoteFlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FTQuoteFlexGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FTQuoteFlexGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.FTQuoteFlexGrid.Location = new System.Drawing.Point(0, 21);
            this.FTQuoteFlexGrid.Name = "FTQuoteFlexGrid";
            this.FTQuoteFlexGrid.Rows.Count = 2;
            this.FTQuoteFlexGrid.Size = new System.Drawing.Size(662, 123);
            this.FTQuoteFlexGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("FTQuoteFlexGrid.Styles"));
            this.FTQuoteFlexGrid.TabIndex = 4;
            this.FTQuoteFlexGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FTQuoteFlexGrid_MouseClick);
            this.FTQuoteFlexGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FTQuoteFlexGrid_MouseUp);
            // 
            // Future_Panel
            // 
            this.Future_Panel.BackColor = System.Drawing.SystemColors.Control;
            this.Future_Panel.Controls.Add(this.btnSetting);
            this.Future_Panel.Controls.Add(this.fontSize1);
            this.Future_Panel.Controls.Add(this.cbxIsCross);
            this.Future_Panel.Controls.Add(this.button2);
            this.Future_Panel.Controls.Add(this.comFTQuote);
            this.Future_Panel.Controls.Add(this.btnChangeStyle);
            this.Future_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Future_Panel.Location = new System.Drawing.Point(0, 0);
            this.Future_Panel.Name = "Future_Panel";
            this.Future_Panel.Size = new System.Drawing.Size(662, 21);
            this.Future_Panel.TabIndex = 0;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(610, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 21);
            this.btnSetting.TabIndex = 76;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // fontSize1
            // 
            this.fontSize1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fontSize1.Location = new System.Drawing.Point(540, -1);
            this.fontSize1.Name = "fontSize1";
            this.fontSize1.Size = new System.Drawing.Size(84, 20);
            this.fontSize1.TabIndex = 5;
            // 
            // cbxIsCross
            // 
            this.cbxIsCross.AutoSize = true;
            this.cbxIsCross.Checked = true;
            this.cbxIsCross.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxIsCross.Location = new System.Drawing.Point(393, 2);
            this.cbxIsCross.Name = "cbxIsCross";
            this.cbxIsCross.Size = new System.Drawing.Size(60, 16);
            this.cbxIsCross.TabIndex = 4;
            this.cbxIsCross.Text = "含跨月";
            this.cbxIsCross.UseVisualStyleBackColor = true;
            this.cbxIsCross.Visible = false;
            this.cbxIsCross.CheckedChanged += new System.EventHandler(this.cbxIsCross_CheckedChanged);
            // 
            // button2
            // 
            this.button2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button2.Dock = System.Windows.Forms.DockStyle.Right;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Location = new System.Drawing.Point(630, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(32, 21);
            this.button2.TabIndex = 3;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // comFTQuote
            // 
            this.comFTQuote.DisplayMonth = false;
            this.comFTQuote.IsOP = false;
            this.comFTQuote.IsShowCombine = false;
            this.comFTQuote.isShowFlex = false;
            this.comFTQuote.IsShowKEYIN = false;
            this.comFTQuote.isShowNearbyMonth = true;
            this.comFTQuote.IsShowTIMEX = true;
            this.comFTQuote.Location = new System.Drawing.Point(2, 0);
            this.comFTQuote.Margin = new System.Windows.Forms.Padding(0);
            this.comFTQuote.Name = "comFTQuote";
            this.comFTQuote.OnlyShowFlex = false;
            this.comFTQuote.OnlyShowTIMEX = false;
            this.comFTQuote.Price_Sft = 100;
            this.comFTQuote.SelectedCommodityText = null;
            this.comFTQuote.SelectedCommodityValue = null;
            this.comFTQuote.SelectedExchangeValue = null;
            this.comFTQuote.SelectedSymbol = " ";
            this.comFTQuote.Size = new System.Drawing.Size(392, 31);
            this.comFTQuote.TabIndex = 1;
            // 
            // btnChangeStyle
            // 
            this.btnChangeStyle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChangeStyle.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnChangeStyle.Location = new System.Drawing.Point(459, -5);
            this.btnChangeStyle.Name = "btnChangeStyle";
            this.btnChangeStyle.Size = new System.Drawing.Size(75, 28);
            this.btnChangeStyle.TabIndex = 2;
            this.btnChangeStyle.Text = "畫面設定";
            this.btnChangeStyle.Visible = false;
            this.btnChangeStyle.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // BRIVATIX7401
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(662, 144);
            this.Controls.Add(this.FTQuoteFlexGrid);
            this.Controls.Add(this.Future_Panel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7401";
            this.Text = "BRIVATIX[7401]期貨報價";
            this.Closed += new System.EventHandler(this.BRIVATIX7401_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX7401_Load);
            this.LocationChanged += new System.EventHandler(this.BRIVATIX7401_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FTQuoteFlexGrid)).EndInit();
            this.Future_Panel.ResumeLayout(false);
            this.Future_Panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Form Operations

        /// <summary>
        /// Load order matters: settings are read first, the grid is bound, the first column is
        /// frozen, and only then is the selector's change event attached and a restored selection
        /// applied.
        /// </summary>
        private void BRIVATIX7401_Load(object sender, System.EventArgs e)
        {
            // Restores saved form settings; SettingInit(false) then defines the setting items
            // without resetting them to defaults.
            LoadFormSetting();

            SettingInit(false);

            // Taken after the settings load and before the view is bound, so it reflects the grid
            // as configured at that point.
            GridRowsFixed = FTQuoteFlexGrid.Rows.Fixed;

            // Must run before any comFTQuote_Change call, because that method writes
            // DvFTQuote.RowFilter and would fail on a null view.
            ShowGrid();

            FTQuoteFlexGrid.Cols.Frozen = 1;            //指定影響排序欄位計算，報價計算異常必須為1不可更變。

            //產品別改變後，商品選單項目會變動
            comFTQuote.CommoditySelectedIndexChanged += new EventHandler(this.comFTQuote_Change);

            //組合總覽會做指定
            string SelectedCommodityInitText = this.Name;

            // Registers the quote grid with the font-size control so that size changes apply to
            // it.
            this.fontSize1.init(this, new C1FlexGrid[] { this.FTQuoteFlexGrid });

            // An empty form name means there is no restored selection, so one refresh uses
            // whatever the selector currently holds.
            if (SelectedCommodityInitText == null || SelectedCommodityInitText == "")
            {
                comFTQuote_Change(null, null);
                return;
            }

            // The bare form id holds no dots, so the split test below also fails; in this case
            // Load only presets the exchange to COMBINE and runs no refresh itself.
            if (SelectedCommodityInitText == "BRIVATIX7401")
            {
                //下次開啟預設使用者最後選擇交易所
                //如果是報價商品組合總覽的話，交易所改為COMBINE
                this.comFTQuote.SelectedExchangeValue = "COMBINE";
                //程式碼呼叫OnPresentIndex事件不會觸發
            }
            // A restored name splits into at least four pieces. For example,
            // "BRIVATIX7401.COMBINE.X.常用商品1" gives the exchange "COMBINE" from piece 1 and the text
            // "常用商品1" from piece 3. A commodity text that itself holds a dot is cut at that dot.
            if (SelectedCommodityInitText.Split('.').Length > 3)
            {
                //如果是報價商品組合總覽的話，交易所改為COMBINE
                this.comFTQuote.SelectedExchangeValue = SelectedCommodityInitText.Split('.')[1];
                //程式碼指定下次開啟時不會指定選擇項目
                this.comFTQuote.SelectedCommodityText = SelectedCommodityInitText.Split('.')[3];
                // Runs after both the exchange and the commodity text are restored, so the name,
                // the subscriptions and the grid filter are rebuilt from them.
                comFTQuote_Change(null, null);
            }
        }
        
        //初始化報價表
        private void ShowGrid()
        {
            //訂閱連線報價
            DvFTQuote = new DataView(Global.Ds.Tables["Quote"], "1=2", "[Name] ASC", System.Data.DataViewRowState.CurrentRows);

            // The view was built with the filter "1=2", which matches no row, so the grid shows
            // nothing until comFTQuote_Change installs a symbol filter.
            FTQuoteFlexGrid.SetDataBinding(DvFTQuote, "");
            // Column layout for the quote grid is applied by this shared helper after the data
            // binding is in place.
            QuoteGrid.BindingQuoteGrid(FTQuoteFlexGrid);

            //避免中文擷取
            FTQuoteFlexGrid.Cols["Name"].Width = 100;
        }

        /// <summary>
        /// Releases the subscriptions still held in OldRegistrySymbol, then disposes the grid's
        /// view.
        /// </summary>
        private void BRIVATIX7401_Closed(object sender, System.EventArgs e)
        {
            UnRegistryL1();
            DvFTQuote.Dispose();
        }
        #endregion

        #region QueryQuote
        /// <summary>
        /// The form name is rewritten on each call as
        /// "BRIVATIX7401.exchange.commodityValue.commodityText", the format that Load splits back
        /// apart. The method then registers the new symbol list, releases the previous one, filters
        /// and sorts the grid view, and sets the number format of every decimal column.
        /// </summary>
        private void comFTQuote_Change(object sender, System.EventArgs e)
        {
            //呼叫連線報價
            this.Name = "BRIVATIX7401." + this.comFTQuote.SelectedExchangeValue + "." + this.comFTQuote.SelectedCommodityValue + "." + this.comFTQuote.SelectedCommodityText;

            #region 訂閱導連線報價
            // The selector supplies the commodity rows to show; each row's commodx value becomes a
            // symbol.
            DataView DvCommodity = comFTQuote.GetCommodxList();

            // With cross-month unchecked, rows with cp='Y' are excluded. For example, an existing
            // filter "commodity='TX'" becomes "commodity='TX' AND cp<>'Y'", and an empty one
            // becomes " cp<>'Y'". The designer leaves the box checked and hidden, so by default
            // the filter is untouched.
            if (DvCommodity.RowFilter == "")
            {
                // Empty filter case: the cross-month clause becomes the whole filter.
                DvCommodity.RowFilter = (cbxIsCross.Checked) ? "" : " cp<>'Y'";
            }
            else
            {
                // Existing filter case: the clause is joined with AND so the selector's own
                // condition still applies.
                DvCommodity.RowFilter += (cbxIsCross.Checked)?"" : " AND cp<>'Y'";
            }

            //先訂閱，再資訊，毫無間隙
            string[] arrSymbol = RegistryL1(DvCommodity);
            // New symbols are registered before the old ones are released, then the current view
            // replaces OldRegistrySymbol, so the next call or Closed releases exactly this list.
            UnRegistryL1();
            OldRegistrySymbol = DvCommodity;

            // Default format shows up to seven decimals with none forced; for example, 12.5
            // displays as "12.5".
            string commx_format = "########0.#######";
            // RegistryL1 returns null only when the commodity view is empty.
            if (arrSymbol != null)
            {
                // Restricts the grid to the registered symbols. For example, {"TXF1","MXF1"} gives
                // "[Symbol] IN ('TXF1','MXF1')".
                DvFTQuote.RowFilter = "[Symbol] IN ('" + string.Join("','", arrSymbol) + "')";

                // The price format is taken from the first symbol only. Commodity values "1" and
                // "2" keep the default format.
                if (arrSymbol.Length > 0)
                {
                    TMessagePacket Packet = new TMessagePacket();
                    Packet.Symbol = arrSymbol[0];
                    string sCommodity = this.comFTQuote.SelectedCommodityValue;
                    if (sCommodity != "1" && sCommodity != "2")
                        commx_format = lib.PriceFormat(Packet);
                }
            }
            else
            {
                // With nothing registered, the filter admits only rows whose Symbol is an empty
                // string.
                DvFTQuote.RowFilter = "[Symbol] IN ('')";
            }

            // For a CUSTOM list, the shared ind column is rewritten so that the grid follows the
            // list's own order instead of sorting by name.
            if (DvCommodity.Table.TableName == "CUSTOM")
            {
                // Yields the thread and processes pending window messages before the Quote table
                // rows are rewritten.
                Thread.Sleep(0);
                Application.DoEvents();

                // Clears ind on every row whose value is not one of the single digits '1' to '9';
                // digit values survive, and the "C" values set below are cleared on the next run.
                foreach (DataRow oRow in Global.Ds.Tables["Quote"].Select("[ind] not in  ('1','2','3','4','5','6','7','8','9')"))        //清掉舊的
                {
                    oRow["ind"] = "";
                }

                //訂閱
                if (arrSymbol != null)
                {
                    for (int iRow = 0; iRow < arrSymbol.Length; iRow++)
                    {
                        // Rows.Find looks up by the Quote table's primary key, so each symbol must
                        // be a key value; symbols with no row are skipped.
                        DataRow oRow = Global.Ds.Tables["Quote"].Rows.Find(arrSymbol[iRow]);
                        if (oRow != null)
                        {
                            // Marks rows "C0", "C1", … in list order for the ind sort below.
                            oRow["ind"] = "C" + iRow;
                        }
                    }
                }
                DvFTQuote.Sort = "[ind] ASC";
            }
            else
            {
                DvFTQuote.Sort = "[Name] ASC";
            }
            #endregion

            // A CUSTOM selection always uses the default format, whatever was derived from the
            // first symbol above.
            if (comFTQuote.SelectedCommodityValue == "CUSTOM") commx_format = "########0.#######";

            //修改小數位數
            for (int i = 0; i < FTQuoteFlexGrid.Cols.Count; i++)
            {
                // Every decimal column gets the same format, chosen above.
                if (FTQuoteFlexGrid.Cols[i].DataType == typeof(System.Decimal))
                    FTQuoteFlexGrid.Cols[i].Format = commx_format;
                // The symbol column ("商品代號") is 170 wide when cross-month symbols are included and
                // 100 when they are not.
                if (FTQuoteFlexGrid.Cols[i].Caption == "商品代號" && cbxIsCross.Checked)
                    FTQuoteFlexGrid.Cols[i].Width = 170;
                else if (FTQuoteFlexGrid.Cols[i].Caption == "商品代號" && !cbxIsCross.Checked)
                    FTQuoteFlexGrid.Cols[i].Width = 100;
            }
        }
        
        //等候檢查
        private bool DoWait(string thisSymbol, ref int count)
        {
            // Each call processes pending messages and increments count. The call made while count
            // is 32 also sleeps one second, and true is returned once count reaches 64. Starting
            // from 0, the 64th call is the first to return true.
            Application.DoEvents();
            if (count++ == 32) Thread.Sleep(1000);
            if (count == 64) return true;
            return false;
        }

        /// <summary>
        /// 訂閱品項一二檔，分隔訂閱
        /// </summary>
        /// <param name="DvCommodity"></param>
        private string[] RegistryL1(DataView DvCommodity)
        {
            // Groups symbols by connection id so that each connection gets a single RegSymL1 call.
            Dictionary<int, YesClntSym[]> arrSymKey = new Dictionary<int, YesClntSym[]>();

            // Stays null when the view has no rows; the caller treats null as "nothing
            // registered".
            string[] symbol = null;

            //建立
            int sym_Type = 1;
            // Defaults used when the view has no commodity_type column: type 1 on connection 10.
            int conId = 10;

            if (DvCommodity.Count > 0)
            {
                //用品項層級的欄位訂閱，若無欄位，指定連線10，並以現行國內品項的商品型態訂閱

                //訂閱
                symbol = new string[DvCommodity.Count];
                for (int i = 0; i < DvCommodity.Count; i++)
                {
                    // When commodity_type exists, type 1 maps to connection 10 and any other type
                    // asks lib.CheckMarketConnId with the commodx value and 12.
                    if (DvCommodity.Table.Columns.IndexOf("commodity_type") > -1)
                    {
                        sym_Type = lib.ConvertSafe<int>(DvCommodity[i]["commodity_type"]);
                        if (sym_Type == 1)
                        {
                            conId = 10;
                        }
                        else
                        {
                            conId = lib.CheckMarketConnId(Convert.ToString(DvCommodity[i]["commodx"]), 12);
                        }
                    }
                    else
                    {
                        sym_Type = 1;
                        conId = 10;
                    }

                    // Symbols are returned in view order, which the CUSTOM ordering in
                    // comFTQuote_Change relies on.
                    symbol[i] = DvCommodity[i]["commodx"].ToString();

                    // The array for a connection grows by one per symbol. For example, a and b on
                    // 10 and c on another id give {10:[a,b], other:[c]}.
                    if(arrSymKey.ContainsKey(conId))
                    {
                        YesClntSym[] arrKey = arrSymKey[conId];
                        Array.Resize(ref arrKey, arrKey.Length+1);

                        arrKey[arrKey.Length-1] = new YesClntSym(sym_Type, (DvCommodity[i]["commodx"].ToString())); 

                        arrSymKey[conId] = arrKey;
                    }
                    else
                    {
                        YesClntSym[] arrKey = new YesClntSym[1];

                        arrKey[0] = new YesClntSym(sym_Type, (DvCommodity[i]["commodx"].ToString()));

                        arrSymKey.Add(conId, arrKey);
                    }
                }

                //重新註冊
                foreach(KeyValuePair<int, YesClntSym[]> item in arrSymKey)
                {
                    // One registration call per connection id, in dictionary enumeration order.
                    Global.clsPushServer.RegSymL1(item.Key, item.Value);
                }
            }
            return symbol;
        }

        private void UnRegistryL1()
        {
            //建立
            int sym_Type = 1;
            int conId = 10;

            // Nothing was registered yet, or the last list was empty.
            if (OldRegistrySymbol == null || OldRegistrySymbol.Count == 0) return;

            // OldRegistrySymbol is a live DataView, so this walks its rows as they stand now,
            // under its current filter.
            for (int i = 0; i < OldRegistrySymbol.Count; i++)
            {
                // As at registration, type 1 uses connection 10 and other types ask
                // lib.CheckMarketConnId.
                if (OldRegistrySymbol.Table.Columns.IndexOf("commodity_type") > -1)
                {
                    sym_Type = lib.ConvertSafe<int>(OldRegistrySymbol[i]["commodity_type"]);
                    conId = (sym_Type == 1) ? 10 : lib.CheckMarketConnId(Convert.ToString(OldRegistrySymbol[i]["commodx"]), 12);
                }
                else
                {
                    sym_Type = 1;
                    conId = 10;
                }

                // Releases each symbol with its own call, using the same type and connection
                // mapping as registration.
                YesClntSym OldSym = new YesClntSym(sym_Type, OldRegistrySymbol[i]["commodx"].ToString());
                Global.clsPushServer.UnRegSymL1(conId, new YesClntSym[] { OldSym });
            }
        }

        #endregion

        #region Control Events

        // 檢視相關設定
        private void btnChangeStyle_Click(object sender, System.EventArgs e)
        {
            // Opens the column style dialog for the quote grid modally.
            TChangeStyleForm f = new TChangeStyleForm(FTQuoteFlexGrid, false);
            f.ShowDialog();
        }
        #endregion
        
        #region Grid Events

        /// <summary>
        /// A left-button release on a data cell either forwards the symbol to the last Mini window
        /// or opens an order form, depending on the clicked column.
        /// </summary>
        private void FTQuoteFlexGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)  // 若滑鼠左鍵點下則啟動明細報價表
            {
                // Ignores header rows and the case where no column is current.
                if (FTQuoteFlexGrid.Row < FTQuoteFlexGrid.Rows.Fixed || FTQuoteFlexGrid.Col == -1) return;

                TMessagePacket Packet = new TMessagePacket();
                Packet.Status = "Order";
                // The symbol comes from the current row of the grid, not from the mouse position.
                Packet.Symbol = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString(); ;

                // The column name decides the action: Name and Symbol feed the Mini window, the
                // four bid and ask columns place an order, and any other column does nothing.
                switch (FTQuoteFlexGrid.Cols[FTQuoteFlexGrid.Col].Name)
                {
                    // When the "單點商品連動Mini" setting is true and a Mini window exists, the symbol
                    // is sent to that window on its own thread. Either way the method returns
                    // without opening a form.
                    case "Name":
                    case "Symbol":
                        //需讀最新的註冊檔
                        if (this.GetSettingItem<bool>("單點商品連動Mini") == true)
                        {
                            // The catch covers only the BeginInvoke call; the lambda runs later on
                            // the Mini window's thread, outside this try.
                            try
                            {
                                if (Global.LastMini == null) return;
                                Global.LastMini.BeginInvoke(new MethodInvoker(() =>
                                {                                                    //最後啟用的Mini
                                    Global.LastMini.Activate();                     //指定最上層
                                    ((IHotKey)Global.LastMini).Symbol = Packet.Symbol; //設定完後，會挑查跳出來
                                }));
                            }
                            catch
                            {
                                return;
                            }
                        }
                        
                        return;
                    // Bid size and bid price both send the bid price; only the order side differs,
                    // and it comes from the user's personal settings.
                    case "BidSize":
                        Packet.Type = Global.PersonalSetting.BidSzOrderSide.ToString();  //非連掛買進數量="B";                    
                        Packet.Price = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "BidPrice"].ToString();
                        break;
                    case "BidPrice":
                        Packet.Type = Global.PersonalSetting.BidPriceOrderSide.ToString();  //非連掛買進價格="BP";
                        Packet.Price = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "BidPrice"].ToString();
                        break;
                    // Ask price and ask size both send the ask price, with the side again taken
                    // from personal settings.
                    case "AskPrice":
                        Packet.Type = Global.PersonalSetting.AskPriceOrderSide.ToString();   //非連掛賣進價格="SP";
                        Packet.Price = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "AskPrice"].ToString();
                        break;
                    case "AskSize":
                        Packet.Type = Global.PersonalSetting.AskSzOrderSide.ToString();  //非連掛賣進數量="S";
                        Packet.Price = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "AskPrice"].ToString();
                        break;
                    // Clicks on other columns do nothing.
                    default:
                        return;
                }
                // The packet is completed from its symbol before the form is opened.
                lib.FillPacketBySymbol(Packet);
                Global.frmMain.OpenForm(Packet);
            }
        }

        #endregion

        #region OnContactMenuClick
        //按下進明細報價
        public override void OnContactMenuClick(object sender, System.EventArgs e)
        {

            // The grid that raised the menu; only a C1FlexGrid source is handled here.
            Object obj = ((MenuItem)sender).GetContextMenu().SourceControl;

            DataRow[] oFindRows = null;

            if (obj.GetType().Name == "C1FlexGrid")
            {
                TMessagePacket Packet = new TMessagePacket();
                switch (((MenuItem)sender).Text)
                {
                    // Buying is priced at the row's ask and selling at its bid.
                    case "我要買":
                    case "我要賣":
                        Packet.Status = "Order";
                        Packet.Type = (((MenuItem)sender).Text == "我要買") ? "B" : "S";
                        Packet.Price = this.FTQuoteFlexGrid[FTQuoteFlexGrid.Row, (((MenuItem)sender).Text == "我要買") ? "AskPrice" : "BidPrice"].ToString();
                        break;
                    // The five-level quote and trend items only set the status and form id; the
                    // symbol is filled after the switch.
                    case "五檔報價":
                        Packet.Status = "FiveQuote";
                        Packet.FormID = "74041";
                        break;
                    case "即時走勢圖":
                        Packet.Status = "TSQuote";
                        Packet.FormID = "7405";
                        break;
                    // Opens the column style dialog and skips the form opening below.
                    case "欄位設定":
                        btnChangeStyle_Click(null, null);
                        return;
                    // Removal from a favourite list. The menu text maps to the list name, so
                    // "自常用3移出" becomes "常用3" and then "常用商品3". The row is matched by that name and
                    // by the symbol's full name; when found, it is deleted on the server first,
                    // then from the local table, and the board is refreshed.
                    case "自常用1移出":
                    case "自常用2移出":
                    case "自常用3移出":
                    case "自常用4移出":
                    case "自常用5移出":
                        try
                        {
                            Packet.Symbol = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString();

                            oFindRows = Global.CombineCommoditySetting.Select("Display='" + ((MenuItem)sender).Text.Replace("自", "").Replace("移出", "").Replace("常用", "常用商品") + "' AND Symbol3='" + Packet.SymbolFullName + "'");

                            if (oFindRows != null && oFindRows.Length > 0)
                            {
                                //自資料表中移除
                                Global.wsRouting.InvokeServiceNonReturn(new string[]{"ServiceName","ActionCode","TraderKey"
                                                                        ,"CombineName","Commodity","CommodityName","Sequence"
                                                                        ,"ToCommodity","ToSequence","ExchangeId","CommodityIndex"
                                            },
                                                               new string[]{"CombineCommoditySetting","DelCommodity",Global.Trader.Key
                                                                        ,oFindRows[0]["Display"].ToString(),oFindRows[0]["Commodity"].ToString(),"","","","","",oFindRows[0]["CommodityIndex"].ToString() }
                                        );

                                // The local row is removed only after the service call returns, so
                                // a thrown call leaves the local table unchanged.
                                Global.CombineCommoditySetting.Rows.Remove(oFindRows[0]);
                                comFTQuote_Change(sender, e);
                                FTQuoteFlexGrid.Refresh();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures are logged with the menu text and symbol, and the menu
                            // action ends.
                            Logger.TraceLog("BRIVATIX7401 " + ((MenuItem)sender).Text + "：" + FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString() + "(" + ex.Message + ")(" + ex.StackTrace + ")");
                        }

                        return;
                    // Move into a favourite list: "移至常用2" maps to "常用商品2". If the symbol is
                    // already in the list now shown, it is added to the target on the server,
                    // deleted from its old list, and its local Display is changed. Otherwise it is
                    // added as a new entry, with the lookup depending on the selected commodity
                    // value.
                    case "移至常用1":
                    case "移至常用2":
                    case "移至常用3":
                    case "移至常用4":
                    case "移至常用5":
                        try
                        {
                            Packet.Symbol = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString();

                            oFindRows = Global.CombineCommoditySetting.Select("Display='" + this.comFTQuote.SelectedCommodityText + "' AND Symbol3='" + Packet.SymbolFullName + "'");
                            
                            if (oFindRows != null && oFindRows.Length > 0)
                            {
                                //自資料表中移除，並加入新指定的
                                Global.wsRouting.InvokeServiceNonReturn(new string[]{"ServiceName","ActionCode","TraderKey"
                                                                        ,"CombineName","Commodity","CommodityName","Sequence"
                                                                        ,"ToCommodity","ToSequence","ExchangeId","CommodityIndex"
                                            },
                                                               new string[]{"CombineCommoditySetting","Add",Global.Trader.Key
                                                                        ,((MenuItem)sender).Text.Replace("移至","").Replace("常用","常用商品"),oFindRows[0]["Commodity"].ToString(),oFindRows[0]["Symbol3"].ToString(),"","","",oFindRows[0]["ExchangeId"].ToString(),oFindRows[0]["CommodityIndex"].ToString() }
                                        );

                                Global.wsRouting.InvokeServiceNonReturn(new string[]{"ServiceName","ActionCode","TraderKey"
                                                                        ,"CombineName","Commodity","CommodityName","Sequence"
                                                                        ,"ToCommodity","ToSequence","ExchangeId","CommodityIndex"
                                            },
                                                               new string[]{"CombineCommoditySetting","DelCommodity",Global.Trader.Key
                                                                        ,oFindRows[0]["Display"].ToString(),oFindRows[0]["Commodity"].ToString(),"","","","","",oFindRows[0]["CommodityIndex"].ToString() }
                                        );


                                // Only the local row's list name changes; its other values stay as
                                // they were.
                                oFindRows[0]["Display"] = ((MenuItem)sender).Text.Replace("移至", "").Replace("常用", "常用商品");
                            }
                            else
                            {
                                //外盤 DataTable 在 Global.DtForeignCommodity
                                if ( this.comFTQuote.SelectedCommodityValue == "1" || this.comFTQuote.SelectedCommodityValue == "2")
                                {
                                    // Commodity values "1" and "2" look up the foreign commodity
                                    // table by exchange and commodity. The matching row's position
                                    // i becomes the CommodityIndex.
                                    oFindRows = Global.DtForeignCommodity.Select(string.Format("exchange_id='{0}' AND commodity='{1}'", Packet.Exchange, Packet.Commodity));
                                    if (oFindRows != null && oFindRows.Length > 0)
                                    {
                                        for (int i = 0; i < oFindRows.Length; i++)
                                        {
                                            if (oFindRows[i]["commodx"].ToString() == Packet.Symbol)
                                            {
                                                Global.wsRouting.InvokeServiceNonReturn(new string[]{"ServiceName","ActionCode","TraderKey"
                                                                            ,"CombineName","Commodity","CommodityName","Sequence"
                                                                            ,"ToCommodity","ToSequence","ExchangeId","CommodityIndex"
                                                },
                                                            new string[]{"CombineCommoditySetting","Add",Global.Trader.Key
                                                                        ,((MenuItem)sender).Text.Replace("移至","").Replace("常用","常用商品"),oFindRows[0]["commodity"].ToString(),Packet.SymbolFullName,"","","",this.comFTQuote.SelectedExchangeValue,i.ToString() }
                                        );

                                                // The local row is built with the same values sent
                                                // to the service, in the column order of
                                                // CombineCommoditySetting.
                                                Global.CombineCommoditySetting.Rows.Add(new object[] {     ((MenuItem)sender).Text.Replace("移至","").Replace("常用","常用商品")
                                                                                    , Packet.SymbolFullName
                                                                                    , oFindRows[0]["commodity"].ToString()
                                                                                    , ""
                                                                                    , this.comFTQuote.SelectedExchangeValue
                                                                                    , i.ToString() });
                                                break;
                                            }
                                        }
                                    }
                                }
                                //客製化
                                else if (this.comFTQuote.SelectedCommodityValue == "CUSTOM")
                                {
                                    // For CUSTOM, the lookup table depends on whether the symbol
                                    // is foreign; domestic entries are recorded under exchange
                                    // "TIMEX".
                                    if (Packet.IsForeign)
                                        oFindRows = Global.DtForeignCommodity.Select(string.Format("commodity='{0}'", Packet.Commodity));
                                    else
                                        oFindRows = Global.DsCommodity.Tables["Commodity"].Select(string.Format("commodity='{0}'", Packet.Commodity)); //內盤
                                        
                                    if (oFindRows != null && oFindRows.Length > 0)
                                    {
                                        for (int i = 0; i < oFindRows.Length; i++)
                                        {
                                            if (oFindRows[i]["commodx"].ToString() == Packet.Symbol)
                                            {
                                                string strExchange = string.Empty;
                                                if (Packet.IsForeign)
                                                { strExchange = oFindRows[i]["exchange_id"].ToString(); }
                                                else
                                                { strExchange = "TIMEX"; }

                                                Global.wsRouting.InvokeServiceNonReturn(new string[]{"ServiceName","ActionCode","TraderKey"
                                                                                    ,"CombineName","Commodity","CommodityName","Sequence"
                                                                                    ,"ToCommodity","ToSequence","ExchangeId","CommodityIndex"
                                                                        },
                                                                    new string[]{"CombineCommoditySetting","Add",Global.Trader.Key
                                                                                ,((MenuItem)sender).Text.Replace("移至","").Replace("常用","常用商品"),oFindRows[0]["commodity"].ToString(),Packet.SymbolFullName,"","","",strExchange, i.ToString() }
                                                                );

                                                Global.CombineCommoditySetting.Rows.Add(new object[] { ((MenuItem)sender).Text.Replace("移至", "").Replace("常用", "常用商品")
                                                                                            , Packet.SymbolFullName
                                                                                            , oFindRows[0]["commodity"].ToString()
                                                                                            , ""
                                                                                            , strExchange
                                                                                            , i.ToString() });
                                                break;
                                            }
                                        }
                                    }
                                }
                                //剩下期貨、選擇權
                                else
                                {
                                    // For any other commodity value, the selector's commodity and
                                    // exchange are stored, and the index is the grid's selected
                                    // row minus one.
                                    Global.wsRouting.InvokeServiceNonReturn(new string[]{"ServiceName","ActionCode","TraderKey"
                                                                            ,"CombineName","Commodity","CommodityName","Sequence"
                                                                            ,"ToCommodity","ToSequence","ExchangeId","CommodityIndex"
                                            },
                                                               new string[]{"CombineCommoditySetting","Add",Global.Trader.Key
                                                                            ,((MenuItem)sender).Text.Replace("移至","").Replace("常用","常用商品"),this.comFTQuote.SelectedCommodityValue,Packet.SymbolFullName,"","","",this.comFTQuote.SelectedExchangeValue,(((C1FlexGrid)obj).RowSel -1).ToString() }
                                        );

                                    Global.CombineCommoditySetting.Rows.Add(new object[] {     ((MenuItem)sender).Text.Replace("移至","").Replace("常用","常用商品")
                                                                                    , Packet.SymbolFullName
                                                                                    , this.comFTQuote.SelectedCommodityValue
                                                                                    , ""
                                                                                    , this.comFTQuote.SelectedExchangeValue
                                                                                    , (((C1FlexGrid)obj).RowSel - 1).ToString() });
                                }
                            }

                            // Rebuilds the board so that the moved or added entry is shown with
                            // the current list.
                            comFTQuote_Change(sender, e);
                            FTQuoteFlexGrid.Refresh();
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceLog("BRIVATIX7401 " + ((MenuItem)sender).Text + "：" + FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString() + "(" + ex.Message + ")(" + ex.StackTrace + ")");
                        }
                        return;
                }
                // Reached by the buy, sell, five-level and trend items, and by any menu text not
                // matched above, which leaves Status unset.
                Packet.Symbol = FTQuoteFlexGrid[FTQuoteFlexGrid.Row, "Symbol"].ToString();
                lib.FillPacketBySymbol(Packet);

                // 當左鍵選中一個項目時，呼叫功能編號 7403-『委託下單』
                Global.frmMain.OpenForm(Packet);
            }

            // Only grid items that reach this point, and menus raised from other controls, are
            // passed on to the base handler.
            base.OnContactMenuClick(sender, e);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Exports the grid to a CSV file named with the board title.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            SaveGridToCsvFile(FTQuoteFlexGrid, "期貨報價表");
        }

        #endregion

        private void cbxIsCross_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling cross-month rebuilds the subscription and filter with the new setting.
            comFTQuote_Change(null, null);
        }

        #region 右上按鈕事件
        /// <summary>
        /// Passing true resets the setting items to their defaults.
        /// </summary>
        public override void TitleBarButton_Default()
        {
            // 設定功能選單
            SettingInit(true);
        }

        public override void TitleBarButton_Button1()
        {
            // 產生csv檔
            SaveGridToCsvFile(FTQuoteFlexGrid, "期貨報價表");
        }

        public override void TitleBarButton_Button2()
        {
            // 畫面設定
            btnChangeStyle_Click(null, null);
        }
        #endregion

        #region Layout
        /// <summary>
        /// Defines the two title-bar buttons, the Mini-link flag read on grid clicks, and the
        /// font-size setting; setDefault is passed to each.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
            InitSettingItem("Bool", "單點商品連動Mini", "否", "true", setDefault);
            fontSize1.SettingInit(setDefault);

        }
        #endregion

        private void contextMenu1_Popup(object sender, EventArgs e)
        {
            // Trims the menu back to its first four items on every popup, then adds the favourite
            // items for the shown list. For example, nine items lead to five removals at index 4.
            int iCount, I;
            iCount = contextMenu1.MenuItems.Count;
            for (I = 4; I < iCount; I++)
                contextMenu1.MenuItems.RemoveAt(4);

            string thisExchange = this.comFTQuote.SelectedExchangeValue;

            // Favourite items appear only when the COMBINE exchange is selected; for other
            // exchanges the menu keeps just its first four items.
            if (thisExchange == "COMBINE")
            {
                thisExchange = this.comFTQuote.SelectedCommodityText;

                switch (thisExchange)
                {
                    // For the list currently shown, its own slot becomes "自常用N移出" and the other
                    // four slots become "移至常用" items, so the five entries keep list order.
                    case "常用商品1":
                        if (!contextMenu1.MenuItems.ContainsKey("自常用1移出"))
                        {
                            contextMenu1.MenuItems.Add("自常用1移出", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new System.EventHandler(this.OnContactMenuClick));
                        }
                        break;
                    case "常用商品2":
                        if (!contextMenu1.MenuItems.ContainsKey("自常用2移出"))
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("自常用2移出", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new System.EventHandler(this.OnContactMenuClick));
                        }
                        break;
                    case "常用商品3":
                        if (!contextMenu1.MenuItems.ContainsKey("自常用3移出"))
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("自常用3移出", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new System.EventHandler(this.OnContactMenuClick));
                        }
                        break;
                    case "常用商品4":
                        if (!contextMenu1.MenuItems.ContainsKey("自常用4移出"))
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("自常用4移出", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new System.EventHandler(this.OnContactMenuClick));
                        }
                        break;
                    case "常用商品5":
                        if (!contextMenu1.MenuItems.ContainsKey("自常用5移出"))
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("自常用5移出", new System.EventHandler(this.OnContactMenuClick));
                        }
                        break;
                    // Any other COMBINE selection gets a move item for each of the five lists.
                    default:
                        if (!contextMenu1.MenuItems.ContainsKey("移至常用1"))
                        {
                            contextMenu1.MenuItems.Add("移至常用1", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用2", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用3", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用4", new System.EventHandler(this.OnContactMenuClick));
                            contextMenu1.MenuItems.Add("移至常用5", new System.EventHandler(this.OnContactMenuClick));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Stores the owner's position minus this form's position. For example, an owner at
        /// (100,50) and this form at (300,80) give {-200,-30}.
        /// </summary>
        private void BRIVATIX7401_LocationChanged(object sender, EventArgs e)
        {
            if (this.Owner == null) return;
            this.Tag = new int[] { this.Owner.Location.X - this.Location.X, this.Owner.Location.Y - this.Location.Y };
        }

        private void FTQuoteFlexGrid_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only an owner of type BRIVATIX72052 receives the clicked symbol. Any exception
                // here is swallowed.
                if (this.Owner == null || !(this.Owner is BRIVATIX72052)) return;

                if (e.Button == MouseButtons.Left)  // 若滑鼠左鍵點下則設定所屬視窗的商品
                {
                    // Uses the mouse position, not the current row, to pick the clicked row.
                    HitTestInfo hit = FTQuoteFlexGrid.HitTest(e.X, e.Y);

                    // Header and frozen rows are ignored.
                    if (hit.Row < FTQuoteFlexGrid.Rows.Fixed + FTQuoteFlexGrid.Rows.Frozen) return;

                    // Rows with an empty symbol are not forwarded.
                    if (FTQuoteFlexGrid[hit.Row, "Symbol"].ToString().Length > 0)
                    {
                        TMessagePacket Packet = new TMessagePacket();
                        Packet.Symbol = FTQuoteFlexGrid[hit.Row, "Symbol"].ToString();
                        ((BRIVATIX72052)this.Owner).SetSymbol(Packet);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The settings button forwards to the base form's top-right button handler.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }
    }
    #endregion
}
