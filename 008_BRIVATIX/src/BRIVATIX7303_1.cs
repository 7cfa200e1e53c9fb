/*
 * Shows open positions from the shared Global.OIReport table in a C1FlexGrid, filtered by the
 * account picked in the ucGroupAccount control. The first Activated event builds a sorted DataView
 * over that table and binds it to the grid. Opt_Show then names and styles the bound columns by
 * position and turns on owner drawing. From then on OIGrid_OwnerDrawCell colours rows and cells
 * and replaces zero or empty values with "--". Changing the account rewrites the view's RowFilter
 * and saves the selection under the key that Activated later reads back, and Closing disposes the
 * view so the setup would run again on a fresh Activated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using DallaTor;
using System.Data;
using C1.Win.C1FlexGrid;
using BRIVATIX.Lib;

namespace BRIVATIX
{
    /// <summary>
    /// BRIVATIX7303_1 的摘要描述。
    /// </summary>
    public class BRIVATIX7303_1 : TBrivatixForm
    {
        /// <summary>
        /// Stays null until the first Activated event, which uses that null to run the binding
        /// setup once; Closing disposes it and sets it back to null.
        /// </summary>
        DataView DvOIReport = null;                //在倉帳號部位損益表
        /// <summary>
        /// Set in Opt_Show to the position given to the "Profit" column, which is 15 with the
        /// column order used there.
        /// </summary>
        int ColProfit;                             //即時損益欄位

        private System.Windows.Forms.Panel Quote_Panel;
        private C1.Win.C1FlexGrid.C1FlexGrid OIGrid;

        private System.Windows.Forms.ContextMenu contextMenu2;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Button btnChangeStyle;
        private System.Windows.Forms.Button btnSetting;
        private FontSize fontSize1;
        /// <summary>
        /// 設計師所需的變數。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// InitializeComponent has to run before AddFlexGridEvent, because OIGrid and contextMenu2
        /// are still null until the designer code creates them.
        /// </summary>
        public BRIVATIX7303_1()
        {
            Is顯示右上小框 = false;
            //
            // Windows Form 設計師支援的必要項
            //
            InitializeComponent();
            AddFlexGridEvent(OIGrid, null, contextMenu2);
        }

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; DvOIReport is disposed in the Closing
            // handler instead.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計師產生的程式碼
        /// <summary>
        /// 此為設計師支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7303_1));
            this.Quote_Panel = new System.Windows.Forms.Panel();
            this.btnSetting = new System.Windows.Forms.Button();
            this.btnChangeStyle = new System.Windows.Forms.Button();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.OIGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.fontSize1 = new FontSize();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.Quote_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OIGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // Quote_Panel
            // 
            this.Quote_Panel.BackColor = System.Drawing.SystemColors.Control;
            this.Quote_Panel.Controls.Add(this.fontSize1);
            this.Quote_Panel.Controls.Add(this.btnSetting);
            this.Quote_Panel.Controls.Add(this.btnChangeStyle);
            this.Quote_Panel.Controls.Add(this.UcGroupAccount);
            this.Quote_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Quote_Panel.Location = new System.Drawing.Point(0, 0);
            this.Quote_Panel.Name = "Quote_Panel";
            this.Quote_Panel.Size = new System.Drawing.Size(674, 26);
            this.Quote_Panel.TabIndex = 0;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(654, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 26);
            this.btnSetting.TabIndex = 73;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnChangeStyle
            // 
            this.btnChangeStyle.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnChangeStyle.BackColor = System.Drawing.Color.NavajoWhite;
            this.btnChangeStyle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChangeStyle.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnChangeStyle.Location = new System.Drawing.Point(461, 2);
            this.btnChangeStyle.Name = "btnChangeStyle";
            this.btnChangeStyle.Size = new System.Drawing.Size(58, 23);
            this.btnChangeStyle.TabIndex = 2;
            this.btnChangeStyle.Text = "畫面設定";
            this.btnChangeStyle.UseVisualStyleBackColor = false;
            this.btnChangeStyle.Visible = false;
            this.btnChangeStyle.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(0, 3);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 1;
            // 
            // OIGrid
            // 
            this.OIGrid.AllowEditing = false;
            this.OIGrid.BackColor = System.Drawing.SystemColors.Window;
            this.OIGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.OIGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.OIGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OIGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OIGrid.Font = new System.Drawing.Font("細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.OIGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.OIGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.OIGrid.Location = new System.Drawing.Point(0, 26);
            this.OIGrid.Name = "OIGrid";
            this.OIGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.OIGrid.Size = new System.Drawing.Size(674, 370);
            this.OIGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("OIGrid.Styles"));
            this.OIGrid.TabIndex = 3;
            this.OIGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.OIGrid_OwnerDrawCell);
            // 
            // fontSize1
            // 
            this.fontSize1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fontSize1.Location = new System.Drawing.Point(550, 1);
            this.fontSize1.Name = "fontSize1";
            this.fontSize1.Size = new System.Drawing.Size(101, 25);
            this.fontSize1.TabIndex = 74;
            // 
            // BRIVATIX7303_1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(674, 396);
            this.Controls.Add(this.OIGrid);
            this.Controls.Add(this.Quote_Panel);
            this.Name = "BRIVATIX7303_1";
            this.Text = "BRIVATIX[7303_1]在倉部位[風險係數]";
            this.Activated += new System.EventHandler(this.BRIVATIX7303_1_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.BRIVATIX7303_1_Closing);
            this.Load += new System.EventHandler(this.BRIVATIX7303_1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.Quote_Panel.ResumeLayout(false);
            this.Quote_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OIGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// LoadFormSetting runs first, then SettingInit(false) keeps the saved settings instead of
        /// defaults, and the font-size control is given this form and its only grid.
        /// </summary>
        private void BRIVATIX7303_1_Load(object sender, System.EventArgs e)
        {
            LoadFormSetting();
            SettingInit(false);
            fontSize1.init(this, new C1FlexGrid[] { OIGrid });
        }

        /// <summary>
        /// Focus goes to the account selector on every activation, but the binding and column setup
        /// inside the null check run only once per view.
        /// </summary>
        private void BRIVATIX7303_1_Activated(object sender, System.EventArgs e)
        {
            UcGroupAccount.Focus();
            //在倉的DataSource, 第一次才執行
            if (DvOIReport == null)
            {
                DvOIReport = new DataView(Global.OIReport);
                DvOIReport.RowFilter = "";
                // The view's sort, not the grid, decides row order: by account, then trader,
                // commodity, CP, month, strike price and buy/sell side.
                DvOIReport.Sort = "Account, Trader, Com,CP,Month,StrikePrice, BS";
                // CurrentRows leaves deleted rows out of the view, so the grid never shows them.
                DvOIReport.RowStateFilter = DataViewRowState.CurrentRows;
                OIGrid.SetDataBinding(DvOIReport, "");
                // Opt_Show runs right after this and sets Frozen to 2, so two frozen columns are
                // what stays in effect.
                OIGrid.Cols.Frozen = 5;
                //設定初始字型及欄位並要求指定
                Opt_Show();
                // These lower-case names tell the selector which view columns hold the account and
                // the trader, which is what its WhereAccount filter is built from.
                UcGroupAccount.AccountColumnName = "account";
                UcGroupAccount.SalesIdColumnName = "trader";
                // The key matches the one combo_Actno_SelectedIndexChanged saves under, so the
                // last chosen account comes back on the next open.
                UIHelper.LoadAccount("BRIVATIX7303_1Account", UcGroupAccount);
                // The callback writes DvOIReport.RowFilter, so it is hooked only after the view
                // has been created above; the commit call that follows passes null sender and
                // args.
                UcGroupAccount.Ext_Actno_SelectedIndexChanged = combo_Actno_SelectedIndexChanged;
                UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);
            }
        }

        private void BRIVATIX7303_1_Closing(object sender, CancelEventArgs e)
        {
            // The null check covers a form that closes before it was ever activated, when no view
            // exists yet.
            if (DvOIReport != null)
            {
                DvOIReport.Dispose();
                DvOIReport = null;
            }
        }

        //初始字型及欄位並要求指定
        private void Opt_Show()
        {
            // Cell styles are created here before any column is styled, because the owner-draw
            // handler looks them up by name.
            OIGrid.Styles["Highlight"].BackColor = System.Drawing.Color.Cyan;
            OIGrid.Styles["Highlight"].ForeColor = System.Drawing.Color.Black;

            CellStyle style = OIGrid.Styles.Add("Buy");
            // A black ColorBF counts as no user choice, and the buy rows get the fixed light red
            // instead.
            if (ColorSetting.Instance.ColorBF == Color.Black)
                style.BackColor = Color.FromArgb(255, 192, 192); //淡紅色
            else
                style.BackColor = ColorSetting.Instance.ColorBF;

            // The sell style is chosen by the same ColorBF test used for buys, giving either
            // PaleGreen or ColorSF.
            style = OIGrid.Styles.Add("Sell");
            if (ColorSetting.Instance.ColorBF == Color.Black)
                style.BackColor = Color.PaleGreen; //淡綠色
            else
                style.BackColor = ColorSetting.Instance.ColorSF;

            style = OIGrid.Styles.Add("TopPrc");
            style.ForeColor = Color.White;
            style.BackColor = ColorSetting.Instance.ColorTopPrc;

            style = OIGrid.Styles.Add("BtmPrc");
            style.ForeColor = Color.White;
            style.BackColor = ColorSetting.Instance.ColorBtmPrc;

            // 損溢
            style = OIGrid.Styles.Add("ProfitHigher");
            style.ForeColor = Color.Blue;
            style.DataType = typeof(double);
            style.Format = "#,##0";
            style.TextAlign = TextAlignEnum.RightCenter;

            style = OIGrid.Styles.Add("ProfitLower");
            style.ForeColor = Color.Red;
            style.DataType = typeof(double);
            style.Format = "#,##0";
            style.TextAlign = TextAlignEnum.RightCenter;

            // Starting at -1 and incrementing before each block gives positions 0 through 19, so
            // the blocks must stay in the same order as the columns the binding produced.
            int iCol = -1;
            iCol++;
            OIGrid.Cols[iCol].Caption = "帳號";
            OIGrid.Cols[iCol].Name = "Account";
            OIGrid.Cols[iCol].Width = 50;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            iCol++;
            OIGrid.Cols[iCol].Caption = "帳號名稱";
            OIGrid.Cols[iCol].Name = "AccountName";
            OIGrid.Cols[iCol].Width = 50;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.LeftCenter;

            iCol++;
            OIGrid.Cols[iCol].Caption = "分帳";
            OIGrid.Cols[iCol].Name = "Trader";
            OIGrid.Cols[iCol].Width = 40;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;

            // With a single sales ID the trader column is kept but given zero width, so later code
            // can still read it by name.
            if (!Global.Trader.isMultipleSalesId)
            {
                OIGrid.Cols[iCol].Width = 0;
            }

            iCol++;
            OIGrid.Cols[iCol].Caption = "　商　品　名　稱　  ";
            OIGrid.Cols[iCol].Name = "CommodityFullName";
            OIGrid.Cols[iCol].Width = 115;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.LeftBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.White;
            iCol++;
            OIGrid.Cols[iCol].Caption = "買賣";
            OIGrid.Cols[iCol].Name = "BS";
            OIGrid.Cols[iCol].Width = 30;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Yellow;
            iCol++;
            OIGrid.Cols[iCol].Caption = "在倉數";
            OIGrid.Cols[iCol].Name = "Lots";
            OIGrid.Cols[iCol].Width = 40;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Salmon;
            iCol++;
            OIGrid.Cols[iCol].Caption = "在倉均價";
            OIGrid.Cols[iCol].Name = "AVGPrice";
            OIGrid.Cols[iCol].DataType = typeof(double);
            // "###0.#####" drops trailing zeros and shows at most five decimals, e.g. 1234.50
            // shows as "1234.5".
            OIGrid.Cols[iCol].Format = "###0.#####";
            OIGrid.Cols[iCol].Width = 65;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.LeftTop;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Salmon;

            iCol++;
            OIGrid.Cols[iCol].Caption = "今口數";
            OIGrid.Cols[iCol].Name = "LotsNew";
            OIGrid.Cols[iCol].Width = 40;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Pink;
            iCol++;
            OIGrid.Cols[iCol].Caption = "今日均價";
            OIGrid.Cols[iCol].Name = "AVGPriceNew";
            OIGrid.Cols[iCol].DataType = typeof(double);
            OIGrid.Cols[iCol].Format = "###0.#####";
            OIGrid.Cols[iCol].Width = 65;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.LeftTop;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Pink;
            iCol++;
            OIGrid.Cols[iCol].Caption = "今Ｂ數";
            OIGrid.Cols[iCol].Name = "BuyLotsNew";
            OIGrid.Cols[iCol].Width = 40;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Pink;
            iCol++;
            OIGrid.Cols[iCol].Caption = "今Ｂ均價";
            OIGrid.Cols[iCol].Name = "BuyAvgPriceNew";
            OIGrid.Cols[iCol].DataType = typeof(double);
            OIGrid.Cols[iCol].Format = "###0.#####";
            OIGrid.Cols[iCol].Width = 65;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.LeftTop;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Pink;
            iCol++;
            OIGrid.Cols[iCol].Caption = "今Ｓ數";
            OIGrid.Cols[iCol].Name = "SellLotsNew";
            OIGrid.Cols[iCol].Width = 40;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Pink;
            iCol++;
            OIGrid.Cols[iCol].Caption = "今Ｓ均價";
            OIGrid.Cols[iCol].Name = "SellAvgPriceNew";
            OIGrid.Cols[iCol].DataType = typeof(double);
            OIGrid.Cols[iCol].Format = "###0.#####";
            OIGrid.Cols[iCol].Width = 65;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.LeftTop;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Pink;

            iCol++;
            OIGrid.Cols[iCol].Caption = "市　價";
            OIGrid.Cols[iCol].Name = "Price";
            OIGrid.Cols[iCol].Width = 55;
            OIGrid.Cols[iCol].DataType = typeof(double);
            OIGrid.Cols[iCol].Format = "0.00";
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixedDisplay.ForeColor = Color.White;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Red;

            iCol++;
            OIGrid.Cols[iCol].Caption = "理論價";
            OIGrid.Cols[iCol].Name = "TheoyPrice";
            OIGrid.Cols[iCol].Width = 55;
            OIGrid.Cols[iCol].DataType = typeof(double);
            OIGrid.Cols[iCol].Format = "0.00";
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixedDisplay.ForeColor = Color.White;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Red;

            iCol++;
            OIGrid.Cols[iCol].Caption = "即時損益";
            OIGrid.Cols[iCol].Name = "Profit";
            OIGrid.Cols[iCol].Width = 60;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].DataType = typeof(int);
            OIGrid.Cols[iCol].Format = "#,##0";
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixedDisplay.ForeColor = Color.White;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Red;
            // Records this column's index, 15 with the current order; inserting a column above it
            // would shift this value.
            ColProfit = iCol;

            iCol++;
            OIGrid.Cols[iCol].Caption = "理論損益";
            OIGrid.Cols[iCol].Name = "TheoyProfit";
            OIGrid.Cols[iCol].Width = 60;
            OIGrid.Cols[iCol].AllowEditing = false;
            OIGrid.Cols[iCol].DataType = typeof(int);
            OIGrid.Cols[iCol].Format = "#,##0";
            OIGrid.Cols[iCol].TextAlign = TextAlignEnum.RightBottom;
            OIGrid.Cols[iCol].TextAlignFixed = TextAlignEnum.CenterCenter;
            OIGrid.Cols[iCol].StyleFixedDisplay.ForeColor = Color.White;
            OIGrid.Cols[iCol].StyleFixed.BackColor = Color.Red;

            iCol++;
            // The last three columns have zero width; OwnerDrawCell reads them by name to compare
            // the market price against the reference, limit-up and limit-down prices.
            OIGrid.Cols[iCol].Caption = "ReferencePrice";
            OIGrid.Cols[iCol].Name = "ReferencePrice";
            OIGrid.Cols[iCol].Width = 0;

            iCol++;
            OIGrid.Cols[iCol].Caption = "TopmostPrice";
            OIGrid.Cols[iCol].Name = "TopmostPrice";
            OIGrid.Cols[iCol].Width = 0;

            iCol++;
            OIGrid.Cols[iCol].Caption = "ButtommostPrice";
            OIGrid.Cols[iCol].Name = "ButtommostPrice";
            OIGrid.Cols[iCol].Width = 0;


            // Incrementing first turns the last index, 19, into a count of 20, which drops any
            // bound columns beyond the ones named here.
            OIGrid.Cols.Count = ++iCol;
            OIGrid.Cols.Frozen = 2;
            // The dialog object is built on the grid and ModifyField is called on it once all
            // columns have their names.
            TChangeStyleForm frm = new TChangeStyleForm(OIGrid, false);
            frm.ModifyField();
            // Owner drawing is switched on last, so OIGrid_OwnerDrawCell never runs before the
            // named columns and styles it looks up exist.
            OIGrid.DrawMode = DrawModeEnum.OwnerDraw;
        }

        /// <summary>
        /// Runs for every visible cell and picks its behaviour from the column's Name, not its
        /// position, so renaming a column in Opt_Show changes how it is drawn.
        /// </summary>
        private void OIGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            string FieldName = OIGrid.Cols[e.Col].Name;

            //第一行固定列是計算統計值用的, 直接略過
            if (e.Row < OIGrid.Rows.Fixed)
                return;

            //如果還沒來值，也略過
            if (OIGrid[e.Row, FieldName] == null)
                return;

            switch (FieldName)
            {
                // Drawing the BS cell sets the style of the whole row: Normal when the lot count
                // is 0 (and the B/S text is blanked), Buy for "B", Sell for "S", and any other
                // value leaves the row style as it was.
                case "BS":
                    if (OIGrid[e.Row, "Lots"] != null && (int)OIGrid[e.Row, "Lots"] == 0)
                    {
                        e.Text = "";
                        OIGrid.Rows[e.Row].Style = OIGrid.Styles["Normal"];
                    }
                    else if (OIGrid[e.Row, "BS"] != null && OIGrid[e.Row, "BS"].ToString() == "B")
                    {
                        OIGrid.Rows[e.Row].Style = OIGrid.Styles["Buy"];
                    }
                    else if (OIGrid[e.Row, "BS"] != null && OIGrid[e.Row, "BS"].ToString() == "S")
                    {
                        OIGrid.Rows[e.Row].Style = OIGrid.Styles["Sell"];
                    }
                    break;

                case "Price":
                    // Cells whose price is 0 or below get no colouring; a positive price is
                    // compared with the hidden reference price.
                    if (Convert.ToDouble(OIGrid[e.Row, "Price"]) > 0)
                    {
                        double price = Convert.ToDouble(OIGrid[e.Row, "Price"]);
                        if (price > Convert.ToDouble(OIGrid[e.Row, "ReferencePrice"]))
                        {
                            // A limit price of 0 turns the limit check off. With reference 100 and
                            // topmost 110, a price of 110 gets the TopPrc style, while 105 only
                            // gets the rising fore colour.
                            if ((double)OIGrid[e.Row, "TopmostPrice"] > 0 && price >= Convert.ToDouble(OIGrid[e.Row, "TopmostPrice"]))
                            {
                                e.Style = OIGrid.Styles["TopPrc"];
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                            }
                        }
                        else if (price < Convert.ToDouble(OIGrid[e.Row, "ReferencePrice"]))
                        {
                            // Mirrors the upper case: with reference 100 and bottommost 90, a
                            // price of 90 gets BtmPrc and 95 gets the decline fore colour; a price
                            // equal to the reference keeps the default style.
                            if ((double)OIGrid[e.Row, "ButtommostPrice"] > 0 && price <= Convert.ToDouble(OIGrid[e.Row, "ButtommostPrice"]))
                            {
                                e.Style = OIGrid.Styles["BtmPrc"];
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                            }
                        }
                    }
                    break;

                case "Profit":
                case "TheoyProfit":
                    // DBNull and zero both show "--" in the blue ProfitHigher style; positive
                    // values stay blue and negative ones turn red, e.g. -500 shows as "-500" in
                    // red.
                    if (OIGrid[e.Row, FieldName] == System.DBNull.Value || Convert.ToInt32(OIGrid[e.Row, FieldName]) == 0)
                    {
                        e.Text = "--";
                        e.Style = OIGrid.Styles["ProfitHigher"];
                    }
                    else if (Convert.ToInt32(OIGrid[e.Row, FieldName]) > 0)
                    {
                        e.Style = OIGrid.Styles["ProfitHigher"];
                    }
                    else if (Convert.ToInt32(OIGrid[e.Row, FieldName]) < 0)
                    {
                        e.Style = OIGrid.Styles["ProfitLower"];
                    }
                    break;

                //口數為0時, 顯示--
                case "Lots":
                case "LotsNew":
                case "BuyLotsNew":
                case "SellLotsNew":
                    // The cast to int expects these lot columns to hold boxed Int32 values.
                    if ((int)OIGrid[e.Row, FieldName] == 0)
                    {
                        e.Text = "--";
                    }
                    break;

                //均價為0時, 顯示--
                case "AVGPrice":
                case "AVGPriceNew":
                case "BuyAvgPriceNew":
                case "SellAvgPriceNew":
                    // The cast to double expects boxed Double values; a nonzero average such as
                    // 12.5 is shown as "12.5" padded on the left to nine characters, "     12.5".
                    if ((double)OIGrid[e.Row, FieldName] == 0)
                    {
                        e.Text = "--";
                    }
                    else
                    {
                        e.Text = ((double)OIGrid[e.Row, FieldName]).ToString("###0.#####").PadLeft(9, ' ');
                    }
                    break;

                //理論價沒值時, 顯示--
                case "TheoyPrice":
                    // The theoretical price is compared as an Int32, so only values that convert
                    // to 0 show "--".
                    if (OIGrid[e.Row, FieldName] == System.DBNull.Value || Convert.ToInt32(OIGrid[e.Row, FieldName]) == 0)
                    {
                        e.Text = "--";
                    }
                    break;
            }
        }

        /// <summary>
        /// 組成ViewFilter字串
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selector's WhereAccount string becomes the view's RowFilter, so the grid shows
            // only the chosen account's rows.
            DvOIReport.RowFilter = UcGroupAccount.WhereAccount;
            // Saved after each change under the same key LoadAccount reads in the Activated
            // handler.
            UIHelper.SaveAccount("BRIVATIX7303_1Account", UcGroupAccount);
        }

        /// <summary>
        /// Adds up Profit and TheoyProfit over every row the filtered view currently exposes, using
        /// long totals, and writes them into the grid row at index Rows.Fixed.
        /// </summary>
        private void OIGrid_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            try
            {
                // With && binding tighter than ||, the sum runs on any ItemChanged notice, and on
                // ItemAdded only when there is a data row and the first one is a node row.
                if (OIGrid.Rows.Count > OIGrid.Rows.Fixed && OIGrid.Rows[OIGrid.Rows.Fixed].IsNode
                    && e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
                {
                    long Profit = 0;
                    long TheoyProfit = 0;
                    foreach (DataRowView dv in DvOIReport)
                    {
                        Profit += (int)dv["Profit"];
                        TheoyProfit += (int)dv["TheoyProfit"];
                    }
                    OIGrid.Rows[OIGrid.Rows.Fixed]["Profit"] = Profit;
                    OIGrid.Rows[OIGrid.Rows.Fixed]["TheoyProfit"] = TheoyProfit;
                }
            }
            catch (Exception oEx)
            {
                // Errors are written to the shared log with message and stack trace, a blank line
                // is added and the log is flushed, instead of being rethrown to the grid.
                Global.swLog.WriteLine("BRIVATIX7303_1 OIGrid_AfterDataRefresh: " + oEx.Message + oEx.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        public override void OnContactMenuClick(System.Object sender, System.EventArgs e)
        {
            // Only menus opened from a C1FlexGrid are checked for the "欄位設定" item, which opens the
            // column-setting dialog; any other item or source falls through to the base handler.
            if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                string szID = ((MenuItem)sender).Text;
                switch (szID)
                {
                    case "欄位設定":
                        btnChangeStyle_Click(null, null);
                        break;
                    default:
                        base.OnContactMenuClick(sender, e);
                        break;
                }
            }
            else
            {
                base.OnContactMenuClick(sender, e);
            }
        }

        //開啟欄位設定
        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            // Opens the column-setting dialog on the grid modally, so the form waits until it is
            // closed.
            TChangeStyleForm frm = new TChangeStyleForm(OIGrid, false);
            frm.ShowDialog();
        }

        public override void TitleBarButton_Default()
        {
            // Passing true makes SettingInit register the title-bar item and font size with their
            // default values.
            SettingInit(true);
        }

        public override void TitleBarButton_Button1()
        {
            // Button1 of the title bar is the "欄位 設定" item registered in SettingInit, and it opens
            // the column dialog.
            btnChangeStyle_Click(null, null);
        }

        /// <summary>
        /// 轉讓檔初始化
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            // 初始化 右上的小框框
            InitSettingItem("Button1", "欄位", "設定", "true", setDefault);
            // The font-size control's settings go through the same default-or-saved choice as the
            // title-bar item.
            fontSize1.SettingInit(setDefault);
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // The panel's overflow button forwards to the base form's handler for the first
            // small-box button, with a null argument.
            btn右上小框按鈕1_Click(null);
        }
    }
}
