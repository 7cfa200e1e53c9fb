using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    /// <summary>
    /// [7302] 成交回報: the fills of the chosen accounts (Global.TradeTable), newest first, with
    /// buy rows highlighted. The order report beside it is BRIVATIX7301.
    /// </summary>
    public class BRIVATIX7302 : TBrivatixForm
    {
        private Panel Quote_Panel;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private Button btnSetting;
        private Button btnChangeStyle;
        private FontSize fontSize1;
        private C1FlexGrid c1FlexGrid1;
        private ContextMenu contextMenu1;
        /// <summary>
        /// Fills of Global.TradeTable, newest first, filtered to the chosen accounts.
        /// </summary>
        private DataView DvDetail;
        private System.ComponentModel.IContainer components = null;

        public BRIVATIX7302()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
            AddFlexGridEvent(c1FlexGrid1, contextMenu1);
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
            this.Quote_Panel = new System.Windows.Forms.Panel();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.btnChangeStyle = new System.Windows.Forms.Button();
            this.fontSize1 = new FontSize();
            this.btnSetting = new System.Windows.Forms.Button();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.Quote_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Quote_Panel
            // 
            this.Quote_Panel.Controls.Add(this.UcGroupAccount);
            this.Quote_Panel.Controls.Add(this.btnChangeStyle);
            this.Quote_Panel.Controls.Add(this.fontSize1);
            this.Quote_Panel.Controls.Add(this.btnSetting);
            this.Quote_Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Quote_Panel.Location = new System.Drawing.Point(0, 0);
            this.Quote_Panel.Name = "Quote_Panel";
            this.Quote_Panel.Size = new System.Drawing.Size(600, 26);
            this.Quote_Panel.TabIndex = 0;
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(0, 1);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 0;
            // 
            // btnChangeStyle
            // 
            this.btnChangeStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeStyle.BackColor = System.Drawing.Color.NavajoWhite;
            this.btnChangeStyle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChangeStyle.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnChangeStyle.Location = new System.Drawing.Point(414, 2);
            this.btnChangeStyle.Name = "btnChangeStyle";
            this.btnChangeStyle.Size = new System.Drawing.Size(58, 23);
            this.btnChangeStyle.TabIndex = 1;
            this.btnChangeStyle.Text = "畫面設定";
            this.btnChangeStyle.UseVisualStyleBackColor = false;
            this.btnChangeStyle.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // fontSize1
            // 
            this.fontSize1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fontSize1.Location = new System.Drawing.Point(476, 1);
            this.fontSize1.Name = "fontSize1";
            this.fontSize1.Size = new System.Drawing.Size(101, 25);
            this.fontSize1.TabIndex = 2;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Location = new System.Drawing.Point(580, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 26);
            this.btnSetting.TabIndex = 3;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.AllowEditing = false;
            this.c1FlexGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.Font = new System.Drawing.Font("細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.c1FlexGrid1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.c1FlexGrid1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 26);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(600, 220);
            this.c1FlexGrid1.TabIndex = 1;
            // 
            // BRIVATIX7302
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(600, 246);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.Quote_Panel);
            this.Name = "BRIVATIX7302";
            this.Text = "BRIVATIX[7302]成交回報";
            this.Load += new System.EventHandler(this.BRIVATIX7302_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.Quote_Panel.ResumeLayout(false);
            this.Quote_Panel.PerformLayout();
            this.ResumeLayout(false);
        }

        private void BRIVATIX7302_Load(object sender, EventArgs e)
        {
            LoadFormSetting();
            SettingInit(false);

            // Sorted by reply_date descending, so a new fill appears at the top.
            DvDetail = new DataView(Global.TradeTable, "", "reply_date DESC", DataViewRowState.CurrentRows);
            c1FlexGrid1.SetDataBinding(DvDetail, "");
            ShowGrid();

            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";
            UIHelper.LoadAccount("BRIVATIX7302Account", UcGroupAccount);
            // The handler is attached before the commit call so the first filter is applied now.
            // DvDetail must already exist at this point.
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = combo_Actno_SelectedIndexChanged;
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            fontSize1.init(this, c1FlexGrid1);
        }

        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new account filter starts the list back at its top row, and the choice is saved
            // for the next load.
            DvDetail.RowFilter = UcGroupAccount.WhereAccount;
            Point point = c1FlexGrid1.ScrollPosition;
            point.Y = 0;
            c1FlexGrid1.ScrollPosition = point;
            UIHelper.SaveAccount("BRIVATIX7302Account", UcGroupAccount);
        }

        private void ShowGrid()
        {
            string[] names = { "acno", "sales_id", "order_no", "comm_full_name", "bs", "offset", "trade_qty", "price", "reply_date" };
            // names, captions and widths are parallel arrays.
            string[] captions = { "帳號", "營業員", "單號", "商品", "BS", "", "成交量", "價格", "時間" };
            int[] widths = { 60, 50, 40, 130, 25, 25, 45, 60, 60 };

            // All bound columns are hidden first, then only the listed ones are shown, in list
            // order. A listed column absent from the table is passed over.
            foreach (Column col in c1FlexGrid1.Cols)
            {
                col.Visible = false;
            }
            for (int i = 0; i < names.Length; i++)
            {
                Column col = c1FlexGrid1.Cols[names[i]];
                if (col == null) continue;
                col.Move(i);
                col.Caption = captions[i];
                col.Width = widths[i];
                col.Visible = true;
                col.TextAlignFixed = TextAlignEnum.CenterCenter;
                col.StyleFixed.BackColor = Color.LightBlue;
                col.TextAlign = names[i] == "comm_full_name" ? TextAlignEnum.LeftCenter
                    : names[i] == "trade_qty" || names[i] == "price" ? TextAlignEnum.RightCenter
                    : TextAlignEnum.CenterCenter;
            }
            c1FlexGrid1.Cols["trade_qty"].Format = "#,###";
            c1FlexGrid1.Cols["price"].Format = "###0.#####";
            c1FlexGrid1.Cols["reply_date"].Format = "HH:mm:ss";

            // ShowGrid runs once, on load, so the style is added only once.
            c1FlexGrid1.Styles.Add("RowStyle").BackColor = Color.Pink;
            // OwnerDrawCell fires only in OwnerDraw mode.
            c1FlexGrid1.DrawMode = DrawModeEnum.OwnerDraw;
            c1FlexGrid1.OwnerDrawCell += new OwnerDrawCellEventHandler(c1FlexGrid1_OwnerDrawCell);
            c1FlexGrid1.AfterDataRefresh += new ListChangedEventHandler(c1FlexGrid1_AfterDataRefresh);
        }

        /// <summary>
        /// Buy fills are drawn in the row style, as the 7703 report does.
        /// </summary>
        private void c1FlexGrid1_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Header rows keep their fixed style.
            if (e.Row < c1FlexGrid1.Rows.Fixed) return;
            if (c1FlexGrid1[e.Row, "bs"] != null && c1FlexGrid1[e.Row, "bs"].ToString() == "B")
            {
                e.Style = c1FlexGrid1.Styles["RowStyle"];
            }
        }

        /// <summary>
        /// A new fill comes in at the top, so the list scrolls back there.
        /// </summary>
        private void c1FlexGrid1_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            // Only additions scroll. Edits and removals leave the position alone.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                Point point = c1FlexGrid1.ScrollPosition;
                point.Y = 0;
                c1FlexGrid1.ScrollPosition = point;
            }
        }

        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            TChangeStyleForm f = new TChangeStyleForm(c1FlexGrid1, false);
            if (f.ShowDialog() == DialogResult.OK)
            {
                c1FlexGrid1.Refresh();
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }

        private void SettingInit(bool setDefault)
        {
            // Button1 and Button2 are served by TitleBarButton_Button1 and TitleBarButton_Button2.
            // With setDefault true, the defaults are restored.
            InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
            fontSize1.SettingInit(setDefault);
        }

        public override void TitleBarButton_Default() { SettingInit(true); }

        public override void TitleBarButton_Button1() { SaveGridToCsvFile(c1FlexGrid1, "成交回報"); }

        public override void TitleBarButton_Button2() { btnChangeStyle_Click(btnChangeStyle, null); }
    }
}
