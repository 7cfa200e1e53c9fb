/*
 * Shows one account's option chain for a single commodity and month, with call columns left of the
 * strike column and put columns right of it. For each strike it computes implied volatility,
 * Greeks, position-weighted Greeks and suggested lot adjustments. On Load the form checks its
 * constructor fields and binds the grid to a strike-sorted view of the shared quote table. It then
 * builds the columns, caches their positions in the col_ fields and runs timer1_Tick once.
 * timer1_Tick reads futures prices from Global.Ds and open positions from Global.OIReport, writes
 * its results back into the bound rows and refreshes the grid, which owner-draws empty or zero
 * results as "--". targetGamma and targetDelta, set by the two shift buttons, persist across
 * recomputes. A left click on a row hands that row's adjustment lots to a BRIVATIX7201 window as
 * an order message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
	/// <summary>
	/// BRIVATIX7410 的摘要說明。
	/// 選擇權報價表：
	/// Gamma, Delta, Theta, Vega
	/// Implied Volatility
	/// Synthetic Buying/Short = StrikePrice + Option(c).Price - Option(p).Price
	/// Arbitrage Spread = FutTrans.Price - Synthetic;
	/// </summary>
	public class BRIVATIX7410 : BRIVATIX.TBrivatixForm
	{
		/// <summary>
		/// Account used to filter positions from Global.OIReport and stamped on outgoing order
		/// messages; Load closes the form if it, com or month is null.
		/// </summary>
		public string acnt;
		public string com;
		public string month;
		/// <summary>
		/// Days added to the remaining day count before it is divided by workDay in CalDueDay.
		/// </summary>
		public int shiftDueDay;
		public int workDay;
		/// <summary>
		/// A call position's Greeks count toward the header totals only when the call's traded
		/// price exceeds this value; p_filter plays the same role for puts. Neither affects the
		/// per-row columns.
		/// </summary>
		public double c_filter;
		public double p_filter;
		/// <summary>
		/// Bound to DvOptionQuote, so values written into the view's rows in timer1_Tick appear
		/// here after Refresh.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid OptionQuoteGrid;

		// define column index
		private int col_StrikePrice;
		/// <summary>
		/// Cached grid column positions filled by SyncColIndex and compared against e.Col in
		/// OptionQuoteGrid_OwnerDrawCell. They go stale if columns move without SyncColIndex
		/// running again.
		/// </summary>
		private int col_C_Price;
		private int col_P_Price;
		private int col_C_Gamma;
		private int col_C_Delta;
		private int col_C_Vega;
		private int col_C_Theta;
		private int col_C_TGamma;
		private int col_C_TDelta;
		private int col_C_TVega;
		private int col_C_TTheta;
		private int col_C_IMV;
		private int col_C_TPrice;
		private int col_C_OILots;
		private int col_C_OIBS;
		private int col_C_ShiftLots;
		private int col_P_Gamma;
		private int col_P_Delta;
		private int col_P_Vega;
		private int col_P_Theta;
		private int col_P_TGamma;
		private int col_P_TDelta;
		private int col_P_TVega;
		private int col_P_TTheta;
		private int col_P_IMV;
		private int col_P_TPrice;
		private int col_P_OILots;
		private int col_P_OIBS;
		private int col_P_ShiftLots;
		/// <summary>
		/// Position of the CPPrice (call plus put) column.
		/// </summary>
		private int col_CP_Price;
		/// <summary>
		/// Per-lot targets: each holds the number typed into its box divided by 50. The shift
		/// buttons keep at most one of the pair nonzero; while both are 0, timer1_Tick does not
		/// write the ShiftLots columns.
		/// </summary>
		double targetGamma = 0d;
		double targetDelta = 0d;

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label lbl_DueDay;

		private System.Windows.Forms.Panel Option_Panel;
		private System.Windows.Forms.Button but_Ex;

		// Define DataView
		DataView DvOptionQuote;
		/// <summary>
		/// Rebuilt for every strike and side inside timer1_Tick to look up the position held at
		/// that strike.
		/// </summary>
		DataView DvOIReport;
		private System.Windows.Forms.ContextMenu contextMenu1;
		/// <summary>
		/// Its Tick handler is also called directly after load, after the shift buttons and from
		/// the update button.
		/// </summary>
		private System.Windows.Forms.Timer timer1;

		private System.Windows.Forms.Label lb_future_price;

		/// <summary>
		/// Order entry window shared across grid clicks; it is created on first use and again
		/// whenever the previous one has been disposed.
		/// </summary>
		BRIVATIX7201 Frm7201 = null;
		private System.Windows.Forms.Label lb_total_gamma;
		private System.Windows.Forms.Label lb_total_delta;
		private System.Windows.Forms.Label lb_total_vega;
		private System.Windows.Forms.Label lb_total_theta;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btn_gamma_shift;
		private System.Windows.Forms.TextBox tb_gamma_shift;
		private System.Windows.Forms.Button btn_delta_shift;
		private System.Windows.Forms.TextBox tb_delta_shift;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btn_update_grid;
		private System.Windows.Forms.Label lb_info;
		private System.Windows.Forms.Button btnSetting;
		private ContextMenu contextMenu2;
		
		/// <summary>
		/// Forwards to the base form's settings handler with no argument.
		/// </summary>
		private void btnSetting_Click(object sender, EventArgs e)
		{
			btn右上小框按鈕1_Click(null);
		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initialize
		/// </summary>
		public BRIVATIX7410(string acnt, string com, string month, int shiftday, int workday, double c_filter, double p_filter)
		{
			// Set ahead of InitializeComponent and the grid setup that follows.
			Is顯示右上小框 = false;
			InitializeComponent();
			// Hooks the base form's grid handling to OptionQuoteGrid, with contextMenu2 as its
			// menu.
			AddFlexGridEvent(OptionQuoteGrid, null, this.contextMenu2);
			this.acnt = acnt;
			this.com = com;
			this.month = month;
			this.shiftDueDay = shiftday;
			this.workDay = workday;
			this.c_filter = c_filter;
			this.p_filter = p_filter;

			// Header text combines the account with the commodity code and month written back to
			// back.
			lb_info.Text = "帳號：" + acnt + " , 商品：" + com + month;
		}

		/// <summary>
		/// The recompute runs synchronously on the UI thread, so the button is disabled only while
		/// that single pass runs.
		/// </summary>
		private void btn_update_grid_Click(object sender, EventArgs e)
		{
			btn_update_grid.Enabled = false;
			timer1_Tick(null, null);
			btn_update_grid.Enabled = true;
		}

		private void btn_gamma_shift_Click(object sender, EventArgs e)
		{
			// A failed parse leaves both targets as they were, but the grid is still recomputed
			// below.
			double target;
			if (double.TryParse(tb_gamma_shift.Text, out target))
			{
				// The input is divided by the same 50 that LM applies to position Greeks. For
				// example, 100 gives targetGamma 2, and a strike with call gamma 0.0005 then gets
				// C_ShiftLots 2 / 0.0005 = 4000.
				targetGamma = target / 50.0;
				// Clearing the other target and its box keeps the two adjustment modes exclusive.
				targetDelta = 0.0;
				tb_delta_shift.Text = "";
			}
			// Recompute at once so the ShiftLots columns reflect the new target.
			timer1_Tick(null, null);
		}

		private void btn_delta_shift_Click(object sender, EventArgs e)
		{
			double target;
			if (double.TryParse(tb_delta_shift.Text, out target))
			{
				targetGamma = 0.0;
				// Example: entering 100 gives targetDelta 2, so a call with delta 0.5 gets
				// C_ShiftLots 4 and a put with delta -0.5 gets P_ShiftLots -4.
				targetDelta = target / 50.0;
				tb_gamma_shift.Text = "";
			}
			timer1_Tick(null, null);
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer-created components such as timer1 before the base form cleans up.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// 此為設計師產生之程式碼
		/// 
		/// 重要: 修改此段程式碼時請絕對小心
		/// 若是透過程式碼編輯器修改則可能導致非預期後果
		/// 
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7410));
			this.OptionQuoteGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.contextMenu2 = new System.Windows.Forms.ContextMenu();
			this.button1 = new System.Windows.Forms.Button();
			this.lbl_DueDay = new System.Windows.Forms.Label();
			this.Option_Panel = new System.Windows.Forms.Panel();
			this.lb_info = new System.Windows.Forms.Label();
			this.btn_update_grid = new System.Windows.Forms.Button();
			this.btn_delta_shift = new System.Windows.Forms.Button();
			this.tb_delta_shift = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btn_gamma_shift = new System.Windows.Forms.Button();
			this.tb_gamma_shift = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lb_total_theta = new System.Windows.Forms.Label();
			this.lb_total_vega = new System.Windows.Forms.Label();
			this.lb_total_delta = new System.Windows.Forms.Label();
			this.lb_total_gamma = new System.Windows.Forms.Label();
			this.lb_future_price = new System.Windows.Forms.Label();
			this.but_Ex = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.btnSetting = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).BeginInit();
			this.Option_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// OptionQuoteGrid
			// 
			this.OptionQuoteGrid.AllowEditing = false;
			this.OptionQuoteGrid.AutoResize = false;
			this.OptionQuoteGrid.BackColor = System.Drawing.SystemColors.Window;
			this.OptionQuoteGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.OptionQuoteGrid.ColumnInfo = "0,0,0,0,0,95,Columns:";
			this.OptionQuoteGrid.Cursor = System.Windows.Forms.Cursors.Hand;
			this.OptionQuoteGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OptionQuoteGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			this.OptionQuoteGrid.Location = new System.Drawing.Point(0, 50);
			this.OptionQuoteGrid.Name = "OptionQuoteGrid";
			this.OptionQuoteGrid.Rows.Count = 2;
			this.OptionQuoteGrid.ShowSort = false;
			this.OptionQuoteGrid.Size = new System.Drawing.Size(963, 388);
			this.OptionQuoteGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("OptionQuoteGrid.Styles"));
			this.OptionQuoteGrid.TabIndex = 7;
			this.OptionQuoteGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OptionQuoteGrid_MouseUp);
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.button1.Location = new System.Drawing.Point(859, 2);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 20);
			this.button1.TabIndex = 3;
			this.button1.Text = "畫面設定";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// lbl_DueDay
			// 
			this.lbl_DueDay.Location = new System.Drawing.Point(233, 3);
			this.lbl_DueDay.Name = "lbl_DueDay";
			this.lbl_DueDay.Size = new System.Drawing.Size(278, 19);
			this.lbl_DueDay.TabIndex = 4;
			// 
			// Option_Panel
			// 
			this.Option_Panel.BackColor = System.Drawing.SystemColors.Control;
			this.Option_Panel.Controls.Add(this.btnSetting);
			this.Option_Panel.Controls.Add(this.lb_info);
			this.Option_Panel.Controls.Add(this.btn_update_grid);
			this.Option_Panel.Controls.Add(this.btn_delta_shift);
			this.Option_Panel.Controls.Add(this.tb_delta_shift);
			this.Option_Panel.Controls.Add(this.label2);
			this.Option_Panel.Controls.Add(this.btn_gamma_shift);
			this.Option_Panel.Controls.Add(this.tb_gamma_shift);
			this.Option_Panel.Controls.Add(this.label1);
			this.Option_Panel.Controls.Add(this.lb_total_theta);
			this.Option_Panel.Controls.Add(this.lb_total_vega);
			this.Option_Panel.Controls.Add(this.lb_total_delta);
			this.Option_Panel.Controls.Add(this.lb_total_gamma);
			this.Option_Panel.Controls.Add(this.lb_future_price);
			this.Option_Panel.Controls.Add(this.but_Ex);
			this.Option_Panel.Controls.Add(this.button1);
			this.Option_Panel.Controls.Add(this.lbl_DueDay);
			this.Option_Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Option_Panel.Location = new System.Drawing.Point(0, 0);
			this.Option_Panel.Name = "Option_Panel";
			this.Option_Panel.Size = new System.Drawing.Size(963, 50);
			this.Option_Panel.TabIndex = 0;
			// 
			// lb_info
			// 
			this.lb_info.Location = new System.Drawing.Point(8, 3);
			this.lb_info.Name = "lb_info";
			this.lb_info.Size = new System.Drawing.Size(219, 19);
			this.lb_info.TabIndex = 20;
			// 
			// btn_update_grid
			// 
			this.btn_update_grid.Location = new System.Drawing.Point(785, 1);
			this.btn_update_grid.Name = "btn_update_grid";
			this.btn_update_grid.Size = new System.Drawing.Size(71, 23);
			this.btn_update_grid.TabIndex = 19;
			this.btn_update_grid.Text = "更新畫面";
			this.btn_update_grid.UseVisualStyleBackColor = true;
			this.btn_update_grid.Click += new System.EventHandler(this.btn_update_grid_Click);
			// 
			// btn_delta_shift
			// 
			this.btn_delta_shift.Location = new System.Drawing.Point(743, 1);
			this.btn_delta_shift.Name = "btn_delta_shift";
			this.btn_delta_shift.Size = new System.Drawing.Size(38, 23);
			this.btn_delta_shift.TabIndex = 18;
			this.btn_delta_shift.Text = "計算";
			this.btn_delta_shift.UseVisualStyleBackColor = true;
			this.btn_delta_shift.Click += new System.EventHandler(this.btn_delta_shift_Click);
			// 
			// tb_delta_shift
			// 
			this.tb_delta_shift.Location = new System.Drawing.Point(683, 1);
			this.tb_delta_shift.Name = "tb_delta_shift";
			this.tb_delta_shift.Size = new System.Drawing.Size(57, 22);
			this.tb_delta_shift.TabIndex = 17;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(651, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 12);
			this.label2.TabIndex = 16;
			this.label2.Text = "Delta";
			// 
			// btn_gamma_shift
			// 
			this.btn_gamma_shift.Location = new System.Drawing.Point(609, 3);
			this.btn_gamma_shift.Name = "btn_gamma_shift";
			this.btn_gamma_shift.Size = new System.Drawing.Size(38, 23);
			this.btn_gamma_shift.TabIndex = 15;
			this.btn_gamma_shift.Text = "計算";
			this.btn_gamma_shift.UseVisualStyleBackColor = true;
			this.btn_gamma_shift.Click += new System.EventHandler(this.btn_gamma_shift_Click);
			// 
			// tb_gamma_shift
			// 
			this.tb_gamma_shift.Location = new System.Drawing.Point(551, 3);
			this.tb_gamma_shift.Name = "tb_gamma_shift";
			this.tb_gamma_shift.Size = new System.Drawing.Size(57, 22);
			this.tb_gamma_shift.TabIndex = 14;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(510, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 13;
			this.label1.Text = "Gamma";
			// 
			// lb_total_theta
			// 
			this.lb_total_theta.Location = new System.Drawing.Point(769, 27);
			this.lb_total_theta.Name = "lb_total_theta";
			this.lb_total_theta.Size = new System.Drawing.Size(105, 19);
			this.lb_total_theta.TabIndex = 12;
			// 
			// lb_total_vega
			// 
			this.lb_total_vega.Location = new System.Drawing.Point(664, 27);
			this.lb_total_vega.Name = "lb_total_vega";
			this.lb_total_vega.Size = new System.Drawing.Size(105, 19);
			this.lb_total_vega.TabIndex = 11;
			// 
			// lb_total_delta
			// 
			this.lb_total_delta.Location = new System.Drawing.Point(559, 27);
			this.lb_total_delta.Name = "lb_total_delta";
			this.lb_total_delta.Size = new System.Drawing.Size(105, 19);
			this.lb_total_delta.TabIndex = 10;
			// 
			// lb_total_gamma
			// 
			this.lb_total_gamma.Location = new System.Drawing.Point(454, 27);
			this.lb_total_gamma.Name = "lb_total_gamma";
			this.lb_total_gamma.Size = new System.Drawing.Size(105, 19);
			this.lb_total_gamma.TabIndex = 8;
			// 
			// lb_future_price
			// 
			this.lb_future_price.Location = new System.Drawing.Point(8, 27);
			this.lb_future_price.Name = "lb_future_price";
			this.lb_future_price.Size = new System.Drawing.Size(440, 19);
			this.lb_future_price.TabIndex = 7;
			// 
			// but_Ex
			// 
			this.but_Ex.Cursor = System.Windows.Forms.Cursors.Hand;
			this.but_Ex.Dock = System.Windows.Forms.DockStyle.Right;
			this.but_Ex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.but_Ex.Image = ((System.Drawing.Image)(resources.GetObject("but_Ex.Image")));
			this.but_Ex.Location = new System.Drawing.Point(931, 0);
			this.but_Ex.Name = "but_Ex";
			this.but_Ex.Size = new System.Drawing.Size(32, 50);
			this.but_Ex.TabIndex = 6;
			this.but_Ex.Visible = false;
			this.but_Ex.Click += new System.EventHandler(this.but_Ex_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 400;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// btnSetting
			// 
			this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
			this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.btnSetting.Location = new System.Drawing.Point(911, 0);
			this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Size = new System.Drawing.Size(20, 50);
			this.btnSetting.TabIndex = 76;
			this.btnSetting.UseVisualStyleBackColor = true;
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// BRIVATIX7410
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(963, 438);
			this.Controls.Add(this.OptionQuoteGrid);
			this.Controls.Add(this.Option_Panel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BRIVATIX7410";
			this.Text = "BRIVATIX[7410]Greeks";
			this.Load += new System.EventHandler(this.BRIVATIX7410_Load);
			((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.OptionQuoteGrid)).EndInit();
			this.Option_Panel.ResumeLayout(false);
			this.Option_Panel.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Handles Load in this order: check the inputs, load the saved form settings, register the
		/// title-bar items, apply them, then build the grid and its first computation.
		/// </summary>
		private void BRIVATIX7410_Load(object sender, System.EventArgs e)
		{
			// Without account, commodity and month neither the quote filter nor the position
			// filter can be built, so the window closes right away.
			if( acnt == null || com == null || month == null )
			{
				MessageBox.Show("異常狀況，關閉視窗");
				Close();
				return;
			}

			LoadFormSetting();

			// 設定其他的私人參數
			SettingInit(false);

			TitleBarButton_SettingChange();
			
			// Builds columns and bindings and runs the first computation.
			ShowGrid();

			return;
		}

		/// <summary>
		/// Binds the grid to the quote rows, defines every column in a fixed order, caches column
		/// positions and runs one computation. The view sorts by StrikePrice ascending, which
		/// timer1_Tick's synthetic-futures search depends on because it compares each strike with
		/// the one before it.
		/// </summary>
		private void ShowGrid()
		{
			//==================== 先產生DataTable, DataView所需的資料,綁定到Grid
			this.DvOptionQuote = new DataView(
				Global.DsOptionQuote.Tables[0],
				"[Commodity] = '" + this.com + "' AND [Month] = '" + this.month + "'",
				"[StrikePrice] ASC",
				DataViewRowState.CurrentRows);

			// Binding to the view lets the grid show columns of Global.DsOptionQuote.Tables[0] by
			// name, including the computed fields that timer1_Tick writes.
			OptionQuoteGrid.SetDataBinding(this.DvOptionQuote, "");

			//---------- 設定Grid的交錯顏色
			OptionQuoteGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);  // 黃色

			//---------- 自行客制化的Style
			CellStyle sTopPrc = this.OptionQuoteGrid.Styles.Add("TopPrc");
			// TopPrc and BtmPrc take their background colors from the ColorSetting singleton.
			sTopPrc.ForeColor = Color.White;
			sTopPrc.BackColor = ColorSetting.Instance.ColorTopPrc;

			CellStyle sBtmPrc = this.OptionQuoteGrid.Styles.Add("BtmPrc");
			sBtmPrc.ForeColor = Color.White;
			sBtmPrc.BackColor = ColorSetting.Instance.ColorBtmPrc;

			// The stk style is shared by the four middle columns: synthetic buying, arbitrage
			// spread, strike and price sum.
			CellStyle csStk = this.OptionQuoteGrid.Styles.Add("stk");
			csStk.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
			csStk.ForeColor = Color.Black;
			csStk.BackColor = Color.FromArgb(210, 255, 210);  // 綠色

			// --------------------------------------------------------------
			// 增加Grid欄位
			int iColIndex = -1;

			// ==================================================================
			// 董事長分析用的資料
			// ==================================================================

			// ----------------------------------------
			// Call 欄位
			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// Columns are added as all call columns, then the four middle columns, then all put
			// columns. OptionQuoteGrid_MouseUp treats anything left of StrikePrice as the call
			// side. Each Name must match a field of the bound view, since SyncColIndex and
			// timer1_Tick address columns and fields by these names.
			OptionQuoteGrid.Cols[iColIndex].Caption = "成交價";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_Price";
			// The declared DataType decides which numeric zero test OptionQuoteGrid_OwnerDrawCell
			// applies.
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(float);
			OptionQuoteGrid.Cols[iColIndex].Width = 45;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "理論價";
			// Theoretical price from timer1_Tick; when only one side trades, the missing side is
			// derived from the futures price.
			OptionQuoteGrid.Cols[iColIndex].Name = "C_TPrice";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(float);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 45;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "口數";
			// Lots held at this strike, taken from the first matching row of the position report.
			OptionQuoteGrid.Cols[iColIndex].Name = "C_OILots";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(int);
			OptionQuoteGrid.Cols[iColIndex].Format = "0";
			OptionQuoteGrid.Cols[iColIndex].Width = 35;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// Holds the position's BS value, or "--" when no position exists at this strike.
			OptionQuoteGrid.Cols[iColIndex].Caption = "買賣";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_OIBS";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(string);
			OptionQuoteGrid.Cols[iColIndex].Width = 30;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "IMV(%)";
			// Holds AAIMV's result rounded to six places and multiplied by 100, so 0.2345678
			// becomes 23.4568.
			OptionQuoteGrid.Cols[iColIndex].Name = "C_CusIMV";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 50;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "Gamma";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_CusGamma";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			// Six decimals because raw per-lot gamma values are small.
			OptionQuoteGrid.Cols[iColIndex].Format = "0.000000";
			OptionQuoteGrid.Cols[iColIndex].Width = 60;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// Position value: sign times 50 times lots times per-lot gamma, with the sign -1 only
			// for BS "S".
			OptionQuoteGrid.Cols[iColIndex].Caption = "總G(元)";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_TCusGamma";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 50;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "Delta";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_CusDelta";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 40;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "總D(元)";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_TCusDelta";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 65;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "Vega";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_CusVega";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 40;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "總V(元)";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_TCusVega";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 65;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "Theta";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_CusTheta";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 40;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "總T(元)";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_TCusTheta";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 65;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			//自動微調Lots數,支援董事長
			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// Holds targetValue divided by this row's call Greek; OptionQuoteGrid_MouseUp reads it
			// as the lot count to order.
			OptionQuoteGrid.Cols[iColIndex].Caption = "微調";
			OptionQuoteGrid.Cols[iColIndex].Name = "C_ShiftLots";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(int);
			OptionQuoteGrid.Cols[iColIndex].Format = "0";
			OptionQuoteGrid.Cols[iColIndex].Width = 50;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.Pink;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// Strike plus call price minus put price, using the gap-filled prices.
			OptionQuoteGrid.Cols[iColIndex].Caption = "合成買進";
			OptionQuoteGrid.Cols[iColIndex].Name = "SyntheticBuying";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.0";
			OptionQuoteGrid.Cols[iColIndex].Width = 70;
			OptionQuoteGrid.Cols[iColIndex].Style = OptionQuoteGrid.Styles["stk"];
			OptionQuoteGrid.Cols[iColIndex].StyleFixed = OptionQuoteGrid.Styles["stk"];
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// Futures price in use minus the synthetic buying value.
			OptionQuoteGrid.Cols[iColIndex].Caption = "套利價差";
			OptionQuoteGrid.Cols[iColIndex].Name = "ArbitrageSpread";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.0";
			OptionQuoteGrid.Cols[iColIndex].Width = 60;
			OptionQuoteGrid.Cols[iColIndex].Style = OptionQuoteGrid.Styles["stk"];
			OptionQuoteGrid.Cols[iColIndex].StyleFixed = OptionQuoteGrid.Styles["stk"];
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// No DataType is set here, and the loop below leaves this as the only sortable column.
			OptionQuoteGrid.Cols[iColIndex].Caption = "履約價";
			OptionQuoteGrid.Cols[iColIndex].Name = "StrikePrice";
			OptionQuoteGrid.Cols[iColIndex].Format = "0";
			OptionQuoteGrid.Cols[iColIndex].Width = 50;
			OptionQuoteGrid.Cols[iColIndex].Style = OptionQuoteGrid.Styles["stk"];
			OptionQuoteGrid.Cols[iColIndex].StyleFixed = OptionQuoteGrid.Styles["stk"];
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// Call plus put price; stays 0 when either side has no price in the first pass of
			// timer1_Tick.
			OptionQuoteGrid.Cols[iColIndex].Caption = "價格加總";
			OptionQuoteGrid.Cols[iColIndex].Name = "CPPrice";
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 60;
			OptionQuoteGrid.Cols[iColIndex].Style = OptionQuoteGrid.Styles["stk"];
			OptionQuoteGrid.Cols[iColIndex].StyleFixed = OptionQuoteGrid.Styles["stk"];
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);

			//---------- Put 欄位
			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// The put side repeats the call layout, with light blue headers instead of pink.
			OptionQuoteGrid.Cols[iColIndex].Caption = "成交價";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_Price";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(float);
			OptionQuoteGrid.Cols[iColIndex].Width = 45;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "理論價";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_TPrice";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(float);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 45;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "口數";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_OILots";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(int);
			OptionQuoteGrid.Cols[iColIndex].Format = "0";
			OptionQuoteGrid.Cols[iColIndex].Width = 35;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "買賣";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_OIBS";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(string);
			OptionQuoteGrid.Cols[iColIndex].Width = 30;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "IMV(%)";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_CusIMV";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 50;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "Gamma";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_CusGamma";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.000000";
			OptionQuoteGrid.Cols[iColIndex].Width = 60;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "總G(元)";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_TCusGamma";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 50;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "Delta";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_CusDelta";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 40;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "總D(元)";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_TCusDelta";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 65;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "Vega";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_CusVega";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 40;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "總V(元)";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_TCusVega";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 65;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "Theta";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_CusTheta";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 40;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			OptionQuoteGrid.Cols[iColIndex].Caption = "總T(元)";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_TCusTheta";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(double);
			OptionQuoteGrid.Cols[iColIndex].Format = "0.00";
			OptionQuoteGrid.Cols[iColIndex].Width = 65;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			//自動微調Lots數,支援董事長
			this.OptionQuoteGrid.Cols.Add(); iColIndex++;
			// Read by OptionQuoteGrid_MouseUp for clicks right of StrikePrice.
			OptionQuoteGrid.Cols[iColIndex].Caption = "微調";
			OptionQuoteGrid.Cols[iColIndex].Name = "P_ShiftLots";
			OptionQuoteGrid.Cols[iColIndex].DataType = typeof(int);
			OptionQuoteGrid.Cols[iColIndex].Format = "0";
			OptionQuoteGrid.Cols[iColIndex].Width = 50;
			OptionQuoteGrid.Cols[iColIndex].TextAlign = TextAlignEnum.RightBottom;
			OptionQuoteGrid.Cols[iColIndex].TextAlignFixed = TextAlignEnum.CenterCenter;
			OptionQuoteGrid.Cols[iColIndex].StyleFixed.BackColor = Color.LightBlue;

			//------------------------------------------------------------------
			OptionQuoteGrid.Cols.Count = ++iColIndex;
			//------------------------------------------------------------------

			//---------- 產生表頭,並且調整寬度與欄寬...
			TChangeStyleForm theForm = new TChangeStyleForm(OptionQuoteGrid, true);
			// SyncColIndex runs after this, so the cached indices match the grid once the style
			// form has applied its settings.
			theForm.ModifyField();

			// 同步化欄位
			SyncColIndex();

			//---------- 洗掉欄位排序   
			foreach (Column col in OptionQuoteGrid.Cols)
			{
				// Sorting stays enabled only on StrikePrice.
				if (col.Name == "StrikePrice")
					continue;

				col.AllowSorting = false;
			}

			//---------- 由互動式 改為用 OwnerDraw方式
			OptionQuoteGrid.DrawMode = DrawModeEnum.OwnerDraw;
			// The owner-draw handler only swaps display text for computed cells and leaves the
			// cell values alone.
			OptionQuoteGrid.OwnerDrawCell += new OwnerDrawCellEventHandler(OptionQuoteGrid_OwnerDrawCell);

			//---------- 開始計算Greeks, 因為TIMER有可能是先執行GRID再執行計算, 所以先初始化一次Grid
			timer1_Tick(null, null);
		}

		/// <summary>
		/// Returns the time to expiry in years. For example, 20 days left with shiftDueDay 1 and
		/// workDay 250 gives 21 / 250 = 0.084. When Formula.getEndDate yields null it returns 0 and
		/// leaves lbl_DueDay untouched, and the caller passes that 0 on as the time to expiry.
		/// </summary>
		private double CalDueDay(string com, string month)
		{
			string dDate = null;
			double days = 0;

			dDate = Formula.getEndDate(com, month);
			if( dDate != null )
			{
				days = Formula.CalLeftDay(com, month, dDate);
				// The label shows the first 10 characters of the end date, so the string must be
				// at least that long.
				lbl_DueDay.Text = "到期日:" + dDate.Substring(0, 10) + ",剩下 " + days + "(校正" + shiftDueDay + ") => " + (days + shiftDueDay) + " 天";
				days = ((double)days + (double)shiftDueDay) / (double)workDay; // (double)workDay是每年的交易日期數, 這用來秀理論值的
			}

			return days;
		}

		/// <summary>
		/// Changes display text only for the computed middle and ShiftLots columns. It skips the
		/// strike column, fixed header rows, null cells and every raw call and put column, which
		/// keep their normal formatting. The remaining cells show "--" when they are DBNull or
		/// numerically zero under their column's declared type.
		/// </summary>
		private void OptionQuoteGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
		{
			//---------- 檢驗條件就跳過
			if( e.Col == col_StrikePrice || e.Row < this.OptionQuoteGrid.Rows.Fixed  )
				return;

			if( OptionQuoteGrid[e.Row, e.Col] == null )
				return;

			//---------- 這些欄位是raw data, 就直接跳過
			if( e.Col == col_C_Price || e.Col == col_C_IMV || e.Col == col_C_TPrice ||
				e.Col == col_C_Gamma || e.Col == col_C_Delta || e.Col == col_C_Vega || e.Col == col_C_Theta ||
				e.Col == col_C_TGamma || e.Col == col_C_TDelta || e.Col == col_C_TVega || e.Col == col_C_TTheta ||
				e.Col == col_C_OILots || e.Col == col_C_OIBS ||
				e.Col == col_P_Price || e.Col == col_P_IMV || e.Col == col_P_TPrice ||
				e.Col == col_P_Gamma || e.Col == col_P_Delta || e.Col == col_P_Vega || e.Col == col_P_Theta ||
				e.Col == col_P_TGamma || e.Col == col_P_TDelta || e.Col == col_P_TVega || e.Col == col_P_TTheta ||
				e.Col == col_P_OILots || e.Col == col_P_OIBS
				)
				return;

			// ShiftLots cells stay DBNull until a target has been set, so they show "--" until
			// then.
			if( e.Col == col_C_ShiftLots || e.Col == col_P_ShiftLots )
			{	
				if( OptionQuoteGrid[e.Row, e.Col] == DBNull.Value )
				{
					e.Text = "--";
					return;
				}
			}

			if( OptionQuoteGrid[e.Row, e.Col] == DBNull.Value )
			{
				e.Text = "--";
				return;
			}

			//---------- 底下是產出的資料,資料格式是"數值",所以必須要檢查"數值"是否為0或者是空白,那就改成"--"
			if( ( OptionQuoteGrid.Cols[e.Col].DataType == typeof(int) && Convert.ToInt32(OptionQuoteGrid[e.Row, e.Col]) == 0 ) ||
				( OptionQuoteGrid.Cols[e.Col].DataType == typeof(double) && Convert.ToDouble(OptionQuoteGrid[e.Row, e.Col]) == 0 ) ||
				( OptionQuoteGrid.Cols[e.Col].DataType == typeof(float) && Convert.ToSingle(OptionQuoteGrid[e.Row, e.Col]) == 0 )
				)
			{
				// Zero results such as CPPrice with a missing side or ArbitrageSpread of exactly 0
				// are shown as "--" instead of a number.
				e.Text = "--";
				return;
			}

			// 當 CPPrice (價格加總) 為空值時，進行字串轉換
			if( e.Col == col_CP_Price && OptionQuoteGrid[e.Row, e.Col] == DBNull.Value )
			{
				// Shows "--" for an empty price sum.
				e.Text = "--";
			}
		}
		
		#region 計算靜態函數
		/// <summary>
		/// Finds Black-Scholes implied volatility by Newton steps: s is the underlying price, X the
		/// strike, r the rate, t the time in years and p the target price. cp 'C' prices a call,
		/// and any other character prices a put. It starts at 0.3 and takes at most 4 steps, so it
		/// returns the last estimate even if the tolerance was not met. For example, a model price
		/// 2 above p with vega 100 lowers the estimate by 0.02.
		/// </summary>
		public static double AAIMV(double s, double X, double r, double t, double p, char cp)
		{
			double imv = 0.3;

			for(int i = 1; i <= 4; i++)
			{
				// d1 and d2 are recomputed from the current estimate on every pass.
				double d1 = (Math.Log(s/X) + (r + imv*imv*0.5)*t) / (imv*Math.Sqrt(t));
				double d2 = d1 - imv*Math.Sqrt(t);				
			
				double v;
				// Black-Scholes price with discount factor exp(r*t); with r = 0 as passed by
				// timer1_Tick the factor is 1.
				if(cp == 'C')				
					v = s * SNorm(d1) - X * SNorm(d2) / Math.Exp(r*t);
				else				
					v = X * SNorm(-d2) / Math.Exp(r*t) - s * SNorm(-d1);
				
				// 6.28318536 is 2π, so this is the normal density at d1 scaled by s√t.
				double vega = 1 / Math.Sqrt(6.28318536) / Math.Exp(d1*d1*0.5) * s * Math.Sqrt(t);
				// Stops once the next Newton step would be smaller than 0.0001 in volatility.
				if( Math.Abs((v - p)/vega ) < 0.0001)				
					break;				
				
				// Newton update: subtract the price error divided by vega.
				imv -= (v-p)/vega;
			}

			return imv;
		}
		
		/// <summary>
		/// Standard normal density at z.
		/// </summary>
		public static double FNorm(double z)
		{
			return (1 / Math.Sqrt(2 * Math.PI) / Math.Exp(z * z * 0.5));
		}

		/// <summary>
		/// Polynomial approximation of the standard normal cumulative distribution. It evaluates
		/// the tail for |z| and reflects it by sign, so SNorm(-z) = 1 - SNorm(z). At z = 0, v is 1,
		/// the bracketed polynomial sums to about 1.253314, and dividing by r gives about 0.5, so
		/// the result is 0.5.
		/// </summary>
		public static double SNorm(double z)
		{
			double r = 2.506628;
			double ra = 0.3193815;
			double rb = -0.3565638;
			double rc = 1.7814779;
			double rd = -1.821256;
			double re = 1.3302744;

			int sign;
			if(z >= 0.0)			
				sign = 1;			
			else			
				sign = -1;			
 
			// sign*z equals |z|, so v stays between 0 and 1 for either sign of z.
			double v = 1.0/(1.0+0.2316419*sign*z);
			return (0.5 + sign*(0.5-Math.Exp(-z*z/2)/r*(v*(ra+v*(rb+v*(rc+v*(rd+v*re)))))));
		}
		#endregion

		/// <summary>
		/// Recomputes everything shown. It resolves the futures months and symbols, picks the
		/// futures price for the option month, then makes two passes over the strike-sorted rows.
		/// The first pass estimates a synthetic futures price and the second computes theoretical
		/// prices, implied volatility, Greeks, position values and ShiftLots. It ends by updating
		/// the header labels and refreshing the grid. It returns early, leaving the grid as it was,
		/// when the commodity's futures price is missing for both months.
		/// </summary>
		public void timer1_Tick(object sender, System.EventArgs e)
		{
			// The front and second futures months are worked out again on each pass and written
			// into shared Global fields.
			Initial.clsInitial o = new Initial.clsInitial();
			
			Global.Fut1stYearMonth = o.Get1stYearMonth(); // 取得『臺股期貨』最近月份的字串
			Global.Fut2ndYearMonth = o.Get2ndYearMonth(); // 取得『臺股期貨』第二個月份的字串
			
			//---------- 取得大小台近月與次月的月份字串 2004/07/02, 注意: 群益有兩個大小台月份，舊的大小台跟新的大小台
			Global.FITX1stSymbol = lib.MonthEncode("FITX", Global.Fut1stYearMonth, "0", 'F'); 
			Global.FITE1stSymbol = lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F'); 
			Global.FITF1stSymbol = lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F'); 
		
			Global.FITX2ndSymbol = lib.MonthEncode("FITX", Global.Fut2ndYearMonth, "0", 'F'); 
			Global.FITE2ndSymbol = lib.MonthEncode("FITE", Global.Fut2ndYearMonth, "0", 'F'); 
			Global.FITF2ndSymbol = lib.MonthEncode("FITF", Global.Fut2ndYearMonth, "0", 'F'); 

			string sFITX1st = Global.FITX1stSymbol;
			string sFITE1st = Global.FITE1stSymbol;
			string sFITF1st = Global.FITF1stSymbol;
			
			string sFITX2nd = Global.FITX2ndSymbol;
			string sFITE2nd = Global.FITE2ndSymbol;
			string sFITF2nd = Global.FITF2ndSymbol;

			DataRow dr1stTX = Global.Ds.Tables[0].Rows.Find(sFITX1st);
			DataRow dr1stTE = Global.Ds.Tables[0].Rows.Find(sFITE1st);
			DataRow dr1stTF = Global.Ds.Tables[0].Rows.Find(sFITF1st);

			DataRow dr2ndTX = Global.Ds.Tables[0].Rows.Find(sFITX2nd);
			DataRow dr2ndTE = Global.Ds.Tables[0].Rows.Find(sFITE2nd);
			DataRow dr2ndTF = Global.Ds.Tables[0].Rows.Find(sFITF2nd);

			// rate stays 0, so the discount factors are 1 and the rate terms in theta drop out.
			double sTX=0, sTE=0, sTF=0, rate=0;			
			// Time to expiry is computed once and used for every strike in this pass.
			double annual = CalDueDay(this.com, this.month);
			double tTotalGamma=0, tTotalDelta=0, tTotalVega=0, tTotalTheta=0, dMinCPP = 0;

			// Multiplier turning per-lot Greeks into the position columns and totals; the shift
			// buttons divide targets by the same 50.
			int LM = 50;
			double t1sTX=0, t2sTX=0, t1sTE=0, t2sTE=0, t1sTF=0, t2sTF=0;
			// TX-family options read TX futures, TEO reads TE and TFO reads TF. Any other
			// commodity skips every block and leaves all futures prices at 0.
			if( this.com == "TXO" || this.com == "TX1" || this.com == "TX2" ||
				this.com == "TX4" || this.com == "TX5" || 
				this.com == "TXU" || this.com == "TXV" || this.com == "TXX" ||
				this.com == "TXY" || this.com == "TXZ" )
			{
				if( dr1stTX != null )
				{
					t1sTX = Convert.ToDouble(dr1stTX["price"]);
				}
				if( t1sTX == 0 )
				{
					Logger.TraceLog("[7410]無法取得期貨位置 (TX近月)");
				}

				if( dr2ndTX != null )
				{
					t2sTX = Convert.ToDouble(dr2ndTX["price"]);
				}
				if( t2sTX == 0 )
				{
					Logger.TraceLog("[7410]無法取得期貨位置 (TX遠1)");
				}

				// Leaves the grid as it was rather than computing against a zero underlying.
				if( t1sTX == 0 && t2sTX == 0)
				{
					return;
				}
			}
			else if( this.com == "TEO" )
			{
				if( dr1stTE != null )
				{
					t1sTE = Convert.ToDouble(dr1stTE["price"]);
				}
				if( t1sTE == 0 )
				{
					Logger.TraceLog("[7410]無法取得期貨位置 (TE近月)");
				}
				if( dr2ndTE != null )
				{
					t2sTE = Convert.ToDouble(dr2ndTE["price"]);
				}
				if( t2sTE == 0 )
				{
					Logger.TraceLog("[7410]無法取得期貨位置 (TE遠1)");
				}

				if( t1sTE == 0 && t2sTE == 0)
				{
					return;
				}
			}
			else if( this.com == "TFO" )
			{
				if( dr1stTF != null )
				{
					t1sTF = Convert.ToDouble(dr1stTF["price"]);
				}
				if( t1sTF == 0 )
				{
					Logger.TraceLog("[7410]無法取得期貨位置 (TF近月)");
				}
				if( dr2ndTF != null )
				{
					t2sTF = Convert.ToDouble(dr2ndTF["price"]);
				}
				if( t2sTF == 0 )
				{
					Logger.TraceLog("[7410]無法取得期貨位置 (TF遠1)");
				}

				if( t1sTF == 0 && t2sTF == 0)
				{
					return;
				}

			}

			//---------- 計算今天到期日,但是TX4,TX5,TXX,TXY,TXZ是以次月到次月
			//---------- CalDueDay(this.com, this.month) 到期日以本月月份去抓
			if( this.com == "TX4" || this.com == "TX5" || this.com == "TXX" ||
				this.com == "TXY" || this.com == "TXZ"  )
			{
				// Here option month M is matched to futures month M+1; month is parsed as yyyyMM.
				// For example "200509" becomes 2005-09-01, plus one month gives "200510", and that
				// is compared with the front month. If neither month matches, sTX stays 0.
				DateTime tcom = new DateTime( int.Parse(month.Substring(0,4)), int.Parse(month.Substring(4)), 1);
				DateTime tmonth = tcom.AddMonths( 1);
				if( tmonth.ToString("yyyyMM") == Global.Fut1stYearMonth) // ex: 200510, 200510
				{
					sTX = t1sTX;
				}
				else
				{
					tmonth = tcom.AddMonths( 1);
					if( tmonth.ToString("yyyyMM") == Global.Fut2ndYearMonth) // ex: 200510, 200510
					{
						sTX = t2sTX;
					}
				}
				// Traces the chosen price next to both candidate prices.
				Logger.TraceLog("[7410]" + this.com + " sTX=" + sTX + " sTX1st=" + t1sTX + " sTX2nd=" + t2sTX);
			}
			else // 其他以本月
			{
				// Every other commodity matches its own month against the front or second futures
				// month. With no match, sTX, sTE and sTF all stay 0.
				DateTime tcom = new DateTime( int.Parse(month.Substring(0,4)), int.Parse(month.Substring(4)), 1);
				if( tcom.ToString("yyyyMM") ==Global.Fut1stYearMonth) // ex: 200510, 200510
				{
					sTX = t1sTX;
					sTE = t1sTE;
					sTF = t1sTF;
				}
				else if( tcom.ToString("yyyyMM") == Global.Fut2ndYearMonth) // ex: 200510, 200510
				{
					sTX = t2sTX;
					sTE = t2sTE;
					sTF = t2sTF;
				}
				Logger.TraceLog("[7410]" + this.com + " sTX=" + sTX + " sTX1st=" + t1sTX + " sTX2nd=" + t2sTX + " sTE=" + sTE + " sTE1st=" + t1sTE + " sTE2nd=" + t2sTE + " sTF=" + sTF + " sTF1st=" + t1sTF + " sTF2nd=" + t2sTF);
			}

			// Underlying price for this commodity before any synthetic-futures override.
			double cp = (this.com == "TEO") ? sTE : ((this.com == "TFO") ? sTF: sTX);
			double z = 0;
			double lS1 = 0;
			double lastCP = 0, lastPP = 0;
			
			// Starts as the first parseable strike; it is replaced only when the call/put crossing
			// below is found.
			double tsfs = 0;// 新的合成期貨價格

			// 先計算『合成期貨價格』，當價差=最小時的履約價格
			dMinCPP = double.MaxValue;
			// First pass: fills a missing side by parity without discounting, tracks the smallest
			// call+put sum and looks for the strike where calls stop being dearer than puts. For
			// example, with cp 17000, strike 16900 and put 80, a missing call becomes 17000 -
			// 16900 + 80 = 180.
			foreach(DataRowView drv1 in DvOptionQuote)
			{
				double x;
				if(!double.TryParse(drv1["StrikePrice"].ToString(), out x))		
					continue;
				if(tsfs==0) tsfs=x;
      
				double xCprice = 0, xPprice = 0, xCPP = 0;
				double.TryParse(drv1["C_Price"].ToString(), out xCprice);
				double.TryParse(drv1["P_Price"].ToString(), out xPprice);

				if(xCprice == 0 && xPprice > 0) 
				{
					xCprice = cp - x + xPprice;
				}
				else if(xCprice > 0 && xPprice == 0) 
				{
					xPprice = x + xCprice - cp;
				}
				if(xCprice > 0 && xPprice > 0)
				{
					xCPP = xCprice + xPprice;
					// Only rows with both prices positive count toward the minimum price sum.
					if(dMinCPP >= xCPP)
					{
						dMinCPP = xCPP;
					}
				}
				
				double SB = x + xCprice - xPprice;
				double AS = cp - x - xCprice + xPprice;
                              
				drv1["SyntheticBuying"] = SB;
				drv1["ArbitrageSpread"] = AS;
				// Stores 0 when either side is missing, which the owner-draw handler shows as
				// "--".
				drv1["CPPrice"] = lib.ConvertSafe<double>(xCPP.ToString());

				// 利用找出與『買賣權差價最小』的兩個『價格』計算出合成期貨價格
				if(lastCP >= lastPP && lastCP != 0 && lastPP != 0 && xCprice < xPprice)
				{
					// Crossing: the previous strike had call ≥ put and this strike has call < put.
					// The synthetic price is the midpoint of the two strikes' synthetic buying
					// values; 16985 and 16995 give 16990. With several crossings the last one
					// wins.
					tsfs = (lS1 + SB) / 2;
					Console.WriteLine("BRIVATIX7410 Com=" + this.com + ",  strike1=" + z + "," + lS1 + "  strike2=" + x + "," + SB + "    tsfs=" + tsfs  );
				}
				// Carries this strike's prices, strike and synthetic value into the next
				// iteration's crossing test.
				lastCP = xCprice; lastPP = xPprice; z = x; lS1 = SB; 
			}

			// 修正畫面上的期貨價格與合成期貨價格
			this.lb_future_price.Text = "期貨位置：" + Math.Round(cp, 2).ToString("###,###,###,###.00") + " 、 合成期貨價格：" + Math.Round(tsfs, 2).ToString("###,###,###,###.00");
			
			// Traces the price in use, the synthetic price and the last row's carried values.
			Logger.TraceLog("[7410]" + this.com + " 期貨位置 = " + cp + ", 合成期貨價格 = " + tsfs + ", last_cp = " + lastCP + ", last_pp = " + lastPP + ", last_sp = " + z + ", last_sb = " + lS1 + ", mincpp = " + dMinCPP );

			// 計算『合成期貨後』再去計算各個Greeks，因為有些科目牽涉到期貨的指數值
			// 當商品是股票的話 (指數型與股票型)，計算還是得重新用回『期貨的價格』在去算
			// 2011/04/03 +TXU,TXV,TXX,TXY,TXZ
			if( this.com == "TX1" || this.com == "TX2" || this.com == "TX4" || this.com == "TX5" ||
				this.com == "TXU" || this.com == "TXV" || this.com == "TXX" || this.com == "TXY" || this.com == "TXZ" )
			{
				// These commodities use the synthetic price as the underlying for all later
				// calculations; TXO, TEO and TFO keep the futures price.
				cp = tsfs;
			}
			
			// Filters positions once per pass and copies them to a table; the per-strike views
			// below query this copy instead of Global.OIReport.
			DataTable dtOI = new DataView(Global.OIReport, "Account='" + acnt + "' AND Com='" + this.com + "' AND Month='" + this.month + "'", "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows).ToTable();

			// Second pass: for each strike, theoretical prices, implied volatility, Greeks,
			// position values and shift lots.
			foreach(DataRowView drv1 in DvOptionQuote)
			{
				double x; //履約價
				if( !double.TryParse(drv1["StrikePrice"].ToString(), out x) )
					continue;

				double c_iv=0, p_iv=0, c_imv=0, p_imv=0;
				double c_gamma=0, p_gamma=0, c_delta=0, p_delta=0, c_vega=0, p_vega=0, c_theta=0, p_theta=0;                              
				double cTheoprice=0, pTheoprice=0, d1=0, d2=0, d3=0, d4=0;

				// Missing or unparsable prices leave the value at 0.
				double.TryParse(drv1["C_Price"].ToString(), out c_iv);
				double.TryParse(drv1["P_Price"].ToString(), out p_iv);

				int callOILots = 0, putOILots = 0; // 持有口數
				string callOIBS = "", putOIBS = "";
				
				// An exception on one strike is logged and the loop moves to the next strike;
				// fields already written for that row keep their new values.
				try
				{
					// 有些又只有Call有成交價,或者只有Put有成交價,那就必須自行算出
					if(c_iv == 0 && p_iv > 0) 
					{
						// The call is derived from the put by parity against cp; the put keeps its
						// traded price.
						c_iv = cp - x + p_iv;
						cTheoprice = c_iv;
						pTheoprice = p_iv;

						drv1["C_TPrice"] = cTheoprice;
						drv1["P_TPrice"] = pTheoprice;
					}
					else if(c_iv > 0 && p_iv == 0) 
					{
						p_iv = x + c_iv - cp;
						cTheoprice = c_iv;
						pTheoprice = p_iv;

						drv1["C_TPrice"] = cTheoprice;
						drv1["P_TPrice"] = pTheoprice;
					}					
					else if(c_iv == 0 && p_iv == 0)
					{
						// With no prices on either side both theoretical prices are 0, and the
						// Greek blocks below are skipped.
						cTheoprice = 0;
						pTheoprice = 0;

						drv1["C_TPrice"] = 0;
						drv1["P_TPrice"] = 0;
					}
					else if(p_iv < c_iv)
					{
						// When the put is cheaper, the call's theoretical price comes from the
						// put. For example, cp 17000, strike 16800, call 230 and put 40 give
						// C_TPrice 240 and P_TPrice 40; when the call is cheaper the put is
						// derived instead.
						cTheoprice = cp - x + p_iv;
						pTheoprice = p_iv;

						drv1["C_TPrice"] = cTheoprice;
						drv1["P_TPrice"] = pTheoprice;
					}
					else if(p_iv > c_iv)
					{
						cTheoprice = c_iv;
						pTheoprice = x + c_iv - cp;

						drv1["C_TPrice"] = cTheoprice;
						drv1["P_TPrice"] = pTheoprice;
					}
					else
					{
						cTheoprice = c_iv;
						pTheoprice = p_iv;

						drv1["C_TPrice"] = cTheoprice;
						drv1["P_TPrice"] = pTheoprice;
					}

					//---------- SB 合成買進 SyntheticBuying = StrikePrice + Option.C.Price - Option.P.Price
					double SB = x + c_iv - p_iv;
				
					//---------- AS 套利價差 ArbitrageSpread = Fut1.Price - Synthetic
					drv1["SyntheticBuying"] = SB;
					// cp here may already be the synthetic price, so this spread can differ from
					// the first pass's value.
					drv1["ArbitrageSpread"] = (decimal)cp - (decimal)SB;

					//---------- 因為Delta, Gamma, Vega, Theta都是利用期貨值做計算,所以必須要重新計算
					{
						//---------- c_iv = 0 就不用算啦
						if( c_iv != 0 )
						{
							// Volatility is implied from the theoretical price, not the traded
							// one, using the shared time to expiry and rate 0.
							c_imv = AAIMV(cp, x, rate, annual, cTheoprice, 'C');
							// Stored as a percent after rounding the fraction to six places.
							drv1["C_CusIMV"] = Math.Round(c_imv, 6) * 100;
							// Here z plays the role of d1; d1 then holds d2, d2 holds the density
							// at z and d3 holds its cumulative value.
							z = ( Math.Log(cp/x) + (rate + c_imv*c_imv*0.5) * annual ) / (c_imv * Math.Sqrt(annual));
							d1 = z - c_imv*Math.Sqrt(annual);
							d2 = FNorm(z);
							d3 = SNorm(z);

							// Gamma is density / (price × volatility × √t), rounded to six places.
							c_gamma = Math.Round(d2 / cp / c_imv / Math.Sqrt(annual), 6);
							drv1["C_CusGamma"] = c_gamma;

							c_delta = d3;
							drv1["C_CusDelta"] = c_delta;                               
                  
							// Dividing by 100 scales vega to one volatility point.
							c_vega = cp * d2 * Math.Sqrt(annual)/100;
							drv1["C_CusVega"] = c_vega;

							// Time decay term plus a rate term that vanishes with rate 0; the sum
							// is divided by 252.0.
							c_theta = (-cp * d2 * c_imv / 2.0 /Math.Sqrt(annual) - (rate * x * SNorm(d1) / Math.Exp(rate * annual)))/252.0;
							drv1["C_CusTheta"] = c_theta;							
						}

						//---------- 到底有多少口在手上
						//12D 不同的交易人可以單獨設定BS / BP 之後再拉出來給 YMFXXXX (用這張單)看2004/04/14, done!
						DvOIReport = new DataView(dtOI, "Account='" + acnt + "' AND Com='" + this.com + "' AND Month='" + this.month + "' AND StrikePrice = " + x + " AND CP = 'C'", "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows);
						// Only the first row of the view is used, so if both B and S rows exist at
						// one strike only the first in Account, Trader, CNFullName, BS order
						// counts. BS "S" gives sign -1 and anything else +1; 3 lots sold with
						// gamma 0.0005 give -1 × 50 × 3 × 0.0005 = -0.075.
						if(DvOIReport.Count > 0)
						{
							callOILots = Convert.ToInt32(DvOIReport[0]["Lots"]);
							callOIBS = DvOIReport[0]["BS"].ToString();
							drv1["C_OILots"] = callOILots;
							drv1["C_OIBS"] = callOIBS;
							drv1["C_TCusGamma"] = (callOIBS == "S" ? -1:1) * LM * callOILots * c_gamma;
							drv1["C_TCusDelta"] = (callOIBS == "S" ? -1:1) * LM * callOILots * c_delta;
							drv1["C_TCusVega"] = (callOIBS == "S" ? -1:1) * LM * callOILots * c_vega;
							drv1["C_TCusTheta"] = (callOIBS == "S" ? -1:1) * LM * callOILots * c_theta;
							// The filter affects the header totals only; the per-row position
							// values above are always written.
							if(c_iv > c_filter)
							{
								tTotalGamma += (callOIBS == "S" ? -1:1) * LM * callOILots * c_gamma;
								tTotalDelta += (callOIBS == "S" ? -1:1) * LM * callOILots * c_delta;                              
								tTotalVega += (callOIBS == "S" ? -1:1) * LM * callOILots * c_vega;
								tTotalTheta += (callOIBS == "S" ? -1:1) * LM * callOILots * c_theta;
							}
						}
						else
						{
							// Zero values here are shown as "--" by the owner-draw handler.
							drv1["C_OILots"] = 0;
							drv1["C_OIBS"] = "--";
							drv1["C_TCusGamma"] = 0;
							drv1["C_TCusDelta"] = 0;                              
							drv1["C_TCusVega"] = 0;
							drv1["C_TCusTheta"] = 0;
						}

						//---------- p_iv = 0 就不用算啦
						if( p_iv != 0 )
						{
							// Put side: d3 holds the density and d4 holds N(-d1), so put delta is
							// -N(-d1).
							p_imv = AAIMV(cp, x, rate, annual, pTheoprice, 'P');
							drv1["P_CusIMV"] = Math.Round(p_imv, 6) * 100;
							z = ( Math.Log(cp/x) + (rate + p_imv*p_imv*0.5) * annual ) / (p_imv * Math.Sqrt(annual));
							d1 = z - p_imv*Math.Sqrt(annual);
							d3 = FNorm(z);
							d4 = SNorm(-z);

							p_gamma = Math.Round(d3 / cp / p_imv / Math.Sqrt(annual), 6);
							drv1["P_CusGamma"] = p_gamma;
                     
							p_delta = -d4;
							drv1["P_CusDelta"] = p_delta;
                     
							p_vega = cp * d3 * Math.Sqrt(annual)/100;
							drv1["P_CusVega"] = p_vega;

							// Put theta adds the rate term instead of subtracting it; with rate 0
							// it vanishes just as for calls.
							p_theta = (-cp * d3 * p_imv / 2.0 /Math.Sqrt(annual) + rate * x * SNorm(-d1) / Math.Exp(rate * annual))/252.0;
							drv1["P_CusTheta"] = p_theta;
						}

						//12D 不同的交易人可以單獨設定BS / BP 之後再拉出來給 YMFXXXX (用這張單)看2004/04/14, done!
						DvOIReport = new DataView(dtOI, "Account='" + acnt + "' AND Com='" + this.com + "' AND Month='" + this.month + "' AND StrikePrice=" + x + " AND CP='P'", "Account,Trader,CNFullName,BS", DataViewRowState.CurrentRows);
						// Position lookup for the put at this strike, with the same first-row rule
						// and the same sign rule as the call side.
						if(DvOIReport.Count > 0)
						{
							putOILots = Convert.ToInt32(DvOIReport[0]["Lots"]);
							putOIBS = DvOIReport[0]["BS"].ToString();
							drv1["P_OILots"] = putOILots;
							drv1["P_OIBS"] = putOIBS;
							drv1["P_TCusGamma"] = (putOIBS == "S" ? -1:1) * LM * putOILots * p_gamma;
							drv1["P_TCusDelta"] = (putOIBS == "S" ? -1:1) * LM * putOILots * p_delta;                              
							drv1["P_TCusVega"] = (putOIBS == "S" ? -1:1) * LM * putOILots * p_vega;
							drv1["P_TCusTheta"] = (putOIBS == "S" ? -1:1) * LM * putOILots * p_theta;
							if(p_iv > p_filter)
							{
								tTotalGamma += (putOIBS == "S" ? -1:1) * LM * putOILots * p_gamma;
								tTotalDelta += (putOIBS == "S" ? -1:1) * LM * putOILots * p_delta;                              
								tTotalVega += (putOIBS == "S" ? -1:1) * LM * putOILots * p_vega;
								tTotalTheta += (putOIBS == "S" ? -1:1) * LM * putOILots * p_theta; 
							}
						}
						else
						{
							drv1["P_OILots"] = 0;
							drv1["P_OIBS"] = "--";
							drv1["P_TCusGamma"] = 0;
							drv1["P_TCusDelta"] = 0;                              
							drv1["P_TCusVega"] = 0;
							drv1["P_TCusTheta"] = 0;
						}

						// --------------------------------------------------------------------------------------------------------

						if( this.targetDelta != 0 || this.targetGamma != 0 )
						{							
							// Gamma takes precedence if both targets are set. Each side gets
							// target divided by its own Greek, and a side whose Greek is 0 keeps
							// its earlier ShiftLots value.
							double targetValue = 0, callValue = 0, putValue = 0;
							
							if( this.targetGamma != 0 )
							{
								targetValue = this.targetGamma;
								callValue = c_gamma;
								putValue = p_gamma;
							}
							else if( this.targetDelta != 0 )
							{
								targetValue = this.targetDelta;
								callValue = c_delta;
								putValue = p_delta;
							}

							if( callValue != 0 )
							{
								// 相差口數
								drv1["C_ShiftLots"] = targetValue/callValue;
							}

							if( putValue != 0 )
							{
								// 相差口數
								drv1["P_ShiftLots"] = targetValue/putValue;
							}
						}

						// -----------------------------------------------------
					}
				}
				catch(Exception oEx)
				{
					Logger.TraceLog("[7410]算greeks Exception!! " + oEx.Message + " (" + oEx.StackTrace + ")");
				}								
			}			

			// The totals include only positions that passed the c_filter or p_filter price test.
			this.lb_total_gamma.Text = "總Gamma:" + Math.Round(tTotalGamma, 4).ToString("###,###,###,##0.000"); 
			this.lb_total_delta.Text = "總Delta:" + Math.Round(tTotalDelta, 1).ToString("###,###,###,###"); 
			this.lb_total_vega.Text = "總Vega:" + Math.Round(tTotalVega, 1).ToString("###,###,###,###"); 
			this.lb_total_theta.Text = "總Theta:" + Math.Round(tTotalTheta, 1).ToString("###,###,###,###");

			// Replaces the MaxValue sentinel with 0 when no strike had both prices.
			if( dMinCPP == double.MaxValue )
				dMinCPP =0;
			// Rewrites the futures label, adding the minimum price sum.
			this.lb_future_price.Text = "期貨位置：" + Math.Round(cp, 2).ToString("###,###,###,###.00") + " 、 合成期貨價格：" + Math.Round(tsfs, 2).ToString("###,###,###,###.00") + " 、 最小價格加總值：" + dMinCPP.ToString("###,###,###.00");

			Logger.TraceLog("[7410]" + this.com + " tgamma = " + tTotalGamma + ", tdelta = " + tTotalDelta + ", tvega = " + tTotalVega + ", ttheta = " + tTotalTheta + ", mincpp = " + dMinCPP );

			// Repaints so the bound grid and the owner-draw text show the values just written.
			OptionQuoteGrid.Refresh();

		}

		// 畫面設定
		private void button1_Click(object sender, System.EventArgs e)
		{
			// Opens the column style dialog; on OK the cached indices are refreshed before
			// repainting, since columns may have moved.
			TChangeStyleForm theForm = new TChangeStyleForm(OptionQuoteGrid, true);
			if(theForm.ShowDialog() == DialogResult.OK) 
			{
				SyncColIndex();
				OptionQuoteGrid.Refresh();
			}
		}
 
		// 左鍵點選微調口數下單
		private void OptionQuoteGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only left clicks on data rows place orders; the row and column come from the grid's
			// current cell, not from the hit point.
			if(e.Button == MouseButtons.Left)
			{
				// 先判斷是不是在Grid的數值上			
				if(this.OptionQuoteGrid.HitTest(e.X,e.Y).Row < this.OptionQuoteGrid.Rows.Fixed)
					return;

				// 再判斷Column的位置
				if(OptionQuoteGrid.Row < OptionQuoteGrid.Rows.Fixed)
					return;

				//取得現在按到的前台
				char cp = ' ';
				int Lots = 0;
				// Any column left of StrikePrice, including the synthetic and spread columns,
				// counts as the call side.
				if(OptionQuoteGrid.Col < OptionQuoteGrid.Cols["StrikePrice"].Index )
				{
					cp = 'C';
					// Lots come from the row's ShiftLots text, and empty, "--" or unparsable text
					// gives 0, which stops the order below.
					int.TryParse(OptionQuoteGrid[OptionQuoteGrid.Row, OptionQuoteGrid.Cols["C_ShiftLots"].Index].ToString(), out Lots);
				}
				else
				{
					cp = 'P';
					int.TryParse(OptionQuoteGrid[OptionQuoteGrid.Row, OptionQuoteGrid.Cols["P_ShiftLots"].Index].ToString(), out Lots);
				}

				//判斷精微距是否為零
				if(Lots == 0)
					return;

				// Order direction comes from the sign of Lots: 4 becomes a buy of 4 and -3 a sell
				// of 3. The price is read from "C_Price" or "P_Price" built from cp, and the
				// symbol is encoded from commodity, month, strike and side.
				TMessagePacket msg = new TMessagePacket();
				msg.Status = "Order";
				msg.CP = cp;
				msg.Type = Lots > 0 ? "B" : "S";
				msg.Price = OptionQuoteGrid[OptionQuoteGrid.Row, cp + "_Price"].ToString();
				msg.Account = acnt;
				//下幾口單
				msg.Count = Math.Abs(Lots).ToString();	
				//下單商品代號
				msg.Symbol = lib.MonthEncode(com, month, OptionQuoteGrid[OptionQuoteGrid.Row, "StrikePrice"].ToString(), cp);


				//開啟下單視窗
				if(Frm7201 == null || Frm7201.IsDisposed)
				{
					// A new order window is created with autoOrder set and owned by this form; an
					// existing one is only focused.
					Frm7201 = new BRIVATIX7201();
					Frm7201.autoOrder = true;
					Frm7201.Show();
					Frm7201.TopLevel = true;
					Frm7201.Owner = this;
				}
				else
				{
					Frm7201.Focus();
				}

				// The message is delivered on every click, whether the window is new or reused.
				Frm7201.OnRecvMessage(msg);
			}
		}

		// Excel轉換
		private void but_Ex_Click(object sender, System.EventArgs e)
		{
			// Exports the grid as a CSV with the given title; TitleBarButton_Button1 does the
			// same.
			BRIVATIX.TBrivatixForm.SaveGridToCsvFile(OptionQuoteGrid, "選擇權報價表");
		}

		//因應title的微調鈕的設定，新增 20070418
		/// <summary>
		/// 由拖動span來換空白欄位, 拖動完後先存檔至table,然後再儲存到profile
		/// </summary>
		public override void FlexGrid_AfterDragColumn(object sender, DragRowColEventArgs e)
		{
			// After a column drag, the layout is saved through TChangeStyleForm and the cached
			// indices are refreshed so owner-draw still matches columns correctly.
			TChangeStyleForm theForm = new TChangeStyleForm((C1FlexGrid)sender, true);
			theForm.UpdateTableByGrid();
			theForm.SaveColumnSetting();

			// 同步化欄位
			SyncColIndex();
		}

		/// <summary>
		/// Looks each cached column position up by name. It must run after any change to column
		/// order, or owner-draw compares e.Col with old positions and formats the wrong columns.
		/// </summary>
		private void SyncColIndex()
		{
			col_StrikePrice = (int)OptionQuoteGrid.Cols["StrikePrice"].Index;
			col_C_Price = (int)OptionQuoteGrid.Cols["C_Price"].Index;
			col_P_Price = (int)OptionQuoteGrid.Cols["P_Price"].Index;
			col_C_Gamma = (int)OptionQuoteGrid.Cols["C_CusGamma"].Index;
			col_P_Gamma = (int)OptionQuoteGrid.Cols["P_CusGamma"].Index;
			col_C_TGamma = (int)OptionQuoteGrid.Cols["C_TCusGamma"].Index;
			col_P_TGamma = (int)OptionQuoteGrid.Cols["P_TCusGamma"].Index;
			col_C_IMV = (int)OptionQuoteGrid.Cols["C_CusIMV"].Index;
			col_P_IMV = (int)OptionQuoteGrid.Cols["P_CusIMV"].Index;
			col_C_TPrice = (int)OptionQuoteGrid.Cols["C_TPrice"].Index;
			col_P_TPrice = (int)OptionQuoteGrid.Cols["P_TPrice"].Index;
			col_C_OILots = (int)OptionQuoteGrid.Cols["C_OILots"].Index;
			col_P_OILots = (int)OptionQuoteGrid.Cols["P_OILots"].Index;
			col_C_Delta = (int)OptionQuoteGrid.Cols["C_CusDelta"].Index;
			col_P_Delta = (int)OptionQuoteGrid.Cols["P_CusDelta"].Index;
			col_C_TDelta = (int)OptionQuoteGrid.Cols["C_TCusDelta"].Index;
			col_P_TDelta = (int)OptionQuoteGrid.Cols["P_TCusDelta"].Index;
			col_C_Vega = (int)OptionQuoteGrid.Cols["C_CusVega"].Index;
			col_P_Vega = (int)OptionQuoteGrid.Cols["P_CusVega"].Index;
			col_C_TVega = (int)OptionQuoteGrid.Cols["C_TCusVega"].Index;
			col_P_TVega = (int)OptionQuoteGrid.Cols["P_TCusVega"].Index;
			col_C_Theta = (int)OptionQuoteGrid.Cols["C_CusTheta"].Index;
			col_P_Theta = (int)OptionQuoteGrid.Cols["P_CusTheta"].Index;
			col_C_TTheta = (int)OptionQuoteGrid.Cols["C_TCusTheta"].Index;
			col_P_TTheta = (int)OptionQuoteGrid.Cols["P_TCusTheta"].Index;
			col_C_OIBS = (int)OptionQuoteGrid.Cols["C_OIBS"].Index;
			col_P_OIBS = (int)OptionQuoteGrid.Cols["P_OIBS"].Index;
			col_C_ShiftLots = (int)OptionQuoteGrid.Cols["C_ShiftLots"].Index;
			col_P_ShiftLots = (int)OptionQuoteGrid.Cols["P_ShiftLots"].Index;
			col_CP_Price = (int)OptionQuoteGrid.Cols["CPPrice"].Index;
		}

		public override void TitleBarButton_Default()
		{
			// Re-registers the title-bar items with setDefault true.
			SettingInit(true);
		}

		public override void TitleBarButton_Button1()
		{
			// Title-bar Button1 exports the grid to CSV.
			BRIVATIX.TBrivatixForm.SaveGridToCsvFile(OptionQuoteGrid, "選擇權報價表");
		}

		public override void TitleBarButton_Button2()
		{
			// Title-bar Button2 opens the column settings dialog.
			button1_Click(null, null);
		}

		/// <summary>
		/// Registers two title-bar items, report export and column settings; setDefault is passed
		/// to InitSettingItem unchanged.
		/// </summary>
		private void SettingInit(bool setDefault)
		{
			this.InitSettingItem("Button1", "報表", "產生", "true", setDefault);
			this.InitSettingItem("Button2", "欄位", "設定", "true", setDefault);
		}
	}
}
