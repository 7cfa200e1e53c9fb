/*
 * Shows the still-open orders from the shared Global.OrderTable in an unbound C1FlexGrid and turns
 * clicks on its cells into cancel, reprice, chase or reduce requests. Load prepares the shared
 * data and subscribes to OrderTable row events. The first account selection builds DvSum and the
 * grid columns through ShowGrid. ResetDataViewFilter and MakeUIRowDictionary then fill the rows,
 * and OrderTable_RowChanged updates them one order at a time, finding each grid row through RowDic
 * by order number. A mouse press goes through FG_MouseDown to FlexGridClickOperation, which
 * selects the matching OrderTable rows and sends one YOrder per row. Closed removes the
 * subscriptions and frees DvSum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

namespace BRIVATIX
{
    /// <summary>
    /// Grid rows are filled by copying DataRow values into cells, so the grid, RowDic and DvSum
    /// must be kept in step by the methods of this class rather than by data binding.
    /// </summary>
    public class BRIVATIX7301MONEY : TBrivatixForm
    {
        /// <summary>
        /// 目前帳號下符合篩選條件的委託
        /// </summary>
        private DataView DvSum;

        /// <summary>
        /// The only grid in the window. The designer leaves it with one row, which is the fixed
        /// header. ShowGrid creates all of its columns, and RowDic tracks its data rows.
        /// </summary>
        private C1FlexGrid c1FlexGrid1;
        /// <summary>
        /// Handed to AddFlexGridEvent in the constructor. Menu item clicks from it reach
        /// OnContactMenuClick.
        /// </summary>
        private ContextMenu contextMenu2;
        private Splitter splitter1;
        private FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// The 全刪 button. Its click runs CancelAll for the accounts in UcGroupAccount.WhereAccount.
        /// </summary>
        private Button but_Dvc;
        /// <summary>
        /// Supplies Account, used to check each incoming row, and WhereAccount, used as the DvSum
        /// filter and for cancel-all.
        /// </summary>
        private Lib.ucGroupAccount UcGroupAccount;
        /// <summary>
        /// Hidden by the designer. When shown, it exports the grid to a CSV file through
        /// but_EX_Click.
        /// </summary>
        private Button but_EX;
        private Button btnSetting;
        /// <summary>
        /// 上次刷資料時間
        /// </summary>
        private DateTime lastDataRefresh = DateTime.MinValue;

        private IContainer components;
        /// <summary>
        /// Flipped on each click of the 備註 header, then written into the Remark cell of every data
        /// row, so all rows toggle together.
        /// </summary>
        private bool remarkChecked;
        /// <summary>
        /// Set while but_Dvc_Click is running, so a second click that arrives before DoCancelAll
        /// returns is ignored.
        /// </summary>
        private bool isCancelAllClick;

        /// <summary>
        /// 委託表顯示資料之 RowDic<string,Row>(K,V) = (唯一鍵,Grid行數)
        /// </summary>
        private Dictionary<string, Row> RowDic = new Dictionary<string, Row>();

        public BRIVATIX7301MONEY()
        {
            Is顯示右上小框 = false;

            InitializeComponent();

            AddFlexGridEvent(c1FlexGrid1, null, contextMenu2);
            // InitializeComponent has already subscribed c1FlexGrid1_MouseDown, so each press runs
            // that handler first and FlexGrid_MouseDown second, in subscription order.
            c1FlexGrid1.MouseDown += FlexGrid_MouseDown;
        }

        /// <summary>
        /// Releases the designer container, if there is one, before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 初始化
        /// <summary>
        /// Designer layout. The Fill-docked grid is added to Controls before the top-docked panel
        /// and the bottom-docked splitter. WinForms docks controls from the end of the collection,
        /// so the panel and splitter claim their edges first and the grid takes the space left
        /// between them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7301MONEY));
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.btnSetting = new System.Windows.Forms.Button();
            this.but_EX = new System.Windows.Forms.Button();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.but_Dvc = new System.Windows.Forms.Button();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.splitter1 = new System.Windows.Forms.Splitter();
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
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (136)));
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
            this.c1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGrid1.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.c1FlexGrid1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.ExtendLastCol = true;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 30);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.Count = 1;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.Size = new System.Drawing.Size(784, 211);
            this.c1FlexGrid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid1.Styles"));
            this.c1FlexGrid1.TabIndex = 11;
            this.c1FlexGrid1.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.c1FlexGrid1_AfterSort);
            this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            this.c1FlexGrid1.DoubleClick += new System.EventHandler(this.c1FlexGrid1_DoubleClick);
            this.c1FlexGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid1_MouseDown);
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
            this.but_Dvc.Font = new System.Drawing.Font("新細明體", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (136)));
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
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.Desktop;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 241);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(784, 5);
            this.splitter1.TabIndex = 12;
            this.splitter1.TabStop = false;
            //
            // BRIVATIX7301
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(784, 246);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.but_EX);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.splitter1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7301MONEY";
            this.Text = "BRIVATIX[7301]-委託回報(非綁定) 新制注意:成交價超過區間限制交易所將予以退單 (動態基準1~2% 各商品不同)(無即時排序)";
            this.Closed += new System.EventHandler(this.BRIVATIX7301_Closed);
            this.Load += new System.EventHandler(this.BRIVATIX7301_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX7301_Shown);
            this.Resize += new System.EventHandler(this.BRIVATIX7301_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 視窗初始化
        /// 修改後請思考是否加入「存設定用」的動作
        /// </summary>
        private void BRIVATIX7301_Load(object sender, EventArgs e)
        {
            // Restores the saved form settings before SettingInit registers the title bar items.
            this.LoadFormSetting();

            // Passes false, so existing setting values are kept. TitleBarButton_Default passes
            // true to reset them.
            SettingInit(false);

            // DsOrderSum is shared by the order list windows and is set to null by Closed when the
            // last of them closes, so each Load may have to create it again from OrderTable.
            if (Global.DsOrderSum == null)
            {
                DataSetSum.CreateDataSetSum(ref Global.DsOrderSum, Global.OrderTable);
            }


            //預留高度為可用高度的五分之一，介於50至150之間
            int appendHeight = (ClientSize.Height - flowLayoutPanel1.Height) / 5;
            // Clamps a fifth of the space below the top panel to the range 50 to 150. With the
            // designer height of 246 and a panel of 30, (246 - 30) / 5 = 43, which is raised to
            // 50, giving a grid height of 246 - 30 - 50 = 166. With a height of 900, (900 - 30) /
            // 5 = 174, which is lowered to 150.
            if (appendHeight < 50)
                appendHeight = 50;
            else if (appendHeight > 150)
                appendHeight = 150;
            c1FlexGrid1.Height = ClientSize.Height - flowLayoutPanel1.Height - appendHeight;
            

            // The computed column is added only once to the shared table, because adding a column
            // name that already exists would throw. It is created without a type, so it is a
            // string column. For example, orig 10, change 3 and trade 2 give "5". This is why the
            // row handler reads it with int.TryParse.
            if (!Global.OrderTable.Columns.Contains("left_qty"))
            {
                Global.OrderTable.Columns.Add("left_qty");
                Global.OrderTable.Columns["left_qty"].Expression = "orig_qty - change_qty - trade_qty";
                if (Global.DsOrderSum != null)
                {
                    // The summary table gets the same expression only on the call that first adds
                    // left_qty to OrderTable.
                    Global.DsOrderSum.Tables[0].Columns.Add("left_qty");
                    Global.DsOrderSum.Tables[0].Columns["left_qty"].Expression = "orig_qty - change_qty - trade_qty";
                }
            }


            //使用Ucx Group Account Sales Control
            UcGroupAccount.AccountColumnName = "acno";
            // Tells the account control which DataTable columns hold the account and sales id, so
            // that the WhereAccount text it builds matches OrderTable.
            UcGroupAccount.SalesIdColumnName = "sales_id";
            // Restores the account selection saved by UIHelper.SaveAccount under the same key in
            // combo_Actno_SelectedIndexChanged.
            UIHelper.LoadAccount("BRIVATIX7301Account", this.UcGroupAccount);
            // The handler is set before the call below, so that if that call raises it,
            // combo_Actno_SelectedIndexChanged runs and builds DvSum and the grid while the form
            // loads.
            UcGroupAccount.Ext_Actno_SelectedIndexChanged = this.combo_Actno_SelectedIndexChanged;
            // Called with null arguments to take the same path as a user's selection.
            UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            // These subscriptions on the shared table are removed in BRIVATIX7301_Closed. The two
            // must stay paired, or a closed form would keep receiving row events.
            Global.OrderTable.RowChanged += OrderTable_RowChanged;
            // The TableNewRow handler has an empty body. It is removed again in Closed together
            // with RowChanged.
            Global.OrderTable.TableNewRow += OrderTable_TableNewRow;

            // Only widens the status column through BRIVATIX7301_Resize.
            TitleBarButton_SettingChange();//轉換txt與EX按鈕顯示狀態

            // Hides every row whose BS cell is null. The same loop follows each grid rebuild, and
            // FG_MouseDown also ignores such rows.
            foreach (Row r in c1FlexGrid1.Rows)
            {
                if (r["BS"] == null)
                    r.Visible = false;
            }

            //20111011 儲存最新設定
            BRIVATIX7105.自動儲存();
        }

        /// <summary>
        /// 最晚計算顯示範圍的地方
        /// </summary>
        private void BRIVATIX7301_Shown(object sender, EventArgs e)
        {
            //特定交易商停用委託表排序與EX按鈕
            if (Global.Trader.isYunlin)
            {
                // Runs at Shown, after Load and the first grid build, so it overrides the sorting
                // and export button state set earlier.
                c1FlexGrid1.AllowSorting = AllowSortingEnum.None;
                but_EX.Visible = false;
                // The narrower widths apply only when the group combo is hidden, which leaves room
                // for the account combo alone.
                if (!UcGroupAccount.combo_Group.Visible)
                {
                    UcGroupAccount.Width = 170;
                    UcGroupAccount.combo_Actno.Width = 110;
                }
            }
            //設定焦點到委託表
            c1FlexGrid1.Focus();
        }
        #endregion

        /// <summary>
        /// 「OrderTable」有資料進來時才做
        /// 
        /// 利用Dictionary對應處理：
        /// 先判斷Row是否已在Dictionary中，
        /// 若有則抓出該行數的Grid後直接修改
        /// ，反之新增一個
        /// </summary>
        private void OrderTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Called for every change to any row of the shared table, including rows of other
            // accounts and rows that are not open orders. The checks below decide whether the grid
            // cares.
            string ac = e.Row["acno"].ToString();
            string no = e.Row["order_no"].ToString();
            // Skips a row with no account or no order number, an order number starting with "!",
            // or a row of another account. When Account is empty, no account check is made at all.
            if (string.IsNullOrEmpty(ac) || string.IsNullOrEmpty(no) || no.StartsWith("!") || (UcGroupAccount.Account != string.Empty && ac != UcGroupAccount.Account))
            {
                return;
            }
            //Row狀態設定參數
            int param委託量; int.TryParse(e.Row["orig_qty"].ToString(), out param委託量);
            int param委託量成交量; int.TryParse(e.Row["trade_qty"].ToString(), out param委託量成交量);
            int param委託量取消量; int.TryParse(e.Row["change_qty"].ToString(), out param委託量取消量);
            // left_qty is the string expression column added in Load, so it is parsed like the
            // others.
            int param委託量待成交; int.TryParse(e.Row["left_qty"].ToString(), out param委託量待成交);
            string 狀態 = e.Row["status"].ToString();

            // Known order: the grid row already exists, so it is updated, hidden or removed
            // according to the new status.
            if (RowDic.ContainsKey(no))
            {
                // A cancelled order leaves the grid and RowDic. If reading Index or removing the
                // row throws, the dictionary entry is still dropped, so the next event for this
                // order takes the new-row path.
                if (狀態 == "刪單")
                {
                    try
                    {
                        RowDic[no].Visible = false;
                        c1FlexGrid1.RemoveItem(RowDic[no].Index);
                        RowDic.Remove(no);
                    }
                    catch (ArgumentOutOfRangeException) { RowDic.Remove(no); }
                    catch (Exception) { RowDic.Remove(no); }
                    return;
                }
                else if (狀態 == "成交")
                {
                    RowDic[no].Visible = false;
                    RowDic.Remove(no);
                    return;
                }
                else if (狀態 == "部份成交")
                {
                    // For example, orig 5, trade 3 and change 2 give 0, so the partly filled order
                    // is finished and hidden. Any other remainder falls through to the cell update
                    // below.
                    if ((param委託量 - param委託量成交量 - param委託量取消量) == 0)//送出 - 成交 - 取消 = 0即部分成交成交完畢
                    {
                        RowDic[no].Visible = false;
                        RowDic.Remove(no);
                        return;
                    }
                }
                // Copies only grid columns whose name also exists in OrderTable. Grid-only columns
                // such as Separate keep their contents.
                foreach (Column col in c1FlexGrid1.Cols)//存在則修改資料
                {
                    if (Global.OrderTable.Columns.Contains(col.Name))
                    {
                        try
                        {
                            RowDic[no][col.Index] = e.Row[col.Name];
                        }
                        catch (ArgumentOutOfRangeException) { RowDic[no].Visible = false; RowDic.Remove(no); }
                        catch (Exception) { RowDic.Remove(no); }
                    }
                }
            }
            //沒有存在
            else
            {
                // A new order is shown only if it has a status, a non-zero quantity and an open
                // remainder, and is not cancelled or filled. For example, orig 3 and trade 3 give
                // left_qty 0, so no row is created.
                if (狀態 == string.Empty || param委託量 == 0 || 狀態 == "刪單" || (狀態 == "成交" || param委託量待成交 == 0))
                    return;
                // Inserting at index 1, just under the header, keeps the newest order on top,
                // matching the order_date DESC order that MakeUIRowDictionary uses.
                Row r = c1FlexGrid1.Rows.Insert(1);
                // UserData keeps the order number on the row itself, next to the RowDic key.
                r.UserData = no;
                RowDic.Add(no, r);
                foreach (Column col in c1FlexGrid1.Cols)
                {
                    if (Global.OrderTable.Columns.Contains(col.Name))
                    {
                        try
                        {
                            r[col.Index] = e.Row[col.Name];
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // On a failed copy the row is hidden and its cells cleared. It remains
                            // in the grid and in RowDic.
                            r.Visible = false;
                            r.Clear(ClearFlags.All);
                            return;
                        }
                        catch (Exception)
                        {
                            r.Visible = false;
                            r.Clear(ClearFlags.All);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 於 OrderTable 建立新的Row時做的事
        /// </summary>
        private void OrderTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
        }

        #region Combo_Actno事件

        /// <summary>
        /// The first call creates DvSum sorted newest first and builds the columns and styles with
        /// ShowGrid. Every call, including the first, then refilters and rebuilds the rows through
        /// ResetDataViewFilter and saves the selection.
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DvSum == null)
            {
                // The filter passed here is replaced at once by ResetDataViewFilter, which adds
                // the open-quantity condition.
                DvSum = new DataView(
                    Global.OrderTable,
                    UcGroupAccount.WhereAccount,
                    "order_date DESC , order_no DESC",
                    DataViewRowState.CurrentRows);
                c1FlexGrid1.Clear();
                c1FlexGrid1.AllowAddNew = true;
                // Editing is turned off for the whole grid, whatever the per-column AllowEditing
                // values set later in ShowGrid.
                c1FlexGrid1.AllowEditing = false;       //2011/08/02於此禁止編輯

                // Columns must exist before any row is filled, because both MakeUIRowDictionary
                // and the row handler copy values by column name.
                ShowGrid(ref c1FlexGrid1);

                foreach (Row r in c1FlexGrid1.Rows)
                {
                    if (r["BS"] == null)
                        r.Visible = false;
                }
            }
            ResetDataViewFilter(true);
            UIHelper.SaveAccount("BRIVATIX7301Account", this.UcGroupAccount);
        }

        /// <summary>
        /// 過濾帳號時會重新指定RowFilter
        /// </summary>
        private void ResetDataViewFilter(bool IsResetDataViewSum)
        {
            // The only call in this class passes true. With false, nothing is done.
            if (IsResetDataViewSum)
            {
                string SqlColString = "";
                // Keeps orders where either leg still has quantity that is neither filled nor
                // cancelled. For example, orig 10, trade 4 and change 6 give 10 > 10, which is
                // false, so that order is filtered out.
                SqlColString = "(orig_qty > trade_qty + change_qty or orig_qty2 > trade_qty2 + change_qty2)";

                // The open-quantity text is never empty, so the else branch runs only when
                // WhereAccount is empty and the filter is the condition alone. Otherwise it is "W
                // and (…)", where W is the account filter text.
                if (UcGroupAccount.WhereAccount != "" && SqlColString != "")
                    DvSum.RowFilter = UcGroupAccount.WhereAccount + " and " + SqlColString;
                else
                    DvSum.RowFilter = UcGroupAccount.WhereAccount + SqlColString;//確認是否為未成交單號

                //重設指定列
                if (c1FlexGrid1.Rows.Count > c1FlexGrid1.Rows.Fixed)
                {
                    // Cuts the grid back to the single fixed header row. The old Row objects no
                    // longer belong to the grid, which is why RowDic is replaced next.
                    c1FlexGrid1.Row = 1;
                    c1FlexGrid1.Rows.Count = 1;
                }

                RowDic = new Dictionary<string, Row>();
                // Refills the grid from the newly filtered DvSum.
                MakeUIRowDictionary();
                foreach (Row r in c1FlexGrid1.Rows)
                {
                    if (r["BS"] == null)
                        r.Visible = false;
                }
            }
        }

        /// <summary>
        /// 對應OrderTable_RowChanged，先判斷是否存在於RowDic中
        /// 同時也是「刷新UI」的計畫
        /// </summary>
        private void MakeUIRowDictionary()
        {
            // Walks DvSum in its order_date DESC, order_no DESC order and appends rows, so the
            // grid starts newest first. It applies the same account and order number exclusions as
            // OrderTable_RowChanged. The RowFilter has already removed rows with no open quantity.
            foreach (DataRowView dr in DvSum)
            {
                string status = dr["status"].ToString();
                // A cancelled or filled order may still pass the quantity filter, so it is
                // excluded here by its status.
                if (status == "刪單" || status == "成交")
                {
                    continue;
                }

                string ac = dr["acno"].ToString();
                string no = dr["order_no"].ToString();
                if (string.IsNullOrEmpty(ac) || string.IsNullOrEmpty(no) || no.StartsWith("!"))
                {
                    continue;
                }
                if (UcGroupAccount.Account != string.Empty && ac != UcGroupAccount.Account)
                {
                    continue;
                }

                // When two view rows share an order number, only the first one becomes a grid row.
                if (!RowDic.ContainsKey(no))
                {
                    // Rows.Add appends, keeping the view's order. Orders that arrive later through
                    // OrderTable_RowChanged are inserted at index 1, above these rows.
                    Row r = c1FlexGrid1.Rows.Add();
                    RowDic.Add(no, r);
                    r.UserData = no;
                    foreach (Column c in c1FlexGrid1.Cols)
                    {
                        if (Global.OrderTable.Columns.Contains(c.Name))
                        {
                            r[c.Index] = dr[c.Name];
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 排序後
        /// </summary>
        private void c1FlexGrid1_AfterSort(object sender, SortColEventArgs e)
        {
        }
        /// <summary>
        /// 依委託狀態設定整列的顏色樣式
        /// </summary>
        private void c1FlexGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Subscribed by ShowGrid. It decides a row's style from its data and assigns it to
            // Row.Style, which colours the whole row. The cell itself is not painted here.
            C1FlexGrid c1FlexGrid = (C1FlexGrid)sender;
            // Header rows keep their fixed style.
            if (e.Row < c1FlexGrid.Rows.Fixed)
                return;
            try
            {
                // The style check runs only for the change_qty cell and for the one column that
                // spans the horizontal middle of the visible grid, so each row is checked about
                // twice per paint. For example, with a width of 800 and no scroll, a column from
                // Left 350 to Right 410 qualifies because 350 < 400 <= 410.
                if ((c1FlexGrid.Cols[e.Col].Left + c1FlexGrid.ScrollPosition.X < c1FlexGrid.Width / 2 && c1FlexGrid.Cols[e.Col].Right + c1FlexGrid.ScrollPosition.X >= c1FlexGrid.Width / 2) || c1FlexGrid.Cols[e.Col].Name == "change_qty")
                {
                    // Rows without an orig_qty value are left unstyled.
                    if (c1FlexGrid[e.Row, "orig_qty"] == null)
                        return;
                    // comm_type P or Q rows are checked first. They become QuoteCancel only when
                    // both legs are cancelled, that is change_qty >= orig_qty and change_qty2 >=
                    // orig_qty2, and Quote otherwise.
                    if (c1FlexGrid[e.Row, "comm_type"].ToString() == "P" || c1FlexGrid[e.Row, "comm_type"].ToString() == "Q")//雙向報價
                    {
                        if (Convert.ToInt32(c1FlexGrid[e.Row, "change_qty"]) >= Convert.ToInt32(c1FlexGrid[e.Row, "orig_qty"]) && Convert.ToInt32(c1FlexGrid[e.Row, "change_qty2"]) >= Convert.ToInt32(c1FlexGrid[e.Row, "orig_qty2"]))
                        {
                            // Comparing the style name first means the same style is not assigned
                            // again on every paint.
                            if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "QuoteCancel")//QuoteCancel不存在則當null
                                c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["QuoteCancel"];
                        }

                        else if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "Quote")
                            c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["Quote"];
                    }
                    else if (c1FlexGrid[e.Row, "status"].ToString() != "" && c1FlexGrid[e.Row, "status"].ToString() != "傳送中"
                        && c1FlexGrid[e.Row, "status"].ToString() != "等待委託" && c1FlexGrid[e.Row, "status"].ToString() != "委託"
                        && c1FlexGrid[e.Row, "status"].ToString() != "部份成交" && c1FlexGrid[e.Row, "status"].ToString() != "成交"
                        && c1FlexGrid[e.Row, "status"].ToString() != "刪單" && c1FlexGrid[e.Row, "status"].ToString() != "減量")
                    {
                        // Any status outside the listed known ones marks the row as Error. This
                        // assignment has no name check, so it happens on every qualifying paint.
                        c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["Error"];
                    }
                    else if (Convert.ToInt16(c1FlexGrid[e.Row, "change_qty"]) >= Convert.ToInt16(c1FlexGrid[e.Row, "orig_qty"]))
                    {
                        // A fully cancelled order, with change_qty >= orig_qty, gets the cancel
                        // colour of its side. A row whose bs is neither B nor S keeps its current
                        // style.
                        if ((string)c1FlexGrid[e.Row, "bs"] == "B")
                        {
                            if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "BuyCancel")
                                c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["BuyCancel"];
                        }
                        else if ((string)c1FlexGrid[e.Row, "bs"] == "S")
                            if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "SellCancel")
                                c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["SellCancel"];
                    }
                    else
                    {
                        // Orders that are still live get the plain buy or sell colour of their
                        // side.
                        if ((string)c1FlexGrid[e.Row, "bs"] == "B")
                        {
                            if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "Buy")
                                c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["Buy"];
                        }
                        else if ((string)c1FlexGrid[e.Row, "bs"] == "S")
                        {
                            if (c1FlexGrid.Rows[e.Row].Style == null || c1FlexGrid.Rows[e.Row].Style.Name != "Sell")
                                c1FlexGrid.Rows[e.Row].Style = c1FlexGrid.Styles["Sell"];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from a lookup or conversion is logged and flushed. The paint
                // carries on, and the row keeps its previous style.
                Global.swLog.WriteLine("7301Money c1FlexGrid_OwnerDrawCell ERROR:" + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.Flush();
            }

        }


        private void BRIVATIX7301_Closed(object sender, EventArgs e)
        {
            // Removes the handlers added in Load. The shared table outlives this form.
            Global.OrderTable.RowChanged -= OrderTable_RowChanged;
            Global.OrderTable.TableNewRow -= OrderTable_TableNewRow;

            // DsOrderSum is global. It is disposed and nulled here, when no other order list window
            // (7301, 7301CD, 7301MONEY) is open, so that the next Load recreates it.
            if (Global.DsOrderSum != null && !BRIVATIX7301.IsOtherOrderListOpen(this))
            {
                Global.DsOrderSum.Dispose();
                Global.DsOrderSum = null;
            }

            // Clearing the field means that, if the account handler ran again, it would take its
            // first-call path and rebuild DvSum and the grid.
            if (DvSum != null)
            {
                DvSum.Dispose();
                DvSum = null;
            }
        }

        /// <summary>
        /// Handles only the 不刪 column. It maps the grid row to a DataRow through the DataSource
        /// DataView and keeps the 刪 marker in step. FlexGridClickOperation's batch cancel selects
        /// rows by [刪]='刪', so this marker decides which rows a cancel reaches.
        /// </summary>
        private void c1FlexGrid1_AfterEdit(object sender, RowColEventArgs e)
        {
            C1FlexGrid c1FlexGrid = (C1FlexGrid)sender;
            try
            {
                if (c1FlexGrid.Cols[e.Col].Name == "不刪")
                {
                    // DataIndex gives the row's position in the bound view. This line requires
                    // DataSource to be a DataView, and the surrounding catch logs the failure
                    // otherwise.
                    DataRow dr = ((DataView)(c1FlexGrid.DataSource))[c1FlexGrid.Rows[e.Row].DataIndex].Row;
                    // When checked, the 刪 marker is cleared, so the row is excluded from batch
                    // cancels.
                    if (Convert.ToBoolean(c1FlexGrid.Rows[e.Row][e.Col]))
                    {
                        if (dr["刪"].ToString() != "")
                        {
                            dr["刪"] = "";
                            // Commits the change at once, so the marker is not left as a pending
                            // edit on the row.
                            dr.AcceptChanges();
                        }
                    }
                    else if ((Int16)dr["orig_qty"] > (Int16)dr["change_qty"] + (Int16)dr["trade_qty"] || (Int16)dr["orig_qty2"] > (Int16)dr["change_qty2"] + (Int16)dr["trade_qty2"])
                    {
                        if (dr["刪"].ToString() != "刪")
                        {
                            dr["刪"] = "刪";
                            dr.AcceptChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("7301Money c1FlexGrid1_AfterEdit ERROR:" + ex.Message);
                Global.swLog.WriteLine(ex.StackTrace);
                Global.swLog.Flush();
            }

        }

        /// <summary>
        /// Creates the named row styles used by c1FlexGrid_OwnerDrawCell, then defines every column
        /// in a fixed order, trims the column count, applies the stored column settings and pins
        /// the action columns to the left. The Move calls and the resize address c1FlexGrid1
        /// directly, so the argument is expected to be that grid.
        /// </summary>
        public void ShowGrid(ref C1FlexGrid iptC1FlexGrid)
        {
            int index = -1;
            ////regional CellStyle
            iptC1FlexGrid.Styles["Highlight"].Clear();
            CellStyle cs = iptC1FlexGrid.Styles.Add("Highlight");
            // The Highlight style is cleared and defined again, with its text colour taken from
            // ColorSetting.
            cs.ForeColor = ColorSetting.Instance.OrderHighlight;

            cs = iptC1FlexGrid.Styles.Add("HighlightAlignLeft");
            cs.ForeColor = System.Drawing.Color.White;
            cs.BackColor = System.Drawing.Color.Gold;
            cs.TextAlign = TextAlignEnum.LeftCenter;

            cs = iptC1FlexGrid.Styles.Add("Buy");
            cs.BackColor =ColorSetting.Instance.ColorBF;
            // On a black background, the text colour switches to the configured price colour so
            // the text stays readable. The cancel and quote styles below use white for the same
            // case.
            if (cs.BackColor == Color.Black) cs.ForeColor = ColorSetting.Instance.ColorTopPrc;

            cs = iptC1FlexGrid.Styles.Add("Sell");
            cs.BackColor = ColorSetting.Instance.ColorSF;
            if (cs.BackColor == Color.Black ) cs.ForeColor = ColorSetting.Instance.ColorBtmPrc;

            cs = iptC1FlexGrid.Styles.Add("BuyCancel");
            cs.BackColor = ColorSetting.Instance.ColorBC;
            if (cs.BackColor == Color.Black) cs.ForeColor = Color.White;

            cs = iptC1FlexGrid.Styles.Add("SellCancel");
            cs.BackColor = ColorSetting.Instance.ColorSC;
            if (cs.BackColor == Color.Black) cs.ForeColor = Color.White;

            cs = iptC1FlexGrid.Styles.Add("Quote");
            cs.BackColor = ColorSetting.Instance.ColorQuote;
            if (cs.BackColor == Color.Black) cs.ForeColor = Color.White;

            cs = iptC1FlexGrid.Styles.Add("QuoteCancel");
            cs.BackColor = ColorSetting.Instance.ColorQuoteC;
            if (cs.BackColor == Color.Black) cs.ForeColor = Color.White;

            cs = iptC1FlexGrid.Styles.Add("Error");
            // Used by OwnerDrawCell for rows whose status is not one of the known values.
            cs.ForeColor = Color.Gray;
            cs.BackColor = Color.Gold;


            // Each block appends a column and then configures Cols[index]. index starts at -1, so
            // the first block sets up column 0. index counts configured columns apart from how
            // many columns the grid already had, and the count is trimmed to match at the end.
            iptC1FlexGrid.Cols.Add();
            index++;
            // Hidden check box column read by c1FlexGrid1_AfterEdit and by the cancel path of
            // FlexGridClickOperation, which returns without sending when the row's 不刪 cell is
            // checked.
            iptC1FlexGrid.Cols[index].Caption = "不刪";
            iptC1FlexGrid.Cols[index].Name = "不刪";
            iptC1FlexGrid.Cols[index].DataType = typeof(bool);
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].Visible = false;
            
            // The 刪, 追, 改 and 減 cells are filled from the OrderTable columns of the same names. A
            // cell whose text equals one of these words acts as a button in FG_MouseDown.
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "刪";
            iptC1FlexGrid.Cols[index].Name = "刪";
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "追"; 
            iptC1FlexGrid.Cols[index].Name = "追";
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "改"; 
            iptC1FlexGrid.Cols[index].Name = "改";
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "減"; 
            iptC1FlexGrid.Cols[index].Name = "減";
            iptC1FlexGrid.Cols[index].Width = 31;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;
            
            // A 2-pixel khaki divider that takes no data. It is always moved right after the
            // action columns and gets the focus.
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = ""; 
            iptC1FlexGrid.Cols[index].Name = "Separate";
            iptC1FlexGrid.Cols[index].Width = 2;
            iptC1FlexGrid.Cols[index].Visible = true;
            iptC1FlexGrid.Cols[index].Style = iptC1FlexGrid.Styles.Add("Separate");
            iptC1FlexGrid.Cols[index].Style.BackColor = Color.Khaki;
            iptC1FlexGrid.Cols[index].AllowEditing = false;
         
            
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "編號"; 
            iptC1FlexGrid.Cols[index].Name = "network_id";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "批號";
            iptC1FlexGrid.Cols[index].Name = "batch_no";
            // FlexGridClickOperation treats batch_no 0 as a single order and any other value as a
            // batch.
            iptC1FlexGrid.Cols[index].DataType = typeof(Int16);
            iptC1FlexGrid.Cols[index].Format = "####";
            iptC1FlexGrid.Cols[index].Width = 30;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "帳　號";
            iptC1FlexGrid.Cols[index].Name = "acno";
            iptC1FlexGrid.Cols[index].Width = 60;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "分帳";
            iptC1FlexGrid.Cols[index].Name = "sales_id";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;
            // Hidden by zero width rather than Visible, so the cell still exists for the
            // double-click order packet.
            if (!Global.Trader.isMultipleSalesId)
                iptC1FlexGrid.Cols[index].Width = 0;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "單號"; ;
            // The order number is the RowDic key and, with acno, selects a single order in
            // FlexGridClickOperation.
            iptC1FlexGrid.Cols[index].Name = "order_no";
            iptC1FlexGrid.Cols[index].Width = 60;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "網路單號";
            iptC1FlexGrid.Cols[index].Name = "secondary_orderid";
            iptC1FlexGrid.Cols[index].Width = 60;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "交易所"; 
            iptC1FlexGrid.Cols[index].Name = "exchange";
            iptC1FlexGrid.Cols[index].Width = 50;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "商品中文名稱"; 
            iptC1FlexGrid.Cols[index].Name = "CNFullName";
            iptC1FlexGrid.Cols[index].Width = 110;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "商　品　名　稱"; 
            iptC1FlexGrid.Cols[index].Name = "comm_full_name";
            iptC1FlexGrid.Cols[index].Width = 110;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "BS"; 
            iptC1FlexGrid.Cols[index].Name = "bs";
            iptC1FlexGrid.Cols[index].Width = 25;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "新平"; 
            iptC1FlexGrid.Cols[index].Name = "offset";
            iptC1FlexGrid.Cols[index].Width = 25;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "委託";
            iptC1FlexGrid.Cols[index].Name = "orig_qty";
            iptC1FlexGrid.Cols[index].DataType = typeof(Int32);
            iptC1FlexGrid.Cols[index].Format = "#,####";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "取消";
            iptC1FlexGrid.Cols[index].Name = "change_qty";
            iptC1FlexGrid.Cols[index].DataType = typeof(Int32);
            iptC1FlexGrid.Cols[index].Format = "#,####";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "成交";
            iptC1FlexGrid.Cols[index].Name = "trade_qty";
            iptC1FlexGrid.Cols[index].DataType = typeof(Int32);
            iptC1FlexGrid.Cols[index].Format = "#,####";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "待撮合";
            // Shows the left_qty expression column added in Load.
            iptC1FlexGrid.Cols[index].Name = "left_qty";
            iptC1FlexGrid.Cols[index].DataType = typeof(Int32);
            iptC1FlexGrid.Cols[index].Format = "#,####";
            iptC1FlexGrid.Cols[index].Width = 40;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "國外"; 
            iptC1FlexGrid.Cols[index].Name = "is_foreign";
            iptC1FlexGrid.Cols[index].DataType = typeof(bool);
            iptC1FlexGrid.Cols[index].Width = 30;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;
            iptC1FlexGrid.Cols[index].AllowSorting = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "委託價格";
            iptC1FlexGrid.Cols[index].Name = "price";
            iptC1FlexGrid.Cols[index].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[index].Format = "#####0.#####";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;


            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "改價前價格";
            iptC1FlexGrid.Cols[index].Name = "改價前價格";
            iptC1FlexGrid.Cols[index].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[index].Format = "#####0.#####";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;


            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "停損價格"; 
            iptC1FlexGrid.Cols[index].Name = "stop_price";
            iptC1FlexGrid.Cols[index].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[index].Format = "#####0.#####";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "成交價格"; 
            iptC1FlexGrid.Cols[index].Name = "trade_price";
            iptC1FlexGrid.Cols[index].DataType = typeof(decimal);
            iptC1FlexGrid.Cols[index].Format = "#####0.#####";
            iptC1FlexGrid.Cols[index].Width = 55;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            // These three columns are created only for foreign traders, so code that looks them up
            // by name must run only in that case.
            if (Global.isForeignTrader)
            {
                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "實際委託"; 
                iptC1FlexGrid.Cols[index].Name = "adjust_prc";
                iptC1FlexGrid.Cols[index].DataType = typeof(string);
                iptC1FlexGrid.Cols[index].Format = "#####0.#####";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "實際停損"; 
                iptC1FlexGrid.Cols[index].Name = "adjust_stopprc";
                iptC1FlexGrid.Cols[index].DataType = typeof(string);
                iptC1FlexGrid.Cols[index].Format = "#####0.#####";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "實際成交"; 
                iptC1FlexGrid.Cols[index].Name = "adjust_lastprc";
                iptC1FlexGrid.Cols[index].DataType = typeof(string);
                iptC1FlexGrid.Cols[index].Format = "#####0.#####";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;
            }

            // Hidden, per-column editable check box column. It is toggled for all rows by
            // Remark_CheckedChanged.
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "備註";
            iptC1FlexGrid.Cols[index].Name = "Remark";
            iptC1FlexGrid.Cols[index].DataType = typeof(bool);
            iptC1FlexGrid.Cols[index].Width = 30;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = true;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
            iptC1FlexGrid.Cols[index].Visible = false;

            // BRIVATIX7301_Resize stretches this column to the right edge.
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "狀　態";
            iptC1FlexGrid.Cols[index].Name = "status";
            iptC1FlexGrid.Cols[index].Width = 50;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "處理狀態";
            iptC1FlexGrid.Cols[index].Name = "proc_status";
            iptC1FlexGrid.Cols[index].Width = 80;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "委託時間"; 
            iptC1FlexGrid.Cols[index].Name = "order_date";
            iptC1FlexGrid.Cols[index].DataType = typeof(DateTime);
            // The setting is read only while the columns are built, so a change takes effect the
            // next time ShowGrid runs.
            if (Global.MainFrmSettig.GetSettingItem<bool>("委成回顯示毫秒", false))
            {
                iptC1FlexGrid.Cols[index].Format = "HH:mm:ss.fff";
                iptC1FlexGrid.Cols[index].Width = 150;
            }
            else
            {
                iptC1FlexGrid.Cols[index].Format = "HH:mm:ss";
                iptC1FlexGrid.Cols[index].Width = 50;
            }
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            // Checked by the cancel path when Global.Trader.Key is "Legal", to ask before
            // cancelling an order not placed from this machine.
            iptC1FlexGrid.Cols[index].Caption = "本機";
            iptC1FlexGrid.Cols[index].Name = "本機";
            iptC1FlexGrid.Cols[index].DataType = typeof(bool);
            iptC1FlexGrid.Cols[index].Width = 30;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;
            iptC1FlexGrid.Cols[index].AllowSorting = false;
           
            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Caption = "ListID";
            iptC1FlexGrid.Cols[index].Name = "ListID";
            iptC1FlexGrid.Cols[index].DataType = typeof(string);
            iptC1FlexGrid.Cols[index].Width = 80;
            iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.LeftCenter;
            iptC1FlexGrid.Cols[index].AllowEditing = false;        

            // Second-leg columns for market makers. OwnerDrawCell reads the *_qty2 cells for quote
            // rows.
            if (Global.Trader.isMarketMaket)
            {
                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "委託2"; 
                iptC1FlexGrid.Cols[index].Name = "orig_qty2";
                iptC1FlexGrid.Cols[index].DataType = typeof(Int32);
                iptC1FlexGrid.Cols[index].Format = "#,####";
                iptC1FlexGrid.Cols[index].Width = 40;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "取消2"; 
                iptC1FlexGrid.Cols[index].Name = "change_qty2";
                iptC1FlexGrid.Cols[index].DataType = typeof(Int32);
                iptC1FlexGrid.Cols[index].Format = "#,####";
                iptC1FlexGrid.Cols[index].Width = 40;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "成交2";
                iptC1FlexGrid.Cols[index].Name = "trade_qty2";
                iptC1FlexGrid.Cols[index].DataType = typeof(Int32);
                iptC1FlexGrid.Cols[index].Format = "#,####";
                iptC1FlexGrid.Cols[index].Width = 40;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "委託價格2"; 
                iptC1FlexGrid.Cols[index].Name = "price2";
                iptC1FlexGrid.Cols[index].DataType = typeof(double);
                iptC1FlexGrid.Cols[index].Format = "#####0.#####";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;


            }

            iptC1FlexGrid.Cols.Add();
            index++;
            // Hidden. comm_type drives the quote colouring in OwnerDrawCell, and Sym feeds the
            // double-click order packet.
            iptC1FlexGrid.Cols[index].Name = "comm_type";
            iptC1FlexGrid.Cols[index].Visible = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            iptC1FlexGrid.Cols.Add();
            index++;
            iptC1FlexGrid.Cols[index].Name = "Sym";
            iptC1FlexGrid.Cols[index].Visible = false;
            iptC1FlexGrid.Cols[index].AllowEditing = false;

            //20110907 依客戶需求加入兩欄位
            if (Global.IsCheckOpenCloseAmount)
            {
                // Three extra columns, added only when Global.IsCheckOpenCloseAmount is set.
                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "IsFill";
                iptC1FlexGrid.Cols[index].Name = "IsFill";
                iptC1FlexGrid.Cols[index].Width = 30;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.CenterCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "order_premium";
                iptC1FlexGrid.Cols[index].Name = "order_premium";
                iptC1FlexGrid.Cols[index].DataType = typeof(double);
                iptC1FlexGrid.Cols[index].Format = "###0.##";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

                iptC1FlexGrid.Cols.Add();
                index++;
                iptC1FlexGrid.Cols[index].Caption = "order_im";
                iptC1FlexGrid.Cols[index].Name = "order_im";
                iptC1FlexGrid.Cols[index].DataType = typeof(double);
                iptC1FlexGrid.Cols[index].Format = "###0.##";
                iptC1FlexGrid.Cols[index].Width = 50;
                iptC1FlexGrid.Cols[index].TextAlign = TextAlignEnum.RightCenter;
                iptC1FlexGrid.Cols[index].AllowEditing = false;

            }


            //欄位數目設為實際建立的欄數
            iptC1FlexGrid.Cols.Count = ++index;

            //標題置中
            for (int i = 0; i < index; i++)
            {
                // The preceding ++index turns the last index into a count. For example, 30
                // configured columns leave index at 29, so Cols.Count becomes 30, any extra
                // columns are dropped, and this loop centres headers 0 to 29.
                iptC1FlexGrid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            //套用欄位設定
            TChangeStyleForm objColSet = new TChangeStyleForm(iptC1FlexGrid, false);
            // Applies the stored column settings after every column exists. The action column
            // moves below run afterwards, so they override any stored position for those columns.
            objColSet.ModifyField();
            if (!Global.isForeignTrader)
            {
                // These columns are always created, and are hidden here for traders who are not
                // foreign.
                iptC1FlexGrid.Cols["exchange"].Visible = false;
                iptC1FlexGrid.Cols["stop_price"].Visible = false;
                iptC1FlexGrid.Cols["is_foreign"].Visible = false;
            }
            // Packs the visible action columns from position 0 in a fixed order. For example, with
            // 不刪 hidden and the other four visible: 刪 goes to 0, 追 to 1, 改 to 2, 減 to 3, and
            // Separate to 4.
            int currentIndex = 0;
            if (c1FlexGrid1.Cols["不刪"].Visible)
                c1FlexGrid1.Cols["不刪"].Move(currentIndex++);
            if (c1FlexGrid1.Cols["刪"].Visible)
                c1FlexGrid1.Cols["刪"].Move(currentIndex++);
            if (c1FlexGrid1.Cols["追"].Visible)
                c1FlexGrid1.Cols["追"].Move(currentIndex++);
            if (c1FlexGrid1.Cols["改"].Visible)
                c1FlexGrid1.Cols["改"].Move(currentIndex++);
            if (c1FlexGrid1.Cols["減"].Visible)
                c1FlexGrid1.Cols["減"].Move(currentIndex++);


            // Separate is moved whether or not it is visible, right after the last visible action
            // column.
            c1FlexGrid1.Cols["Separate"].Move(currentIndex++);

            //觸發Resize事件至剛好符合圖層尺寸
            BRIVATIX7301_Resize(this, EventArgs.Empty);
            
            //讓焦點移到分隔欄位上
            iptC1FlexGrid.Col = iptC1FlexGrid.Cols["Separate"].Index;

            //外觀修飾
            iptC1FlexGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            // ShowGrid runs only while DvSum is null, so this handler is normally added once per
            // grid build. Another call would subscribe it a second time.
            iptC1FlexGrid.OwnerDrawCell += c1FlexGrid_OwnerDrawCell;
        }   
     
        /// <summary>
        /// Opens the column settings dialog modally, then pins the action columns and Separate to
        /// the left again in the same order as ShowGrid. The callers then run BRIVATIX7301_Resize.
        /// </summary>
        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            TChangeStyleForm objColSet = new TChangeStyleForm(c1FlexGrid1, false);
            objColSet.ShowDialog();

            int currentIndex = 0;
            if (c1FlexGrid1.Cols["不刪"].Visible)
                c1FlexGrid1.Cols["不刪"].Move(currentIndex++);
            if (c1FlexGrid1.Cols["刪"].Visible)
                c1FlexGrid1.Cols["刪"].Move(currentIndex++);
            if (c1FlexGrid1.Cols["追"].Visible)
                c1FlexGrid1.Cols["追"].Move(currentIndex++);
            if (c1FlexGrid1.Cols["改"].Visible)
                c1FlexGrid1.Cols["改"].Move(currentIndex++);
            if (c1FlexGrid1.Cols["減"].Visible)
                c1FlexGrid1.Cols["減"].Move(currentIndex++);


            c1FlexGrid1.Cols["Separate"].Move(currentIndex++);
            //讓焦點移到分隔欄位上
            c1FlexGrid1.Col = c1FlexGrid1.Cols["Separate"].Index;
        }

        /// <summary>
        /// Grid的滑鼠點擊判斷用
        /// </summary>
        private void FlexGridClickOperation(C1FlexGrid iptC1FlexGrid, int row, int col)
        {
            // The clicked cell's text chooses the action. 追, 改 and 減 have their own paths, and any
            // other text, including text from a non-action column, takes the cancel path.
            string fireBy = (iptC1FlexGrid[row, col] ?? "").ToString();//判斷觸發來源
            ChangeConfirm objChangeConfirm = null;
            Order.YOrder objOrder;
            string rowColString;

            // batch_no 0 means a single order, selected by account and order number. Single quotes
            // are doubled for the DataTable expression, so O'1 becomes 'O''1'.
            if (Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) == 0)
            {
                objOrder = new Order.YOrder();
                rowColString = "[acno]='" + iptC1FlexGrid[row, "acno"].ToString().Replace("'", "''") + "' and [order_no]='" + iptC1FlexGrid[row, "order_no"].ToString().Replace("'", "''") + "'";
            }
            else
            {
                string tmpStr;
                // For a batch, the rows with the same batch_no whose marker column holds the
                // action word are selected.
                switch (fireBy)
                {
                    case "追":
                        // The += increments the shared counter and passes the new value. For
                        // example, 41 becomes 42, and 42 is given to the new YOrder.
                        objOrder = new Order.YOrder(Global.batch_no_seq += 1);
                        tmpStr = "[追]";
                        rowColString = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and " + tmpStr + "='" + fireBy + "'";
                        break;
                    case "改":
                        objOrder = new Order.YOrder(Global.batch_no_seq += 1);
                        tmpStr = "[改]";
                        rowColString = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and " + tmpStr + "='" + fireBy + "'";
                        break;
                    case "減":
                        if (lib.ConvertSafe<bool>(iptC1FlexGrid[row, "is_foreign"]))
                            objOrder = new Order.YOrder(Global.batch_no_seq += 1);
                        else
                            objOrder = new Order.YOrder();//國內不支援不同批號的改單
                        tmpStr = "[減]";
                        rowColString = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and " + tmpStr + "='" + fireBy + "'";
                        break;
                    default:
                        objOrder = new Order.YOrder();
                        tmpStr = "[刪]";
                        // A batch cancel reaches only the rows marked 刪='刪', the marker kept by
                        // c1FlexGrid1_AfterEdit.
                        rowColString = "[batch_no]=" + Convert.ToInt16(iptC1FlexGrid[row, "batch_no"]) + " and " + tmpStr + "='刪'";
                        break;
                }
            }

            // If the exchange cell is null or is_foreign is not a bool, both fields fall back to
            // "" and false, even when the first assignment succeeded.
            try
            {
                objOrder.Exchange = iptC1FlexGrid[row, "exchange"].ToString();
                objOrder.IsForeign = (bool)iptC1FlexGrid[row, "is_foreign"];
            }
            catch
            {
                objOrder.Exchange = "";
                objOrder.IsForeign = false;
            }
            int cancelBalance;
            DataRow[] dr;
            int dr_counts;
            switch (fireBy)
            {
                case "減":
                    // The reduce needs confirmation. Cancelling the dialog skips all sends but
                    // still reaches WriteNetworkId and the disposal below.
                    objChangeConfirm = new ChangeConfirm(fireBy, iptC1FlexGrid[row, "comm_full_name"], iptC1FlexGrid[row, "bs"], this);
                    if (objChangeConfirm.ShowDialog(this) != DialogResult.OK)
                        break;
                    objOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.減量;
                    // The same objOrder is refilled from each selected row and sent once per row.
                    // Rows are taken largest orig_qty first.
                    dr = Global.OrderTable.Select(rowColString, "orig_qty DESC");
                    dr_counts = 0;
                    while (dr_counts < dr.Length)
                    {
                        DataRow tmpBankItem = dr[dr_counts];
                        if (!tmpBankItem["order_no"].ToString().StartsWith("!"))
                        {
                            objOrder.ListID = tmpBankItem["ListID"].ToString();
                            objOrder.Account = tmpBankItem["acno"].ToString();
                            objOrder.SalesID = tmpBankItem["sales_id"] == DBNull.Value ? null : tmpBankItem["sales_id"].ToString();
                            objOrder.OrderNo = tmpBankItem["order_no"].ToString();
                            objOrder.SecondaryOrderNo = tmpBankItem["secondary_orderid"].ToString();
                            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref objOrder);
                            // For 減, the confirm dialog's textBox_Price carries the quantity, not
                            // a price. Text that is no unsigned 16-bit number stops the reduce
                            // without sending.
                            ushort reduceQty;
                            if (!UInt16.TryParse(objChangeConfirm.textBox_Price.Text.Trim(), out reduceQty))
                                break;
                            objOrder.OrdQty = reduceQty;
                            // Each send gets a new network id. A foreign order repeats the same id
                            // in ClOrdID2.
                            objOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                            if (Convert.ToBoolean(tmpBankItem["is_foreign"]))
                                objOrder.ClOrdID2 = objOrder.ClOrdID;
                            objOrder.SendOrder();
                        }
                        dr_counts++;
                    }
                    break;
                // 追 and 改 both send a price change. Each row is resent for its own open remainder
                // at the price from the dialog.
                case "追":
                case "改":
                    objChangeConfirm = new ChangeConfirm(fireBy, iptC1FlexGrid[row, "comm_full_name"], iptC1FlexGrid[row, "bs"], this);
                    if (objChangeConfirm.ShowDialog(this) != DialogResult.OK)
                        break;
                    objOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.改價;
                    dr = Global.OrderTable.Select(rowColString, "orig_qty DESC");
                    dr_counts = 0;
                    while (dr_counts < dr.Length)
                    {
                        DataRow tmpBankItem = dr[dr_counts];
                        if (!tmpBankItem["order_no"].ToString().StartsWith("!"))
                        {
                            // For example, orig 10, change 2 and trade 3 give 5, so 5 lots are
                            // repriced. Rows with 0 or less are skipped.
                            cancelBalance = Convert.ToInt16(tmpBankItem["orig_qty"]) - Convert.ToInt16(tmpBankItem["change_qty"]) - Convert.ToInt16(tmpBankItem["trade_qty"]);
                            if (cancelBalance > 0)
                            {
                                objOrder.ListID = tmpBankItem["ListID"].ToString();
                                objOrder.Account = tmpBankItem["acno"].ToString();
                                objOrder.SalesID = tmpBankItem["sales_id"] == DBNull.Value ? null : tmpBankItem["sales_id"].ToString();
                                objOrder.OrderNo = tmpBankItem["order_no"].ToString();
                                objOrder.SecondaryOrderNo = tmpBankItem["secondary_orderid"].ToString();
                                BRIVATIXOrderLib.GetYOrderFromDtOrder(ref objOrder);
                                objOrder.Price = objChangeConfirm.textBox_Price.Text.Trim();
                                // Empty price text turns the change into a market IOC order. Any
                                // other text is sent as a limit price.
                                if (objChangeConfirm.textBox_Price.Text == "")
                                {
                                    objOrder.Limit = Order.YOrder.LimitEnum.市價;
                                    objOrder.TmInForce = Order.YOrder.TmInForceEnum.IOC;
                                }
                                else
                                    objOrder.Limit = Order.YOrder.LimitEnum.限價;
                                objOrder.OrdQty = Convert.ToUInt16(cancelBalance);
                                objOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                                // Unlike the reduce path, both ids get separate new network ids
                                // here.
                                objOrder.ClOrdID2 = BRIVATIXOrderLib.GetNetworkId();
                                objOrder.SendOrder();
                            }
                        }
                        dr_counts++;
                    }
                    break;
                default:
                    // A row marked 不刪 returns without sending anything.
                    if (Convert.ToBoolean(iptC1FlexGrid[row, "不刪"]))
                        return;
                    // The confirmation is shown only when the personal ConfirmCancel setting is
                    // on. Its text shows the product, order number and secondary order id.
                    if (Global.PersonalSetting.ConfirmCancel)//確認刪除用Messagebox
                    {
                        objChangeConfirm = new ChangeConfirm(fireBy, iptC1FlexGrid[row, "comm_full_name"] + "\r\n單號 : " + iptC1FlexGrid[row, "order_no"] + "\r\n委託號 : " + iptC1FlexGrid[row, "secondary_orderid"] + "\r\n", iptC1FlexGrid[row, "bs"], this);
                        if (objChangeConfirm.ShowDialog(this) != DialogResult.OK)
                            break;
                    }

                    //非本機刪單確認
                    if (Global.Trader.Key == "Legal")
                    {
                        // Asks only when the row's 本機 cell is false. Answering No returns without
                        // sending.
                        if (!Convert.ToBoolean(iptC1FlexGrid[row, "本機"]))
                        {
                            if (MessageBox.Show("注意!! 非本機委託是否刪單", "請確認", MessageBoxButtons.YesNo) == DialogResult.No)
                                return;
                        }
                    }
                    objOrder.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
                    dr = Global.OrderTable.Select(rowColString, "orig_qty DESC");
                    dr_counts = 0;
                    // Rows in a working status are sent a cancel. Any other row is not sent, and
                    // may be closed locally by the branch below.
                    while (dr_counts < dr.Length)
                    {
                        DataRow tmpOBJ = dr[dr_counts];
                        if (tmpOBJ["status"].ToString() == "等待委託" || tmpOBJ["status"].ToString() == "委託" || tmpOBJ["status"].ToString() == "部份成交" || tmpOBJ["status"].ToString() == "減量")
                        {
                            objOrder.ListID = tmpOBJ["ListID"].ToString();
                            objOrder.Account = tmpOBJ["acno"].ToString();
                            objOrder.SalesID = tmpOBJ["sales_id"] == DBNull.Value ? null : tmpOBJ["sales_id"].ToString();
                            objOrder.OrderNo = tmpOBJ["order_no"].ToString();
                            objOrder.SecondaryOrderNo = tmpOBJ["secondary_orderid"].ToString();
                            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref objOrder);
                            objOrder.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                            objOrder.SendOrder();
                        }
                        else
                        {
                            // For example, a row with trade_qty 0 and an empty status sent 75
                            // seconds ago passes, because 75 > 60. The same row at 30 seconds does
                            // not. A row with any status and no trades passes at once.
                            if (Convert.ToInt16(tmpOBJ["trade_qty"]) <= 0 && (tmpOBJ["status"].ToString()!= string.Empty || System.DateTime.Now.Subtract(Convert.ToDateTime(tmpOBJ["order_date"])).TotalSeconds > 60))
                            {
                                //狀態已非等待中，或送出超過60秒仍無回報，視為委託已失效，將單量設為取消
                                tmpOBJ["change_qty"] = tmpOBJ["orig_qty"];
                                if (tmpOBJ["comm_type"].ToString() == "P" || tmpOBJ["comm_type"].ToString() == "Q")
                                    tmpOBJ["change_qty2"] = tmpOBJ["orig_qty2"];
                                // After the local cancel, the row's description, the shared
                                // summary table and, when IsUpdateDBEachTime is set, the database
                                // timer are updated.
                                ThreadCallBack.UpdateDataRowDesc(tmpOBJ);
                                if (Global.DsOrderSum != null)
                                {
                                    DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], tmpOBJ);
                                }
                                if (Global.IsUpdateDBEachTime)
                                    Global.timerUpdateDB.Start();
                            }
                        }
                        dr_counts++;
                    };
                    break;
            }
            // Runs after every switch path that ends in break, including a cancelled dialog. The
            // early returns above skip it.
            BRIVATIXOrderLib.WriteNetworkId();
            if (objChangeConfirm != null)
            {
                objChangeConfirm.Dispose();
                objChangeConfirm = null;
            }
            objOrder = null;
        }

        private void c1FlexGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            // Forwards to FG_MouseDown with this grid.
            FG_MouseDown(c1FlexGrid1, e);
        }


        private void FG_MouseDown(C1FlexGrid fg, MouseEventArgs e)
        {
            // Presses outside any cell are ignored, as are rows whose BS cell is null.
            HitTestInfo hti = fg.HitTest(e.X, e.Y);
            if (hti.Row < 0 || hti.Column < 0)
            {
                return;
            }
            if (fg[hti.Row, "BS"] == null)
                return;
            if (e.Button == MouseButtons.Left)//點被選取的註碼變換狀態
            {
                //滑鼠點下 刪除欄位 或 委託表集合訊息 觸發事件
                if (hti.Row >= fg.Rows.Fixed && hti.Column >= fg.Cols.Fixed)
                {
                    // With IsSelectOrderExecCancel on, a press on any column but 不刪 runs the
                    // operation. On a non-action column the clicked text leads to the cancel path.
                    // With it off, only cells reading 刪, 追, 改 or 減 act.
                    if ((Global.PersonalSetting.IsSelectOrderExecCancel && fg.Cols[hti.Column].Name != "不刪")
                        || (fg[hti.Row, hti.Column] != null && (fg[hti.Row, hti.Column].ToString() == "刪" || fg[hti.Row, hti.Column].ToString() == "追" || fg[hti.Row, hti.Column].ToString() == "改" || fg[hti.Row, hti.Column].ToString() == "減")))
                        FlexGridClickOperation(fg, hti.Row, hti.Column);
                }
                //滑鼠點擊在Column.Name=備註欄位
                if (fg[hti.Row, hti.Column] != null)
                    if (hti.Row == fg.Cols.Fixed && fg[hti.Row, hti.Column].ToString() == "備註")
                        Remark_CheckedChanged(fg);
            }
            else //右鍵
            {
                // Any other button opens BRIVATIX7301AVG as a modal dialog over the grid. It needs
                // at least one selected row, and a press on the header row is ignored.
                if (fg.Rows.Selected.Count == 0)//尚未點選
                    return;
                if (hti.Row == 0)//明細名稱
                    return;
                Form objFrmBase = new BRIVATIX7301AVG(fg);
                objFrmBase.StartPosition = FormStartPosition.CenterParent;
                objFrmBase.ShowDialog();
            }
        }

        /// <summary>
        /// 備註點擊做的事
        /// </summary>
        private void Remark_CheckedChanged(C1FlexGrid sender)
        {
            // Does nothing while the grid has no DataSource. Otherwise it flips remarkChecked once
            // and writes that same value into every data row.
            if (sender.DataSource != null)
            {
                remarkChecked = !remarkChecked;
                for (int i = sender.Rows.Fixed; i < sender.Rows.Count; i++)
                {
                    sender[i, "Remark"] = remarkChecked;
                }
            }
        }

        /// <summary>
        /// 右鍵命令
        /// </summary>
        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            // Handles only menus opened from a C1FlexGrid, matched by the type's name. Only 欄位設定
            // is handled here, and every other item goes to the base class.
            if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
            {
                string MenuCaption = ((MenuItem)sender).Text;
                switch (MenuCaption)
                {
                    case "欄位設定"://呼叫右鍵選項
                        btnChangeStyle_Click(null, null);
                        //強制移動欄位位置
                        BRIVATIX7301_Resize(this, EventArgs.Empty);
                        break;
                    default:
                        base.OnContactMenuClick(sender, e);
                        break;
                }
            }
            else
                base.OnContactMenuClick(sender, e);
        }

        /// <summary>
        /// 點選按鈕輸出報表
        /// </summary>
        private void but_EX_Click(object sender, EventArgs e)
        {
            // Writes the whole grid to a CSV file named after the report.
            TBrivatixForm.SaveGridToCsvFile(c1FlexGrid1, "委託回報表");
        }

        /// <summary>
        /// 全刪按鈕邏輯撰寫用
        /// </summary>
        private void but_Dvc_Click(object sender, EventArgs e)
        {
            if (isCancelAllClick)
                return;
            isCancelAllClick = true;
            CancelAll cancelAll = new CancelAll();
            // Cancels for the accounts of the current WhereAccount filter, not only the rows shown
            // in the grid.
            cancelAll.DoCancelAll(this.UcGroupAccount.WhereAccount, 0);
            c1FlexGrid1.Focus();
            isCancelAllClick = false;
        }

        /// <summary>
        /// 回復預設值
        /// </summary>
        public override void TitleBarButton_Default()
        {
            // Passes true so that all three setting items are reset to their default values.
            SettingInit(true);
        }

        /// <summary>
        /// 按下輸出報表
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            // Title bar Button1 is registered as 報表 in SettingInit.
            but_EX_Click(null, null);
        }

        /// <summary>
        /// 按下開啟欄位設定
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            // Title bar Button2 is registered as 欄位 in SettingInit. The resize after it stretches
            // the status column again.
            btnChangeStyle_Click(null, null);
            BRIVATIX7301_Resize(this, EventArgs.Empty);
        }

        /// <summary>
        /// 委託明細設定更新處理
        /// </summary>
        public override void TitleBarButton_SettingChange()
        {
            // BRIVATIX7301_Resize ignores its arguments, so passing nulls is enough.
            BRIVATIX7301_Resize(null, null);
        }

        /// <summary>
        /// 拖曳事件
        /// </summary>
        public override void FlexGrid_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            // After a column is dragged, the column settings are read back from the grid and
            // saved, so ModifyField restores the new order next time.
            TChangeStyleForm objSetGrid = new TChangeStyleForm((C1FlexGrid)sender, false);
            objSetGrid.UpdateTableByGrid();
            objSetGrid.SaveColumnSetting();
        }

        /// <summary>
        /// 將狀態欄寬度延伸至右邊界
        /// </summary>
        private void BRIVATIX7301_Resize(object sender, EventArgs e)
        {
            // Moves status to the last position so that its Left shows where the last column
            // starts, sets the width that fills the rest of the client area, then moves it back.
            // For example, a client width of 784, a Left of 700 and a ScrollableRectangle.Y of 0
            // give a width of 84.
            if (c1FlexGrid1.Cols.Contains("status") && c1FlexGrid1.Cols["status"].Visible)
            {
                int statusIndex = c1FlexGrid1.Cols["status"].Index;
                c1FlexGrid1.Cols["status"].Move(c1FlexGrid1.Cols.Count - 1);
                c1FlexGrid1.Cols["status"].Width = c1FlexGrid1.ClientSize.Width - c1FlexGrid1.Cols["status"].Left - c1FlexGrid1.ScrollableRectangle.Y;
                c1FlexGrid1.Cols["status"].Move(statusIndex);
            }
        }


        /// <summary>
        /// 初始化設定
        /// </summary>
        /// <param name="setDefault"></param>
        private void SettingInit(bool setDefault)
        {
            // Registers the two title bar buttons and the double-click switch. setDefault decides
            // whether stored values are overwritten.
            InitSettingItem("Button1", "報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
            InitSettingItem("Bool", "雙擊帶下單", "是", "true", setDefault);
        }

        /// <summary>
        /// 雙擊帶出下單畫面
        /// </summary>
        private void c1FlexGrid1_DoubleClick(object sender, EventArgs e)
        {
            // Only when the 雙擊帶下單 setting is on. The current row's Sym, acno and sales_id are
            // handed to Copy7205 in a message packet. A null cell, such as on a header row, throws
            // and is logged through Logger.TraceLog.
            if (!this.GetSettingItem<bool>("雙擊帶下單"))
                return;
            try
            {
                TMessagePacket packet = new TMessagePacket();
                packet.Symbol = c1FlexGrid1[c1FlexGrid1.Row, "Sym"].ToString();
                packet.Account = c1FlexGrid1[c1FlexGrid1.Row, "acno"].ToString();
                packet.Sales = c1FlexGrid1[c1FlexGrid1.Row, "sales_id"].ToString();

                BRIVATIX72052 frm = Global.frmMain.Copy7205(packet, null);
                if (frm.IsHandleCreated)
                {
                    // Places the new window starting at this form's horizontal middle, raised by a
                    // quarter of its own height. For example, Left 100 and Width 800 give 500.
                    frm.Left = this.Left + this.Width / 2;
                    frm.Top = this.Top - frm.Height / 4;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(ex);
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)//對應右上小按鈕作用
        {
            // The small button at the top right runs the same handler as the title bar's first
            // small button.
            btn右上小框按鈕1_Click(null);
        }
    }
}
