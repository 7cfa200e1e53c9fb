/*
 * Implements the system settings dialog. The constructor builds three preview grids, and Load
 * copies the current values from Global.MainFrmSettig and Global.PersonalSetting into the
 * controls. btnSave_Click checks the best-quote order-side grid before writing anything, then
 * stores each option as a setting item, as a PersonalSetting field, or both. A subset is also
 * written to the tblPersonSetting table of GridStyle.mdb through a SQLite adapter. After saving it
 * may reopen forms whose order sides changed, restyles the border of every open form, refreshes
 * cached symbol names and closes itself.
 */
namespace BRIVATIX
{
    using C1.Win.C1FlexGrid;
    using C1.Win.C1FlexGrid.Util;
    using System;
    using System.ComponentModel;
    using System.Data;
    using Mono.Data.Sqlite;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using ContentAlignment = System.Drawing.ContentAlignment;
    using BRIVATIX.Boundary;
    using BRIVATIX.UserControls.CustomControls;

    /// <summary>
    /// Settings dialog derived from TBrivatixForm. Every control field is assigned in
    /// InitializeComponent, so code in the constructor must run after that call.
    /// </summary>
    public class BRIVATIX7103 : TBrivatixForm
    {
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private CheckBox chkConfirmCancel;
        private CheckBox chkConfirmOrder;
        private CheckBox cbxConfirmTouch;
        private CheckBox chkWavDeal;
        private CheckBox chkWavOrder;
        private Button btnCancel;
        private Button btnSave;
        private RadioButton radMiniTradeColumn2;
        private RadioButton radMiniTradeColumn1;
        private ComboBox comMiniTradeFontSize;
        private Label label1;
        /// <summary>
        /// Preview grid for the first MiniTrade column layout, chosen through radMiniTradeColumn1.
        /// It has one row holding header text and no fixed rows.
        /// </summary>
        private C1FlexGrid gridMiniTrade1;
        /// <summary>
        /// Preview grid for the second layout, chosen through radMiniTradeColumn2. It has the same
        /// five column names as gridMiniTrade1 but in a different order.
        /// </summary>
        private C1FlexGrid gridMiniTrade2;
        private GroupBox groupBox4;
        /// <summary>
        /// Row 0 holds the headers and row 1 holds a Buy or Sell choice for each of the four quote
        /// columns. btnSave_Click requires all four to be set.
        /// </summary>
        private C1FlexGrid gridBestQuoteOrderSide;
        private ComboBox comMiniTradePrcMiddle;
        private Label label3;
        private Button btnWavOrderFile;
        private Button btnWavDealFile;
        private GroupBox groupBox5;
        private CheckBox chkPromptCancelFail;
        private CheckBox chkPromptOrderFail;
        private OpenFileDialog openFileDialog1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private BRIVATIX.UISetting.HotKey hotKey1;
        private TabPage tabPage3;
        /// <summary>
        /// Hosts the color tab. Its Saved event is subscribed in Load and leads to
        /// colorSetting1_Saved, which closes this form without running btnSave_Click.
        /// </summary>
        private BRIVATIX.UISetting.ColorSettingControl colorSetting1;
        private GroupBox groupBox7;
        private CheckBox chkIsSelectOrderExecCancel;
        private GroupBox groupBox8;
        private CheckBox chkIsAutoDecimalPoint;
        private TabPage tabPage4;
        private BRIVATIX.UISetting.CombineCommoditySetting combineCommoditySetting1;
        private TabPage tabPage5;
        private BRIVATIX.UISetting.ExchangeRate exchangeRate1;
        private BRIVATIX.UISetting.ServerStatus serverStatus1;
        private CheckBox cbxForeignOrderPrompt;
        private CheckBox cbxDomesticOrderPrompt;
        private CheckBox cbxTiscGateway;
        /// <summary>
        /// Range 1 to 99 with a designer value of 11, hidden by default. CheckTiscMode shows and
        /// fills it only for one account. Its decimal Value is copied into
        /// PersonalSetting.TiscGatewayCheckLot on every save.
        /// </summary>
        private NumericUpDown nudTiscGatewayCheckLot;
        private CheckBox cbxDomesticSz;
        private ComboBox cbxPriceTextAlign;
        private CheckBox cbxCustMark;
        private CheckBox cbxAvgMark;
        private Label label2;
        /// <summary>
        /// The text is stored as a string setting and is also parsed with
        /// lib.ConvertSafe&lt;int&gt; into PersonalSetting.MaxCanOrderNumber.
        /// </summary>
        private IntegerTextBox itbMaxOrderNumber;
        private GroupBox groupBox6;
        private CheckBox cbxHLMark;
        private CheckBox cbxMoveColor;
        private GroupBox groupBox9;
        private CheckBox cbxQuoteL2FilterON;
        private CheckBox cbxQuoteL1FilterON;
        private CheckBox cbxShowTotalProfit;
        private Label lalQuoteL1Filter;
        /// <summary>
        /// Slider from 50 to 250 in steps of 10. Every change is mirrored into lalQuoteL1Filter as
        /// a value followed by "ms".
        /// </summary>
        private TrackBar tbrQuoteL1FilterSet;
        private IntegerTextBox itbMouseWheelNumber;
        private Label label4;
        private CheckBox cbxMiniTradeShowAccumulateSz;
        private CheckBox cbxMiniTradePrcMiddleOne;
        private CheckBox cbxOriginalC;
        private CheckBox cbxIsShowInTaskbar;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbDecomposeLot;
        private CheckBox cbxIsDecompose;
        private CheckBox cbxBidAskBold;
        private CheckBox cbxAutoRun;
        private CheckBox cbxOffsetReLot;
        private Label label5;
        private IntegerTextBox itbOffsetReLot;
        private CheckBox cbxBulletin;
        private CheckBox cbxAvg2;
        private CheckBox cbxMQuote;
        private CheckBox cbxOver2Price;
        private CheckBox cbxRangeMarket;
        private CheckBox cbxSymbolChineseFullName;
        private Button btnWavFailFile;
        private CheckBox chkWavFail;
        private Label label6;
        private IntegerTextBox itbHighlightSpan;
        private CheckBox cbxMouseInFocus;
        private CheckBox cbxBorders;
        private CheckBox cbxSymChange;
        private TabPage tabPage6;
        private CheckBox cbxShowCloseProfit;
        private CheckBox cbxOrdTrdDisplayMillis;
        private CheckBox cbxMiniTradeOrdDetail;
        private CheckBox cbxAlwaysDisplayQuote;
        private CheckBox cbxTenMark;
        /// <summary>
        /// Tick interval used by cbxTenMark. itbTenMark_Leave puts back the stored value unless the
        /// text parses to a multiple of 5.
        /// </summary>
        private IntegerTextBox itbTenMark;
        private CheckBox cbxQNonUnReg;
        private CheckBox cbxUseOldMenu;
        private CheckBox cbxOnlyShowFocusSubForm;
        private CheckBox cbx保留最後設定;
        /// <summary>
        /// Container released in Dispose when it is non-null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Sets Is顯示右上小框 before InitializeComponent, then defines the preview grid columns by name.
        /// Load, btnSave_Click and the OwnerDrawCell handlers all address these columns by those
        /// names.
        /// </summary>
        public BRIVATIX7103()
        {
            this.Is顯示右上小框 = false;
            this.InitializeComponent();
            // i starts at -1 and is incremented before each use, so the five blocks name columns 0
            // through 4 whatever number of columns Cols.Add leaves in the grid.
            int i = -1;
            this.gridMiniTrade1.Cols.Add();
            i++;
            // Row 0 carries the header text. The left-to-right order in this grid is OwnBid,
            // BidSz, Price, AskSz, OwnAsk.
            this.gridMiniTrade1.Cols[i].Name = "OwnBid";
            this.gridMiniTrade1[0, i] = "委 買";
            this.gridMiniTrade1.Cols[i].Width = 50;
            this.gridMiniTrade1.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            this.gridMiniTrade1.Cols.Add();
            i++;
            this.gridMiniTrade1.Cols[i].Name = "BidSz";
            this.gridMiniTrade1[0, i] = "市場委買量";
            this.gridMiniTrade1.Cols[i].Width = 0x4b;
            this.gridMiniTrade1.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            this.gridMiniTrade1.Cols.Add();
            i++;
            this.gridMiniTrade1.Cols[i].Name = "Price";
            this.gridMiniTrade1[0, i] = "報 價";
            this.gridMiniTrade1.Cols[i].Width = 50;
            this.gridMiniTrade1.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            this.gridMiniTrade1.Cols.Add();
            i++;
            this.gridMiniTrade1.Cols[i].Name = "AskSz";
            this.gridMiniTrade1[0, i] = "市場委賣量";
            this.gridMiniTrade1.Cols[i].Width = 0x4b;
            this.gridMiniTrade1.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            this.gridMiniTrade1.Cols.Add();
            i++;
            this.gridMiniTrade1.Cols[i].Name = "OwnAsk";
            this.gridMiniTrade1[0, i] = "委 賣";
            this.gridMiniTrade1.Cols[i].Width = 50;
            this.gridMiniTrade1.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            // Setting Count to i + 1 (5 here) trims any column beyond the five named ones,
            // including those appended by Cols.Add.
            RowColCollection cols = this.gridMiniTrade1.Cols;
            int num2 = i + 1;
            cols.Count = num2;
            i = -1;
            // Same names as gridMiniTrade1 but with AskSz and BidSz swapped.
            // gridMiniTrade_OwnerDrawCell takes the background from the column index and the text
            // color from the name. In this grid, column 1 (AskSz) therefore gets the bid
            // background with green ask text.
            this.gridMiniTrade2.Cols.Add();
            i++;
            this.gridMiniTrade2.Cols[i].Name = "OwnBid";
            this.gridMiniTrade2[0, i] = "委 買";
            this.gridMiniTrade2.Cols[i].Width = 50;
            this.gridMiniTrade2.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            this.gridMiniTrade2.Cols.Add();
            i++;
            this.gridMiniTrade2.Cols[i].Name = "AskSz";
            this.gridMiniTrade2[0, i] = "市場委賣量";
            this.gridMiniTrade2.Cols[i].Width = 0x4b;
            this.gridMiniTrade2.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            this.gridMiniTrade2.Cols.Add();
            i++;
            this.gridMiniTrade2.Cols[i].Name = "Price";
            this.gridMiniTrade2[0, i] = "報 價";
            this.gridMiniTrade2.Cols[i].Width = 50;
            this.gridMiniTrade2.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            this.gridMiniTrade2.Cols.Add();
            i++;
            this.gridMiniTrade2.Cols[i].Name = "BidSz";
            this.gridMiniTrade2[0, i] = "市場委買量";
            this.gridMiniTrade2.Cols[i].Width = 0x4b;
            this.gridMiniTrade2.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            this.gridMiniTrade2.Cols.Add();
            i++;
            this.gridMiniTrade2.Cols[i].Name = "OwnAsk";
            this.gridMiniTrade2[0, i] = "委 賣";
            this.gridMiniTrade2.Cols[i].Width = 50;
            this.gridMiniTrade2.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            cols = this.gridMiniTrade2.Cols;
            num2 = i + 1;
            cols.Count = num2;
            i = -1;
            // The four columns are BidSz, BidPrice, AskPrice and AskSz, with header alignment set
            // through TextAlignFixed. This order sets the order of characters btnSave_Click
            // appends to the BestQuoteOrderSide string.
            this.gridBestQuoteOrderSide.Cols.Add();
            i++;
            this.gridBestQuoteOrderSide.Cols[i].Name = "BidSz";
            this.gridBestQuoteOrderSide[0, i] = "委 買 量";
            this.gridBestQuoteOrderSide.Cols[i].Width = 80;
            this.gridBestQuoteOrderSide.Cols[i].TextAlignFixed = TextAlignEnum.CenterBottom;
            this.gridBestQuoteOrderSide.Cols.Add();
            i++;
            this.gridBestQuoteOrderSide.Cols[i].Name = "BidPrice";
            this.gridBestQuoteOrderSide[0, i] = "委 買 價";
            this.gridBestQuoteOrderSide.Cols[i].Width = 80;
            this.gridBestQuoteOrderSide.Cols[i].TextAlignFixed = TextAlignEnum.CenterBottom;
            this.gridBestQuoteOrderSide.Cols.Add();
            i++;
            this.gridBestQuoteOrderSide.Cols[i].Name = "AskPrice";
            this.gridBestQuoteOrderSide[0, i] = "委 賣 價";
            this.gridBestQuoteOrderSide.Cols[i].Width = 80;
            this.gridBestQuoteOrderSide.Cols[i].TextAlignFixed = TextAlignEnum.CenterBottom;
            this.gridBestQuoteOrderSide.Cols.Add();
            i++;
            this.gridBestQuoteOrderSide.Cols[i].Name = "AskSz";
            this.gridBestQuoteOrderSide[0, i] = "委 賣 量";
            this.gridBestQuoteOrderSide.Cols[i].Width = 80;
            this.gridBestQuoteOrderSide.Cols[i].TextAlignFixed = TextAlignEnum.CenterBottom;
            RowColCollection counts = this.gridBestQuoteOrderSide.Cols;
            int num3 = i + 1;
            counts.Count = num3;
            // The BuySell style gives cells a string combo list offering Buy and Sell.
            // btnSave_Click rejects any other value, including an empty cell.
            CellStyle style = this.gridBestQuoteOrderSide.Styles.Add("BuySell");
            style.DataType = typeof(string);
            style.ComboList = "|Buy|Sell";
            style.TextAlign = TextAlignEnum.CenterBottom;
            // Applies the style to row 1 of every column only. Row 0 keeps its plain header text.
            for (int j = 0; j <= (this.gridBestQuoteOrderSide.Cols.Count - 1); j++)
            {
                CellRange range = this.gridBestQuoteOrderSide.GetCellRange(1, j);
                range.Style = this.gridBestQuoteOrderSide.Styles["BuySell"];
            }
        }

