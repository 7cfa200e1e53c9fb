/*
 * Shows a live quote row and a price chart for one chosen symbol. The constructor restores the
 * window size, either from an open form of the same class or from a saved table. Load binds the
 * grid to the shared "Quote" table with a filter that matches nothing, so no row shows yet.
 * Picking a symbol through pic_Setup leads to SetSymbol, which registers the quote, adds the chart
 * once, renames the form and re-filters the grid. Clicks on price or size cells and the buy and
 * sell menu items open order forms priced from the selected row, and closing the form releases the
 * registration.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using BRIVATIX.UserControls;

namespace BRIVATIX
{
    public class BRIVATIX74051 : TBrivatixForm
    {
        /// <summary>
        /// A view over Global.Ds "Quote" whose RowFilter SetSymbol narrows to the current symbol,
        /// so the grid shows only that symbol's rows.
        /// </summary>
        private DataView dvQuote;
        private ContextMenu contextMenu1;
        private ContextMenu contextMenu2;
        private Panel panel1;
        private C1FlexGrid gridQuote;
        private Button btnChangeStyle;
        public PictureBox pic_Setup;
        private TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// panel2 is added to Controls after tableLayoutPanel1, so it docks first and takes the top
        /// strip. The table then fills the rest: row 0 is a fixed 47 px holding the quote grid, and
        /// row 1 stays empty until SetSymbol puts the chart there. btnChangeStyle is hidden and is
        /// reached only through the menu item and TitleBarButton_Button1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX74051));
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnChangeStyle = new System.Windows.Forms.Button();
            this.pic_Setup = new System.Windows.Forms.PictureBox();
            this.gridQuote = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSetting = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Setup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuote)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(429, 276);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btnChangeStyle);
            this.panel1.Controls.Add(this.pic_Setup);
            this.panel1.Controls.Add(this.gridQuote);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(423, 41);
            this.panel1.TabIndex = 1;
            // 
            // btnChangeStyle
            // 
            this.btnChangeStyle.BackColor = System.Drawing.Color.NavajoWhite;
            this.btnChangeStyle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnChangeStyle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChangeStyle.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnChangeStyle.Location = new System.Drawing.Point(40, 0);
            this.btnChangeStyle.Margin = new System.Windows.Forms.Padding(0);
            this.btnChangeStyle.Name = "btnChangeStyle";
            this.btnChangeStyle.Size = new System.Drawing.Size(60, 20);
            this.btnChangeStyle.TabIndex = 3;
            this.btnChangeStyle.Text = "畫面設定";
            this.btnChangeStyle.UseVisualStyleBackColor = false;
            this.btnChangeStyle.Visible = false;
            this.btnChangeStyle.Click += new System.EventHandler(this.btnChangeStyle_Click);
            // 
            // pic_Setup
            // 
            this.pic_Setup.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            this.pic_Setup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pic_Setup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_Setup.Location = new System.Drawing.Point(0, 0);
            this.pic_Setup.Name = "pic_Setup";
            this.pic_Setup.Size = new System.Drawing.Size(50, 20);
            this.pic_Setup.TabIndex = 10;
            this.pic_Setup.TabStop = false;
            this.pic_Setup.Click += new System.EventHandler(this.pic_Setup_Click);
            // 
            // gridQuote
            // 
            this.gridQuote.AllowEditing = false;
            this.gridQuote.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.gridQuote.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridQuote.AutoResize = false;
            this.gridQuote.BackColor = System.Drawing.SystemColors.Window;
            this.gridQuote.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.gridQuote.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.gridQuote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridQuote.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridQuote.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.gridQuote.Location = new System.Drawing.Point(0, 0);
            this.gridQuote.Name = "gridQuote";
            this.gridQuote.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridQuote.ShowSort = false;
            this.gridQuote.Size = new System.Drawing.Size(423, 41);
            this.gridQuote.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridQuote.Styles"));
            this.gridQuote.TabIndex = 2;
            this.gridQuote.TabStop = false;
            this.gridQuote.AfterScroll += new C1.Win.C1FlexGrid.RangeEventHandler(this.gridQuote_AfterScroll);
            this.gridQuote.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridQuote_MouseUp);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.btnSetting);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(429, 24);
            this.panel2.TabIndex = 1;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(409, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 24);
            this.btnSetting.TabIndex = 73;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // BRIVATIX74051
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(429, 300);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX74051";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BRIVATIX[74051]即時走勢";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.BRIVATIX74051_Closing);
            this.Load += new System.EventHandler(this.BRIVATIX74051_Load);
            this.LocationChanged += new System.EventHandler(this.BRIVATIX74051_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Setup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuote)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Number format for decimal grid columns; it stays "0" until SetSymbol sets it from
        /// lib.PriceFormat.
        /// </summary>
        private string strPriceFormat = "0";
        /// <summary>
        /// Holds the form's symbol, connection id and commodity type; the symbol dialog edits it
        /// and the chart is given this same instance.
        /// </summary>
        public TMessagePacket Packet = new TMessagePacket();
        /// <summary>
        /// Created once with the form and put into the layout only on the first SetSymbol that
        /// registers successfully.
        /// </summary>
        private CurrentChartControl chart = new CurrentChartControl();
        private Button btnSetting;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// SetSymbol registers through it and the Closing handler unregisters through it.
        /// </summary>
        private RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();

        public BRIVATIX74051()
        {
            this.Is顯示右上小框 = false;
            this.InitializeComponent();
            //讀回上次關閉時的Size
            int wSize = 0;
            int hSize = 0;
            // The first owned form of this class that is found supplies the width and height.
            foreach (Form currentForm in Global.frmMain.OwnedForms)
            {
                if (currentForm.GetType().Name == this.GetType().Name)
                {
                    wSize = currentForm.Width;
                    hSize = currentForm.Height;
                    break;
                }
            }
            // Falls back to the saved table when no such form exists or either dimension is zero.
            if (wSize == 0 || hSize == 0)
            {
                // The prefix match also finds names that carry a symbol, as written by SetSymbol;
                // only the first matching row is used.
                DataRow[] rows = Global.FLastFormShowDataTable.Select("FormName like 'BRIVATIX74051%'");
                if (rows.Length != 0)
                {
                    // These unboxing casts need the WSize and HSize columns to hold Int32 values.
                    wSize = (int)rows[0]["WSize"];

                    hSize = (int)rows[0]["HSize"];
                }
            }
            // The size is applied only when both values are positive; otherwise the designer size
            // of 429 by 300 stays.
            if (wSize > 0 && hSize > 0)
            {
                this.Width = wSize;
                this.Height = hSize;
            }

            // Hooks both context menus to the grid; their items are handled in OnContactMenuClick.
            this.AddFlexGridEvent(this.gridQuote, contextMenu1, contextMenu2);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  form load
        /// </summary>
        private void BRIVATIX74051_Load(object sender, EventArgs e)
        {
            this.SettingInit(false);
            this.ShowQuote();
        }
        private void ShowQuote()
        {
            // The filter "[Symbol] = ''" matches no row, so the grid's columns are bound but it
            // stays empty until a symbol is set.
            this.dvQuote = new DataView(Global.Ds.Tables["Quote"], "[Symbol] = ''", "", System.Data.DataViewRowState.CurrentRows);
            this.gridQuote.SetDataBinding(this.dvQuote, "");
            QuoteGrid.BindingQuoteGrid(this.gridQuote);
            // A separate FullName style on the Name column lets SetSymbol change that column's
            // font without touching the others.
            this.gridQuote.Styles.Add("FullName");
            this.gridQuote.Cols["Name"].Style = this.gridQuote.Styles["FullName"];
            this.gridQuote.Col = 0;
        }

        private void pic_Setup_Click(object sender, EventArgs e)
        {
            BRIVATIX_Symbol BRIVATIX_Symbol = new BRIVATIX_Symbol(this.Packet);
            BRIVATIX_Symbol.ShowDialog();
            // The dialog writes into Packet, so an empty Symbol after it closes leaves the form
            // unchanged.
            if (this.Packet.Symbol == "")
            {
                return;
            }
            this.SetSymbol(this.Packet.Symbol, Packet.MarketConnId, Packet.CommodityType);
        }

        internal void SetSymbol(string newSymbol, int marketConnId, int commodityType)
        {
            // Packet is filled from the arguments only when it has no symbol yet. Otherwise the
            // registration and the chart use Packet's existing values, while the name and the row
            // filter below use the arguments.
            if (this.Packet.Symbol == "")
            {
                this.Packet.Symbol = newSymbol;
                this.Packet.MarketConnId = marketConnId;
                this.Packet.CommodityType = commodityType;
            }

            // On failure it warns and returns before the chart, name, filter or format change, so
            // the form keeps its previous state.
            if(!symbolHelper.RegistrySymbol(Packet, false, true,true))
            {
                MessageBox.Show("74051報價註冊失敗 !!", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }            

            // The check by the chart's Name means a later symbol change reuses the chart already
            // in row 1.
            if (this.tableLayoutPanel1.Controls.IndexOfKey(this.chart.Name) < 0)
            {
                this.tableLayoutPanel1.Controls.Add(this.chart, 0, 1);
                this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
                this.chart.PriceAxisVisible = true;
                this.chart.ShowBottomLine = true;
                this.chart.ShowMidLine = true;
                this.chart.ShowTopLine = true;
            }

            this.chart.Packet = this.Packet;
            this.chart.SetSymbol();

            // The name carries symbol, connection id and commodity type, e.g.
            // "BRIVATIX74051|X|3|1"; the constructor finds saved sizes by the "BRIVATIX74051"
            // prefix, so the prefix must stay first.
            this.Name = "BRIVATIX74051|" + newSymbol + "|" + marketConnId + "|" + commodityType;
            // Single quotes are doubled so the symbol stays a literal, and null becomes ''. For
            // example, A'B gives "[Symbol] = 'A''B'".
            dvQuote.RowFilter = "[Symbol] = '" + (newSymbol ?? "").Replace("'", "''") + "'";
            this.strPriceFormat = lib.PriceFormat(Packet);
            // The format must be computed before this call, which pushes it into every decimal
            // column of the form's grids.
            this.SetGridFloatFormat(this);

            //如果名稱欄顯示
            if (gridQuote.Cols["Name"].Visible)
            {
                // If lib.chg_option gives 16 characters, the style switches to 8 pt Arial Narrow;
                // at 15 or fewer it goes back to the grid's font. The font name checks skip the
                // change when the style is already right.
                if (lib.chg_option(newSymbol).Length > 15 && this.gridQuote.Styles["FullName"].Font.Name != "Arial Narrow")
                {
                    this.gridQuote.Styles["FullName"].Font = new Font("Arial Narrow", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
                }
                else if (lib.chg_option(newSymbol).Length <= 15 && this.gridQuote.Styles["FullName"].Font.Name == "Arial Narrow")
                {
                    this.gridQuote.Styles["FullName"].Font = this.gridQuote.Font;
                }
            }
        }

        /// <summary>
        /// 設定GridStripLine的Format
        /// </summary>
        /// <param name="iptControl"></param>
        private void SetGridFloatFormat(Control iptControl)
        {
            // Walks the control tree recursively. Only controls without children are checked, the
            // grid type is matched by its name string, and a grid named "GridTS" is skipped.
            foreach (Control catchControl in iptControl.Controls)
            {
                if (catchControl.Controls.Count > 0)
                {
                    this.SetGridFloatFormat(catchControl);
                }
                else if (catchControl.GetType().Name == "C1FlexGrid" && catchControl.Name != "GridTS")
                {
                    for (int colIndex = 0; colIndex < ((C1FlexGrid)catchControl).Cols.Count; colIndex++)
                    {
                        if (((C1FlexGrid)catchControl).Cols[colIndex].DataType == typeof(decimal))
                        {
                            ((C1FlexGrid)catchControl).Cols[colIndex].Format = this.strPriceFormat;
                        }
                    }
                }
            }
        }

        private void BRIVATIX74051_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.symbolHelper.UnregistrySymbol();
        }
        #region contextMenu 方法
        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            // Acts only when the menu opened on a C1FlexGrid; menus from other sources go straight
            // to the base handler.
            if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                //如果新開Form, 則專用packet
                TMessagePacket myPacket = new TMessagePacket();

                switch (((MenuItem)sender).Text)
                {
                    // Buying takes the AskPrice of the selected row and selling takes the
                    // BidPrice; inside each case the ternary always gives B and S respectively.
                    case "我要買":
                        myPacket.Status = "Order";
                        myPacket.Type = ((MenuItem)sender).Text == "我要買" ? "B" : "S";
                        myPacket.Price = this.gridQuote[this.gridQuote.Row, "AskPrice"].ToString();
                        break;
                    case "我要賣":
                        myPacket.Status = "Order";
                        myPacket.Type = ((MenuItem)sender).Text == "我要買" ? "B" : "S";
                        myPacket.Price = this.gridQuote[this.gridQuote.Row, "BidPrice"].ToString();
                        break;
                    // Opens the style editor and returns early, so no order form opens and the
                    // base handler is not called.
                    case "欄位設定":
                        this.btnChangeStyle_Click(null, null);
                        return;
                }
                // Any other item text also reaches this line, opening a form with only Symbol set,
                // and the base handler then runs as well.
                myPacket.Symbol = this.gridQuote[this.gridQuote.Row, "Symbol"].ToString();
                Global.frmMain.OpenForm(myPacket);
            }
            base.OnContactMenuClick(sender, e);
        }
        #endregion
        private void gridQuote_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clicks on fixed rows, such as the header, are ignored.
                if (this.gridQuote.Row < this.gridQuote.Rows.Fixed) { return; }
                TMessagePacket packet = new TMessagePacket();
                packet.Status = "Order";
                packet.Symbol = this.gridQuote[this.gridQuote.Row, "Symbol"].ToString();
                // Only four columns open an order form, each taking its side from the personal
                // settings. The size columns reuse the price beside them: BidSize takes BidPrice
                // and AskSize takes AskPrice.
                switch (this.gridQuote.Cols[this.gridQuote.Col].Name)
                {
                    case "BidSize":
                        packet.Type = Global.PersonalSetting.BidSzOrderSide.ToString();
                        packet.Price = this.gridQuote[this.gridQuote.Row, "BidPrice"].ToString();
                        break;
                    case "BidPrice":
                        packet.Type = Global.PersonalSetting.BidPriceOrderSide.ToString();
                        packet.Price = this.gridQuote[this.gridQuote.Row, "BidPrice"].ToString();
                        break;
                    case "AskPrice":
                        packet.Type = Global.PersonalSetting.AskPriceOrderSide.ToString();
                        packet.Price = this.gridQuote[this.gridQuote.Row, "AskPrice"].ToString();
                        break;
                    case "AskSize":
                        packet.Type = Global.PersonalSetting.AskSzOrderSide.ToString();
                        packet.Price = this.gridQuote[this.gridQuote.Row, "AskPrice"].ToString();
                        break;
                    default:
                        return;
                }
                Global.frmMain.OpenForm(packet);
            }
        }
        /// <summary>
        /// 畫面設定Btn被按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChangeStyle_Click(object sender, System.EventArgs e)
        {
            // Opens a modal editor on gridQuote and returns only after it closes.
            TChangeStyleForm ChangeStyleForm = new TChangeStyleForm(this.gridQuote, false);
            ChangeStyleForm.ShowDialog();
        }
        /// <summary>
        /// 不要讓AfterScroll捲到負值
        /// </summary>
        private void gridQuote_AfterScroll(object sender, RangeEventArgs e)
        {
            // Only the horizontal position is clamped to zero; the vertical one is left as it is.
            Point ScrollPos = gridQuote.ScrollPosition;
            if (ScrollPos.X < 0)
            {
                ScrollPos.X = 0;
                gridQuote.ScrollPosition = ScrollPos;
            }
        }
        /// <summary>
        /// 初始化設定個人化控制項
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            // Registers a single title-bar button, "Button1". TitleBarButton_Default passes true
            // for setDefault to reset it.
            this.InitSettingItem("Button1", "欄位", "設定", "true", setDefault);
        }

        public override void TitleBarButton_Default()
        {
            SettingInit(true);
        }

        public override void TitleBarButton_Button1()
        {
            // Title-bar Button1 opens the same style editor as the hidden button.
            btnChangeStyle_Click(this.btnChangeStyle, null);
        }

        private void BRIVATIX74051_LocationChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // Stores the owner's location minus the form's location. For example, with the
                // owner at (100,50) and the form at (300,80), Tag becomes {-200,-30}. It is
                // updated on every move while the form has an owner.
                this.Tag = new int[] { this.Owner.Location.X - this.Location.X, this.Owner.Location.Y - this.Location.Y };
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // Passes the click on to the inherited handler with a null argument.
            this.btn右上小框按鈕1_Click(null);
        }
    }
}
