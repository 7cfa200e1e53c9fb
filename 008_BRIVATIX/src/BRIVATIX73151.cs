/*
 * Lets the user edit a list of account and commodity rows, each with a group number, an order
 * within the group, a sub-account and a ratio, and hands the list back through the public Info
 * string. Load parses Info into the private table, binds a view sorted by group and order to the
 * grid, and then lays out the grid columns. Rows can be added from the account and commodity
 * pickers, replaced wholesale from Global.OIReport, edited in the grid, or removed by clicking
 * their "刪" cell. OK writes the table back into Info, sets DialogResult to OK and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Data;


namespace BRIVATIX
{
    //group account setting
    public class BRIVATIX73151 : TBrivatixForm
    {
		/// <summary>
		/// Working table whose seven columns are created in Load, so every handler that touches it
		/// relies on Load having run first.
		/// </summary>
		private System.Data.DataTable dt;
		/// <summary>
		/// Default view of dt, sorted by GroupID then SortID; the grid is bound to it, so on-screen
		/// row order is the sorted order, not insertion order.
		/// </summary>
		private System.Data.DataView  dv;
		private System.ComponentModel.IContainer components;
		
		public BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private BRIVATIX.UserControls.CommoditySelectList foreignCommoditySelectList1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnOK;
        private C1.Win.C1FlexGrid.C1FlexGrid SmartOrderGrid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnGet;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;

		/// <summary>
		/// Input and output of the form: records end with ";" and hold comma-separated fields
		/// GroupID,SortID,Account,Trader,Symbol,Set, e.g. "A,2,ACC1,T1,TX,3;".
		/// </summary>
		public string Info ="";

        public BRIVATIX73151()
        {
            InitializeComponent();
        }

		//手動加入
        private void btnAdd_Click(object sender, EventArgs e)
        {
			// Manual rows start with an empty GroupID and a SortID and ratio of 1; the user sets
			// the group number afterwards in the grid.
			DataRow nRow = dt.NewRow();
			nRow["Del"] = "刪";
			nRow["GroupID"]= "";
			nRow["SortID"]=1;
			nRow["Account"]=UcGroupAccount.GetAccount();
			nRow["Trader"]=UcGroupAccount.GetSaleID();
			nRow["Symbol"]=foreignCommoditySelectList1.SelectedSymbol;
			nRow["Set"]=1;
			
            dt.Rows.Add(nRow);          
        }
		
	
		private void BRIVATIX73151_Load(object sender, EventArgs e)
		{
			if(Global.DsGroupKey.Tables[0].Rows.Count > 0)
				{
					this.UcGroupAccount.GroupNotSelectAll();
				}
			
			dt = new DataTable("tmp");
			dt.Columns.Add("Del", typeof(string));
			dt.Columns.Add("GroupID", typeof(string));
			dt.Columns.Add("SortID", typeof(int));
			dt.Columns.Add("Account", typeof(string));
			dt.Columns.Add("Trader", typeof(string));
			dt.Columns.Add("Symbol", typeof(string));
			dt.Columns.Add("Set", typeof(int));
		
			// An empty Info yields one empty piece with one field, so the loop ends at once;
			// parsing stops at the first record with fewer than three fields, which also catches
			// the empty piece after a trailing ";".
			foreach(string ss in Info.Split(";".ToCharArray()))
			{
				string[] s1 = ss.Split(",".ToCharArray());
				if(s1.Length < 3)break;
				
				DataRow nRow = dt.NewRow();
				nRow["Del"] = "刪";
				nRow["GroupID"]=s1[0];
				// The string is converted to the int column type, so a non-numeric order value
				// throws here.
				nRow["SortID"]=s1[1];
				nRow["Account"]=s1[2];
				nRow["Trader"]=(s1.Length>3)?s1[3]:"";
				nRow["Symbol"]=(s1.Length>4)?s1[4]:"";
				// A missing or empty ratio becomes 1; "A,2,ACC1" gives Trader "", Symbol "" and
				// Set 1.
				if((s1.Length>5)&&(s1[5]!=""))
					nRow["Set"]=s1[5];
				else
					nRow["Set"]=1;
				
				dt.Rows.Add(nRow);
				
			}

            //datatable => dataview
			dv = dt.DefaultView;
            dv.Sort = "GroupID ASC,SortID ASC";
			
			SmartOrderGrid.DataSource = dv;
			
			ShowGrid();
		
		}

		private void btnOK_Click(object sender, EventArgs e)
        {
			Info = "";
			// Each row becomes six fields plus ";", so the output parses back in Load. Rows
			// deleted through the grid were only ever added, never accepted, so Delete removed
			// them from dt.Rows and they are not written.
			foreach (DataRow nRow in dt.Rows) 
			{
				Info = Info+nRow["GroupID"] + "," + nRow["SortID"] + "," + nRow["Account"] + 
						"," + nRow["Trader"] + "," + nRow["Symbol"] + "," + nRow["Set"] + ";";
			}
			
			Info = Info.TrimEnd(',');
			
			this.DialogResult = 
                System.Windows.Forms.DialogResult.OK;
			
			this.Close();
		}

		private void SmartOrderGrid_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			C1.Win.C1FlexGrid.C1FlexGrid fgView = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
			C1.Win.C1FlexGrid.HitTestInfo ht = fgView.HitTest(e.X, e.Y);
			
			// Skips fixed header cells, so the "刪" caption itself never triggers a delete.
			if (ht.Row>=fgView.Rows.Fixed && ht.Column >= fgView.Cols.Fixed && fgView[ht.Row, ht.Column] != null)
			{
				if(fgView[ht.Row, ht.Column].ToString()=="刪")
				{
					// The grid row index is mapped into the sorted view, not into dt.Rows, so the
					// row deleted is the one displayed.
					DataView dv =(System.Data.DataView)fgView.DataSource;
					dv[ht.Row - fgView.Rows.Fixed].Row.Delete();			
				}
			}
		}
		
		private void ShowGrid() 
		{

			int j = 0;
			

			SmartOrderGrid.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
			SmartOrderGrid.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
			SmartOrderGrid.Styles.Add("BuyCancel").BackColor = ColorSetting.Instance.ColorBC  ;
			SmartOrderGrid.Styles.Add("SellCancel").BackColor = ColorSetting.Instance.ColorSC ;
			SmartOrderGrid.Styles.Add("Alert").BackColor = Color.Yellow;



			// Each block configures column j with a caption, a name that matches a dt column and a
			// colour, then advances j; j ends at 7.
			SmartOrderGrid.Cols.Add();
			SmartOrderGrid.Cols[j].Caption = "刪"; 
			SmartOrderGrid.Cols[j].Name = "Del"; 
			SmartOrderGrid.Cols[j].Width = 40;
			SmartOrderGrid.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].StyleFixed.BackColor = Color.Pink ;
			SmartOrderGrid.Cols[j].AllowEditing = false;
			j=j+1;
			

			SmartOrderGrid.Cols.Add();
			SmartOrderGrid.Cols[j].Caption = "編號"; 
			SmartOrderGrid.Cols[j].Name = "GroupID"; 
			SmartOrderGrid.Cols[j].Width = 60;
			SmartOrderGrid.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].StyleFixed.BackColor = Color.White ;
			SmartOrderGrid.Cols[j].AllowEditing = true;
			SmartOrderGrid.ImeMode = ImeMode.NoControl;
			j=j+1;
		
		
			SmartOrderGrid.Cols.Add();
			SmartOrderGrid.Cols[j].Caption = "順序"; 
			SmartOrderGrid.Cols[j].Name = "SortID"; 
			SmartOrderGrid.Cols[j].Width = 40;
			SmartOrderGrid.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].StyleFixed.BackColor = Color.White ;
			SmartOrderGrid.Cols[j].AllowEditing = true;
			j=j+1;

			
			SmartOrderGrid.Cols.Add();
			SmartOrderGrid.Cols[j].Caption = "帳號"; 
			SmartOrderGrid.Cols[j].Name = "Account"; 
			SmartOrderGrid.Cols[j].Width = 80;
			SmartOrderGrid.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].StyleFixed.BackColor = Color.LightBlue ;
			SmartOrderGrid.Cols[j].AllowEditing = true;
			j=j+1;


			SmartOrderGrid.Cols.Add();
			SmartOrderGrid.Cols[j].Caption = "子帳"; 
			SmartOrderGrid.Cols[j].Name = "Trader"; 
			SmartOrderGrid.Cols[j].Width = 80;
			SmartOrderGrid.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].StyleFixed.BackColor = Color.LightBlue ;
			SmartOrderGrid.Cols[j].AllowEditing = true;
			j=j+1;
			
			
			SmartOrderGrid.Cols.Add();
			SmartOrderGrid.Cols[j].Caption = "商品"; 
			SmartOrderGrid.Cols[j].Name = "Symbol"; 
			SmartOrderGrid.Cols[j].Width = 80;
			SmartOrderGrid.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].StyleFixed.BackColor = Color.Yellow ;
			SmartOrderGrid.Cols[j].AllowEditing = true;
			j=j+1;
			
			SmartOrderGrid.Cols.Add();
			SmartOrderGrid.Cols[j].Caption = "比例"; 
			SmartOrderGrid.Cols[j].Name = "Set"; 
			SmartOrderGrid.Cols[j].Width = 40;
			SmartOrderGrid.Cols[j].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			SmartOrderGrid.Cols[j].StyleFixed.BackColor = Color.Yellow ;
			SmartOrderGrid.Cols[j].AllowEditing = true;
			j=j+1;
			
			
			
			// Trims the grid to exactly the seven configured columns.
			SmartOrderGrid.Cols.Count = j;

			SmartOrderGrid.Col = 2;
			SmartOrderGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
		
		}

        //自動增加current order
        private void btnGet_Click(object sender, EventArgs e)
        {
            // Existing rows, manual ones included, are discarded; each Global.OIReport row then
            // adds one row with an empty group, order 1 and ratio 1.
            dt.Clear();
            foreach (DataRow row in Global.OIReport.Rows)
            {
                DataRow nRow = dt.NewRow();
                nRow["Del"] = "刪";
                nRow["GroupID"] = "";
                nRow["SortID"] = 1;
                nRow["Account"] = row["Account"].ToString();
                nRow["Trader"] = row["Trader"].ToString();
                nRow["Symbol"] = row["Symbol"].ToString();
                nRow["Set"] = 1;

                dt.Rows.Add(nRow);
            }
        }

		protected override void Dispose( bool disposing )
		{
			// Only disposes designer components when called from Dispose(), not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SmartOrderGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.foreignCommoditySelectList1 = new BRIVATIX.UserControls.CommoditySelectList();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.btnGet = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmartOrderGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(54, 340);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 16);
            this.label1.TabIndex = 73;
            this.label1.Text = "群組編號 (文數字皆可)";
            // 
            // SmartOrderGrid
            // 
            this.SmartOrderGrid.BackColor = System.Drawing.SystemColors.Window;
            this.SmartOrderGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.SmartOrderGrid.ColumnInfo = "4,0,0,0,0,95,Columns:";
            this.SmartOrderGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmartOrderGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.SmartOrderGrid.Location = new System.Drawing.Point(2, 3);
            this.SmartOrderGrid.Name = "SmartOrderGrid";
            this.SmartOrderGrid.Rows.Count = 6;
            this.SmartOrderGrid.Size = new System.Drawing.Size(494, 263);
            this.SmartOrderGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("");
            this.SmartOrderGrid.TabIndex = 72;
            this.SmartOrderGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SmartOrderGrid_MouseClick);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(251, 272);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(149, 31);
            this.btnOK.TabIndex = 71;
            this.btnOK.Text = "完成";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(339, 23);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(67, 23);
            this.btnAdd.TabIndex = 69;
            this.btnAdd.Text = "手動加入";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // foreignCommoditySelectList1
            // 
            this.foreignCommoditySelectList1.DisplayMonth = true;
            this.foreignCommoditySelectList1.IsOP = false;
            this.foreignCommoditySelectList1.IsShowCombine = false;
            this.foreignCommoditySelectList1.IsShowKEYIN = false;
            this.foreignCommoditySelectList1.isShowNearbyMonth = false;
            this.foreignCommoditySelectList1.IsShowTIMEX = true;
            this.foreignCommoditySelectList1.Location = new System.Drawing.Point(5, 23);
            this.foreignCommoditySelectList1.Margin = new System.Windows.Forms.Padding(0);
            this.foreignCommoditySelectList1.Name = "foreignCommoditySelectList1";
            this.foreignCommoditySelectList1.OnlyShowTIMEX = false;
            this.foreignCommoditySelectList1.Price_Sft = ((double)(100));
            this.foreignCommoditySelectList1.SelectedCommodityText = null;
            this.foreignCommoditySelectList1.SelectedCommodityValue = null;
            this.foreignCommoditySelectList1.SelectedExchangeValue = null;
            this.foreignCommoditySelectList1.SelectedSymbol = " ";
            this.foreignCommoditySelectList1.Size = new System.Drawing.Size(373, 20);
            this.foreignCommoditySelectList1.TabIndex = 68;
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.Color.Transparent;
            this.UcGroupAccount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UcGroupAccount.Location = new System.Drawing.Point(5, 59);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(411, 24);
            this.UcGroupAccount.TabIndex = 67;
            // 
            // btnGet
            // 
            this.btnGet.Location = new System.Drawing.Point(33, 272);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(163, 31);
            this.btnGet.TabIndex = 75;
            this.btnGet.Text = "自動取得目前未平倉商品";
            this.btnGet.UseVisualStyleBackColor = true;
            this.btnGet.Click += new System.EventHandler(this.btnGet_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.UcGroupAccount);
            this.groupBox1.Controls.Add(this.foreignCommoditySelectList1);
            this.groupBox1.Location = new System.Drawing.Point(2, 369);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 92);
            this.groupBox1.TabIndex = 76;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "手動加入組合";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(39, 315);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(280, 16);
            this.label2.TabIndex = 77;
            this.label2.Text = "✻加入資料後，可點選資料欄自行調整";
            // 
            // BRIVATIX73151
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 471);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnGet);
            this.Controls.Add(this.SmartOrderGrid);
            this.Controls.Add(this.btnOK);
            this.Name = "BRIVATIX73151";
            this.Text = "選擇要組合帳號-商品";
            this.Load += new System.EventHandler(this.BRIVATIX73151_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmartOrderGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