        /// <summary>
        /// Colors cells by position. In the header row, columns 0 and 1 (bid) are pink and columns
        /// 2 and 3 (ask) are light blue. In row 1, text is red for bid and green for ask columns
        /// before the chosen side sets the background.
        /// </summary>
        private void gridBestQuoteOrderSide_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row == 0)
            {
                switch (e.Col)
                {
                    case 0:
                    case 1:
                        e.Style.BackColor = Color.Pink;
                        break;

                    case 2:
                    case 3:
                        e.Style.BackColor = Color.LightBlue;
                        break;
                }
                return;
            }
            if (e.Row == 1)
            {
                switch (e.Col)
                {
                    case 0:
                    case 1:
                        e.Style.ForeColor = Color.Red;
                        break;

                    case 2:
                    case 3:
                        e.Style.ForeColor = Color.Green;
                        break;
                }
                // Buy returns with ColorSetting's ColorBC and Sell with ColorSC, so the red or
                // green text stays. Any other text, such as an empty cell, falls through to black
                // on white, so an unset side looks plain.
                switch (e.Text)
                {
                    case "Buy":
                        e.Style.BackColor = ColorSetting.Instance.ColorBC;
                        return;

                    case "Sell":
                        e.Style.BackColor = ColorSetting.Instance.ColorSC;
                        return;
                }
                e.Style.ForeColor = Color.Black;
                e.Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Shared by both preview grids. Columns 0 and 1 take the bid background and columns 3 and
        /// 4 the ask background, while the text color follows the column name. Price overrides both
        /// with black on pale yellow, because column 2 has no index-based background.
        /// </summary>
        private void gridMiniTrade_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            C1FlexGrid grid = (C1FlexGrid)sender;
            switch (e.Col)
            {
                case 0:
                case 1:
                    e.Style.BackColor = ColorSetting.Instance.ColorBC;
                    break;

                case 3:
                case 4:
                    e.Style.BackColor = ColorSetting.Instance.ColorSC;
                    break;
            }
            // Looking up the name rather than the index lets the same handler color gridMiniTrade1
            // and gridMiniTrade2, whose bid and ask size columns sit at swapped positions.
            string colName = grid.Cols[e.Col].Name;
            if ((colName == "OwnBid") || (colName == "BidSz"))
            {
                e.Style.ForeColor = Color.Red;
            }
            else if ((colName == "OwnAsk") || (colName == "AskSz"))
            {
                e.Style.ForeColor = Color.Green;
            }
            else if (colName == "Price")
            {
                e.Style.ForeColor = Color.Black;
                e.Style.BackColor = Color.FromArgb(255, 255, 230);
            }
        }

