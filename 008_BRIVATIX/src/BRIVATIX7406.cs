/*
 * A small tool-window form that shows a filtered subset of the shared "Quote" table in a read-only
 * grid. On load it registers a title-bar settings item, polls the table until the filter matches
 * enough rows, binds the grid to that view, defines seven named columns and sizes the window to
 * fit them. Cell text and colors are finished in an owner-draw handler that switches on column
 * names, so renaming a column means changing the matching case there too. The context menu and the
 * title-bar button both open the column-settings dialog through the same method.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace BRIVATIX
{
	public class BRIVATIX7406 : TBrivatixForm
	{
		/// <summary>
		/// View over the shared Quote table, rebuilt on each polling pass in ShowQuoteGrid; the
		/// grid binds to the last one built.
		/// </summary>
		private System.Data.DataView DvQuote;

		public BRIVATIX7406()
		{
			this.Is顯示右上小框 = false;
			InitializeComponent();
			// Runs after InitializeComponent because the grid and contextMenu2 are null until the
			// designer code creates them.
			this.AddFlexGridEvent(this.QuoteGrid, null, contextMenu2);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7406));
            this.QuoteGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSetting = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // QuoteGrid
            // 
            this.QuoteGrid.AllowEditing = false;
            this.QuoteGrid.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.QuoteGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.QuoteGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.QuoteGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.QuoteGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.QuoteGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.QuoteGrid.Location = new System.Drawing.Point(0, 21);
            this.QuoteGrid.Name = "QuoteGrid";
            this.QuoteGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.QuoteGrid.Size = new System.Drawing.Size(374, 154);
            this.QuoteGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteGrid.Styles"));
            this.QuoteGrid.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSetting);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(374, 21);
            this.panel1.TabIndex = 17;
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(354, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 21);
            this.btnSetting.TabIndex = 76;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // BRIVATIX7406
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(374, 175);
            this.Controls.Add(this.QuoteGrid);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7406";
            this.Text = "BRIVATIX[7406]類股指數";
            this.Load += new System.EventHandler(this.BRIVATIX7406_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 自動產生的程式碼

		private C1.Win.C1FlexGrid.C1FlexGrid QuoteGrid;
		private System.Windows.Forms.ContextMenu contextMenu2;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.Container components = null;
		#endregion
		private Button btnSetting;

		private void BRIVATIX7406_Load(object sender, System.EventArgs e)
		{
			// Registers the title-bar item without forcing defaults, before the grid is built.
			this.SettingInit(false);
			this.ShowQuoteGrid();
		}

		private void ShowQuoteGrid()
		{
			
			// Retries up to 20 times, 500 ms apart (about 10 seconds at most), until the view
			// holds at least 5 rows; DoEvents keeps the window responsive while the table fills.
			// After the 20th pass it continues with whatever matched, which can be fewer than 5
			// rows or none.
			int i = 0;
			do
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(500);
				// The filter is rebuilt on every pass, so it picks up the current Global symbol
				// and month values; it ORs three exact symbols with one LIKE pattern, and the view
				// is sorted by the "ind" column.
				string filtstr = "Symbol='" + Global.FITX1stSymbol + "' or Symbol='"
					+ lib.MonthEncode("FITE", Global.Fut1stYearMonth, "0", 'F') + "' or Symbol='" 
					+ lib.MonthEncode("FITF", Global.Fut1stYearMonth, "0", 'F') + "' or Symbol like '%TWT%' ";
				this.DvQuote = new System.Data.DataView(Global.Ds.Tables["Quote"], filtstr, "ind", System.Data.DataViewRowState.CurrentRows);
				i++;
			} while (this.DvQuote.Count < 5 && i<20);

			// The empty data member binds the view itself; the column setup below runs after
			// binding.
			this.QuoteGrid.SetDataBinding(this.DvQuote, "");
			this.QuoteGrid.Styles["Alternate"].BackColor = Color.FromArgb(255, 255, 204);

			// Starts at -1 so the first increment gives index 0; each block adds a column, then
			// configures the column at index coli, which counts 0 through 6.
			int coli = -1;

			coli = coli + 1;
			this.QuoteGrid.Cols.Add();
			this.QuoteGrid.Cols[coli].Caption = "標的指數";
			this.QuoteGrid.Cols[coli].Name = "Name";
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).DataType = typeof(System.Single);
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).Format = "0.00";
			this.QuoteGrid.Cols[coli].Width = 80;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).StyleFixed.BackColor = Color.White;

			coli = coli + 1;
			this.QuoteGrid.Cols.Add();
			this.QuoteGrid.Cols[coli].Caption = "Symbol";
			this.QuoteGrid.Cols[coli].Name = "Symbol";
			// Zero width hides the column while keeping its value readable; the volume case in
			// OwnerDrawCell reads it.
			this.QuoteGrid.Cols[coli].Width = 0;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).StyleFixed.BackColor = Color.White;

			coli = coli + 1;
			this.QuoteGrid.Cols.Add();
			this.QuoteGrid.Cols[coli].Caption = "指數";
			this.QuoteGrid.Cols[coli].Name = "Price";
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).DataType = typeof(System.Single);
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).Format = "0.00";
			this.QuoteGrid.Cols[coli].Width = 55;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).StyleFixed.BackColor = Color.LightBlue;

			coli = coli + 1;
			this.QuoteGrid.Cols.Add();
			this.QuoteGrid.Cols[coli].Caption = "漲跌";
			this.QuoteGrid.Cols[coli].Name = "Diff";
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).DataType = typeof(System.Single);
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).Format = "0.00";
			this.QuoteGrid.Cols[coli].Width = 60;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).StyleFixed.BackColor = Color.LightBlue;

			coli = coli + 1;
			this.QuoteGrid.Cols.Add();
			this.QuoteGrid.Cols[coli].Caption = "漲跌幅";
			this.QuoteGrid.Cols[coli].Name = "DiffPer";
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).DataType = typeof(System.Double);
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).Format = "0.00";
			this.QuoteGrid.Cols[coli].Width = 50;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).StyleFixed.BackColor = Color.LightBlue;

			coli = coli + 1;
			this.QuoteGrid.Cols.Add();
			this.QuoteGrid.Cols[coli].Caption = "成交量/值";
			this.QuoteGrid.Cols[coli].Name = "CumVolume";
			this.QuoteGrid.Cols[coli].Width = 60;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).StyleFixed.BackColor = Color.LightBlue;

			coli = coli + 1;
			this.QuoteGrid.Cols.Add();
			this.QuoteGrid.Cols[coli].Caption = "昨日量/值";
			this.QuoteGrid.Cols[coli].Name = "PreviousVolume";
			this.QuoteGrid.Cols[coli].Width = 60;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			((C1.Win.C1FlexGrid.RowCol)this.QuoteGrid.Cols[coli]).StyleFixed.BackColor = Color.LightBlue;
			
			// coli becomes 7, so the grid is cut to exactly the seven configured columns.
			this.QuoteGrid.Cols.Count = coli = coli + 1;

			// Built over the grid but not shown; ModifyField runs after all seven columns exist.
			TChangeStyleForm ChangeStyleForm = new TChangeStyleForm(this.QuoteGrid, false);
			ChangeStyleForm.ModifyField();

			// OwnerDrawCell only fires in owner-draw mode, so both lines are needed for the custom
			// text and colors.
			this.QuoteGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
			this.QuoteGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(QuoteGrid_OwnerDrawCell);

			// Window size is the grid's last column right edge and last row bottom plus the frame
			// thickness; for example, a last column ending at 365 with a 6-pixel frame gives a
			// width of 371.
			this.Width = QuoteGrid.Cols[QuoteGrid.Cols.Count - 1].Right + (this.Width - this.ClientRectangle.Width);
			this.Height = QuoteGrid.Rows[QuoteGrid.Rows.Count - 1].Bottom + (this.Height - this.ClientRectangle.Height);



		}

		private void QuoteGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
		{
			// Header rows keep their default drawing.
			if (e.Row < this.QuoteGrid.Rows.Fixed)
				return;

			string ColName = this.QuoteGrid.Cols[e.Col].Name;

			switch (ColName)
			{
				case "Name":
					if (this.QuoteGrid[e.Row, ColName] == DBNull.Value)
					{
						e.Text = "-";
					}
					else
					{
						// The first two characters of the name choose a replacement label; any
						// other prefix keeps the bound text.
						string symbol = this.QuoteGrid[e.Row, ColName].ToString().Substring(0, 2);
						switch (symbol)
						{
							case "大台":
								e.Text = "台指期貨";
								break;
							case "電指":
								e.Text = "電指期貨";
								break;
							case "金指":
								e.Text = "金指期貨";
								break;

							default:
								break;
						}
					}
					break;
				case "CumVolume":
				case "PreviousVolume":
					// A zero volume shows "--" and returns before any coloring.
					if (Convert.ToInt32(this.QuoteGrid[e.Row, ColName]) == 0)
					{
						e.Text = "--";
						return;
					}

					// When the third character of the hidden Symbol is "F" the text stays as bound
					// and turns gray; otherwise the value is divided by 10000, so 1234567 shows
					// "123.46" and 5000 shows ".50", because "#.00" drops a leading zero.
					if (this.QuoteGrid[e.Row, "Symbol"].ToString().Substring(2, 1) == "F")
						e.Style.ForeColor = Color.Gray;
					else
					{
						Double tmpdouble = Convert.ToDouble(this.QuoteGrid[e.Row, ColName].ToString()) / 10000;
						string strtmp = tmpdouble.ToString("#.00");
						e.Text = strtmp;
						e.Style.ForeColor = Color.Blue;
					}
					break;

				case "Price":
					// A nonzero price takes the rising color only when Diff is above zero; a zero
					// or negative Diff gives the decline color.
					if (Convert.ToDouble(this.QuoteGrid[e.Row, ColName]) == 0)
					{
						e.Text = "--";
						e.Style.ForeColor = Color.Black;
					}
					else
						if (Convert.ToDouble(this.QuoteGrid[e.Row, "Diff"]) > 0)
							e.Style.ForeColor = ColorSetting.Instance.ColorRising;
						else
							e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
					break;

				case "Diff":
				case "DiffPer":
					if (Convert.ToDouble(this.QuoteGrid[e.Row, ColName]) == 0)
					{
						e.Text = "--";
						e.Style.ForeColor = Color.Black;
					}
					else
						if (Convert.ToDouble(this.QuoteGrid[e.Row, ColName]) > 0)
						{
							e.Text = "▲" + e.Text;
							e.Style.ForeColor = ColorSetting.Instance.ColorRising;
						}
						else
						{
							e.Text = "▼" + e.Text.Replace("-", "");
							e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
						}
					// The percent sign is added even to "--", giving "--%" for a zero change.
					if (ColName == "DiffPer")
						e.Text = e.Text + "%";
					break;
			}

		}

		public override void OnContactMenuClick(object sender, System.EventArgs e)
		{
			// Only a grid menu item with the column-settings caption is handled here; every other
			// click falls through to the base handler.
			if (((MenuItem)sender).GetContextMenu().SourceControl.GetType().Name == "C1FlexGrid")
			{
				string str = ((MenuItem)sender).Text;
				if (str == "欄位設定")
				{
					this.btnChangeStyle_Click(null, null);
					return;
				}
			}
			base.OnContactMenuClick(sender, e);
		}

		private void btnChangeStyle_Click(object sender, System.EventArgs e)
		{
			// Opens modally over the same grid.
			TChangeStyleForm ChangeStyleForm = new TChangeStyleForm(this.QuoteGrid,false);
			ChangeStyleForm.ShowDialog();
		}



		public override void TitleBarButton_Default()
		{
			// Resetting re-registers the settings item with defaults forced.
			this.SettingInit(true);
		}
		public override void TitleBarButton_Button1()
		{
			this.btnChangeStyle_Click(null, null);
		}
		private void SettingInit(bool setDefault)
		{
			// setDefault is passed straight through, so the Load call and the reset differ only in
			// this flag.
			this.InitSettingItem("Button1", "欄位", "設定", "true", setDefault);
		}

		private void btnSetting_Click(object sender, EventArgs e)
		{
			// The panel button forwards to the base form's title-bar button handler.
			this.btn右上小框按鈕1_Click(null);
		}

	}
}
