/*
 * A modal dialog that lets the user choose which columns of a C1FlexGrid are shown, in what order,
 * and for paired grids how the partner columns are ordered. The choice is kept as rows keyed by a
 * form-and-grid name plus a column name. Those rows load from an XML file under the application
 * folder when it exists, or else from a SQLite table, into a DataSet held in a static field that
 * every instance shares. Load fills a show list and a hide list from those rows and appends any
 * grid columns not yet listed. OK turns the list order into ColIndex and Visible values, writes
 * the table to XML, reloads it and rearranges the source grid, while a second table of named color
 * pairs is read from the same database.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using Drawing = System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Mono.Data.Sqlite;

namespace BRIVATIX
{
	public class TChangeStyleForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Set by OpenDB and left null when opening fails; Load cancels the dialog on null and
        /// Closing closes it only when set.
        /// </summary>
        private SqliteConnection conn;

        /// <summary>
        /// Assigned only when CreateColumnSettingDataSet reads the database; when the settings come
        /// from the XML file this stays unassigned for this instance.
        /// </summary>
        private SqliteDataAdapter ColumnSettingAdapter;
        /// <summary>
        /// Static, so every instance of the dialog shares it: once filled, a later dialog skips
        /// loading and sees what the previous one left. FOkButton_Click sets it to null to force a
        /// fresh load. Its single table is keyed by (Form_Grid, ColName).
        /// </summary>
        private static DataSet ColumnSettingDataSet;
        private SqliteCommandBuilder ColumnSettingCommandBuilder;

        private SqliteDataAdapter ColorSettingAdapter;
        /// <summary>
        /// Holds tblColorSetting keyed by TypeName, so Rows.Find takes a single color-type name.
        /// </summary>
        private DataSet ColorSettingDataSet;
        private SqliteCommandBuilder ColorSettingCommandBuilder;
        
		private C1.Win.C1FlexGrid.C1FlexGrid FSourceGrid;
		private System.Windows.Forms.Button FOkButton;
		private System.Windows.Forms.Button FCancelButton;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage FFieldPage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Items are TListItem objects; the show list's top-to-bottom order becomes the ColIndex
        /// order when OK is pressed.
        /// </summary>
        private TListBox FHideList;
        private TListBox FShowList;
        /// <summary>
        /// True for a grid whose list items may carry a partner item in FData. It shows the
        /// same/opposite choice and makes restored items go to the head of the show list.
        /// </summary>
        private bool FPair;
        /// <summary>
        /// Every settings row for this grid carries this value in Form_Grid, and the caption and
        /// seed rules compare against it.
        /// </summary>
        private string FForm_Grid = "";
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton FSameButton;
        private System.Windows.Forms.RadioButton FDiffButton;
        private System.Windows.Forms.PictureBox FHideImg;
        private System.Windows.Forms.ImageList FImgList;
        private System.Windows.Forms.PictureBox FShowImg;
        private System.Windows.Forms.PictureBox FUpImg;
        private System.Windows.Forms.PictureBox FDownImg;
        private System.Windows.Forms.TabControl FTestTab;
        private C1.Win.C1FlexGrid.C1FlexGrid ColorSelectionGrid;
        private System.Windows.Forms.Button btnDefault;
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// FForm_Grid is computed before the data sets are built because their caption and seed
        /// rules test it. A SystemException raised while building either set propagates out of the
        /// constructor.
        /// </summary>
        public TChangeStyleForm(C1.Win.C1FlexGrid.C1FlexGrid SourceGrid, bool fPair)
		{
            FPair = fPair;
            FSourceGrid = SourceGrid;
            if (SourceGrid.FindForm() != null)
            {
                // Settings key, for example "BRIVATIX7309_gridCash" for a grid named gridCash on a
                // form of type BRIVATIX7309. It stays "" when the grid is not on a form.
                FForm_Grid = SourceGrid.FindForm().GetType().Name + "_" + SourceGrid.Name;
            }
            //
            // Windows 窗體設計工具支援必要項
            //
            InitializeComponent();
            // Both sets are built only after the connection opens; on failure neither is touched
            // here, and Load then cancels.
            if (OpenDB())
            {
                CreateColorSettingDataSet();
                CreateColumnSettingDataSet();
            }
         }

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        
		/// <summary>
		/// The image list is read from the form's resources and holds eight images used in pairs
		/// (normal, pressed) for the hide, show, up and down picture buttons. The color grid's
		/// columns and styles also come from resource strings.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources;
            resources = new System.ComponentModel.ComponentResourceManager(typeof(TChangeStyleForm));
            this.FOkButton = new System.Windows.Forms.Button();
            this.FCancelButton = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.FFieldPage = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.FDiffButton = new System.Windows.Forms.RadioButton();
            this.FSameButton = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.FHideList = new BRIVATIX.TListBox();
            this.FShowList = new BRIVATIX.TListBox();
            this.FHideImg = new System.Windows.Forms.PictureBox();
            this.FShowImg = new System.Windows.Forms.PictureBox();
            this.FUpImg = new System.Windows.Forms.PictureBox();
            this.FDownImg = new System.Windows.Forms.PictureBox();
            this.FImgList = new System.Windows.Forms.ImageList(this.components);
            this.FTestTab = new System.Windows.Forms.TabControl();
            this.ColorSelectionGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnDefault = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.FFieldPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FHideImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FShowImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FUpImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FDownImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColorSelectionGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // FOkButton
            // 
            this.FOkButton.Location = new System.Drawing.Point(240, 229);
            this.FOkButton.Name = "FOkButton";
            this.FOkButton.Size = new System.Drawing.Size(64, 20);
            this.FOkButton.TabIndex = 6;
            this.FOkButton.Text = "確定";
            this.FOkButton.Click += new System.EventHandler(this.FOkButton_Click);
            // 
            // FCancelButton
            // 
            this.FCancelButton.Location = new System.Drawing.Point(312, 229);
            this.FCancelButton.Name = "FCancelButton";
            this.FCancelButton.Size = new System.Drawing.Size(64, 20);
            this.FCancelButton.TabIndex = 7;
            this.FCancelButton.Text = "取消";
            this.FCancelButton.Click += new System.EventHandler(this.FCancelButton_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.FFieldPage);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(380, 222);
            this.tabControl1.TabIndex = 24;
            // 
            // FFieldPage
            // 
            this.FFieldPage.Controls.Add(this.label5);
            this.FFieldPage.Controls.Add(this.label4);
            this.FFieldPage.Controls.Add(this.FDiffButton);
            this.FFieldPage.Controls.Add(this.FSameButton);
            this.FFieldPage.Controls.Add(this.label3);
            this.FFieldPage.Controls.Add(this.label2);
            this.FFieldPage.Controls.Add(this.label1);
            this.FFieldPage.Controls.Add(this.FHideList);
            this.FFieldPage.Controls.Add(this.FShowList);
            this.FFieldPage.Controls.Add(this.FHideImg);
            this.FFieldPage.Controls.Add(this.FShowImg);
            this.FFieldPage.Controls.Add(this.FUpImg);
            this.FFieldPage.Controls.Add(this.FDownImg);
            this.FFieldPage.Location = new System.Drawing.Point(4, 21);
            this.FFieldPage.Name = "FFieldPage";
            this.FFieldPage.Size = new System.Drawing.Size(372, 197);
            this.FFieldPage.TabIndex = 0;
            this.FFieldPage.Text = "欄位";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(192, 180);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 14);
            this.label5.TabIndex = 36;
            this.label5.Text = "相反";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(144, 180);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 14);
            this.label4.TabIndex = 35;
            this.label4.Text = "相同";
            // 
            // FDiffButton
            // 
            this.FDiffButton.Location = new System.Drawing.Point(176, 180);
            this.FDiffButton.Name = "FDiffButton";
            this.FDiffButton.Size = new System.Drawing.Size(16, 11);
            this.FDiffButton.TabIndex = 34;
            // 
            // FSameButton
            // 
            this.FSameButton.Location = new System.Drawing.Point(128, 180);
            this.FSameButton.Name = "FSameButton";
            this.FSameButton.Size = new System.Drawing.Size(16, 11);
            this.FSameButton.TabIndex = 33;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 180);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 14);
            this.label3.TabIndex = 32;
            this.label3.Text = "賣權欄位順序與買權";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(208, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 14);
            this.label2.TabIndex = 31;
            this.label2.Text = "隱藏欄位";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 14);
            this.label1.TabIndex = 30;
            this.label1.Text = "顯示欄位";
            // 
            // FHideList
            // 
            this.FHideList.ItemHeight = 12;
            this.FHideList.Location = new System.Drawing.Point(205, 21);
            this.FHideList.Name = "FHideList";
            this.FHideList.Size = new System.Drawing.Size(160, 124);
            this.FHideList.TabIndex = 25;
            this.FHideList.SelectedIndexChanged += new System.EventHandler(this.FHideList_SelectedIndexChanged);
            this.FHideList.DoubleClick += new System.EventHandler(this.FHideList_DoubleClick);
            // 
            // FShowList
            // 
            this.FShowList.ItemHeight = 12;
            this.FShowList.Location = new System.Drawing.Point(8, 21);
            this.FShowList.Name = "FShowList";
            this.FShowList.Size = new System.Drawing.Size(160, 124);
            this.FShowList.TabIndex = 24;
            this.FShowList.SelectedIndexChanged += new System.EventHandler(this.FShowList_SelectedIndexChanged);
            this.FShowList.DoubleClick += new System.EventHandler(this.FShowList_DoubleClick);
            // 
            // FHideImg
            // 
            this.FHideImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FHideImg.Location = new System.Drawing.Point(176, 55);
            this.FHideImg.Name = "FHideImg";
            this.FHideImg.Size = new System.Drawing.Size(20, 18);
            this.FHideImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.FHideImg.TabIndex = 25;
            this.FHideImg.TabStop = false;
            this.FHideImg.MouseLeave += new System.EventHandler(this.FHideImg_MouseLeave);
            this.FHideImg.Click += new System.EventHandler(this.FHideButton_Click);
            this.FHideImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FHideImg_MouseDown);
            this.FHideImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FHideImg_MouseUp);
            // 
            // FShowImg
            // 
            this.FShowImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FShowImg.Location = new System.Drawing.Point(176, 76);
            this.FShowImg.Name = "FShowImg";
            this.FShowImg.Size = new System.Drawing.Size(20, 18);
            this.FShowImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.FShowImg.TabIndex = 26;
            this.FShowImg.TabStop = false;
            this.FShowImg.MouseLeave += new System.EventHandler(this.FShowImg_MouseLeave);
            this.FShowImg.Click += new System.EventHandler(this.FShowButton_Click);
            this.FShowImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FShowImg_MouseDown);
            this.FShowImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FShowImg_MouseUp);
            // 
            // FUpImg
            // 
            this.FUpImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FUpImg.Location = new System.Drawing.Point(176, 104);
            this.FUpImg.Name = "FUpImg";
            this.FUpImg.Size = new System.Drawing.Size(20, 17);
            this.FUpImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.FUpImg.TabIndex = 27;
            this.FUpImg.TabStop = false;
            this.FUpImg.MouseLeave += new System.EventHandler(this.FUpImg_MouseLeave);
            this.FUpImg.Click += new System.EventHandler(this.FUpButton_Click);
            this.FUpImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FUpImg_MouseDown);
            this.FUpImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FUpImg_MouseUp);
            // 
            // FDownImg
            // 
            this.FDownImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FDownImg.Location = new System.Drawing.Point(176, 125);
            this.FDownImg.Name = "FDownImg";
            this.FDownImg.Size = new System.Drawing.Size(20, 17);
            this.FDownImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.FDownImg.TabIndex = 28;
            this.FDownImg.TabStop = false;
            this.FDownImg.MouseLeave += new System.EventHandler(this.FDownImg_MouseLeave);
            this.FDownImg.Click += new System.EventHandler(this.FDownButton_Click);
            this.FDownImg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FDownImg_MouseDown);
            this.FDownImg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FDownImg_MouseUp);
            // 
            // FImgList
            // 
            this.FImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FImgList.ImageStream")));
            this.FImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.FImgList.Images.SetKeyName(0, "");
            this.FImgList.Images.SetKeyName(1, "");
            this.FImgList.Images.SetKeyName(2, "");
            this.FImgList.Images.SetKeyName(3, "");
            this.FImgList.Images.SetKeyName(4, "");
            this.FImgList.Images.SetKeyName(5, "");
            this.FImgList.Images.SetKeyName(6, "");
            this.FImgList.Images.SetKeyName(7, "");
            // 
            // FTestTab
            // 
            this.FTestTab.Location = new System.Drawing.Point(1, 298);
            this.FTestTab.Name = "FTestTab";
            this.FTestTab.SelectedIndex = 0;
            this.FTestTab.Size = new System.Drawing.Size(384, 21);
            this.FTestTab.TabIndex = 25;
            // 
            // ColorSelectionGrid
            // 
            this.ColorSelectionGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.ColorSelectionGrid.AllowEditing = false;
            this.ColorSelectionGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.ColorSelectionGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.ColorSelectionGrid.AutoResize = false;
            this.ColorSelectionGrid.BackColor = System.Drawing.SystemColors.Window;
            this.ColorSelectionGrid.ColumnInfo = resources.GetString("ColorSelectionGrid.ColumnInfo");
            this.ColorSelectionGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ColorSelectionGrid.Location = new System.Drawing.Point(40, 42);
            this.ColorSelectionGrid.Name = "ColorSelectionGrid";
            this.ColorSelectionGrid.Rows.Count = 2;
            this.ColorSelectionGrid.ScrollTrack = false;
            this.ColorSelectionGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.ColorSelectionGrid.Size = new System.Drawing.Size(304, 37);
            this.ColorSelectionGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("ColorSelectionGrid.Styles"));
            this.ColorSelectionGrid.TabIndex = 27;
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(167, 229);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(64, 20);
            this.btnDefault.TabIndex = 28;
            this.btnDefault.Text = "異常修正";
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // TChangeStyleForm
            //       
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(379, 258);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.FTestTab);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.FCancelButton);
            this.Controls.Add(this.FOkButton);
            this.Controls.Add(this.ColorSelectionGrid);
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TChangeStyleForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "畫面設定";
            this.Load += new System.EventHandler(this.TChangeStyleForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TChangeStyleForm_Closing);
            this.tabControl1.ResumeLayout(false);
            this.FFieldPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FHideImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FShowImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FUpImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FDownImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColorSelectionGrid)).EndInit();
            this.ResumeLayout(false);

		}
        /// <summary>
        /// Opens DB\GridStyle.mdb under Global.BRIVATIXPath with the Jet 4.0 provider, which exists
        /// only for 32-bit processes. On failure it shows the message, leaves conn null and returns
        /// false.
        /// </summary>
        private bool OpenDB()
        {
            // Global.BRIVATIXPath is concatenated directly, so it must end with a directory
            // separator for the file to resolve under it.
            string s = "Data Source="
                        + Global.BRIVATIXPath + "DB" + System.IO.Path.DirectorySeparatorChar + "GridStyle.mdb";
            conn = new SqliteConnection(s);
            try
            {
                // Any failure here shows the exception message, leaves conn null and returns
                // false.
                conn.Open();
            }
            catch (Exception ex)
            {
                conn = null;
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads the first five columns of the color grid, each named after a color type, and gives
        /// each its colors from tblColorSetting.
        /// </summary>
        private void SetGridStyle()
        {
            string s = "";
            DataRow row;
            for (int i = 0; i < 5; i++)
            {
                s = ColorSelectionGrid.Cols[i].Name;
                row = ColorSettingDataSet.Tables[0].Rows.Find(s);
                // A type with no stored row gets its default row created and written to the
                // database right away, so the next lookup finds it.
                if (row == null) row = CreateDefaultColorSetting(s);
                if (row != null)
                {
                    // Adds a cell style named after the type, with colors converted from the
                    // stored Win32 integers.
                    C1.Win.C1FlexGrid.CellStyle CS = ColorSelectionGrid.Styles.Add(s);
                    CS.BackColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(row["BackColor"]));
                    CS.ForeColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(row["ForeColor"]));
                    ColorSelectionGrid.Rows[i + 1].Style = ColorSelectionGrid.Styles[s];
                };
            };
            
        }
        /// <summary>
        /// Colors are stored as Win32 COLORREF integers (red in the low byte). Red becomes 255 and
        /// White becomes 16777215. A name matching none of the five branches gets a row holding
        /// only TypeName.
        /// </summary>
        private DataRow CreateDefaultColorSetting(string fTypeName)
        {
            DataRow row;
            row = ColorSettingDataSet.Tables[0].NewRow();
            row["TypeName"] = fTypeName;
            if (fTypeName == "clNormal")
            {
                row["BackColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.White);
                row["ForeColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Black);
            }
            else if (fTypeName == "clTop") 
            {
                row["BackColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Red);
                row["ForeColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.White);
            }
            else if (fTypeName == "clButtom")
            {
                row["BackColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Green);
                row["ForeColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.White);
            }
            else if (fTypeName == "clHigher")
            {
                row["BackColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.White);
                row["ForeColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Red);
            }
            else if (fTypeName == "clLower")
            {
                row["BackColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.White);
                row["ForeColor"] = System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Green);
            };            
            // The caller calls this only after Find returned null, so the TypeName key is not yet
            // present. Update sends the insert generated by ColorSettingCommandBuilder.
            ColorSettingDataSet.Tables[0].Rows.Add(row);
            ColorSettingAdapter.Update(ColorSettingDataSet, "tblColorSetting");
            return row;
        }
        /// <summary>
        /// Puts sample text in row 1 of the five color columns, with ▲ and ▼ prefixes on the fourth
        /// and fifth columns.
        /// </summary>
        private void InitColorSelectionGrid()
        {
            ColorSelectionGrid[1, 0] = "12.34";
            ColorSelectionGrid[1, 1] = "12.34";
            ColorSelectionGrid[1, 2] = "12.34";
            ColorSelectionGrid[1, 3] = "▲12.34";
            ColorSelectionGrid[1, 4] = "▼12.34";
       } 
		/// <summary>
		/// Opens the color picker preset with the selected column's caption, its row-1 text and its
		/// current colors. On OK it copies the chosen colors back to that column's style, where
		/// SaveColorSetting reads them.
		/// </summary>
		private void ColorSelectionGrid_DoubleClick(object sender, System.EventArgs e)
		{
			C1.Win.C1FlexGrid.Column col = ColorSelectionGrid.Cols[ColorSelectionGrid.ColSel];
			TSelectColorForm aForm = new TSelectColorForm();
			aForm.Text = col.Caption;
			aForm.ShowLabel.Text = col[1].ToString();
			aForm.ShowLabel.BackColor = col.Style.BackColor;
			aForm.ShowLabel.ForeColor = col.Style.ForeColor;
			if (aForm.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
			{
				col.Style.BackColor = aForm.ShowLabel.BackColor;
				col.Style.ForeColor = aForm.ShowLabel.ForeColor;
			}

		}
		/// <summary>
		/// Stored rows are listed first so that SourceColumnExists finds them, and only grid
		/// columns that have no row yet are appended.
		/// </summary>
		public void InitListBox()
		{	
            InsertListItemByMdbFile();
            InsertListItemBySourceGrid();
		}
        /// <summary>
        /// Fills tblColorSetting and sets TypeName as the primary key. The command builder supplies
        /// the insert and update commands that CreateDefaultColorSetting's Update needs. Any error
        /// is rethrown as a SystemException carrying the full exception text.
        /// </summary>
        private void CreateColorSettingDataSet()
        {
            string s = "select * from tblColorSetting order by TypeName";

            try
            {

                ColorSettingDataSet = new DataSet();
                ColorSettingAdapter = new SqliteDataAdapter(s, conn);
                ColorSettingAdapter.Fill(ColorSettingDataSet, "tblColorSetting");

                DataColumn[] key = new DataColumn[1];
                key[0] = ColorSettingDataSet.Tables[0].Columns["TypeName"];
                ColorSettingDataSet.Tables[0].PrimaryKey = key;
                ColorSettingCommandBuilder = new SqliteCommandBuilder(ColorSettingAdapter);
            }
            catch (Exception ex)
            {
                throw new SystemException(ex.ToString());
            }

        }
        /// <summary>
        /// Deletes this grid's rows from the database table only; the in-memory set and the XML
        /// file are not changed here. Errors are shown, not thrown.
        /// </summary>
        private void ClearColumnSettingDataSet()
        {
            try
            {

                SqliteCommand ColumnSettingCommand = conn.CreateCommand();
                ColumnSettingCommand.CommandText = "delete from tblColumnSetting where Form_Grid=? ";
                ColumnSettingCommand.Parameters.AddWithValue("@Form_Grid", FForm_Grid);
                ColumnSettingCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Loading stops at the first source that yields a set: the existing static set, then the
        /// XML file, then the database. After that, captions are rewritten and, when the table is
        /// empty, defaults are seeded. Any error is rethrown as a SystemException.
        /// </summary>
        private void CreateColumnSettingDataSet()
        {
			if (ColumnSettingDataSet == null){ 
				LoadColumnSetting();
			}
            if (ColumnSettingDataSet == null)
            {
                string s = "select * from tblColumnSetting order by Form_Grid,ColIndex";
                ColumnSettingDataSet = new DataSet();
                ColumnSettingAdapter = new SqliteDataAdapter(s, conn);
                ColumnSettingAdapter.Fill(ColumnSettingDataSet, "tblColumnSetting");

                // The composite key lets Rows.Find(new object[] { Form_Grid, ColName }) locate one
                // grid's row for a column.
                DataColumn[] key = new DataColumn[2];
                key[0] = ColumnSettingDataSet.Tables[0].Columns["Form_Grid"];
                key[1] = ColumnSettingDataSet.Tables[0].Columns["ColName"];
                ColumnSettingDataSet.Tables[0].PrimaryKey = key;

                ColumnSettingCommandBuilder = new SqliteCommandBuilder(ColumnSettingAdapter);
            }

			try
			{
                if (ColumnSettingDataSet.Tables[0].Rows.Count > 0)
                {
                    // The caption rewrite runs over the rows of every grid, not just this one, and
                    // on every build. Captions stored for these column names are therefore
                    // replaced in memory each time, which marks those rows modified.
                    foreach (DataRow row in ColumnSettingDataSet.Tables[0].Rows)
                    {
                        switch (row["ColName"].ToString())
                        {
                            case "prev_account_value":
                                row["ColCaption"] = "昨日權益總值";
                                break;
                            case "account_value":
                                row["ColCaption"] = "權益總值";
                                break;
                            case "tax":
                            case "rtn_tax_rate":
                                row["ColCaption"] = "期交稅";
                                break;
                            case "canuse_order_mrg":
                            case "rtn_canuse_margin":
                                row["ColCaption"] = "可運用保證金";
                                break;
                            case "money_flow":
                            case "withdrawal":
                                row["ColCaption"] = "存/提";
                                break;
                            case "rtn_equity":
                                row["ColCaption"] = "權益數";
                                break;
                            case "equit_float_premium":
                                row["ColCaption"] = "權益總值";
                                break;
                            case "rtn_risk_rate":
                                row["ColCaption"] = "權益比率";
                                break;
                            case "risk_rate":
                                row["ColCaption"] = "風險指標";
                                break;
                            case "all_risk_rate":
                                row["ColCaption"] = "風險指標";
                                break;
                            case "rtn_cash_forward":
                                row["ColCaption"] = "前日餘額";
                                break;
                            case "offset":
                                // Substring test, so any key containing BRIVATIX7302, such as
                                // BRIVATIX7302_x, gets the short caption and all other grids get
                                // the long one.
                                if (FForm_Grid.IndexOf("BRIVATIX7302") > -1)
                                    row["ColCaption"] = "新平";
                                else
                                    row["ColCaption"] = "本日期貨平倉損益淨額+到期履約損益";
                                break;
                            case "opt_value":
                                row["ColCaption"] = "未沖銷買方選擇權巿值+未沖銷賣方選擇權巿值";
                                break;
                            case "rtn_float_premium":
                                row["ColCaption"] = "未沖銷買方選擇權巿值+未沖銷賣方選擇權巿值";
                                break;
                            case "rtn_balance":
                                row["ColCaption"] = "本日餘額";
                                break;
                            case "cash_forward":
                                row["ColCaption"] = "本日餘額";
                                break;
                            case "margin":
                                row["ColCaption"] = "可動用(出金)保證金(含抵委)";
                                break;
                            case "rtn_float_margin":
                                row["ColCaption"] = "未沖銷期貨浮動損益";
                                break;
                            case "float_margin":
                                // The Sum name must be tested first because
                                // BRIVATIX7303_GridOIReport is a substring of
                                // BRIVATIX7303_GridOIReportSum and would match both. Other grids
                                // keep their stored caption.
                                if (FForm_Grid.IndexOf("BRIVATIX7303_GridOIReportSum") > -1)
                                    row["ColCaption"] = "期貨平倉損益";
                                else if (FForm_Grid.IndexOf("BRIVATIX7303_GridOIReport") > -1)
                                    row["ColCaption"] = "平倉損益";
                                break;

                            case "premium":
                                if (FForm_Grid.IndexOf("BRIVATIX7303_GridOIReportSum") > -1)
                                    row["ColCaption"] = "權利金收入與支出";
                                else
                                    row["ColCaption"] = "權利金收支";
                                break;
                            case "rtn_premium":
                                row["ColCaption"] = "權利金收入與支出";
                                break;
                            case "rtn_covered_im":
                                row["ColCaption"] = "有價證券抵繳總額";
                                break;
                            case "rtn_bond_amt":
                                row["ColCaption"] = "債券實物交割款";
                                break;
                            case "rtn_equity_mm":
                                row["ColCaption"] = "權益數-維持";
                                break;
                        }
                    }
                } 
                // Seeds defaults only when the whole table is empty, not merely this grid's rows,
                // and only for BRIVATIX7309_gridCash.
                if (ColumnSettingDataSet.Tables[0].Rows.Count <= 0)
                {					
                    switch (FForm_Grid)
                    {
                        case "BRIVATIX7309_gridCash":
                            // Object arrays follow the table's column order (Form_Grid, ColName,
                            // ColCaption, ColIndex, Visible). The 11 listed columns get ColIndex 0
                            // to 10 and are visible.
                            int j = 0;
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "rtn_account", "帳戶", j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "rtn_equity", "權益數",j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "all_risk_rate", "風險指標",j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "equit_float_premium", "權益總值",j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "rtn_cash_forward", "前日餘額",j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "withdrawal", "存/提",j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "offset", "本日期貨平倉損益淨額+到期履約損益",j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "rtn_float_premium", "未沖銷買方選擇權巿值+未沖銷賣方選擇權巿值", j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "margin", "可動用(出金)保證金(含抵委)", j++, true });	
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "rtn_open_gl_yes", "昨日未平倉損益", j++, true });
                            ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", "im", "原始保證金", j++, true });
                            
                            object[] keys = new object[2];
                            // Every other grid column without a row is appended hidden, continuing
                            // ColIndex from 11 in the grid's column order.
                            foreach (C1.Win.C1FlexGrid.Column col in FSourceGrid.Cols)
                            {
                                keys[0] = "BRIVATIX7309_gridCash";
                                keys[1] = col.Name;
                                if (ColumnSettingDataSet.Tables[0].Rows.Find(keys) == null){
                                    ColumnSettingDataSet.Tables[0].Rows.Add(new object[] { "BRIVATIX7309_gridCash", col.Name, col.Caption, j++, false });
                                }
                            }
                            break;
                    }
                }

				}
            catch (Exception ex)
            {
                throw new SystemException(ex.ToString());
            }

        }
        /// <summary>
        /// When the XML file exists, the DataTable deserialized from it replaces the static set.
        /// The table must be named tblColumnSetting, since the key assignment and later saves look
        /// it up by that name.
        /// </summary>
        private void LoadColumnSetting()
        {
            string path = System.IO.Path.Combine(Application.StartupPath, "FormSetting", "ColumnSetting");
			if(File.Exists(System.IO.Path.Combine(path, "tblColumnSetting.xml")))
			{
				XmlSerializer ser = new XmlSerializer(typeof(DataTable));
				
				ColumnSettingDataSet = new DataSet();
				using (var s = new StreamReader(System.IO.Path.Combine(path, "tblColumnSetting.xml")))
				{
					ColumnSettingDataSet.Tables.Add(
						(DataTable)ser.Deserialize(s));
					DataColumn[] key = new DataColumn[2];
					key[0] = ColumnSettingDataSet.Tables[0].Columns["Form_Grid"];
					key[1] = ColumnSettingDataSet.Tables[0].Columns["ColName"];
					ColumnSettingDataSet.Tables["tblColumnSetting"].PrimaryKey = key;
				}
				// Marks every loaded row unchanged, so later edits are the only pending changes.
				ColumnSettingDataSet.Tables["tblColumnSetting"].AcceptChanges();
			}
		}
        /// <summary>
        /// Copies each color column's style colors into its tblColorSetting row in memory. Nothing
        /// here writes them to the database, and types without a row are skipped.
        /// </summary>
        private void SaveColorSetting()
        {
            C1.Win.C1FlexGrid.Column col;
            DataRow row;
            for (int i = 0; i < 5; i++)
            {
                col = ColorSelectionGrid.Cols[i];
                row = ColorSettingDataSet.Tables[0].Rows.Find(col.Name);
                if (row != null)
                {
                    row["BackColor"] = System.Drawing.ColorTranslator.ToWin32( col.Style.BackColor );
                    row["ForeColor"] = System.Drawing.ColorTranslator.ToWin32( col.Style.ForeColor);                    
                }
            };
        }
        /// <summary>
        /// Renumbers ColIndex for this grid from the lists. Visible items come first, then their
        /// partners, then the hidden items each followed by its partner. For show list A(a), B(b)
        /// and hide list C(c): with same order A0 B1 a2 b3 C4 c5; with opposite order A0 B1 b2 a3
        /// C4 c5.
        /// </summary>
        private void SaveFieldSetting()
        {
            TListItem item = null, item1 = null;
            int index = 0;
            int j = 0;
            int count = FShowList.Items.Count;
            bool same = FSameButton.Checked;

            for (index = 0; index < count; index++)
            {
                if ((item = FShowList.GetItemByIndex(index)) != null)
                {
                    ModifyFieldSettingRecord(item.FColName, j, true);
                    j++;
                }
            }
            // The same choice repeats the show-list order for partners; the opposite choice walks
            // the list backwards.
            if (same)
            {
                for (index = 0; index < count; index++)
                {
                    if ((item = FShowList.GetItemByIndex(index)) != null)
                    {
                        if ((item1 = (TListItem)item.FData) != null)
                        {
                            ModifyFieldSettingRecord(item1.FColName, j, true);
                            j++;
                        }
                    }
                }
            }
            else
            {
                for (index = (count - 1); index >= 0; index--)
                {
                    if ((item = FShowList.GetItemByIndex(index)) != null)
                    {
                        if ((item1 = (TListItem)item.FData) != null)
                        {
                            ModifyFieldSettingRecord(item1.FColName, j, true);
                            j++;
                        }
                    }
                }
            }
            count = FHideList.Items.Count;
            for (index = 0; index < count; index++)
            {
                if ((item = FHideList.GetItemByIndex(index)) != null)
                {
                    ModifyFieldSettingRecord(item.FColName, j, false);
                    j++;
                    if ((item1 = (TListItem)item.FData) != null)
                    {
                        ModifyFieldSettingRecord(item1.FColName, j, false);
                        j++;
                    }
                }
            }
        }
        /// <summary>
        /// Updates only a row that already exists for this grid. A missing row is skipped silently,
        /// although the caller still advances its counter.
        /// </summary>
        private void ModifyFieldSettingRecord(string fColName, int fIndex, bool fVisible)
        {
            DataRow Row = ColumnSettingDataSet.Tables[0].Rows.Find(new object[] { FForm_Grid, fColName });
            if (Row != null)
            {
                Row["ColIndex"] = fIndex;
                Row["Visible"] = fVisible;
            };
        }
        /// <summary>
        /// The first pass moves all of this grid's rows after the grid's columns and marks them
        /// hidden. The second pass gives each grid column its own position and visibility. With 3
        /// stored rows, they first get 3, 4 and 5; rows matching grid columns then take those
        /// columns' indexes 0 to n-1, and rows for columns not in the grid keep their shifted
        /// index.
        /// </summary>
        public void UpdateTableByGrid()
        {
            DataRow Row;
            int count, i;
            object[] keys = new object[2];
            DataView Source = new DataView(ColumnSettingDataSet.Tables[0], "Form_Grid='" + FForm_Grid + "'",
                                           "ColIndex", DataViewRowState.CurrentRows);
            count = Source.Count;
            for (i = 0; i < count; i++)
            {
                if (Source[i] != null)
                {
                    keys[0] = FForm_Grid;
                    keys[1] = Source[i]["ColName"];
                    Row = ColumnSettingDataSet.Tables[0].Rows.Find(keys);
                    if (Row != null)
                    {
                        Row["ColIndex"] = i + count;
                        Row["Visible"] = false;
                    };
                };
            };
            // Positions come from the source grid's current column order and visibility, and only
            // columns that already have a row are updated.
            count = FSourceGrid.Cols.Count;
            for (i = 0; i < count; i++)
            {
                keys[0] = FForm_Grid;
                keys[1] = FSourceGrid.Cols[i].Name;
                Row = ColumnSettingDataSet.Tables[0].Rows.Find(keys);
                if (Row != null)
                {
                    Row["ColIndex"] = i;
                    Row["Visible"] = FSourceGrid.Cols[i].Visible;
                };
            };
            try
            {
                // These two rows for BRIVATIX7303_GridOIReport are removed on every call. Delete
                // only marks an existing row; the removal takes effect at AcceptChanges.
                keys[0] = "BRIVATIX7303_GridOIReport"; keys[1] = "累績手續費";
                Row = ColumnSettingDataSet.Tables[0].Rows.Find(keys);
                if (Row != null) Row.Delete();
                keys[1] = "累績交易稅";
                Row = ColumnSettingDataSet.Tables[0].Rows.Find(keys);
                if (Row != null) Row.Delete();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds the two lists from this grid's rows in ColIndex order. The rows' Visible values
        /// decide which list each item goes to.
        /// </summary>
        private void InsertListItemByMdbFile()
        {
            DataView Source = new DataView(ColumnSettingDataSet.Tables[0], "Form_Grid='" + FForm_Grid + "'",
                                           "ColIndex", DataViewRowState.CurrentRows);
			DataRowView aRow;
            int count = Source.Count;
            for (int i = 0; i < count; i++)
            {
                if ((aRow = Source[i]) != null)
                {
                    InsertListItem(aRow["ColName"].ToString(), aRow["ColCaption"].ToString(), Convert.ToBoolean(aRow["Visible"]));
                }
            };
        }
        /// <summary>
        /// Each visible item also adds a page captioned with the column caption to FTestTab.
        /// </summary>
        private void InsertListItem(string fColName, string fColCaption, bool fVisible)
        {
            if (fVisible)
            {
                FShowList.AddItem(fColName, fColCaption);
                TabPage aTabPage = new TabPage(fColCaption);
                FTestTab.TabPages.Add(aTabPage);
            }
            else
            {
                FHideList.AddItem(fColName, fColCaption);
            };
        }
		/// <summary>
		/// Appends grid columns with a non-empty caption that neither list holds yet. Columns with
		/// an empty caption never get a row or a list item.
		/// </summary>
		private void InsertListItemBySourceGrid()
		{
			C1.Win.C1FlexGrid.Column col;
			int count = FSourceGrid.Cols.Count;
			for (int i = 0; i < count; i++) 
			{
                col = FSourceGrid.Cols[i];
                if (col.Caption.Length > 0 && !SourceColumnExists(col.Name))
                {
                    // For these grids a new column keeps the grid's current visibility; for any
                    // other grid it starts hidden.
                    if (FForm_Grid == "BRIVATIX7303_1_OIGrid" ||
						FForm_Grid == "BRIVATIX7306_TradeGrid" ||
						FForm_Grid == "BRIVATIX74053_GridTS" ||
						FForm_Grid == "BRIVATIX7406_QuoteGrid" ||
						FForm_Grid == "BRIVATIX7314_TradeGridTrade" ||
						FForm_Grid == "BRIVATIX7314_TradeGridOrder"
						)
                        AddNewItemIntoMdbFileAndShowList(col, col.Visible);
                    else
                        AddNewItemIntoMdbFileAndShowList(col, false);
                };
            };
		}
		/// <summary>
		/// True when either list already holds an item with this column name.
		/// </summary>
		private bool SourceColumnExists(string fColName)
		 {
			 TListItem l = FShowList.GetItemByColName(fColName, true);
			 if (l == null) l = FHideList.GetItemByColName(fColName, true);
			 if (l == null) return false;
			 else return true;
		 }
		/// <summary>
		/// Adds the list item first, then a settings row for this grid. A row whose key already
		/// exists raises ConstraintException, which is ignored, so the list item stays but no
		/// second row is added.
		/// </summary>
		private void AddNewItemIntoMdbFileAndShowList(C1.Win.C1FlexGrid.Column fSourceColumn, bool IsVisible)
        {
            string fColName = fSourceColumn.Name;
            string fColCaption = fSourceColumn.Caption;

            InsertListItem(fColName, fColCaption, IsVisible);
            DataRow Row;
            Row = ColumnSettingDataSet.Tables[0].NewRow();
            DataView Source = new DataView(ColumnSettingDataSet.Tables[0], "Form_Grid='" + FForm_Grid + "'",
                                           "ColIndex", DataViewRowState.CurrentRows);

            Row["Form_Grid"] = FForm_Grid;
            Row["ColName"] = fColName;
            Row["ColCaption"] = fColCaption;
            // The view is counted before the new row is added, so the new row takes the next free
            // position. With 4 existing rows it gets ColIndex 4.
            Row["ColIndex"] = Source.Count;
            Row["Visible"] = IsVisible;
            try
            {
                ColumnSettingDataSet.Tables[0].Rows.Add(Row);				
            }
            catch (System.Data.ConstraintException)
            {
            }

        }
        /// <summary>
        /// Order matters here: list order goes into the rows, the table is written to XML, and then
        /// the static set is cleared and rebuilt (from that file when it exists) before ModifyField
        /// applies it. Errors from the rebuild are swallowed, and ModifyField returns early when
        /// the set ends up null.
        /// </summary>
        private void FOkButton_Click(object sender, System.EventArgs e)
        {
                       
            SaveFieldSetting();
			SaveColumnSetting();
			try
			{				
                ColumnSettingAdapter = null;
                ColumnSettingDataSet = null;
                ColumnSettingCommandBuilder = null;
                CreateColumnSettingDataSet();
			}
			catch{}
            
            ModifyField();
            this.FSourceGrid.Invalidate();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

		/// <summary>
		/// Writes the whole settings table, all grids, to the XML file that LoadColumnSetting
		/// reads. Errors are logged and not rethrown.
		/// </summary>
		public void SaveColumnSetting()
		{
			try
			{
				string s = System.IO.Path.Combine(Application.StartupPath, "FormSetting", "ColumnSetting", "tblColumnSetting.xml");
				XmlSerializer ser = new XmlSerializer(typeof(DataTable));
				// Accepting changes removes rows marked deleted, such as those deleted in
				// UpdateTableByGrid, so they are absent from the written file.
				ColumnSettingDataSet.Tables["tblColumnSetting"].AcceptChanges();
				using (var ws = new StreamWriter(s))

				{
					ser.Serialize(ws, ColumnSettingDataSet.Tables["tblColumnSetting"]);
				}
			}
			catch(Exception ex)
			{
				Logger.TraceLog("Error FOkButton_Click " + this.Name + " " + ex.ToString());
			}

		}

        private void FCancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Closes the connection opened by OpenDB when one exists.
        /// </summary>
        private void TChangeStyleForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (conn != null) conn.Close() ;
        }
        /// <summary>
        /// Besides the check below, sets up the pair-only controls, the initial button images and
        /// the two lists.
        /// </summary>
        private void TChangeStyleForm_Load(object sender, System.EventArgs e)
        {
            // Without its database no settings were built (OpenDB has shown why), so the dialog
            // closes.
            if (conn == null)
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }
            // The same/opposite radio buttons and their labels appear only for paired grids, and
            // same order is the default.
            label3.Visible = FPair;
            label4.Visible = FPair;
            label5.Visible = FPair;
            FSameButton.Visible = FPair;
            FDiffButton.Visible = FPair;
            
            FSameButton.Checked = true;
            
            // Even image indexes are the normal faces and the odd index after each is its pressed
            // face: 0/1 hide, 2/3 show, 4/5 up, 6/7 down.
            FHideImg.Image = FImgList.Images[0];
            FShowImg.Image = FImgList.Images[2];
            FUpImg.Image = FImgList.Images[4];
            FDownImg.Image = FImgList.Images[6];

            InitListBox();
        }
        /// <summary>
        /// Moves the selected show-list item up one place and keeps it selected. Nothing moves when
        /// there is no item above it, or when it or that neighbor is flagged FCanNotMove.
        /// </summary>
        private void FUpButton_Click(object sender, System.EventArgs e)
        {
            TListItem Item;
            int index = FShowList.SelectedIndex;
            Item = FShowList.GetItemByIndex(index - 1);
            if (Item == null) return;
            if (Item.FCanNotMove) return;
            if ((Item = FShowList.GetItemByIndex(index)) != null)
            {
                if (Item.FCanNotMove) return;
                FShowList.Items.RemoveAt(index);
                FShowList.Items.Insert(index - 1, Item);
                FShowList.SetSelected(index - 1, true);
            };
        }

        /// <summary>
        /// Mirror of FUpButton_Click: it needs a movable item below the selection and swaps
        /// downward.
        /// </summary>
        private void FDownButton_Click(object sender, System.EventArgs e)
        {
            TListItem Item;
            int index = FShowList.SelectedIndex;
            Item = FShowList.GetItemByIndex(index + 1);
            if (Item == null) return;
            if (Item.FCanNotMove) return;
            if ((Item = FShowList.GetItemByIndex(index)) != null)
            {
                if (Item.FCanNotMove) return;
                FShowList.Items.RemoveAt(index);
                FShowList.Items.Insert(index + 1, Item);
                FShowList.SetSelected(index + 1, true);
            };
        }

        /// <summary>
        /// Moves the selected show-list item to the end of the hide list unless it is flagged
        /// FCanNotHide. The selection stays at the same index or steps back when the last item
        /// went: with 3 items, hiding index 2 leaves 2 items and selects index 1. When the list
        /// empties, nothing is selected.
        /// </summary>
        private void FHideButton_Click(object sender, System.EventArgs e)
        {
            TListItem Item;
            int index = FShowList.SelectedIndex;
            Item = FShowList.GetItemByIndex(index);
            if (Item == null) return;
            if (Item.FCanNotHide) return;
            FShowList.Items.RemoveAt(index);
            FHideList.AddItem(Item);
            if (index == FShowList.Items.Count) index--;
            if (index >= 0) FShowList.SetSelected(index, true);
        }

        /// <summary>
        /// Moves the selected hidden item back, to the head of the show list for paired grids and
        /// to its end otherwise. The selection then follows the same rule as in FHideButton_Click.
        /// </summary>
        private void FShowButton_Click(object sender, System.EventArgs e)
        {
            TListItem Item;
            int index = FHideList.SelectedIndex;
            Item = FHideList.GetItemByIndex(index);

            if (Item == null) return;
            FHideList.Items.RemoveAt(index);
            if (FPair)
                FShowList.AddHead(Item);
            else
                FShowList.AddItem(Item);
            if (index == FHideList.Items.Count) index--;
            if (index >= 0) FHideList.SetSelected(index, true);
        }

        /// <summary>
        /// Keeps at most one list selected, so the hide and show actions each act on one list.
        /// Clearing the other list's index fires its handler with -1, which does nothing, so the
        /// two handlers do not loop.
        /// </summary>
        private void FShowList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (FShowList.SelectedIndex >= 0) FHideList.SelectedIndex = -1;
        }

        private void FHideList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (FHideList.SelectedIndex >= 0) FShowList.SelectedIndex = -1;
        }

        /// <summary>
        /// A double-click moves the item to the other list through the same checks as the picture
        /// buttons.
        /// </summary>
        private void FShowList_DoubleClick(object sender, System.EventArgs e)
        {
            FHideButton_Click(null, null);
        }

        private void FHideList_DoubleClick(object sender, System.EventArgs e)
        {
            FShowButton_Click(null, null);
        }
        /// <summary>
        /// Applies this grid's rows in ascending ColIndex order. Each visible column with a
        /// positive width moves to its stored index, or to the last slot when that index is past
        /// the column count. Every other column is hidden and moved to the end, and its row is
        /// marked hidden so later saves keep it that way.
        /// </summary>
        public void ModifyField()
        {
            // No settings were read (the database could not be opened), so the grid keeps its
            // columns as they are.
            if (ColumnSettingDataSet == null)
                return;
            DataRowView Row;
            DataView Source = new DataView(ColumnSettingDataSet.Tables[0], "Form_Grid='" + FForm_Grid + "'",
                                           "ColIndex", DataViewRowState.CurrentRows);
            C1.Win.C1FlexGrid.Column Col;
            for (int i = 0; i < Source.Count; i++)
            {
                Row = Source[i];
                Col = FSourceGrid.Cols[Row["ColName"].ToString()];
                if (Col != null)
                {
                    // A column of width zero or less is treated as hidden even when its row says
                    // visible.
                    if ((bool)Row["Visible"] && Col.Width > 0)
                    {
                        Col.Visible = true;
                        if ((Convert.ToInt32(Row["ColIndex"]) < FSourceGrid.Cols.Count))
                            FSourceGrid.Cols.Move(Col.Index, Convert.ToInt32(Row["ColIndex"]));
                        else
                            FSourceGrid.Cols.Move(Col.Index, FSourceGrid.Cols.Count - 1);
                    }
                    else
                    {
                        Col.Visible = false;
                        Row["Visible"] = false;
                        FSourceGrid.Cols.Move(Col.Index, FSourceGrid.Cols.Count - 1);
                    }
                };
                Col = null;
            }

        }

        /// <summary>
        /// Picture buttons show their pressed image and a sunken border while the mouse is down,
        /// and revert on mouse up.
        /// </summary>
        private void FHideImg_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FHideImg.Image = FImgList.Images[1];
            FHideImg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        }

        private void FHideImg_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FHideImg.Image = FImgList.Images[0];
            FHideImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Also reverts when the pointer leaves while pressed, so the button cannot stay looking
        /// pressed.
        /// </summary>
        private void FHideImg_MouseLeave(object sender, System.EventArgs e)
        {
            FHideImg.Image = FImgList.Images[0];
            FHideImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;    
        }

        private void FShowImg_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FShowImg.Image = FImgList.Images[3];
            FShowImg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        }

        private void FShowImg_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FShowImg.Image = FImgList.Images[2];
            FShowImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        private void FShowImg_MouseLeave(object sender, System.EventArgs e)
        {
            FShowImg.Image = FImgList.Images[2];
            FShowImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        private void FUpImg_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FUpImg.Image = FImgList.Images[5];
            FUpImg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        }

        private void FUpImg_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FUpImg.Image = FImgList.Images[4];
            FUpImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        private void FUpImg_MouseLeave(object sender, System.EventArgs e)
        {
            FUpImg.Image = FImgList.Images[4];
            FUpImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        private void FDownImg_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FDownImg.Image = FImgList.Images[7];
            FDownImg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        }

        private void FDownImg_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            FDownImg.Image = FImgList.Images[6];
            FDownImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        private void FDownImg_MouseLeave(object sender, System.EventArgs e)
        {
            FDownImg.Image = FImgList.Images[6];
            FDownImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Deletes this grid's database rows, then does everything OK does. The reload inside that
        /// reads the XML file first when it exists, so the deleted database rows change the loaded
        /// settings only when that file is absent.
        /// </summary>
        private void btnDefault_Click(object sender, System.EventArgs e)
        {
            ClearColumnSettingDataSet();
            FOkButton_Click(null,null);
        }
	}
}