        /// <summary>
        /// Disposes the components container, if any, before handing off to the base form's
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and suspends layout while setting properties, nesting controls
        /// into group boxes and tab pages, and wiring event handlers. It resumes layout at the end.
        /// The constructor relies on the grids existing once this returns.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BRIVATIX7103));
            this.openFileDialog1 = new OpenFileDialog();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.cbxQNonUnReg = new CheckBox();
            this.cbxOrdTrdDisplayMillis = new CheckBox();
            this.cbxBorders = new CheckBox();
            this.cbxOver2Price = new CheckBox();
            this.cbxMQuote = new CheckBox();
            this.cbxRangeMarket = new CheckBox();
            this.cbxAvg2 = new CheckBox();
            this.cbxAutoRun = new CheckBox();
            this.cbxSymbolChineseFullName = new CheckBox();
            this.cbxBulletin = new CheckBox();
            this.itbDecomposeLot = new IntegerTextBox();
            this.cbxOriginalC = new CheckBox();
            this.cbxIsDecompose = new CheckBox();
            this.nudTiscGatewayCheckLot = new NumericUpDown();
            this.groupBox8 = new GroupBox();
            this.chkIsAutoDecimalPoint = new CheckBox();
            this.groupBox7 = new GroupBox();
            this.chkIsSelectOrderExecCancel = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.chkConfirmCancel = new CheckBox();
            this.chkConfirmOrder = new CheckBox();
            this.cbxConfirmTouch = new CheckBox();
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.groupBox2 = new GroupBox();
            this.btnWavFailFile = new Button();
            this.chkWavFail = new CheckBox();
            this.btnWavDealFile = new Button();
            this.btnWavOrderFile = new Button();
            this.chkWavOrder = new CheckBox();
            this.chkWavDeal = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.cbx保留最後設定 = new CheckBox();
            this.cbxUseOldMenu = new CheckBox();
            this.cbxAlwaysDisplayQuote = new CheckBox();
            this.cbxMiniTradeOrdDetail = new CheckBox();
            this.itbHighlightSpan = new IntegerTextBox();
            this.label6 = new Label();
            this.cbxMouseInFocus = new CheckBox();
            this.cbxIsShowInTaskbar = new CheckBox();
            this.groupBox9 = new GroupBox();
            this.tbrQuoteL1FilterSet = new TrackBar();
            this.lalQuoteL1Filter = new Label();
            this.cbxQuoteL2FilterON = new CheckBox();
            this.cbxQuoteL1FilterON = new CheckBox();
            this.cbxMiniTradePrcMiddleOne = new CheckBox();
            this.cbxBidAskBold = new CheckBox();
            this.cbxMiniTradeShowAccumulateSz = new CheckBox();
            this.itbMouseWheelNumber = new IntegerTextBox();
            this.label4 = new Label();
            this.groupBox6 = new GroupBox();
            this.cbxOnlyShowFocusSubForm = new CheckBox();
            this.itbTenMark = new IntegerTextBox();
            this.cbxTenMark = new CheckBox();
            this.cbxShowCloseProfit = new CheckBox();
            this.cbxSymChange = new CheckBox();
            this.label5 = new Label();
            this.itbOffsetReLot = new IntegerTextBox();
            this.cbxOffsetReLot = new CheckBox();
            this.cbxShowTotalProfit = new CheckBox();
            this.cbxMoveColor = new CheckBox();
            this.cbxHLMark = new CheckBox();
            this.cbxAvgMark = new CheckBox();
            this.cbxCustMark = new CheckBox();
            this.cbxPriceTextAlign = new ComboBox();
            this.cbxDomesticSz = new CheckBox();
            this.cbxForeignOrderPrompt = new CheckBox();
            this.cbxDomesticOrderPrompt = new CheckBox();
            this.comMiniTradePrcMiddle = new ComboBox();
            this.label3 = new Label();
            this.gridMiniTrade2 = new C1FlexGrid();
            this.gridMiniTrade1 = new C1FlexGrid();
            this.label1 = new Label();
            this.comMiniTradeFontSize = new ComboBox();
            this.radMiniTradeColumn2 = new RadioButton();
            this.radMiniTradeColumn1 = new RadioButton();
            this.itbMaxOrderNumber = new IntegerTextBox();
            this.label2 = new Label();
            this.groupBox5 = new GroupBox();
            this.chkPromptCancelFail = new CheckBox();
            this.chkPromptOrderFail = new CheckBox();
            this.groupBox4 = new GroupBox();
            this.gridBestQuoteOrderSide = new C1FlexGrid();
            this.cbxTiscGateway = new CheckBox();
            this.tabPage2 = new TabPage();
            this.hotKey1 = new BRIVATIX.UISetting.HotKey();
            this.tabPage3 = new TabPage();
            this.colorSetting1 = new BRIVATIX.UISetting.ColorSettingControl();
            this.tabPage4 = new TabPage();
            this.combineCommoditySetting1 = new BRIVATIX.UISetting.CombineCommoditySetting();
            this.tabPage5 = new TabPage();
            this.exchangeRate1 = new BRIVATIX.UISetting.ExchangeRate();
            this.tabPage6 = new TabPage();
            this.serverStatus1 = new BRIVATIX.UISetting.ServerStatus();
            ((ISupportInitialize)this.SettingItem).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)this.nudTiscGatewayCheckLot).BeginInit();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((ISupportInitialize)this.tbrQuoteL1FilterSet).BeginInit();
            this.groupBox6.SuspendLayout();
            ((ISupportInitialize)this.gridMiniTrade2).BeginInit();
            ((ISupportInitialize)this.gridMiniTrade1).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((ISupportInitialize)this.gridBestQuoteOrderSide).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(515, 739);
            this.tabControl1.TabIndex = 27;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cbxQNonUnReg);
            this.tabPage1.Controls.Add(this.cbxOrdTrdDisplayMillis);
            this.tabPage1.Controls.Add(this.cbxBorders);
            this.tabPage1.Controls.Add(this.cbxOver2Price);
            this.tabPage1.Controls.Add(this.cbxMQuote);
            this.tabPage1.Controls.Add(this.cbxRangeMarket);
            this.tabPage1.Controls.Add(this.cbxAvg2);
            this.tabPage1.Controls.Add(this.cbxAutoRun);
            this.tabPage1.Controls.Add(this.cbxSymbolChineseFullName);
            this.tabPage1.Controls.Add(this.cbxBulletin);
            this.tabPage1.Controls.Add(this.itbDecomposeLot);
            this.tabPage1.Controls.Add(this.cbxOriginalC);
            this.tabPage1.Controls.Add(this.cbxIsDecompose);
            this.tabPage1.Controls.Add(this.nudTiscGatewayCheckLot);
            this.tabPage1.Controls.Add(this.groupBox8);
            this.tabPage1.Controls.Add(this.groupBox7);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.btnCancel);
            this.tabPage1.Controls.Add(this.btnSave);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox5);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.cbxTiscGateway);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(507, 713);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "一般";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cbxQNonUnReg
            // 
            this.cbxQNonUnReg.CheckAlign = ContentAlignment.TopLeft;
            this.cbxQNonUnReg.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxQNonUnReg.Location = new Point(133, 611);
            this.cbxQNonUnReg.Name = "cbxQNonUnReg";
            this.cbxQNonUnReg.Size = new Size(294, 22);
            this.cbxQNonUnReg.TabIndex = 44;
            this.cbxQNonUnReg.Text = "已使用過商品報價不中斷(對效能有影響)";
            this.cbxQNonUnReg.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxOrdTrdDisplayMillis
            // 
            this.cbxOrdTrdDisplayMillis.CheckAlign = ContentAlignment.TopLeft;
            this.cbxOrdTrdDisplayMillis.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxOrdTrdDisplayMillis.Location = new Point(344, 178);
            this.cbxOrdTrdDisplayMillis.Name = "cbxOrdTrdDisplayMillis";
            this.cbxOrdTrdDisplayMillis.Size = new Size(152, 25);
            this.cbxOrdTrdDisplayMillis.TabIndex = 43;
            this.cbxOrdTrdDisplayMillis.Text = "委成回顯示毫秒";
            this.cbxOrdTrdDisplayMillis.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxBorders
            // 
            this.cbxBorders.CheckAlign = ContentAlignment.TopLeft;
            this.cbxBorders.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxBorders.Location = new Point(532, 329);
            this.cbxBorders.Name = "cbxBorders";
            this.cbxBorders.Size = new Size(95, 22);
            this.cbxBorders.TabIndex = 42;
            this.cbxBorders.Text = "Win10邊框加粗";
            this.cbxBorders.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxOver2Price
            // 
            this.cbxOver2Price.CheckAlign = ContentAlignment.TopLeft;
            this.cbxOver2Price.Checked = true;
            this.cbxOver2Price.CheckState = CheckState.Checked;
            this.cbxOver2Price.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxOver2Price.Location = new Point(9, 209);
            this.cbxOver2Price.Name = "cbxOver2Price";
            this.cbxOver2Price.Size = new Size(234, 24);
            this.cbxOver2Price.TabIndex = 41;
            this.cbxOver2Price.Text = "檢查委託價是否超過成交價2倍";
            this.cbxOver2Price.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxMQuote
            // 
            this.cbxMQuote.CheckAlign = ContentAlignment.TopLeft;
            this.cbxMQuote.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxMQuote.Location = new Point(344, 209);
            this.cbxMQuote.Name = "cbxMQuote";
            this.cbxMQuote.Size = new Size(152, 39);
            this.cbxMQuote.TabIndex = 40;
            this.cbxMQuote.Text = "多報價即時備援\r\n(需較佳的網路速度)";
            this.cbxMQuote.TextAlign = ContentAlignment.TopLeft;
            this.cbxMQuote.Visible = false;
            // 
            // cbxRangeMarket
            // 
            this.cbxRangeMarket.CheckAlign = ContentAlignment.TopLeft;
            this.cbxRangeMarket.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxRangeMarket.Location = new Point(344, 136);
            this.cbxRangeMarket.Name = "cbxRangeMarket";
            this.cbxRangeMarket.Size = new Size(152, 39);
            this.cbxRangeMarket.TabIndex = 39;
            this.cbxRangeMarket.Text = "國內市價以\r\n一定範圍市價委託";
            this.cbxRangeMarket.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxAvg2
            // 
            this.cbxAvg2.CheckAlign = ContentAlignment.TopLeft;
            this.cbxAvg2.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxAvg2.Location = new Point(21, 611);
            this.cbxAvg2.Name = "cbxAvg2";
            this.cbxAvg2.Size = new Size(102, 23);
            this.cbxAvg2.TabIndex = 41;
            this.cbxAvg2.Text = "海龜式均價";
            this.cbxAvg2.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxAutoRun
            // 
            this.cbxAutoRun.CheckAlign = ContentAlignment.TopLeft;
            this.cbxAutoRun.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxAutoRun.Location = new Point(344, 106);
            this.cbxAutoRun.Name = "cbxAutoRun";
            this.cbxAutoRun.Size = new Size(152, 24);
            this.cbxAutoRun.TabIndex = 38;
            this.cbxAutoRun.Text = "晨間清盤自動重啟";
            this.cbxAutoRun.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxSymbolChineseFullName
            // 
            this.cbxSymbolChineseFullName.CheckAlign = ContentAlignment.TopLeft;
            this.cbxSymbolChineseFullName.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxSymbolChineseFullName.Location = new Point(344, 73);
            this.cbxSymbolChineseFullName.Name = "cbxSymbolChineseFullName";
            this.cbxSymbolChineseFullName.Size = new Size(152, 26);
            this.cbxSymbolChineseFullName.TabIndex = 31;
            this.cbxSymbolChineseFullName.Text = "商品中文名稱";
            this.cbxSymbolChineseFullName.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxBulletin
            // 
            this.cbxBulletin.CheckAlign = ContentAlignment.TopLeft;
            this.cbxBulletin.Checked = true;
            this.cbxBulletin.CheckState = CheckState.Checked;
            this.cbxBulletin.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxBulletin.Location = new Point(344, 43);
            this.cbxBulletin.Name = "cbxBulletin";
            this.cbxBulletin.Size = new Size(152, 24);
            this.cbxBulletin.TabIndex = 30;
            this.cbxBulletin.Text = "啟動顯示公告";
            this.cbxBulletin.TextAlign = ContentAlignment.TopLeft;
            // 
            // itbDecomposeLot
            // 
            this.itbDecomposeLot.BorderStyle = BorderStyle.FixedSingle;
            this.itbDecomposeLot.CharacterCasing = CharacterCasing.Upper;
            this.itbDecomposeLot.Location = new Point(819, 359);
            this.itbDecomposeLot.Name = "itbDecomposeLot";
            this.itbDecomposeLot.Size = new Size(46, 22);
            this.itbDecomposeLot.TabIndex = 36;
            this.itbDecomposeLot.Visible = false;
            // 
            // cbxOriginalC
            // 
            this.cbxOriginalC.CheckAlign = ContentAlignment.TopLeft;
            this.cbxOriginalC.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxOriginalC.Location = new Point(344, 13);
            this.cbxOriginalC.Name = "cbxOriginalC";
            this.cbxOriginalC.Size = new Size(152, 24);
            this.cbxOriginalC.TabIndex = 29;
            this.cbxOriginalC.Text = "國外損益以原幣別";
            this.cbxOriginalC.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxIsDecompose
            // 
            this.cbxIsDecompose.CheckAlign = ContentAlignment.TopLeft;
            this.cbxIsDecompose.Checked = true;
            this.cbxIsDecompose.CheckState = CheckState.Checked;
            this.cbxIsDecompose.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxIsDecompose.Location = new Point(646, 361);
            this.cbxIsDecompose.Name = "cbxIsDecompose";
            this.cbxIsDecompose.Size = new Size(172, 24);
            this.cbxIsDecompose.TabIndex = 37;
            this.cbxIsDecompose.Text = "使用拆單功能 拆單口數";
            this.cbxIsDecompose.TextAlign = ContentAlignment.TopLeft;
            this.cbxIsDecompose.Visible = false;
            // 
            // nudTiscGatewayCheckLot
            // 
            this.nudTiscGatewayCheckLot.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.nudTiscGatewayCheckLot.Location = new Point(183, 684);
            this.nudTiscGatewayCheckLot.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nudTiscGatewayCheckLot.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudTiscGatewayCheckLot.Name = "nudTiscGatewayCheckLot";
            this.nudTiscGatewayCheckLot.Size = new Size(42, 22);
            this.nudTiscGatewayCheckLot.TabIndex = 28;
            this.nudTiscGatewayCheckLot.Value = new decimal(new int[] { 11, 0, 0, 0 });
            this.nudTiscGatewayCheckLot.Visible = false;
            // 
            // groupBox8
            // 
            this.groupBox8.BackColor = Color.LightYellow;
            this.groupBox8.Controls.Add(this.chkIsAutoDecimalPoint);
            this.groupBox8.Font = new Font("新細明體", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.groupBox8.Location = new Point(175, 90);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new Size(163, 40);
            this.groupBox8.TabIndex = 26;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "小數點";
            // 
            // chkIsAutoDecimalPoint
            // 
            this.chkIsAutoDecimalPoint.CheckAlign = ContentAlignment.TopLeft;
            this.chkIsAutoDecimalPoint.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkIsAutoDecimalPoint.Location = new Point(11, 15);
            this.chkIsAutoDecimalPoint.Name = "chkIsAutoDecimalPoint";
            this.chkIsAutoDecimalPoint.Size = new Size(185, 24);
            this.chkIsAutoDecimalPoint.TabIndex = 3;
            this.chkIsAutoDecimalPoint.Text = "價格自動補小數點";
            this.chkIsAutoDecimalPoint.TextAlign = ContentAlignment.TopLeft;
            // 
            // groupBox7
            // 
            this.groupBox7.BackColor = Color.LightYellow;
            this.groupBox7.Controls.Add(this.chkIsSelectOrderExecCancel);
            this.groupBox7.Font = new Font("新細明體", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.groupBox7.Location = new Point(6, 90);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new Size(162, 39);
            this.groupBox7.TabIndex = 25;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "刪單";
            // 
            // chkIsSelectOrderExecCancel
            // 
            this.chkIsSelectOrderExecCancel.CheckAlign = ContentAlignment.TopLeft;
            this.chkIsSelectOrderExecCancel.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkIsSelectOrderExecCancel.Location = new Point(14, 16);
            this.chkIsSelectOrderExecCancel.Name = "chkIsSelectOrderExecCancel";
            this.chkIsSelectOrderExecCancel.Size = new Size(141, 24);
            this.chkIsSelectOrderExecCancel.TabIndex = 3;
            this.chkIsSelectOrderExecCancel.Text = "點選委託單即取消";
            this.chkIsSelectOrderExecCancel.TextAlign = ContentAlignment.TopLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkConfirmCancel);
            this.groupBox1.Controls.Add(this.chkConfirmOrder);
            this.groupBox1.Controls.Add(this.cbxConfirmTouch);
            this.groupBox1.Font = new Font("新細明體", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.groupBox1.Location = new Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(88, 78);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "委託確認";
            // 
            // chkConfirmCancel
            // 
            this.chkConfirmCancel.CheckAlign = ContentAlignment.TopLeft;
            this.chkConfirmCancel.Checked = true;
            this.chkConfirmCancel.CheckState = CheckState.Checked;
            this.chkConfirmCancel.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkConfirmCancel.Location = new Point(19, 37);
            this.chkConfirmCancel.Name = "chkConfirmCancel";
            this.chkConfirmCancel.Size = new Size(56, 24);
            this.chkConfirmCancel.TabIndex = 3;
            this.chkConfirmCancel.Text = "刪改";
            this.chkConfirmCancel.TextAlign = ContentAlignment.TopLeft;
            // 
            // chkConfirmOrder
            // 
            this.chkConfirmOrder.CheckAlign = ContentAlignment.TopLeft;
            this.chkConfirmOrder.Checked = true;
            this.chkConfirmOrder.CheckState = CheckState.Checked;
            this.chkConfirmOrder.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkConfirmOrder.Location = new Point(19, 16);
            this.chkConfirmOrder.Name = "chkConfirmOrder";
            this.chkConfirmOrder.Size = new Size(56, 24);
            this.chkConfirmOrder.TabIndex = 2;
            this.chkConfirmOrder.Text = "委託";
            this.chkConfirmOrder.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxConfirmTouch
            // 
            this.cbxConfirmTouch.CheckAlign = ContentAlignment.TopLeft;
            this.cbxConfirmTouch.Checked = true;
            this.cbxConfirmTouch.CheckState = CheckState.Checked;
            this.cbxConfirmTouch.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxConfirmTouch.Location = new Point(19, 58);
            this.cbxConfirmTouch.Name = "cbxConfirmTouch";
            this.cbxConfirmTouch.Size = new Size(56, 24);
            this.cbxConfirmTouch.TabIndex = 4;
            this.cbxConfirmTouch.Text = "觸價";
            this.cbxConfirmTouch.TextAlign = ContentAlignment.TopLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(443, 684);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(56, 26);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "關  閉";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(379, 685);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(56, 26);
            this.btnSave.TabIndex = 23;
            this.btnSave.Text = "儲  存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnWavFailFile);
            this.groupBox2.Controls.Add(this.chkWavFail);
            this.groupBox2.Controls.Add(this.btnWavDealFile);
            this.groupBox2.Controls.Add(this.btnWavOrderFile);
            this.groupBox2.Controls.Add(this.chkWavOrder);
            this.groupBox2.Controls.Add(this.chkWavDeal);
            this.groupBox2.Font = new Font("新細明體", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.groupBox2.Location = new Point(193, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(145, 78);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "音效";
            // 
            // btnWavFailFile
            // 
            this.btnWavFailFile.Image = ((Image)(resources.GetObject("btnWavFailFile.Image")));
            this.btnWavFailFile.Location = new Point(103, 56);
            this.btnWavFailFile.Name = "btnWavFailFile";
            this.btnWavFailFile.Size = new Size(24, 22);
            this.btnWavFailFile.TabIndex = 13;
            this.btnWavFailFile.UseVisualStyleBackColor = true;
            this.btnWavFailFile.Click += new EventHandler(this.btnWavFile_Click);
            // 
            // chkWavFail
            // 
            this.chkWavFail.CheckAlign = ContentAlignment.TopLeft;
            this.chkWavFail.Checked = true;
            this.chkWavFail.CheckState = CheckState.Checked;
            this.chkWavFail.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkWavFail.Location = new Point(15, 58);
            this.chkWavFail.Name = "chkWavFail";
            this.chkWavFail.Size = new Size(82, 20);
            this.chkWavFail.TabIndex = 12;
            this.chkWavFail.Text = "失敗回報";
            this.chkWavFail.TextAlign = ContentAlignment.TopLeft;
            this.chkWavFail.CheckedChanged += new EventHandler(this.chkWavFail_CheckedChanged);
            // 
            // btnWavDealFile
            // 
            this.btnWavDealFile.Image = ((Image)(resources.GetObject("btnWavDealFile.Image")));
            this.btnWavDealFile.Location = new Point(103, 32);
            this.btnWavDealFile.Name = "btnWavDealFile";
            this.btnWavDealFile.Size = new Size(24, 23);
            this.btnWavDealFile.TabIndex = 11;
            this.btnWavDealFile.UseVisualStyleBackColor = true;
            this.btnWavDealFile.Click += new EventHandler(this.btnWavFile_Click);
            // 
            // btnWavOrderFile
            // 
            this.btnWavOrderFile.Image = ((Image)(resources.GetObject("btnWavOrderFile.Image")));
            this.btnWavOrderFile.Location = new Point(104, 9);
            this.btnWavOrderFile.Name = "btnWavOrderFile";
            this.btnWavOrderFile.Size = new Size(23, 22);
            this.btnWavOrderFile.TabIndex = 9;
            this.btnWavOrderFile.UseVisualStyleBackColor = true;
            this.btnWavOrderFile.Click += new EventHandler(this.btnWavFile_Click);
            // 
            // chkWavOrder
            // 
            this.chkWavOrder.CheckAlign = ContentAlignment.TopLeft;
            this.chkWavOrder.Checked = true;
            this.chkWavOrder.CheckState = CheckState.Checked;
            this.chkWavOrder.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkWavOrder.Location = new Point(15, 14);
            this.chkWavOrder.Name = "chkWavOrder";
            this.chkWavOrder.Size = new Size(82, 18);
            this.chkWavOrder.TabIndex = 8;
            this.chkWavOrder.Text = "委託回報";
            this.chkWavOrder.TextAlign = ContentAlignment.TopLeft;
            this.chkWavOrder.CheckedChanged += new EventHandler(this.chkWavOrder_CheckedChanged);
            // 
            // chkWavDeal
            // 
            this.chkWavDeal.CheckAlign = ContentAlignment.TopLeft;
            this.chkWavDeal.Checked = true;
            this.chkWavDeal.CheckState = CheckState.Checked;
            this.chkWavDeal.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkWavDeal.Location = new Point(15, 36);
            this.chkWavDeal.Name = "chkWavDeal";
            this.chkWavDeal.Size = new Size(82, 19);
            this.chkWavDeal.TabIndex = 10;
            this.chkWavDeal.Text = "成交回報";
            this.chkWavDeal.TextAlign = ContentAlignment.TopLeft;
            this.chkWavDeal.CheckedChanged += new EventHandler(this.chkWavDeal_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbx保留最後設定);
            this.groupBox3.Controls.Add(this.cbxUseOldMenu);
            this.groupBox3.Controls.Add(this.cbxAlwaysDisplayQuote);
            this.groupBox3.Controls.Add(this.cbxMiniTradeOrdDetail);
            this.groupBox3.Controls.Add(this.itbHighlightSpan);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.cbxMouseInFocus);
            this.groupBox3.Controls.Add(this.cbxIsShowInTaskbar);
            this.groupBox3.Controls.Add(this.groupBox9);
            this.groupBox3.Controls.Add(this.cbxMiniTradePrcMiddleOne);
            this.groupBox3.Controls.Add(this.cbxBidAskBold);
            this.groupBox3.Controls.Add(this.cbxMiniTradeShowAccumulateSz);
            this.groupBox3.Controls.Add(this.itbMouseWheelNumber);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.groupBox6);
            this.groupBox3.Controls.Add(this.cbxPriceTextAlign);
            this.groupBox3.Controls.Add(this.cbxDomesticSz);
            this.groupBox3.Controls.Add(this.cbxForeignOrderPrompt);
            this.groupBox3.Controls.Add(this.cbxDomesticOrderPrompt);
            this.groupBox3.Controls.Add(this.comMiniTradePrcMiddle);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.gridMiniTrade2);
            this.groupBox3.Controls.Add(this.gridMiniTrade1);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.comMiniTradeFontSize);
            this.groupBox3.Controls.Add(this.radMiniTradeColumn2);
            this.groupBox3.Controls.Add(this.radMiniTradeColumn1);
            this.groupBox3.Controls.Add(this.itbMaxOrderNumber);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Font = new Font("新細明體", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.groupBox3.Location = new Point(8, 240);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(488, 371);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "MiniTrade";
            // 
            // cbx保留最後設定
            // 
            this.cbx保留最後設定.CheckAlign = ContentAlignment.TopLeft;
            this.cbx保留最後設定.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbx保留最後設定.Location = new Point(358, 46);
            this.cbx保留最後設定.Name = "cbx保留最後設定";
            this.cbx保留最後設定.Size = new Size(118, 23);
            this.cbx保留最後設定.TabIndex = 48;
            this.cbx保留最後設定.Text = "保留加值啟動";
            this.cbx保留最後設定.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxUseOldMenu
            // 
            this.cbxUseOldMenu.CheckAlign = ContentAlignment.TopLeft;
            this.cbxUseOldMenu.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxUseOldMenu.Location = new Point(315, 155);
            this.cbxUseOldMenu.Name = "cbxUseOldMenu";
            this.cbxUseOldMenu.Size = new Size(98, 24);
            this.cbxUseOldMenu.TabIndex = 47;
            this.cbxUseOldMenu.Text = "使用舊選單";
            this.cbxUseOldMenu.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxAlwaysDisplayQuote
            // 
            this.cbxAlwaysDisplayQuote.CheckAlign = ContentAlignment.TopLeft;
            this.cbxAlwaysDisplayQuote.Checked = true;
            this.cbxAlwaysDisplayQuote.CheckState = CheckState.Checked;
            this.cbxAlwaysDisplayQuote.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxAlwaysDisplayQuote.Location = new Point(358, 72);
            this.cbxAlwaysDisplayQuote.Name = "cbxAlwaysDisplayQuote";
            this.cbxAlwaysDisplayQuote.Size = new Size(124, 36);
            this.cbxAlwaysDisplayQuote.TabIndex = 46;
            this.cbxAlwaysDisplayQuote.Text = "價格移出畫面時自動捲動畫面";
            this.cbxAlwaysDisplayQuote.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxMiniTradeOrdDetail
            // 
            this.cbxMiniTradeOrdDetail.CheckAlign = ContentAlignment.TopLeft;
            this.cbxMiniTradeOrdDetail.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxMiniTradeOrdDetail.Location = new Point(315, 110);
            this.cbxMiniTradeOrdDetail.Name = "cbxMiniTradeOrdDetail";
            this.cbxMiniTradeOrdDetail.Size = new Size(168, 21);
            this.cbxMiniTradeOrdDetail.TabIndex = 45;
            this.cbxMiniTradeOrdDetail.Text = "右鍵各價位委託明細";
            this.cbxMiniTradeOrdDetail.TextAlign = ContentAlignment.TopLeft;
            // 
            // itbHighlightSpan
            // 
            this.itbHighlightSpan.BorderStyle = BorderStyle.FixedSingle;
            this.itbHighlightSpan.CharacterCasing = CharacterCasing.Upper;
            this.itbHighlightSpan.Location = new Point(437, 181);
            this.itbHighlightSpan.Name = "itbHighlightSpan";
            this.itbHighlightSpan.Size = new Size(46, 23);
            this.itbHighlightSpan.TabIndex = 44;
            // 
            // label6
            // 
            this.label6.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label6.Location = new Point(321, 181);
            this.label6.Name = "label6";
            this.label6.Size = new Size(113, 23);
            this.label6.TabIndex = 43;
            this.label6.Text = "口數自動完成(秒)";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbxMouseInFocus
            // 
            this.cbxMouseInFocus.CheckAlign = ContentAlignment.TopLeft;
            this.cbxMouseInFocus.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxMouseInFocus.Location = new Point(315, 132);
            this.cbxMouseInFocus.Name = "cbxMouseInFocus";
            this.cbxMouseInFocus.Size = new Size(168, 21);
            this.cbxMouseInFocus.TabIndex = 42;
            this.cbxMouseInFocus.Text = "游標移入即設為作用中";
            this.cbxMouseInFocus.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxIsShowInTaskbar
            // 
            this.cbxIsShowInTaskbar.CheckAlign = ContentAlignment.TopLeft;
            this.cbxIsShowInTaskbar.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxIsShowInTaskbar.Location = new Point(358, 24);
            this.cbxIsShowInTaskbar.Name = "cbxIsShowInTaskbar";
            this.cbxIsShowInTaskbar.Size = new Size(118, 20);
            this.cbxIsShowInTaskbar.TabIndex = 38;
            this.cbxIsShowInTaskbar.Text = "顯示在工作列";
            this.cbxIsShowInTaskbar.TextAlign = ContentAlignment.TopLeft;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.tbrQuoteL1FilterSet);
            this.groupBox9.Controls.Add(this.lalQuoteL1Filter);
            this.groupBox9.Controls.Add(this.cbxQuoteL2FilterON);
            this.groupBox9.Controls.Add(this.cbxQuoteL1FilterON);
            this.groupBox9.Location = new Point(10, 296);
            this.groupBox9.Margin = new Padding(0);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new Size(429, 73);
            this.groupBox9.TabIndex = 40;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "報價顯示過瀘";
            this.groupBox9.Enter += new EventHandler(this.groupBox9_Enter);
            // 
            // tbrQuoteL1FilterSet
            // 
            this.tbrQuoteL1FilterSet.Location = new Point(133, 14);
            this.tbrQuoteL1FilterSet.Maximum = 250;
            this.tbrQuoteL1FilterSet.Minimum = 50;
            this.tbrQuoteL1FilterSet.Name = "tbrQuoteL1FilterSet";
            this.tbrQuoteL1FilterSet.Size = new Size(282, 45);
            this.tbrQuoteL1FilterSet.SmallChange = 10;
            this.tbrQuoteL1FilterSet.TabIndex = 42;
            this.tbrQuoteL1FilterSet.TickFrequency = 10;
            this.tbrQuoteL1FilterSet.Value = 50;
            this.tbrQuoteL1FilterSet.ValueChanged += new EventHandler(this.tbrQuoteL1FilterSet_ValueChanged);
            // 
            // lalQuoteL1Filter
            // 
            this.lalQuoteL1Filter.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.lalQuoteL1Filter.Location = new Point(88, 20);
            this.lalQuoteL1Filter.Name = "lalQuoteL1Filter";
            this.lalQuoteL1Filter.Size = new Size(44, 23);
            this.lalQuoteL1Filter.TabIndex = 41;
            this.lalQuoteL1Filter.Text = "50ms";
            this.lalQuoteL1Filter.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbxQuoteL2FilterON
            // 
            this.cbxQuoteL2FilterON.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxQuoteL2FilterON.Location = new Point(2, 48);
            this.cbxQuoteL2FilterON.Name = "cbxQuoteL2FilterON";
            this.cbxQuoteL2FilterON.Size = new Size(94, 20);
            this.cbxQuoteL2FilterON.TabIndex = 40;
            this.cbxQuoteL2FilterON.Text = "五檔過瀘";
            this.cbxQuoteL2FilterON.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxQuoteL1FilterON
            // 
            this.cbxQuoteL1FilterON.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxQuoteL1FilterON.Location = new Point(3, 22);
            this.cbxQuoteL1FilterON.Name = "cbxQuoteL1FilterON";
            this.cbxQuoteL1FilterON.Size = new Size(93, 20);
            this.cbxQuoteL1FilterON.TabIndex = 39;
            this.cbxQuoteL1FilterON.Text = "成交過瀘";
            this.cbxQuoteL1FilterON.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxMiniTradePrcMiddleOne
            // 
            this.cbxMiniTradePrcMiddleOne.CheckAlign = ContentAlignment.TopLeft;
            this.cbxMiniTradePrcMiddleOne.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxMiniTradePrcMiddleOne.Location = new Point(169, 110);
            this.cbxMiniTradePrcMiddleOne.Name = "cbxMiniTradePrcMiddleOne";
            this.cbxMiniTradePrcMiddleOne.Size = new Size(168, 21);
            this.cbxMiniTradePrcMiddleOne.TabIndex = 39;
            this.cbxMiniTradePrcMiddleOne.Text = "右鍵成交價個別置中";
            this.cbxMiniTradePrcMiddleOne.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxBidAskBold
            // 
            this.cbxBidAskBold.CheckAlign = ContentAlignment.TopLeft;
            this.cbxBidAskBold.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxBidAskBold.Location = new Point(11, 111);
            this.cbxBidAskBold.Name = "cbxBidAskBold";
            this.cbxBidAskBold.Size = new Size(159, 20);
            this.cbxBidAskBold.TabIndex = 38;
            this.cbxBidAskBold.Text = "MiniTrade委買賣加粗";
            this.cbxBidAskBold.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxMiniTradeShowAccumulateSz
            // 
            this.cbxMiniTradeShowAccumulateSz.CheckAlign = ContentAlignment.TopLeft;
            this.cbxMiniTradeShowAccumulateSz.Checked = true;
            this.cbxMiniTradeShowAccumulateSz.CheckState = CheckState.Checked;
            this.cbxMiniTradeShowAccumulateSz.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxMiniTradeShowAccumulateSz.Location = new Point(241, 156);
            this.cbxMiniTradeShowAccumulateSz.Name = "cbxMiniTradeShowAccumulateSz";
            this.cbxMiniTradeShowAccumulateSz.Size = new Size(56, 24);
            this.cbxMiniTradeShowAccumulateSz.TabIndex = 36;
            this.cbxMiniTradeShowAccumulateSz.Text = "累積";
            this.cbxMiniTradeShowAccumulateSz.TextAlign = ContentAlignment.TopLeft;
            // 
            // itbMouseWheelNumber
            // 
            this.itbMouseWheelNumber.BorderStyle = BorderStyle.FixedSingle;
            this.itbMouseWheelNumber.CharacterCasing = CharacterCasing.Upper;
            this.itbMouseWheelNumber.Location = new Point(259, 181);
            this.itbMouseWheelNumber.Name = "itbMouseWheelNumber";
            this.itbMouseWheelNumber.Size = new Size(46, 23);
            this.itbMouseWheelNumber.TabIndex = 35;
            // 
            // label4
            // 
            this.label4.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label4.Location = new Point(163, 181);
            this.label4.Name = "label4";
            this.label4.Size = new Size(101, 23);
            this.label4.TabIndex = 34;
            this.label4.Text = "滑鼠滾輪速度";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cbxOnlyShowFocusSubForm);
            this.groupBox6.Controls.Add(this.itbTenMark);
            this.groupBox6.Controls.Add(this.cbxTenMark);
            this.groupBox6.Controls.Add(this.cbxShowCloseProfit);
            this.groupBox6.Controls.Add(this.cbxSymChange);
            this.groupBox6.Controls.Add(this.label5);
            this.groupBox6.Controls.Add(this.itbOffsetReLot);
            this.groupBox6.Controls.Add(this.cbxOffsetReLot);
            this.groupBox6.Controls.Add(this.cbxShowTotalProfit);
            this.groupBox6.Controls.Add(this.cbxMoveColor);
            this.groupBox6.Controls.Add(this.cbxHLMark);
            this.groupBox6.Controls.Add(this.cbxAvgMark);
            this.groupBox6.Controls.Add(this.cbxCustMark);
            this.groupBox6.Location = new Point(10, 207);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(472, 87);
            this.groupBox6.TabIndex = 33;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "MiniTrade+";
            // 
            // cbxOnlyShowFocusSubForm
            // 
            this.cbxOnlyShowFocusSubForm.CheckAlign = ContentAlignment.TopLeft;
            this.cbxOnlyShowFocusSubForm.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxOnlyShowFocusSubForm.Location = new Point(321, 65);
            this.cbxOnlyShowFocusSubForm.Name = "cbxOnlyShowFocusSubForm";
            this.cbxOnlyShowFocusSubForm.Size = new Size(145, 20);
            this.cbxOnlyShowFocusSubForm.TabIndex = 47;
            this.cbxOnlyShowFocusSubForm.Text = "只顯示使用中子框";
            // 
            // itbTenMark
            // 
            this.itbTenMark.BorderStyle = BorderStyle.FixedSingle;
            this.itbTenMark.CharacterCasing = CharacterCasing.Upper;
            this.itbTenMark.Location = new Point(142, 60);
            this.itbTenMark.Name = "itbTenMark";
            this.itbTenMark.Size = new Size(33, 23);
            this.itbTenMark.TabIndex = 46;
            this.itbTenMark.Text = "10";
            this.itbTenMark.TextAlign = HorizontalAlignment.Center;
            this.itbTenMark.Leave += new EventHandler(this.itbTenMark_Leave);
            // 
            // cbxTenMark
            // 
            this.cbxTenMark.CheckAlign = ContentAlignment.TopLeft;
            this.cbxTenMark.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxTenMark.Location = new Point(105, 65);
            this.cbxTenMark.Name = "cbxTenMark";
            this.cbxTenMark.Size = new Size(211, 20);
            this.cbxTenMark.TabIndex = 45;
            this.cbxTenMark.Text = "每     n     個tick標記(5的倍數)";
            this.cbxTenMark.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxShowCloseProfit
            // 
            this.cbxShowCloseProfit.CheckAlign = ContentAlignment.TopLeft;
            this.cbxShowCloseProfit.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxShowCloseProfit.Location = new Point(105, 41);
            this.cbxShowCloseProfit.Name = "cbxShowCloseProfit";
            this.cbxShowCloseProfit.Size = new Size(98, 20);
            this.cbxShowCloseProfit.TabIndex = 44;
            this.cbxShowCloseProfit.Text = "單商品損益";
            this.cbxShowCloseProfit.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxSymChange
            // 
            this.cbxSymChange.CheckAlign = ContentAlignment.TopLeft;
            this.cbxSymChange.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxSymChange.Location = new Point(372, 17);
            this.cbxSymChange.Name = "cbxSymChange";
            this.cbxSymChange.Size = new Size(94, 20);
            this.cbxSymChange.TabIndex = 43;
            this.cbxSymChange.Text = "商品快切";
            this.cbxSymChange.TextAlign = ContentAlignment.TopLeft;
            // 
            // label5
            // 
            this.label5.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label5.Location = new Point(381, 40);
            this.label5.Name = "label5";
            this.label5.Size = new Size(22, 23);
            this.label5.TabIndex = 42;
            this.label5.Text = "口";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // itbOffsetReLot
            // 
            this.itbOffsetReLot.BorderStyle = BorderStyle.FixedSingle;
            this.itbOffsetReLot.CharacterCasing = CharacterCasing.Upper;
            this.itbOffsetReLot.Location = new Point(345, 40);
            this.itbOffsetReLot.Name = "itbOffsetReLot";
            this.itbOffsetReLot.Size = new Size(30, 23);
            this.itbOffsetReLot.TabIndex = 35;
            this.itbOffsetReLot.Text = "1";
            this.itbOffsetReLot.TextAlign = HorizontalAlignment.Center;
            // 
            // cbxOffsetReLot
            // 
            this.cbxOffsetReLot.CheckAlign = ContentAlignment.TopLeft;
            this.cbxOffsetReLot.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxOffsetReLot.Location = new Point(213, 41);
            this.cbxOffsetReLot.Name = "cbxOffsetReLot";
            this.cbxOffsetReLot.Size = new Size(126, 20);
            this.cbxOffsetReLot.TabIndex = 34;
            this.cbxOffsetReLot.Text = "平倉後口數回復";
            this.cbxOffsetReLot.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxShowTotalProfit
            // 
            this.cbxShowTotalProfit.CheckAlign = ContentAlignment.TopLeft;
            this.cbxShowTotalProfit.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxShowTotalProfit.Location = new Point(213, 17);
            this.cbxShowTotalProfit.Name = "cbxShowTotalProfit";
            this.cbxShowTotalProfit.Size = new Size(153, 20);
            this.cbxShowTotalProfit.TabIndex = 33;
            this.cbxShowTotalProfit.Text = "國內合計總損益";
            this.cbxShowTotalProfit.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxMoveColor
            // 
            this.cbxMoveColor.CheckAlign = ContentAlignment.TopLeft;
            this.cbxMoveColor.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxMoveColor.Location = new Point(10, 41);
            this.cbxMoveColor.Name = "cbxMoveColor";
            this.cbxMoveColor.Size = new Size(92, 20);
            this.cbxMoveColor.TabIndex = 32;
            this.cbxMoveColor.Text = "價移變色";
            this.cbxMoveColor.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxHLMark
            // 
            this.cbxHLMark.CheckAlign = ContentAlignment.TopLeft;
            this.cbxHLMark.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxHLMark.Location = new Point(105, 17);
            this.cbxHLMark.Name = "cbxHLMark";
            this.cbxHLMark.Size = new Size(106, 20);
            this.cbxHLMark.TabIndex = 31;
            this.cbxHLMark.Text = "最高低標記";
            this.cbxHLMark.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxAvgMark
            // 
            this.cbxAvgMark.CheckAlign = ContentAlignment.TopLeft;
            this.cbxAvgMark.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxAvgMark.Location = new Point(10, 17);
            this.cbxAvgMark.Name = "cbxAvgMark";
            this.cbxAvgMark.Size = new Size(93, 20);
            this.cbxAvgMark.TabIndex = 29;
            this.cbxAvgMark.Text = "均價標記";
            this.cbxAvgMark.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxCustMark
            // 
            this.cbxCustMark.CheckAlign = ContentAlignment.TopLeft;
            this.cbxCustMark.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxCustMark.Location = new Point(9, 63);
            this.cbxCustMark.Name = "cbxCustMark";
            this.cbxCustMark.Size = new Size(89, 20);
            this.cbxCustMark.TabIndex = 30;
            this.cbxCustMark.Text = "自訂標記";
            this.cbxCustMark.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxPriceTextAlign
            // 
            this.cbxPriceTextAlign.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxPriceTextAlign.Items.AddRange(new object[] { "左", "中", "右" });
            this.cbxPriceTextAlign.Location = new Point(169, 155);
            this.cbxPriceTextAlign.Name = "cbxPriceTextAlign";
            this.cbxPriceTextAlign.Size = new Size(66, 21);
            this.cbxPriceTextAlign.TabIndex = 28;
            // 
            // cbxDomesticSz
            // 
            this.cbxDomesticSz.CheckAlign = ContentAlignment.TopLeft;
            this.cbxDomesticSz.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxDomesticSz.Location = new Point(11, 155);
            this.cbxDomesticSz.Name = "cbxDomesticSz";
            this.cbxDomesticSz.Size = new Size(206, 24);
            this.cbxDomesticSz.TabIndex = 27;
            this.cbxDomesticSz.Text = "成交量提示，價格置";
            this.cbxDomesticSz.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxForeignOrderPrompt
            // 
            this.cbxForeignOrderPrompt.CheckAlign = ContentAlignment.TopLeft;
            this.cbxForeignOrderPrompt.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxForeignOrderPrompt.Location = new Point(169, 132);
            this.cbxForeignOrderPrompt.Name = "cbxForeignOrderPrompt";
            this.cbxForeignOrderPrompt.Size = new Size(146, 24);
            this.cbxForeignOrderPrompt.TabIndex = 26;
            this.cbxForeignOrderPrompt.Text = "國外下單委託提示";
            this.cbxForeignOrderPrompt.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbxDomesticOrderPrompt
            // 
            this.cbxDomesticOrderPrompt.CheckAlign = ContentAlignment.TopLeft;
            this.cbxDomesticOrderPrompt.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxDomesticOrderPrompt.Location = new Point(11, 132);
            this.cbxDomesticOrderPrompt.Name = "cbxDomesticOrderPrompt";
            this.cbxDomesticOrderPrompt.Size = new Size(146, 24);
            this.cbxDomesticOrderPrompt.TabIndex = 25;
            this.cbxDomesticOrderPrompt.Text = "國內下單委託提示";
            this.cbxDomesticOrderPrompt.TextAlign = ContentAlignment.TopLeft;
            // 
            // comMiniTradePrcMiddle
            // 
            this.comMiniTradePrcMiddle.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.comMiniTradePrcMiddle.Items.AddRange(new object[] { "自動", "游標視窗外", "滑鼠右鍵" });
            this.comMiniTradePrcMiddle.Location = new Point(242, 87);
            this.comMiniTradePrcMiddle.Name = "comMiniTradePrcMiddle";
            this.comMiniTradePrcMiddle.Size = new Size(98, 21);
            this.comMiniTradePrcMiddle.TabIndex = 23;
            // 
            // label3
            // 
            this.label3.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new Point(164, 85);
            this.label3.Name = "label3";
            this.label3.Size = new Size(78, 23);
            this.label3.TabIndex = 24;
            this.label3.Text = "成交價置中";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // gridMiniTrade2
            // 
            this.gridMiniTrade2.AllowDragging = AllowDraggingEnum.None;
            this.gridMiniTrade2.AllowEditing = false;
            this.gridMiniTrade2.AllowResizing = AllowResizingEnum.None;
            this.gridMiniTrade2.AllowSorting = AllowSortingEnum.None;
            this.gridMiniTrade2.BackColor = SystemColors.Window;
            this.gridMiniTrade2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridMiniTrade2.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridMiniTrade2.DrawMode = DrawModeEnum.OwnerDraw;
            this.gridMiniTrade2.ExtendLastCol = true;
            this.gridMiniTrade2.FocusRect = FocusRectEnum.None;
            this.gridMiniTrade2.ForeColor = SystemColors.WindowText;
            this.gridMiniTrade2.HighLight = HighLightEnum.Never;
            this.gridMiniTrade2.Location = new Point(36, 56);
            this.gridMiniTrade2.Name = "gridMiniTrade2";
            this.gridMiniTrade2.Rows.Count = 1;
            this.gridMiniTrade2.Rows.Fixed = 0;
            this.gridMiniTrade2.ScrollBars = ScrollBars.None;
            this.gridMiniTrade2.ShowSort = false;
            this.gridMiniTrade2.Size = new Size(304, 22);
            this.gridMiniTrade2.Styles = new CellStyleCollection(resources.GetString("gridMiniTrade2.Styles"));
            this.gridMiniTrade2.TabIndex = 21;
            this.gridMiniTrade2.TabStop = false;
            this.gridMiniTrade2.OwnerDrawCell += new OwnerDrawCellEventHandler(this.gridMiniTrade_OwnerDrawCell);
            // 
            // gridMiniTrade1
            // 
            this.gridMiniTrade1.AllowDragging = AllowDraggingEnum.None;
            this.gridMiniTrade1.AllowEditing = false;
            this.gridMiniTrade1.AllowResizing = AllowResizingEnum.None;
            this.gridMiniTrade1.AllowSorting = AllowSortingEnum.None;
            this.gridMiniTrade1.BackColor = SystemColors.Window;
            this.gridMiniTrade1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridMiniTrade1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridMiniTrade1.DrawMode = DrawModeEnum.OwnerDraw;
            this.gridMiniTrade1.ExtendLastCol = true;
            this.gridMiniTrade1.FocusRect = FocusRectEnum.None;
            this.gridMiniTrade1.ForeColor = SystemColors.WindowText;
            this.gridMiniTrade1.HighLight = HighLightEnum.Never;
            this.gridMiniTrade1.Location = new Point(36, 24);
            this.gridMiniTrade1.Name = "gridMiniTrade1";
            this.gridMiniTrade1.Rows.Count = 1;
            this.gridMiniTrade1.Rows.Fixed = 0;
            this.gridMiniTrade1.ScrollBars = ScrollBars.None;
            this.gridMiniTrade1.ShowSort = false;
            this.gridMiniTrade1.Size = new Size(304, 22);
            this.gridMiniTrade1.Styles = new CellStyleCollection(resources.GetString("gridMiniTrade1.Styles"));
            this.gridMiniTrade1.TabIndex = 19;
            this.gridMiniTrade1.TabStop = false;
            this.gridMiniTrade1.OwnerDrawCell += new OwnerDrawCellEventHandler(this.gridMiniTrade_OwnerDrawCell);
            // 
            // label1
            // 
            this.label1.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new Point(11, 85);
            this.label1.Name = "label1";
            this.label1.Size = new Size(64, 23);
            this.label1.TabIndex = 4;
            this.label1.Text = "字型大小";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comMiniTradeFontSize
            // 
            this.comMiniTradeFontSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comMiniTradeFontSize.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.comMiniTradeFontSize.Items.AddRange(new object[] {
                "10.5", "12", "13", "14", "15", "16", "18", "20", "22", "24", "26",
                "28", "30", "32", "33", "34", "35", "36", "37", "38", "39", "40" });
            this.comMiniTradeFontSize.Location = new Point(77, 85);
            this.comMiniTradeFontSize.Name = "comMiniTradeFontSize";
            this.comMiniTradeFontSize.Size = new Size(64, 21);
            this.comMiniTradeFontSize.TabIndex = 22;
            // 
            // radMiniTradeColumn2
            // 
            this.radMiniTradeColumn2.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.radMiniTradeColumn2.Location = new Point(12, 55);
            this.radMiniTradeColumn2.Name = "radMiniTradeColumn2";
            this.radMiniTradeColumn2.Size = new Size(16, 24);
            this.radMiniTradeColumn2.TabIndex = 20;
            // 
            // radMiniTradeColumn1
            // 
            this.radMiniTradeColumn1.Checked = true;
            this.radMiniTradeColumn1.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.radMiniTradeColumn1.Location = new Point(12, 24);
            this.radMiniTradeColumn1.Name = "radMiniTradeColumn1";
            this.radMiniTradeColumn1.Size = new Size(16, 24);
            this.radMiniTradeColumn1.TabIndex = 18;
            this.radMiniTradeColumn1.TabStop = true;
            // 
            // itbMaxOrderNumber
            // 
            this.itbMaxOrderNumber.BorderStyle = BorderStyle.FixedSingle;
            this.itbMaxOrderNumber.CharacterCasing = CharacterCasing.Upper;
            this.itbMaxOrderNumber.Location = new Point(105, 181);
            this.itbMaxOrderNumber.Name = "itbMaxOrderNumber";
            this.itbMaxOrderNumber.Size = new Size(46, 23);
            this.itbMaxOrderNumber.TabIndex = 32;
            // 
            // label2
            // 
            this.label2.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new Point(11, 181);
            this.label2.Name = "label2";
            this.label2.Size = new Size(101, 23);
            this.label2.TabIndex = 31;
            this.label2.Text = "最大輸入口數";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkPromptCancelFail);
            this.groupBox5.Controls.Add(this.chkPromptOrderFail);
            this.groupBox5.Font = new Font("新細明體", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.groupBox5.Location = new Point(102, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(85, 78);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "失敗提示";
            // 
            // chkPromptCancelFail
            // 
            this.chkPromptCancelFail.CheckAlign = ContentAlignment.TopLeft;
            this.chkPromptCancelFail.Checked = true;
            this.chkPromptCancelFail.CheckState = CheckState.Checked;
            this.chkPromptCancelFail.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkPromptCancelFail.Location = new Point(19, 52);
            this.chkPromptCancelFail.Name = "chkPromptCancelFail";
            this.chkPromptCancelFail.Size = new Size(56, 24);
            this.chkPromptCancelFail.TabIndex = 6;
            this.chkPromptCancelFail.Text = "刪單";
            this.chkPromptCancelFail.TextAlign = ContentAlignment.TopLeft;
            // 
            // chkPromptOrderFail
            // 
            this.chkPromptOrderFail.CheckAlign = ContentAlignment.TopLeft;
            this.chkPromptOrderFail.Checked = true;
            this.chkPromptOrderFail.CheckState = CheckState.Checked;
            this.chkPromptOrderFail.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.chkPromptOrderFail.Location = new Point(19, 22);
            this.chkPromptOrderFail.Name = "chkPromptOrderFail";
            this.chkPromptOrderFail.Size = new Size(56, 24);
            this.chkPromptOrderFail.TabIndex = 5;
            this.chkPromptOrderFail.Text = "委託";
            this.chkPromptOrderFail.TextAlign = ContentAlignment.TopLeft;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.gridBestQuoteOrderSide);
            this.groupBox4.Font = new Font("新細明體", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.groupBox4.Location = new Point(8, 134);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(330, 69);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "五檔報價帶下單";
            // 
            // gridBestQuoteOrderSide
            // 
            this.gridBestQuoteOrderSide.AllowDragging = AllowDraggingEnum.None;
            this.gridBestQuoteOrderSide.AllowResizing = AllowResizingEnum.None;
            this.gridBestQuoteOrderSide.AllowSorting = AllowSortingEnum.None;
            this.gridBestQuoteOrderSide.BackColor = SystemColors.Window;
            this.gridBestQuoteOrderSide.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridBestQuoteOrderSide.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridBestQuoteOrderSide.DrawMode = DrawModeEnum.OwnerDraw;
            this.gridBestQuoteOrderSide.ExtendLastCol = true;
            this.gridBestQuoteOrderSide.FocusRect = FocusRectEnum.None;
            this.gridBestQuoteOrderSide.ForeColor = SystemColors.WindowText;
            this.gridBestQuoteOrderSide.HighLight = HighLightEnum.Never;
            this.gridBestQuoteOrderSide.Location = new Point(7, 18);
            this.gridBestQuoteOrderSide.Name = "gridBestQuoteOrderSide";
            this.gridBestQuoteOrderSide.Rows.Count = 2;
            this.gridBestQuoteOrderSide.ScrollBars = ScrollBars.None;
            this.gridBestQuoteOrderSide.ShowSort = false;
            this.gridBestQuoteOrderSide.Size = new Size(311, 42);
            this.gridBestQuoteOrderSide.Styles = new CellStyleCollection(resources.GetString("gridBestQuoteOrderSide.Styles"));
            this.gridBestQuoteOrderSide.TabIndex = 16;
            this.gridBestQuoteOrderSide.TabStop = false;
            this.gridBestQuoteOrderSide.OwnerDrawCell += new OwnerDrawCellEventHandler(this.gridBestQuoteOrderSide_OwnerDrawCell);
            // 
            // cbxTiscGateway
            // 
            this.cbxTiscGateway.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cbxTiscGateway.CheckAlign = ContentAlignment.TopLeft;
            this.cbxTiscGateway.Font = new Font("新細明體", 10f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.cbxTiscGateway.Location = new Point(18, 686);
            this.cbxTiscGateway.Name = "cbxTiscGateway";
            this.cbxTiscGateway.Size = new Size(305, 24);
            this.cbxTiscGateway.TabIndex = 27;
            this.cbxTiscGateway.Text = "Gateway 安全控管, 超過\u3000\u3000\u3000\u3000口才查詢\r\n";
            this.cbxTiscGateway.TextAlign = ContentAlignment.TopLeft;
            this.cbxTiscGateway.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.hotKey1);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(192, 74);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "快速鍵";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // hotKey1
            // 
            this.hotKey1.Dock = DockStyle.Fill;
            this.hotKey1.Location = new Point(3, 3);
            this.hotKey1.Name = "hotKey1";
            this.hotKey1.Size = new Size(186, 68);
            this.hotKey1.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.colorSetting1);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(507, 713);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "顏色設定";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // colorSetting1
            // 
            this.colorSetting1.Dock = DockStyle.Fill;
            this.colorSetting1.Location = new Point(3, 3);
            this.colorSetting1.Name = "colorSetting1";
            this.colorSetting1.Size = new Size(501, 707);
            this.colorSetting1.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.combineCommoditySetting1);
            this.tabPage4.Location = new Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new Size(192, 74);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "自訂商品組合";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // combineCommoditySetting1
            // 
            this.combineCommoditySetting1.Dock = DockStyle.Fill;
            this.combineCommoditySetting1.Location = new Point(3, 3);
            this.combineCommoditySetting1.Name = "combineCommoditySetting1";
            this.combineCommoditySetting1.Size = new Size(186, 68);
            this.combineCommoditySetting1.TabIndex = 0;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.exchangeRate1);
            this.tabPage5.Location = new Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new Size(192, 74);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "其他設定";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // exchangeRate1
            // 
            this.exchangeRate1.Dock = DockStyle.Fill;
            this.exchangeRate1.Location = new Point(0, 0);
            this.exchangeRate1.Name = "exchangeRate1";
            this.exchangeRate1.Size = new Size(192, 74);
            this.exchangeRate1.TabIndex = 0;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.serverStatus1);
            this.tabPage6.Location = new Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new Padding(3);
            this.tabPage6.Size = new Size(192, 74);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "報價下單設定";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // serverStatus1
            // 
            this.serverStatus1.Dock = DockStyle.Fill;
            this.serverStatus1.Location = new Point(3, 3);
            this.serverStatus1.Name = "serverStatus1";
            this.serverStatus1.Size = new Size(186, 68);
            this.serverStatus1.TabIndex = 0;
            // 
            // BRIVATIX7103
            // 
            this.AutoScaleBaseSize = new Size(5, 15);
            this.ClientSize = new Size(515, 739);
            this.Controls.Add(this.tabControl1);
            this.Font = new Font("新細明體", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.KeyPreview = false;
            this.Name = "BRIVATIX7103";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "[7103]-系統設定";
            this.Load += new EventHandler(this.BRIVATIX7103_Load);
            ((ISupportInitialize)this.SettingItem).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((ISupportInitialize)this.nudTiscGatewayCheckLot).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((ISupportInitialize)this.tbrQuoteL1FilterSet).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((ISupportInitialize)this.gridMiniTrade2).EndInit();
            ((ISupportInitialize)this.gridMiniTrade1).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((ISupportInitialize)this.gridBestQuoteOrderSide).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fills every control from stored values and writes nothing back, so closing without
        /// saving leaves all settings unchanged. Named items are read through
        /// GetSettingItem&lt;T&gt; with a key and a default. Other values come straight from
        /// Global.PersonalSetting fields.
        /// </summary>
        private void BRIVATIX7103_Load(object sender, EventArgs e)
        {
            // Subscribed here rather than in InitializeComponent. When the color tab saves, this
            // form closes through colorSetting1_Saved, and unsaved edits on the other tabs are not
            // written.
            this.colorSetting1.Saved += new EventHandler(this.colorSetting1_Saved);
            // The four mark options are enabled only when ByServer.IsExist returns true for these
            // arguments. Their checked state is still loaded and saved either way.
            this.cbxAvgMark.Enabled = ByServer.IsExist("FG", Global.Trader.Key, "72052");
            this.cbxCustMark.Enabled = ByServer.IsExist("FG", Global.Trader.Key, "72052");
            this.cbxHLMark.Enabled = ByServer.IsExist("FG", Global.Trader.Key, "72052");
            this.cbxTenMark.Enabled = ByServer.IsExist("FG", Global.Trader.Key, "72052");
            this.cbxQuoteL1FilterON.Checked = Global.MainFrmSettig.GetSettingItem<bool>("報價過瀘L1", false);
            // The stored value has to lie within the slider's 50 to 250 range, because
            // TrackBar.Value throws ArgumentOutOfRangeException outside Minimum and Maximum.
            this.tbrQuoteL1FilterSet.Value = Global.MainFrmSettig.GetSettingItem<int>("報價過瀘L1最快顯示", 50);
            // ValueChanged does not fire when the stored value equals the designer value of 50, so
            // the label is set explicitly as well.
            this.lalQuoteL1Filter.Text = this.tbrQuoteL1FilterSet.Value.ToString() + "ms";
            this.cbxQuoteL2FilterON.Checked = Global.MainFrmSettig.GetSettingItem<bool>("報價過瀘L2", false);
            this.cbxAvg2.Checked = Global.MainFrmSettig.GetSettingItem<bool>("海龜均價", false);
            this.cbx保留最後設定.Checked = Global.MainFrmSettig.GetSettingItem<bool>("保留最後設定", false);
            this.cbxAvgMark.Checked = Global.MainFrmSettig.GetSettingItem<bool>("均價標記", true);
            this.cbxCustMark.Checked = Global.MainFrmSettig.GetSettingItem<bool>("自訂標記", true);
            this.cbxHLMark.Checked = Global.MainFrmSettig.GetSettingItem<bool>("最高低標記", true);
            this.cbxTenMark.Checked = Global.MainFrmSettig.GetSettingItem<bool>("每十個tick標記", false);
            // The integer boxes are loaded as strings with string defaults: "10" here, then "1",
            // "100", "18" and "1" for the reverse-lot, maximum lot, wheel speed and highlight
            // boxes.
            this.itbTenMark.Text = Global.MainFrmSettig.GetSettingItem<string>("每幾個tick標記", "10");
            this.cbxSymChange.Checked = Global.MainFrmSettig.GetSettingItem<bool>("商品快切", true);
            this.cbxShowTotalProfit.Checked = Global.MainFrmSettig.GetSettingItem<bool>("顯示總損", false);
            this.cbxShowCloseProfit.Checked = Global.MainFrmSettig.GetSettingItem<bool>("顯示平倉損益", false);
            this.cbxMoveColor.Checked = Global.MainFrmSettig.GetSettingItem<bool>("價移變色", false);
            this.cbxAlwaysDisplayQuote.Checked = Global.MainFrmSettig.GetSettingItem<bool>("價格移出畫面時自動捲動畫面", true);
            this.cbxOffsetReLot.Checked = Global.MainFrmSettig.GetSettingItem<bool>("平倉後口數回復", false);
            this.itbOffsetReLot.Text = Global.MainFrmSettig.GetSettingItem<string>("平倉後口數回復口數", "1");
            this.itbMaxOrderNumber.Text = Global.MainFrmSettig.GetSettingItem<string>("最大可輸入下單口數", "100");
            this.itbMouseWheelNumber.Text = Global.MainFrmSettig.GetSettingItem<string>("滑鼠滾輪速度", "18");
            this.itbHighlightSpan.Text = Global.MainFrmSettig.GetSettingItem<string>("口數反白時間", "1");
            this.cbxBulletin.Checked = Global.MainFrmSettig.GetSettingItem<bool>("啟動顯示公告", true);
            this.cbxSymbolChineseFullName.Checked = Global.MainFrmSettig.GetSettingItem<bool>("商品中文名稱", false);
            this.cbxIsShowInTaskbar.Checked = Global.MainFrmSettig.GetSettingItem<bool>("視窗顯示在工作列", false);
            this.cbxMiniTradePrcMiddleOne.Checked = Global.MainFrmSettig.GetSettingItem<bool>("成交價獨立置中", false);
            this.cbxMiniTradeOrdDetail.Checked = Global.MainFrmSettig.GetSettingItem<bool>("右鍵各價位委託明細", false);
            this.cbxBidAskBold.Checked = Global.MainFrmSettig.GetSettingItem<bool>("MiniTrade委買賣加粗", false);
            this.cbxAutoRun.Checked = Global.MainFrmSettig.GetSettingItem<bool>("AutoRun", true);
            this.cbxBorders.Checked = Global.MainFrmSettig.GetSettingItem<bool>("邊框加粗", false);
            this.cbxOrdTrdDisplayMillis.Checked = Global.MainFrmSettig.GetSettingItem<bool>("委成回顯示毫秒", false);
            this.cbxOnlyShowFocusSubForm.Checked = Global.MainFrmSettig.GetSettingItem<bool>("只顯示使用中的72052子視窗", false);
            this.cbxQNonUnReg.Checked = Global.MainFrmSettig.GetSettingItem<bool>("不反註冊報價", false);
            // From here on, values come from Global.PersonalSetting fields rather than named
            // setting items.
            this.cbxOver2Price.Checked = Global.PersonalSetting.is檢查委託價是否超過成交價;
            this.cbxRangeMarket.Checked = Global.PersonalSetting.is市價以一定範圍市價委託;
            this.cbxMQuote.Checked = Global.PersonalSetting.is多報價即時備援;
            this.chkIsSelectOrderExecCancel.Checked = Global.PersonalSetting.IsSelectOrderExecCancel;
            this.chkIsAutoDecimalPoint.Checked = Global.PersonalSetting.IsAutoDecimalPoint;
            this.chkConfirmOrder.Checked = Global.PersonalSetting.ConfirmOrder;
            this.chkConfirmCancel.Checked = Global.PersonalSetting.ConfirmCancel;
            this.cbxConfirmTouch.Checked = Global.PersonalSetting.ConfirmTouch;
            this.chkPromptOrderFail.Checked = Global.PersonalSetting.PromptOrderFail;
            this.chkPromptCancelFail.Checked = Global.PersonalSetting.PromptCancelFail;
            this.chkWavOrder.Checked = Global.PersonalSetting.WavOrder;
            this.chkWavDeal.Checked = Global.PersonalSetting.WavDeal;
            this.chkWavFail.Checked = Global.PersonalSetting.WavFail;
            this.cbxDomesticOrderPrompt.Checked = Global.PersonalSetting.DomesticOrderPrompt;
            this.cbxForeignOrderPrompt.Checked = Global.PersonalSetting.ForeignOrderPrompt;
            this.cbxMouseInFocus.Checked = Global.PersonalSetting.MouseInFocus;
            this.cbxDomesticSz.Checked = Global.PersonalSetting.DomesticSz;
            this.cbxMiniTradeShowAccumulateSz.Checked = Global.PersonalSetting.MiniTradeShowAccumulateSz;
            this.cbxUseOldMenu.Checked = Global.PersonalSetting.MiniTradeUseOldMenu;
            this.cbxOriginalC.Checked = Global.PersonalSetting.IsUseOriginalCurrency;
            // MiniTradeColumn 0 and 1 both select the first layout, and 0 also disables btnCancel.
            // Any other value leaves the designer default, with radMiniTradeColumn1 checked.
            switch (Global.PersonalSetting.MiniTradeColumn)
            {
                case 0:
                    this.radMiniTradeColumn1.Checked = true;
                    this.btnCancel.Enabled = false;
                    break;

                case 1:
                    this.radMiniTradeColumn1.Checked = true;
                    break;

                case 2:
                    this.radMiniTradeColumn2.Checked = true;
                    break;
            }
            // The combo is a DropDownList, so assigning Text selects the entry whose text matches
            // the stored float's ToString(). For example, 12f gives "12" and 10.5f gives "10.5".
            this.comMiniTradeFontSize.Text = Global.PersonalSetting.MiniTradeFontSize.ToString();
            // Maps the enum to positions 0 to 2. btnSave_Click applies the reverse mapping, so the
            // items must stay in the order Auto, OutWindow, RightButton.
            switch (Global.PersonalSetting.MiniTradePrcMiddle)
            {
                case Global.enumMiniTradePrcMiddle.Auto:
                    this.comMiniTradePrcMiddle.SelectedIndex = 0;
                    break;

                case Global.enumMiniTradePrcMiddle.OutWindow:
                    this.comMiniTradePrcMiddle.SelectedIndex = 1;
                    break;

                case Global.enumMiniTradePrcMiddle.RightButton:
                    this.comMiniTradePrcMiddle.SelectedIndex = 2;
                    break;
            }
            // Each stored side maps 'B' to Buy and 'S' to Sell. Any other char leaves the cell
            // empty, and the save check then refuses to continue until a side is picked.
            if (Global.PersonalSetting.BidSzOrderSide == 'B')
            {
                this.gridBestQuoteOrderSide[1, "BidSz"] = "Buy";
            }
            else if (Global.PersonalSetting.BidSzOrderSide == 'S')
            {
                this.gridBestQuoteOrderSide[1, "BidSz"] = "Sell";
            }
            else
            {
                this.gridBestQuoteOrderSide[1, "BidSz"] = "";
            }
            if (Global.PersonalSetting.BidPriceOrderSide == 'B')
            {
                this.gridBestQuoteOrderSide[1, "BidPrice"] = "Buy";
            }
            else if (Global.PersonalSetting.BidPriceOrderSide == 'S')
            {
                this.gridBestQuoteOrderSide[1, "BidPrice"] = "Sell";
            }
            else
            {
                this.gridBestQuoteOrderSide[1, "BidPrice"] = "";
            }
            if (Global.PersonalSetting.AskPriceOrderSide == 'B')
            {
                this.gridBestQuoteOrderSide[1, "AskPrice"] = "Buy";
            }
            else if (Global.PersonalSetting.AskPriceOrderSide == 'S')
            {
                this.gridBestQuoteOrderSide[1, "AskPrice"] = "Sell";
            }
            else
            {
                this.gridBestQuoteOrderSide[1, "AskPrice"] = "";
            }
            if (Global.PersonalSetting.AskSzOrderSide == 'B')
            {
                this.gridBestQuoteOrderSide[1, "AskSz"] = "Buy";
            }
            else if (Global.PersonalSetting.AskSzOrderSide == 'S')
            {
                this.gridBestQuoteOrderSide[1, "AskSz"] = "Sell";
            }
            else
            {
                this.gridBestQuoteOrderSide[1, "AskSz"] = "";
            }
            // Only CenterCenter and RightCenter have their own entries. Every other alignment
            // shows as 左, which btnSave_Click turns back into LeftCenter.
            switch (Global.PersonalSetting.PriceTextAlign)
            {
                case TextAlignEnum.CenterCenter:
                    this.cbxPriceTextAlign.Text = "中";
                    break;

                case TextAlignEnum.RightCenter:
                    this.cbxPriceTextAlign.Text = "右";
                    break;

                default:
                    this.cbxPriceTextAlign.Text = "左";
                    break;
            }
            // The gateway controls stay hidden with their designer values unless CheckTiscMode
            // finds the account row.
            this.CheckTiscMode();
        }

        /// <summary>
        /// Shows and fills the gateway check box and lot box only when Global.DsAccount's Account
        /// table has a row matching this Account literal. Otherwise it returns at once.
        /// btnSave_Click stores the two controls in both cases, which means unchecked and 11 when
        /// they were never filled.
        /// </summary>
        private void CheckTiscMode()
        {
            if (Global.DsAccount.Tables["Account"].Select("Account='8801102'").Length == 0)
            {
                return;
            }
            this.cbxTiscGateway.Visible = true;
            this.nudTiscGatewayCheckLot.Visible = true;
            this.cbxTiscGateway.Checked = Global.PersonalSetting.IsUseTiscGateway;
            this.nudTiscGatewayCheckLot.Value = Global.PersonalSetting.TiscGatewayCheckLot;
        }

        /// <summary>
        /// Closes without saving. btnCancel also carries DialogResult.Cancel, which closes a
        /// modally shown form on its own.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Steps in order: check the order-side grid, copy controls into MainFrmSettig and
        /// PersonalSetting, recompute float_margin, write the database rows, supply missing sound
        /// files, reopen affected forms, restyle borders, refresh symbol names, optionally rebuild
        /// the layout, and close.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Collects one 'B' or 'S' per order-side column in column order. Buy, Buy, Sell, Sell
            // gives "BBSS", which is saved as BestQuoteOrderSide.
            StringBuilder builder = new StringBuilder("", 4);
            // The check covers every column before anything is written. A blank or unexpected cell
            // ends the save with that cell focused and nothing changed.
            for (int i = 0; i < this.gridBestQuoteOrderSide.Cols.Count; i++)
            {
                if ((this.gridBestQuoteOrderSide[1, i] == null) || ((this.gridBestQuoteOrderSide[1, i].ToString() != "Buy") && (this.gridBestQuoteOrderSide[1, i].ToString() != "Sell")))
                {
                    this.gridBestQuoteOrderSide.Focus();
                    this.gridBestQuoteOrderSide.Row = 1;
                    this.gridBestQuoteOrderSide.Col = i;
                    MessageBox.Show("請設定五檔報價帶下單", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            // flag records whether any order side differs from its stored value. flag2 records
            // whether either profit-display option changed. Each decides a separate rebuild after
            // saving.
            bool flag = false;
            bool flag2 = false;
            char c = ' ';
            for (int j = 0; j < this.gridBestQuoteOrderSide.Cols.Count; j++)
            {
                // Anything other than Sell becomes 'B'. The check above guarantees each cell here
                // is Buy or Sell.
                c = (this.gridBestQuoteOrderSide[1, j].ToString() == "Sell") ? 'S' : 'B';
                builder.Append(c);
                // Dispatches on the column name, not the index. Reordering the constructor's
                // columns changes only the character order in builder, not which field receives
                // each side.
                switch (this.gridBestQuoteOrderSide.Cols[j].Name)
                {
                    case "BidSz":
                        if (Global.PersonalSetting.BidSzOrderSide != c)
                        {
                            flag = true;
                        }
                        Global.PersonalSetting.BidSzOrderSide = c;
                        break;

                    case "BidPrice":
                        if (Global.PersonalSetting.BidPriceOrderSide != c)
                        {
                            flag = true;
                        }
                        Global.PersonalSetting.BidPriceOrderSide = c;
                        break;

                    case "AskPrice":
                        if (Global.PersonalSetting.AskPriceOrderSide != c)
                        {
                            flag = true;
                        }
                        Global.PersonalSetting.AskPriceOrderSide = c;
                        break;

                    case "AskSz":
                        if (Global.PersonalSetting.AskSzOrderSide != c)
                        {
                            flag = true;
                        }
                        Global.PersonalSetting.AskSzOrderSide = c;
                        break;
                }
            }
            // Each SetSettingItem call passes a type tag, the key, the value as text ("True" or
            // "False" for bools) and the literal "false". Load reads the same keys back, so
            // renaming a key here needs the same change there.
            Global.MainFrmSettig.SetSettingItem("Bool", "報價過瀘L1", cbxQuoteL1FilterON.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Int", "報價過瀘L1最快顯示", this.tbrQuoteL1FilterSet.Value.ToString(), "false");
            // Besides being stored, both quote-filter switches are pushed into Global flags at
            // once and logged.
            Global.isMini開啟報價過瀘L1 = cbxQuoteL1FilterON.Checked;
            Logger.TraceLog(Global.isMini開啟報價過瀘L1, new object[] { "報價過瀘L1" });
            Global.MainFrmSettig.SetSettingItem("Bool", "報價過瀘L2", cbxQuoteL2FilterON.Checked.ToString(), "false");
            Global.isMini開啟報價過瀘L2 = cbxQuoteL2FilterON.Checked;
            Logger.TraceLog(Global.isMini開啟報價過瀘L2, new object[] { "報價過瀘L2" });
            Global.MainFrmSettig.SetSettingItem("Bool", "保留最後設定", cbx保留最後設定.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "海龜均價", cbxAvg2.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "均價標記", cbxAvgMark.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "自訂標記", cbxCustMark.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "最高低標記", cbxHLMark.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "每十個tick標記", this.cbxTenMark.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Int", "每幾個tick標記", this.itbTenMark.Text.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "商品快切", this.cbxSymChange.Checked.ToString(), "false");
            // Compares with the stored value before overwriting it. A comparison made after
            // SetSettingItem would always match and miss the change.
            if (Global.MainFrmSettig.GetSettingItem<bool>("顯示總損", false) != cbxShowTotalProfit.Checked)
            {
                flag2 = true;
            }
            Global.MainFrmSettig.SetSettingItem("Bool", "顯示總損", cbxShowTotalProfit.Checked.ToString(), "false");
            if (Global.MainFrmSettig.GetSettingItem<bool>("顯示平倉損益", false) != cbxShowCloseProfit.Checked)
            {
                flag2 = true;
            }
            Global.MainFrmSettig.SetSettingItem("Bool", "顯示平倉損益", cbxShowCloseProfit.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "價移變色", cbxMoveColor.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "平倉後口數回復", this.cbxOffsetReLot.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "價格移出畫面時自動捲動畫面", this.cbxAlwaysDisplayQuote.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Int", "平倉後口數回復口數", this.itbOffsetReLot.Text.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Int", "最大可輸入下單口數", this.itbMaxOrderNumber.Text.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Int", "滑鼠滾輪速度", this.itbMouseWheelNumber.Text.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Int", "口數反白時間", this.itbHighlightSpan.Text.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "啟動顯示公告", this.cbxBulletin.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "商品中文名稱", this.cbxSymbolChineseFullName.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "視窗顯示在工作列", this.cbxIsShowInTaskbar.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "成交價獨立置中", this.cbxMiniTradePrcMiddleOne.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "右鍵各價位委託明細", this.cbxMiniTradeOrdDetail.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "MiniTrade委買賣加粗", this.cbxBidAskBold.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "AutoRun", this.cbxAutoRun.Checked.ToString(), "false");
            // These options are written to setting items here, but Load reads them from
            // PersonalSetting fields, which are assigned a few steps below. cbxOver2Price is
            // written under two keys.
            Global.MainFrmSettig.SetSettingItem("Bool", "檢查委託價是否超過成交價", this.cbxOver2Price.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "一定範圍市價", this.cbxRangeMarket.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "檢查委託價是否超過成交價2倍", this.cbxOver2Price.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "多報價即時備援", this.cbxMQuote.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "邊框加粗", this.cbxBorders.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "委成回顯示毫秒", this.cbxOrdTrdDisplayMillis.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "只顯示使用中的72052子視窗", this.cbxOnlyShowFocusSubForm.Checked.ToString(), "false");
            Global.MainFrmSettig.SetSettingItem("Bool", "不反註冊報價", this.cbxQNonUnReg.Checked.ToString(), "false");
            Global.PersonalSetting.is只顯示使用中的72052子視窗 = this.cbxOnlyShowFocusSubForm.Checked;
            Global.PersonalSetting.is不反註冊報價 = cbxQNonUnReg.Checked;
            Global.PersonalSetting.is檢查委託價是否超過成交價 = this.cbxOver2Price.Checked;
            Global.PersonalSetting.is市價以一定範圍市價委託 = this.cbxRangeMarket.Checked;
            Global.PersonalSetting.is多報價即時備援 = this.cbxMQuote.Checked;
            // lib.ConvertSafe<int> turns the integer boxes into numbers. The same text was stored
            // as strings above.
            Global.PersonalSetting.MaxCanOrderNumber = lib.ConvertSafe<int>(this.itbMaxOrderNumber.Text);
            Global.PersonalSetting.MouseWheelNumber = lib.ConvertSafe<int>(this.itbMouseWheelNumber.Text);
            Global.PersonalSetting.HighlightSpan = lib.ConvertSafe<int>(this.itbHighlightSpan.Text);
            Global.PersonalSetting.IsSelectOrderExecCancel = this.chkIsSelectOrderExecCancel.Checked;
            Global.PersonalSetting.IsAutoDecimalPoint = this.chkIsAutoDecimalPoint.Checked;
            Global.PersonalSetting.ConfirmOrder = this.chkConfirmOrder.Checked;
            Global.PersonalSetting.ConfirmCancel = this.chkConfirmCancel.Checked;
            Global.PersonalSetting.ConfirmTouch = this.cbxConfirmTouch.Checked;
            Global.PersonalSetting.PromptOrderFail = this.chkPromptOrderFail.Checked;
            Global.PersonalSetting.PromptCancelFail = this.chkPromptCancelFail.Checked;
            Global.PersonalSetting.WavOrder = this.chkWavOrder.Checked;
            Global.PersonalSetting.WavDeal = this.chkWavDeal.Checked;
            Global.PersonalSetting.WavFail = this.chkWavFail.Checked;
            Global.PersonalSetting.DomesticOrderPrompt = this.cbxDomesticOrderPrompt.Checked;
            Global.PersonalSetting.ForeignOrderPrompt = this.cbxForeignOrderPrompt.Checked;
            Global.PersonalSetting.MouseInFocus = this.cbxMouseInFocus.Checked;
            Global.PersonalSetting.DomesticSz = this.cbxDomesticSz.Checked;
            Global.PersonalSetting.MiniTradeShowAccumulateSz = this.cbxMiniTradeShowAccumulateSz.Checked;
            Global.PersonalSetting.MiniTradeUseOldMenu = this.cbxUseOldMenu.Checked;
            Global.PersonalSetting.IsUseOriginalCurrency = this.cbxOriginalC.Checked;
            // Rebuilds float_margin in every row of Global.OIReport. With original currency it
            // copies euro_float_margin unchanged. Otherwise only rows whose is_foreign converts to
            // true are multiplied by Formula.getExchangeRate: 100 at a rate of 30 gives 3000.
            // Other rows keep their current float_margin.
            if (Global.PersonalSetting.IsUseOriginalCurrency)
            {
                foreach (DataRow row in Global.OIReport.Rows)
                {
                    row["float_margin"] = Convert.ToDouble(row["euro_float_margin"]);
                }
            }
            else
            {
                foreach (DataRow row in Global.OIReport.Rows)
                {
                    if (lib.ConvertSafe<bool>(row["is_foreign"]))
                    {
                        double exchangeRate = Formula.getExchangeRate(row["Com"].ToString());
                        row["float_margin"] = Convert.ToDouble(row["euro_float_margin"]) * exchangeRate;
                    }
                }
            }
            // 中 and 右 map to CenterCenter and RightCenter. Any other text, including 左 or an empty
            // box, becomes LeftCenter.
            switch (this.cbxPriceTextAlign.Text)
            {
                case "中":
                    Global.PersonalSetting.PriceTextAlign = TextAlignEnum.CenterCenter;
                    break;

                case "右":
                    Global.PersonalSetting.PriceTextAlign = TextAlignEnum.RightCenter;
                    break;

                default:
                    Global.PersonalSetting.PriceTextAlign = TextAlignEnum.LeftCenter;
                    break;
            }
            Global.PersonalSetting.IsUseTiscGateway = this.cbxTiscGateway.Checked;
            Global.PersonalSetting.TiscGatewayCheckLot = this.nudTiscGatewayCheckLot.Value;
            // Only two layouts can be stored. Anything other than radMiniTradeColumn2 becomes 1,
            // so a loaded 0 is saved back as 1.
            if (this.radMiniTradeColumn2.Checked)
            {
                Global.PersonalSetting.MiniTradeColumn = 2;
            }
            else
            {
                Global.PersonalSetting.MiniTradeColumn = 1;
            }
            // Parses the selected entry with Convert.ToSingle under the current culture, so "10.5"
            // becomes 10.5f only where '.' is the decimal separator. SelectedItem has to be
            // non-null here.
            Global.PersonalSetting.MiniTradeFontSize = Convert.ToSingle(this.comMiniTradeFontSize.SelectedItem.ToString());
            // The bold choice is also turned into a FontStyle for MiniTrade, in addition to the
            // bool item saved above.
            Global.PersonalSetting.MiniTradeFontBidAskBold = this.cbxBidAskBold.Checked ? FontStyle.Bold : FontStyle.Regular;
            // Reverse of Load's mapping. A SelectedIndex of -1 matches no case and leaves
            // MiniTradePrcMiddle as it was.
            switch (this.comMiniTradePrcMiddle.SelectedIndex)
            {
                case 0:
                    Global.PersonalSetting.MiniTradePrcMiddle = Global.enumMiniTradePrcMiddle.Auto;
                    break;

                case 1:
                    Global.PersonalSetting.MiniTradePrcMiddle = Global.enumMiniTradePrcMiddle.OutWindow;
                    break;

                case 2:
                    Global.PersonalSetting.MiniTradePrcMiddle = Global.enumMiniTradePrcMiddle.RightButton;
                    break;
            }
            // Loads all of tblPersonSetting, changes its rows through
            // MDBPersonalSetting.SaveDataRow, and writes the changes back with adapter.Update
            // using commands generated from the adapter's select.
            SqliteConnection connection = null;
            try
            {
                // The database path is Global.BRIVATIXPath followed by the DB folder and
                // GridStyle.mdb, joined with the platform's directory separator.
                connection = TAccessMdb.OpenMdbFile(Global.BRIVATIXPath + "DB" + System.IO.Path.DirectorySeparatorChar + "GridStyle.mdb");
                SqliteDataAdapter adapter = new SqliteDataAdapter("select * from tblPersonSetting", connection);
                DataTable table = new DataTable();
                // AddWithKey loads the primary key along with the rows. SqliteCommandBuilder needs
                // that key to generate update and delete commands.
                adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                adapter.Fill(table);
                // Every value is stored as text. Font size uses the "0.##" format, so 10.5 stays
                // "10.5" and 12 becomes "12", which Load can then match against the combo entries.
                MDBPersonalSetting.SaveDataRow(table, "IsUseTiscGateway", Global.PersonalSetting.IsUseTiscGateway.ToString());
                MDBPersonalSetting.SaveDataRow(table, "TiscGatewayCheckLot", Global.PersonalSetting.TiscGatewayCheckLot.ToString());
                // Saved from its current PersonalSetting value. No control on this form changes
                // it.
                MDBPersonalSetting.SaveDataRow(table, "ChangePriceNewOrderFirst", Global.PersonalSetting.ChangePriceNewOrderFirst.ToString());
                MDBPersonalSetting.SaveDataRow(table, "IsSelectOrderExecCancel", Global.PersonalSetting.IsSelectOrderExecCancel.ToString());
                MDBPersonalSetting.SaveDataRow(table, "IsAutoDecimalPoint", Global.PersonalSetting.IsAutoDecimalPoint.ToString());
                // builder holds the order-side characters collected during the check, for example
                // "BBSS".
                MDBPersonalSetting.SaveDataRow(table, "BestQuoteOrderSide", builder.ToString());
                MDBPersonalSetting.SaveDataRow(table, "ConfirmOrder", Global.PersonalSetting.ConfirmOrder.ToString());
                MDBPersonalSetting.SaveDataRow(table, "ConfirmCancel", Global.PersonalSetting.ConfirmCancel.ToString());
                MDBPersonalSetting.SaveDataRow(table, "ConfirmTouch", Global.PersonalSetting.ConfirmTouch.ToString());
                MDBPersonalSetting.SaveDataRow(table, "PromptOrderFail", Global.PersonalSetting.PromptOrderFail.ToString());
                MDBPersonalSetting.SaveDataRow(table, "PromptCancelFail", Global.PersonalSetting.PromptCancelFail.ToString());
                MDBPersonalSetting.SaveDataRow(table, "WavOrder", Global.PersonalSetting.WavOrder.ToString());
                MDBPersonalSetting.SaveDataRow(table, "WavDeal", Global.PersonalSetting.WavDeal.ToString());
                MDBPersonalSetting.SaveDataRow(table, "WavFail", Global.PersonalSetting.WavFail.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradeColumn", Global.PersonalSetting.MiniTradeColumn.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradeFontSize", Global.PersonalSetting.MiniTradeFontSize.ToString("0.##"));
                MDBPersonalSetting.SaveDataRow(table, "MiniTradePrcMiddle", Global.PersonalSetting.MiniTradePrcMiddle.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradeDomesticOrderPrompt", Global.PersonalSetting.DomesticOrderPrompt.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradeForeignOrderPrompt", Global.PersonalSetting.ForeignOrderPrompt.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradeMouseInFocus", Global.PersonalSetting.MouseInFocus.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradeDomesticSz", Global.PersonalSetting.DomesticSz.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradePriceTextAlign", Global.PersonalSetting.PriceTextAlign.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradeShowAccumulateSz", Global.PersonalSetting.MiniTradeShowAccumulateSz.ToString());
                MDBPersonalSetting.SaveDataRow(table, "IsUseOriginalCurrency", Global.PersonalSetting.IsUseOriginalCurrency.ToString());
                MDBPersonalSetting.SaveDataRow(table, "MiniTradeUseOldMenu", Global.PersonalSetting.MiniTradeUseOldMenu.ToString());
                // The builder is created only so that it attaches its generated commands to
                // adapter. The instance itself is not kept.
                new SqliteCommandBuilder(adapter);
                adapter.Update(table);
            }
            catch (Exception exception)
            {
                // A failure is only reported. The PersonalSetting values assigned above stay in
                // effect, and the method carries on to the sound files and closes the form.
                MessageBox.Show("儲存資料庫失敗\n" + exception.Message, "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Runs whether Fill and Update succeed or fail. It closes the connection unless it
                // is already closed or was never opened.
                if ((connection != null) && (connection.State != ConnectionState.Closed))
                {
                    connection.Close();
                }
            }
            // When a sound is enabled and its file is missing from the working directory, a
            // default is copied from the Windows Media folder. An existing Order.wav, Deal.wav or
            // Fail.wav is never replaced here, unlike in btnWavFile_Click.
            string str = Environment.GetEnvironmentVariable("WINDIR") + @"\Media\";
            if (Global.PersonalSetting.WavOrder && (!File.Exists("Order.wav") && File.Exists(str + "notify.wav")))
            {
                File.Copy(str + "notify.wav", "Order.wav");
            }
            if (Global.PersonalSetting.WavDeal && (!File.Exists("Deal.wav") && File.Exists(str + "chimes.wav")))
            {
                File.Copy(str + "chimes.wav", "Deal.wav");
            }
            if (Global.PersonalSetting.WavFail && (!File.Exists("Fail.wav") && File.Exists(str + @"Windows 緊急停止.wav")))
            {
                File.Copy(str + @"Windows 緊急停止.wav", "Fail.wav");
            }
            // When any order side changed, open forms whose names start with one of these four
            // prefixes are recorded, closed, disposed and then shown again, so they are created
            // anew after the sides change.
            if (flag)
            {
                StringBuilder builder2 = new StringBuilder("", 0x80);
                TTabPage page = null;
                // Walking from the last tab keeps the remaining indexes valid if closing a form
                // removes its tab page.
                for (int k = Global.frmMain.FFormsTab.TabPages.Count - 1; k >= 0; k--)
                {
                    page = (TTabPage)Global.frmMain.FFormsTab.TabPages[k];
                    if ((page != null) && (page.FForm.Name.StartsWith("BRIVATIX74041") || page.FForm.Name.StartsWith("BRIVATIX74042") || page.FForm.Name.StartsWith("BRIVATIX7405") || page.FForm.Name.StartsWith("BRIVATIX7703")))
                    {
                        // Names are joined with a trailing '|'. "BRIVATIX74041|BRIVATIX7405|" splits
                        // into three parts, the last empty, which is why the reopen loop stops at
                        // Length - 1.
                        builder2.Append(page.FForm.Name + "|");
                        // The form's name, position, size and window state go to
                        // AddNewLastShowFormRecord before it is closed and disposed.
                        Global.frmMain.AddNewLastShowFormRecord(page.FForm.Name, page.FForm.Left, page.FForm.Top, page.FForm.Width, page.FForm.Height, page.FForm.WindowState);
                        page.FForm.Close();
                        page.FForm.Dispose();
                    }
                }
                // Processes pending window messages, including those raised by the closes above,
                // before the forms are shown again.
                Application.DoEvents();
                string[] strArray = builder2.ToString().Split(new char[] { '|' });
                for (int m = 0; m < (strArray.Length - 1); m++)
                {
                    if (strArray[m].StartsWith("BRIVATIX"))
                    {
                        // Substring(8) drops the "BRIVATIX" prefix, e.g. "BRIVATIX7405"
                        // becomes "7405".
                        Global.frmMain.ShowForm(strArray[m].Substring(8));
                    }
                }
            }
            // Applies the border choice to every open form. When checked, sizable forms become
            // Sizable and others FixedSingle, with both the minimize and maximize boxes turned
            // off. When unchecked, they take the matching tool-window styles. A sizable form stays
            // sizable in both cases.
            TTabPage page2 = null;
            for (int j = Global.frmMain.FFormsTab.TabPages.Count - 1; j >= 0; j--)
            {
                page2 = (TTabPage)Global.frmMain.FFormsTab.TabPages[j];
                if (page2 != null)
                {
                    if (this.cbxBorders.Checked)
                    {
                        if ((page2.FForm.FormBorderStyle == FormBorderStyle.SizableToolWindow) || (page2.FForm.FormBorderStyle == FormBorderStyle.Sizable))
                        {
                            page2.FForm.FormBorderStyle = FormBorderStyle.Sizable;
                        }
                        else
                        {
                            page2.FForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                        }
                        page2.FForm.MinimizeBox = false;
                        page2.FForm.MaximizeBox = false;
                    }
                    else
                    {
                        if ((page2.FForm.FormBorderStyle == FormBorderStyle.Sizable) || (page2.FForm.FormBorderStyle == FormBorderStyle.SizableToolWindow))
                        {
                            page2.FForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                        }
                        else
                        {
                            page2.FForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                        }
                    }
                }
            }
            // Refreshes the display names in the TMessagePacket.xx避免重複讀取 cache only when it holds
            // packets.
            if (TMessagePacket.xx避免重複讀取.Count > 0)
            {
                DataRow[] rowArray;
                if (this.cbxSymbolChineseFullName.Checked)
                {
                    // A packet gets its 中文名稱 only when its commodity is found. Foreign packets are
                    // looked up in Global.DtForeignCommodityDistinct and others through
                    // mm是否為個股期ETF. Packets without a match keep their current SymbolFullName.
                    foreach (TMessagePacket p in TMessagePacket.xx避免重複讀取.Values)
                    {
                        if (p.IsForeign)
                        {
                            // Holds the lock on the shared foreign commodity table while Select
                            // runs against it.
                            lock (Global.DtForeignCommodityDistinct)
                            {
                                rowArray = Global.DtForeignCommodityDistinct.Select("Com in ('" + p.Commodity + "')");
                            }
                        }
                        else
                        {
                            rowArray = p.mm是否為個股期ETF(p.Commodity);
                        }
                        if (rowArray.Length != 0)
                        {
                            p.SymbolFullName = p.中文名稱;
                        }
                    }
                }
                else
                {
                    // With full names turned off, every cached packet's name is reset to
                    // lib.chg_option of its Symbol, with no lookup.
                    foreach (TMessagePacket packet2 in TMessagePacket.xx避免重複讀取.Values)
                    {
                        packet2.SymbolFullName = lib.chg_option(packet2.Symbol);
                    }
                }
            }
            // A change to either profit-display option triggers 自動儲存並重開版面 before this form closes.
            if (flag2)
            {
                BRIVATIX.BRIVATIX7105.自動儲存並重開版面();
            }
            base.Close();
        }

        /// <summary>
        /// Keeps the deal sound's file button usable only while that sound is on. Load's assignment
        /// fires this when the stored value is false.
        /// </summary>
        private void chkWavDeal_CheckedChanged(object sender, EventArgs e)
        {
            this.btnWavDealFile.Enabled = this.chkWavDeal.Checked;
        }

        /// <summary>
        /// Same rule for the fail sound's file button.
        /// </summary>
        private void chkWavFail_CheckedChanged(object sender, EventArgs e)
        {
            this.btnWavFailFile.Enabled = this.chkWavFail.Checked;
        }

        /// <summary>
        /// Same rule for the order sound's file button.
        /// </summary>
        private void chkWavOrder_CheckedChanged(object sender, EventArgs e)
        {
            this.btnWavOrderFile.Enabled = this.chkWavOrder.Checked;
        }

        /// <summary>
        /// Shared by the three file buttons, and the sender chooses the target. The chosen WAV
        /// immediately overwrites Order.wav, Deal.wav or Fail.wav in the working directory, even if
        /// the settings are never saved.
        /// </summary>
        private void btnWavFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "選擇音效檔";
            dialog.RestoreDirectory = true;
            dialog.AddExtension = true;
            dialog.Filter = "音訊檔(*.wav)|*.wav";
            // Opens in the Media folder under WINDIR, the same folder btnSave_Click copies default
            // sounds from.
            dialog.InitialDirectory = Environment.GetEnvironmentVariable("WINDIR") + @"\Media";
            dialog.Multiselect = false;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                if (sender == this.btnWavOrderFile)
                {
                    File.Copy(dialog.FileName, "Order.wav", true);
                }
                else if (sender == this.btnWavDealFile)
                {
                    File.Copy(dialog.FileName, "Deal.wav", true);
                }
                else if (sender == this.btnWavFailFile)
                {
                    File.Copy(dialog.FileName, "Fail.wav", true);
                }
            }
        }

        /// <summary>
        /// Runs when the color tab saves. It rebuilds the layout through BRIVATIX7105.自動儲存並重開版面 and
        /// closes this form, dropping unsaved edits on the other tabs.
        /// </summary>
        private void colorSetting1_Saved(object sender, EventArgs e)
        {
            BRIVATIX.BRIVATIX7105.自動儲存並重開版面();
            base.Close();
        }

        private void groupBox9_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks the box when focus leaves it. A number that is not a multiple of 5 (12 gives 12 %
        /// 5 = 2) restores the stored value, shows a message and takes focus back. Text that does
        /// not parse is restored without a message. 0 and -5 pass, since their remainder is 0.
        /// </summary>
        private void itbTenMark_Leave(object sender, EventArgs e)
        {
            int result = 0;
            if (int.TryParse(this.itbTenMark.Text, out result))
            {
                if ((result % 5) != 0)
                {
                    this.itbTenMark.Text = Global.MainFrmSettig.GetSettingItem<string>("每幾個tick標記", "10");
                    MessageBox.Show("須為5的倍數");
                    this.itbTenMark.Focus();
                }
            }
            else
            {
                this.itbTenMark.Text = Global.MainFrmSettig.GetSettingItem<string>("每幾個tick標記", "10");
            }
        }

        private void tbrQuoteL1FilterSet_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the label in step with the slider: a value of 120 shows "120ms".
            this.lalQuoteL1Filter.Text = tbrQuoteL1FilterSet.Value.ToString() + "ms";
        }
    }
}
