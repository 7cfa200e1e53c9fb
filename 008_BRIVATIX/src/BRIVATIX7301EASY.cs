/*
 * Shows the selected account's order reports in a C1FlexGrid, limited to orders that still have
 * quantity left, with delete-all, CSV export and saving of the column layout. On load the form
 * adds a computed left_qty column to the shared order table and clones that table's schema into
 * Global.OrderTableEasy. It then restores the saved account and forces a selection commit. The
 * account handler builds DvSum over the cloned table on its first run and binds it to the grid,
 * and every later run only rewrites the view's row filter. ShowGrid defines the styles and columns
 * that the owner-draw handler later reads by name to colour each row, and AfterDataRefresh scrolls
 * newly added rows into view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    public class BRIVATIX7301EASY : TBrivatixForm
    {       
        #region 宣告
        /// <summary>
        /// Created on the first account selection over Global.OrderTableEasy and kept afterwards.
        /// Later account changes only replace its RowFilter, so the grid's columns and styles are
        /// built a single time.
        /// </summary>
        private DataView DvSum;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Supplies WhereAccount, the filter expression for the chosen account, which both the view
        /// and delete-all use.
        /// </summary>
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Button but_EX;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Button but_Dvc;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public BRIVATIX7301EASY()
        {
            this.Is顯示右上小框 = false;
            InitializeComponent();

            // Mouse presses on the grid go to the inherited FlexGrid_MouseDown handler, because
            // the designer code does not wire this event.
            this.c1FlexGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FlexGrid_MouseDown);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base form then releases its own
            // resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7301EASY));
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.btnSetting = new System.Windows.Forms.Button();
            this.but_EX = new System.Windows.Forms.Button();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.but_Dvc = new System.Windows.Forms.Button();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSetting
            // 
            this.btnSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(763, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 30);
            this.btnSetting.TabIndex = 75;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // but_EX
            // 
            this.but_EX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.but_EX.Cursor = System.Windows.Forms.Cursors.Hand;
            this.but_EX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.but_EX.Image = ((System.Drawing.Image)(resources.GetObject("but_EX.Image")));
            this.but_EX.Location = new System.Drawing.Point(760, 32);
            this.but_EX.Margin = new System.Windows.Forms.Padding(0);
            this.but_EX.Name = "but_EX";
            this.but_EX.Size = new System.Drawing.Size(22, 30);
            this.but_EX.TabIndex = 9;
            this.but_EX.Visible = false;
            this.but_EX.Click += new System.EventHandler(this.but_EX_Click);
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.AutoResize = false;
            this.c1FlexGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.c1FlexGrid1.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.c1FlexGrid1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.ExtendLastCol = true;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 30);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.Count = 2;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.Size = new System.Drawing.Size(784, 216);
            this.c1FlexGrid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid1.Styles"));
            this.c1FlexGrid1.TabIndex = 11;
            this.c1FlexGrid1.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid1_AfterSort);
            this.c1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.but_Dvc);
            this.flowLayoutPanel1.Controls.Add(this.UcGroupAccount);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(784, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // but_Dvc
            // 
            this.but_Dvc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.but_Dvc.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.but_Dvc.Location = new System.Drawing.Point(0, 0);
            this.but_Dvc.Margin = new System.Windows.Forms.Padding(0);
            this.but_Dvc.Name = "but_Dvc";
            this.but_Dvc.Size = new System.Drawing.Size(35, 30);
            this.but_Dvc.TabIndex = 1;
            this.but_Dvc.Text = "全刪";
            this.but_Dvc.Click += new System.EventHandler(this.but_Dvc_Click);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(35, 0);
            this.UcGroupAccount.Margin = new System.Windows.Forms.Padding(0);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(374, 24);
            this.UcGroupAccount.TabIndex = 2;
            // 
            // BRIVATIX7301EASY
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(784, 246);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.but_EX);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7301EASY";
            this.Text = "BRIVATIX[7301簡易]-委託回報 新制注意:成交價超過區間限制交易所將予以退單 (動態基準1~2% 各商品不同)";
            this.Load += new System.EventHandler(this.BRIVATIX7301_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX7301_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion 

        /// <summary>
        /// 以下為初始化設定，若無修改部份可刪除
        /// </summary>
        #region 程式相關
        /// <summary>
        /// 已取消全部按了
        /// </summary>
        private bool isCancelAllClick = false;

        /// <summary>
        /// FORM LOAD事件
        /// </summary>
        private void BRIVATIX7301_Load(object sender, System.EventArgs e)
        {
            LoadFormSetting();
            // Reserves a fifth of the space below the toolbar panel, clamped to 50..150 pixels,
            // and gives the grid the rest. With the designer's 246-pixel client and 30-pixel
            // panel, 216 / 5 = 43 is raised to 50, so the grid gets 166.
            int GridH = (this.ClientSize.Height - flowLayoutPanel1.Height) / 5;
            if (GridH < 50) GridH = 50;
            else if (GridH > 150) GridH = 150;
            c1FlexGrid1.Height = this.ClientSize.Height - flowLayoutPanel1.Height - GridH;

            // Runs only when no easy table exists yet and the shared order table lacks left_qty.
            // Opening the form again therefore neither re-adds the column, which would throw on a
            // duplicate name, nor replaces OrderTableEasy.
            if (Global.OrderTableEasy == null && !Global.OrderTable.Columns.Contains("left_qty"))
            {
                Global.OrderTable.Columns.Add("left_qty");
                // The DataTable recomputes this expression whenever its inputs change: 10 ordered,
                // 2 changed and 3 traded gives 5 left.
                Global.OrderTable.Columns["left_qty"].Expression = "orig_qty - change_qty - trade_qty";
                // The summary set is optional; when it exists, its first table gets the same
                // computed column.
                if (Global.DsOrderSum != null)
                {
                    Global.DsOrderSum.Tables[0].Columns.Add("left_qty");
                    Global.DsOrderSum.Tables[0].Columns["left_qty"].Expression = "orig_qty - change_qty - trade_qty";
                }

                // Clone copies the schema, including the left_qty expression, but no rows, so the
                // easy table starts empty.
                Global.OrderTableEasy = Global.OrderTable.Clone();
            }

            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";

            UIHelper.LoadAccount("BRIVATIX7301Account", UcGroupAccount);
            // The handler has to be attached before the commit call below, which uses null
            // arguments to apply the restored selection at startup.
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = this.combo_Actno_SelectedIndexChanged;
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            TitleBarButton_SettingChange();
            BRIVATIX7105.自動儲存();
        }

        private void BRIVATIX7301_Shown(object sender, System.EventArgs e)
        {
            // For this trader type, sorting off also means AfterSort never runs, so the view keeps
            // the order given when DvSum was created.
            if (Global.Trader.isYunlin)
            {
                this.c1FlexGrid1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
                this.but_EX.Visible = false;

                if (!this.UcGroupAccount.combo_Group.Visible)
                {
                    this.UcGroupAccount.Width = 170;
                    this.UcGroupAccount.combo_Actno.Width = 110;
                }
            }

            this.c1FlexGrid1.Focus();
        }

        private void combo_Actno_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The designer already attached this handler. Removing it here and adding it back
            // below keeps a single subscription however often the account changes, and stops the
            // first binding from firing it while the grid is built.
            this.c1FlexGrid1.AfterDataRefresh -= new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);
            if (DvSum == null)
            {
                // On the first call the view filters on the account alone and sorts newest first
                // by order time, then order number, over current rows only.
                DvSum = new DataView(Global.OrderTableEasy, UcGroupAccount.WhereAccount, "order_date DESC , order_no DESC", DataViewRowState.CurrentRows);
                this.c1FlexGrid1.SetDataBinding(DvSum, "");
                // Styles, columns and the OwnerDrawCell subscription are set up only here, so the
                // draw handler is never attached twice.
                ShowGrid(ref c1FlexGrid1);
            }

            this.c1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.c1FlexGrid1_AfterDataRefresh);
            // When data is already present, the ItemAdded path is replayed for index 0, which
            // selects the first data row and scrolls to the newest end.
            if (this.c1FlexGrid1.Rows.Count > this.c1FlexGrid1.Rows.Fixed)
            {
                this.c1FlexGrid1_AfterDataRefresh(this.c1FlexGrid1, new ListChangedEventArgs(ListChangedType.ItemAdded, 0));
            }

            // Keeps the account's orders that still have open quantity on either leg. An order of
            // 5 with 3 traded and 2 changed fails the first test (5 > 5 is false) and drops out
            // unless its second-leg quantities are still open.
            DvSum.RowFilter = UcGroupAccount.WhereAccount + " and (orig_qty > trade_qty + change_qty " +
                "or orig_qty2 > trade_qty2 + change_qty2)";

            // Saved after every change so that the next load restores this account.
            UIHelper.SaveAccount("BRIVATIX7301Account", UcGroupAccount);
        }

        private void c1FlexGrid1_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if(e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)//如果是Item新增則顯示最新的Item
            {
                // NewIndex is a position in the view, so adding the fixed header rows gives the
                // grid row to select.
                c1FlexGrid1.Row = this.c1FlexGrid1.Rows.Fixed + e.NewIndex;
                var Point = c1FlexGrid1.ScrollPosition;
                // Under a descending sort the newest rows sit at the top: "order_date DESC ,
                // order_no DESC" has DESC at index 11, so the grid scrolls to the top. An
                // ascending sort scrolls to the bottom instead.
                if (((DataView)c1FlexGrid1.DataSource).Sort.ToUpper().IndexOf("DESC") > 0)
                {
                    Point.Y = 0;
                }
                else
                {
                    // ScrollPosition uses negative offsets when scrolled down, so the negated
                    // bottom of the last row requests the furthest scroll.
                    Point.Y = -c1FlexGrid1.Rows[c1FlexGrid1.Rows.Count - 1].Bottom;
                }
                c1FlexGrid1.ScrollPosition = Point;
            }
        }

        private void c1FlexGrid1_AfterSort(object sender, C1.Win.C1FlexGrid.SortColEventArgs e)
        {
            // Clicking the time column produces a single-key sort. The order number is added as a
            // tie-breaker in the same direction, so orders with equal times keep a fixed sequence;
            // sorts on other columns are left as they are.
            if (((DataView)c1FlexGrid1.DataSource).Sort == "order_date")
            {
                ((DataView)c1FlexGrid1.DataSource).Sort = "order_date, order_no";
            }
            else if (((DataView)c1FlexGrid1.DataSource).Sort == "order_date DESC")
            {
                ((DataView)c1FlexGrid1.DataSource).Sort = "order_date DESC, order_no DESC";
            }
        }

        /// <summary>
        /// Owner Draw委託回報背景顏色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid objGrid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;

            // Header rows keep their fixed style.
            if (e.Row < objGrid.Rows.Fixed) return;
            try
            {
                // Only the cell whose column spans the horizontal midpoint of the grid restyles
                // its row, so each row is styled at most once per paint instead of once per cell.
                // ScrollPosition.X is zero or negative, so adding it gives on-screen edges. For
                // example, with width 784 the midpoint is 392, and a column from 380 to 440 at no
                // scroll qualifies.
                if (objGrid.Cols[e.Col].Left + objGrid.ScrollPosition.X < objGrid.Width / 2)
                {
                    if (objGrid.Cols[e.Col].Right + objGrid.ScrollPosition.X >= objGrid.Width / 2)
                    {
                        // Rows without a quantity value are left unstyled.
                        if (objGrid[e.Row, "orig_qty"] == null) return;
                        // Precedence is: quote types P and Q, then any non-empty status outside
                        // the listed normal states, then buy, then sell. An empty status falls
                        // through to the buy/sell check. A null comm_type or status throws on
                        // ToString and ends in the catch below.
                        if (objGrid[e.Row, "comm_type"].ToString() == "P" || objGrid[e.Row, "comm_type"].ToString() == "Q")
                        {
                            // The style is replaced only when it differs, so repeated paints don't
                            // reassign it.
                            if (objGrid.Rows[e.Row].Style == null || objGrid.Rows[e.Row].Style.Name != "Quote")
                            {
                                objGrid.Rows[e.Row].Style = objGrid.Styles["Quote"];
                            }
                        }
                        else if (objGrid[e.Row, "status"].ToString() != "" && objGrid[e.Row, "status"].ToString() != "傳送中" && objGrid[e.Row, "status"].ToString() != "等待委託" && objGrid[e.Row, "status"].ToString() != "委託" && objGrid[e.Row, "status"].ToString() != "部份成交" && objGrid[e.Row, "status"].ToString() != "成交" && objGrid[e.Row, "status"].ToString() != "刪單" && objGrid[e.Row, "status"].ToString() != "減量")
                        {
                            objGrid.Rows[e.Row].Style = objGrid.Styles["Error"];
                        }
                        else if ((string)objGrid[e.Row, "bs"] == "B")
                        {
                            if (objGrid.Rows[e.Row].Style == null || objGrid.Rows[e.Row].Style.Name != "Buy")
                            {
                                objGrid.Rows[e.Row].Style = objGrid.Styles["Buy"];
                            }
                        }
                        else if ((string)objGrid[e.Row, "bs"] == "S")
                        {
                            if (objGrid.Rows[e.Row].Style == null || objGrid.Rows[e.Row].Style.Name != "Sell")
                            {
                                objGrid.Rows[e.Row].Style = objGrid.Styles["Sell"];
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Failures are logged, not rethrown, so one bad row does not stop the grid from
                // painting.
                Global.swLog.WriteLine("7301 c1FlexGrid_OwnerDrawCell ERROR:" + err.Message);
                Global.swLog.WriteLine(err.StackTrace);
                Global.swLog.Flush();
            }
        }

        /// <summary>
        /// 委託回報顯示網格
        /// </summary>
        /// <param name="iptC1FlexGrid">GridName</param>
        public void ShowGrid(ref C1.Win.C1FlexGrid.C1FlexGrid iptC1FlexGrid)
        {
            // j holds the index of the column just added. Starting at -1 means the first Add plus
            // increment configures column 0.
            int j = -1;

            // The existing Highlight settings are cleared before its fore colour is taken from the
            // colour settings.
            iptC1FlexGrid.Styles["Highlight"].Clear();
            CellStyle oStyle = iptC1FlexGrid.Styles.Add("Highlight");
            oStyle.ForeColor = ColorSetting.Instance.OrderHighlight;
            oStyle = iptC1FlexGrid.Styles.Add("HighlightAlignLeft");
            oStyle.ForeColor = Color.White;
            oStyle.BackColor = Color.Gold;
            oStyle.TextAlign = TextAlignEnum.LeftCenter;

            // Quote, Error, Buy and Sell are read by name in c1FlexGrid_OwnerDrawCell. Where a
            // configured background is black, the fore colour is switched so the text stays
            // readable.
            oStyle = iptC1FlexGrid.Styles.Add("Buy");
            oStyle.BackColor = ColorSetting.Instance.ColorBF;
            if (oStyle.BackColor == Color.Black) oStyle.ForeColor = ColorSetting.Instance.ColorTopPrc;
            oStyle = iptC1FlexGrid.Styles.Add("Sell");
            oStyle.BackColor = ColorSetting.Instance.ColorSF;
            if (oStyle.BackColor == Color.Black) oStyle.ForeColor = ColorSetting.Instance.ColorBtmPrc;

            oStyle = iptC1FlexGrid.Styles.Add("BuyCancel");
            oStyle.BackColor = ColorSetting.Instance.ColorBC;
            if (oStyle.BackColor == Color.Black) oStyle.ForeColor = Color.White;
            oStyle = iptC1FlexGrid.Styles.Add("SellCancel");
            oStyle.BackColor = ColorSetting.Instance.ColorSC;
            if (oStyle.BackColor == Color.Black) oStyle.ForeColor = Color.White;

            oStyle = iptC1FlexGrid.Styles.Add("Quote");
            oStyle.BackColor = ColorSetting.Instance.ColorQuote;
            if (oStyle.BackColor == Color.Black) oStyle.ForeColor = Color.White;
            oStyle = iptC1FlexGrid.Styles.Add("QuoteCancel");
            oStyle.BackColor = ColorSetting.Instance.ColorQuoteC;
            if (oStyle.BackColor == Color.Black) oStyle.ForeColor = Color.White;

            oStyle = iptC1FlexGrid.Styles.Add("Error");
            oStyle.ForeColor = Color.Gray;
            oStyle.BackColor = Color.Gold;

            // Each block appends a column, moves j to it and configures it. The names bs, status,
            // orig_qty and comm_type are looked up by the draw handler, so they must not change.
            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "批號";
            iptC1FlexGrid.Cols[j].Name = "batch_no";
            iptC1FlexGrid.Cols[j].DataType = typeof(System.Int16);
            iptC1FlexGrid.Cols[j].Format = "####";
            iptC1FlexGrid.Cols[j].Width = 30;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].Visible = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "帳　號";
            iptC1FlexGrid.Cols[j].Name = "acno";
            iptC1FlexGrid.Cols[j].Width = 60;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "分帳";
            iptC1FlexGrid.Cols[j].Name = "sales_id";
            iptC1FlexGrid.Cols[j].Width = 40;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            // Zero width hides the sub-account column but keeps it in the grid for traders without
            // multiple sales ids.
            if (!Global.Trader.isMultipleSalesId)
            {
                iptC1FlexGrid.Cols[j].Width = 0;
            }

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "單號";
            iptC1FlexGrid.Cols[j].Name = "order_no";
            iptC1FlexGrid.Cols[j].Width = 60;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "網路單號";
            iptC1FlexGrid.Cols[j].Name = "secondary_orderid";
            iptC1FlexGrid.Cols[j].Width = 60;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].Visible = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "交易所";
            iptC1FlexGrid.Cols[j].Name = "exchange";
            iptC1FlexGrid.Cols[j].Width = 50;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].Visible = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "商品中文名稱";
            iptC1FlexGrid.Cols[j].Name = "CNFullName";
            iptC1FlexGrid.Cols[j].Width = 110;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "商　品　名　稱";
            iptC1FlexGrid.Cols[j].Name = "comm_full_name";
            iptC1FlexGrid.Cols[j].Width = 110;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "BS";
            iptC1FlexGrid.Cols[j].Name = "bs";
            iptC1FlexGrid.Cols[j].Width = 25;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "新平";
            iptC1FlexGrid.Cols[j].Name = "offset";
            iptC1FlexGrid.Cols[j].Width = 25;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].Visible = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "委託";
            iptC1FlexGrid.Cols[j].Name = "orig_qty";
            iptC1FlexGrid.Cols[j].DataType = typeof(System.Int32);
            iptC1FlexGrid.Cols[j].Format = "#,####";
            iptC1FlexGrid.Cols[j].Width = 40;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "國外";
            iptC1FlexGrid.Cols[j].Name = "is_foreign";
            iptC1FlexGrid.Cols[j].DataType = typeof(System.Boolean);
            iptC1FlexGrid.Cols[j].Width = 30;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].AllowSorting = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "委託價格";
            iptC1FlexGrid.Cols[j].Name = "price";
            iptC1FlexGrid.Cols[j].DataType = typeof(System.Decimal);
            iptC1FlexGrid.Cols[j].Format = "#####0.#####";
            iptC1FlexGrid.Cols[j].Width = 55;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            // These three hidden columns exist only for foreign traders and shift the index of
            // every later column. Later columns should therefore be found by name, as the draw
            // handler does.
            if (Global.isForeignTrader)
            {
                iptC1FlexGrid.Cols.Add(); j++;
                iptC1FlexGrid.Cols[j].Caption = "實際委託";
                iptC1FlexGrid.Cols[j].Name = "adjust_prc";
                iptC1FlexGrid.Cols[j].DataType = typeof(System.String);
                iptC1FlexGrid.Cols[j].Format = "#####0.#####";
                iptC1FlexGrid.Cols[j].Width = 50;
                iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[j].AllowEditing = false;
                iptC1FlexGrid.Cols[j].Visible = false;

                iptC1FlexGrid.Cols.Add(); j++;
                iptC1FlexGrid.Cols[j].Caption = "實際停損";
                iptC1FlexGrid.Cols[j].Name = "adjust_stopprc";
                iptC1FlexGrid.Cols[j].DataType = typeof(System.String);
                iptC1FlexGrid.Cols[j].Format = "#####0.#####";
                iptC1FlexGrid.Cols[j].Width = 50;
                iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[j].AllowEditing = false;
                iptC1FlexGrid.Cols[j].Visible = false;

                iptC1FlexGrid.Cols.Add(); j++;
                iptC1FlexGrid.Cols[j].Caption = "實際成交";
                iptC1FlexGrid.Cols[j].Name = "adjust_lastprc";
                iptC1FlexGrid.Cols[j].DataType = typeof(System.String);
                iptC1FlexGrid.Cols[j].Format = "#####0.#####";
                iptC1FlexGrid.Cols[j].Width = 50;
                iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[j].AllowEditing = false;
                iptC1FlexGrid.Cols[j].Visible = false;
            }

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "狀　態";
            iptC1FlexGrid.Cols[j].Name = "status";
            iptC1FlexGrid.Cols[j].Width = 50;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "處理狀態";
            iptC1FlexGrid.Cols[j].Name = "proc_status";
            iptC1FlexGrid.Cols[j].Width = 80;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].Visible = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "委託時間";
            iptC1FlexGrid.Cols[j].Name = "order_date";
            iptC1FlexGrid.Cols[j].DataType = typeof(System.DateTime);
            // Showing milliseconds widens the time column from 50 to 150 pixels.
            if (Global.MainFrmSettig.GetSettingItem<bool>("委成回顯示毫秒", false))
            {
                iptC1FlexGrid.Cols[j].Format = "HH:mm:ss.fff";
                iptC1FlexGrid.Cols[j].Width = 150;
            }
            else
            {
                iptC1FlexGrid.Cols[j].Format = "HH:mm:ss";
                iptC1FlexGrid.Cols[j].Width = 50;
            }
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "本機";
            iptC1FlexGrid.Cols[j].Name = "本機";
            iptC1FlexGrid.Cols[j].DataType = typeof(System.Boolean);
            iptC1FlexGrid.Cols[j].Width = 30;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].AllowSorting = false;
            iptC1FlexGrid.Cols[j].Visible = false;

            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Caption = "ListID";
            iptC1FlexGrid.Cols[j].Name = "ListID";
            iptC1FlexGrid.Cols[j].DataType = typeof(System.String);
            iptC1FlexGrid.Cols[j].Width = 80;
            iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].Visible = false;

            // Four hidden second-leg quantity and price columns are added only for this trader
            // type, again shifting later indexes.
            if (Global.Trader.isMarketMaket)
            {
                iptC1FlexGrid.Cols.Add(); j++;
                iptC1FlexGrid.Cols[j].Caption = "委託2";
                iptC1FlexGrid.Cols[j].Name = "orig_qty2";
                iptC1FlexGrid.Cols[j].DataType = typeof(System.Int32);
                iptC1FlexGrid.Cols[j].Format = "#,####";
                iptC1FlexGrid.Cols[j].Width = 40;
                iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[j].AllowEditing = false;
                iptC1FlexGrid.Cols[j].Visible = false;

                iptC1FlexGrid.Cols.Add(); j++;
                iptC1FlexGrid.Cols[j].Caption = "取消2";
                iptC1FlexGrid.Cols[j].Name = "change_qty2";
                iptC1FlexGrid.Cols[j].DataType = typeof(System.Int32);
                iptC1FlexGrid.Cols[j].Format = "#,####";
                iptC1FlexGrid.Cols[j].Width = 40;
                iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[j].AllowEditing = false;
                iptC1FlexGrid.Cols[j].Visible = false;

                iptC1FlexGrid.Cols.Add(); j++;
                iptC1FlexGrid.Cols[j].Caption = "成交2";
                iptC1FlexGrid.Cols[j].Name = "trade_qty2";
                iptC1FlexGrid.Cols[j].DataType = typeof(System.Int32);
                iptC1FlexGrid.Cols[j].Format = "#,####";
                iptC1FlexGrid.Cols[j].Width = 40;
                iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[j].AllowEditing = false;
                iptC1FlexGrid.Cols[j].Visible = false;

                iptC1FlexGrid.Cols.Add(); j++;
                iptC1FlexGrid.Cols[j].Caption = "委託價格2";
                iptC1FlexGrid.Cols[j].Name = "price2";
                iptC1FlexGrid.Cols[j].DataType = typeof(System.Double);
                iptC1FlexGrid.Cols[j].Format = "#####0.#####";
                iptC1FlexGrid.Cols[j].Width = 50;
                iptC1FlexGrid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[j].AllowEditing = false;
                iptC1FlexGrid.Cols[j].Visible = false;
            }

            // comm_type stays in the grid, though hidden, because the draw handler reads it by
            // name to pick the Quote style.
            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Name = "comm_type";
            iptC1FlexGrid.Cols[j].Visible = false;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].Visible = false;
            iptC1FlexGrid.Cols.Add(); j++;
            iptC1FlexGrid.Cols[j].Name = "Sym";
            iptC1FlexGrid.Cols[j].Visible = false;
            iptC1FlexGrid.Cols[j].AllowEditing = false;
            iptC1FlexGrid.Cols[j].Visible = false;

            // The final increment turns the last index into a count: 20 with neither optional
            // group, 23 with the foreign columns, 24 with the second-leg columns and 27 with both.
            // Setting Cols.Count to it drops any columns beyond the configured ones.
            j++;
            iptC1FlexGrid.Cols.Count = j;

            // Header captions are centred for every configured column.
            for (int i = 0; i < j; i++)
            {
                iptC1FlexGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            // Owner draw sends every cell through c1FlexGrid_OwnerDrawCell, which applies the row
            // colours.
            iptC1FlexGrid.DrawMode = DrawModeEnum.OwnerDraw;
            //paint variable colors
            iptC1FlexGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.c1FlexGrid_OwnerDrawCell);
        }

        #endregion 程式相關

        #region TitleBar Event
        /// <summary>
        /// 各視窗標題列按鈕
        /// </summary>
        #region TitleBarButtonButtonEvent

        private void but_EX_Click(object sender, System.EventArgs e)
        {
            // Writes the grid to a CSV file under the report name given here.
            SaveGridToCsvFile(c1FlexGrid1, "委託回報表");
        }

        /// <summary>
        /// 刪除本帳號全部之五檔報價
        /// </summary>
        private void but_Dvc_Click(object sender, System.EventArgs e)
        {
            // A click that arrives while an earlier delete-all is still running returns at once.
            // The flag is cleared after DoCancelAll returns.
            if (isCancelAllClick) return;

            isCancelAllClick = true;
            CancelAll FastCancelAll = new CancelAll();
            // The scope is the current account filter, the same one the view uses.
            FastCancelAll.DoCancelAll(UcGroupAccount.WhereAccount, 0);
            c1FlexGrid1.Focus();
            isCancelAllClick = false;
        }

        /// <summary>
        /// Left empty, so the default title-bar action does nothing on this form.
        /// </summary>
        public override void TitleBarButton_Default()
        {
        }

        public override void TitleBarButton_Button1()
        {
            // The first title-bar button reuses the export handler, which ignores its arguments,
            // so nulls are passed.
            but_EX_Click(null, null);
        }
        #endregion TitleBarButton_Event

        #region Grid Event

        /// <summary>
        /// 拖拉列事件
        /// </summary>
        public override void FlexGrid_AfterDragColumn(object sender, C1.Win.C1FlexGrid.DragRowColEventArgs e)
        {
            // Reads the new column order from the dragged grid and saves it as this grid's column
            // setting.
            TChangeStyleForm MyChger = new TChangeStyleForm((C1.Win.C1FlexGrid.C1FlexGrid)sender, false);
            MyChger.UpdateTableByGrid();
            MyChger.SaveColumnSetting();
        }

        #endregion Grid Event
        #endregion TitleBar Event

        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            // The settings button goes to the inherited top-right box handler with a null
            // argument.
            btn右上小框按鈕1_Click(null);
        }
    }
}
