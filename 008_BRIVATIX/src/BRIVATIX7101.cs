/*
 * Edits named groups of client accounts. Groups from Global.DsGroupKey fill a combo box. The left
 * grid lists every account returned for the trader, and the right grid lists the chosen group's
 * members. On Shown the form loads the groups, then the selected group's members, then all
 * accounts, and changing the combo reloads the right grid. Add and Remove change only the right
 * grid; Apply sends DGA and then one IGA per row, and replays the rows as loaded if an IGA fails.
 * Each service call sends LegalF as TraderKey when Global.Trader.SubType is 外法, and
 * Global.Trader.Key otherwise.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using C1.Win.C1FlexGrid;

			
namespace BRIVATIX
{	
	public class BRIVATIX7101 : System.Windows.Forms.Form
	{
		/// <summary>
		/// View over the first table of Global.DsGroupKey that feeds com_GroupSelect. ShowAllGroup
		/// rebuilds it each time DsGroupKey is replaced.
		/// </summary>
		private System.Data.DataView DvGroup;
		/// <summary>
		/// Members of the selected group, bound to gridSelectedAct. After AcceptChanges its
		/// Original row values hold the loaded state that RestoreGroupAccounts sends back.
		/// </summary>
		private System.Data.DataSet DsGroupAct;
		/// <summary>
		/// All accounts returned for the trader, bound to gridAccountToSelect.
		/// </summary>
		private System.Data.DataSet DsAct;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btn_AccountRemove;
		private System.Windows.Forms.Button btn_AccountAdd;
		private C1.Win.C1FlexGrid.C1FlexGrid gridSelectedAct;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btn_FrmCancel;
		private System.Windows.Forms.Button btn_FrmOK;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox txt_GroupAdd;
		private System.Windows.Forms.Button btn_GroupAdd;
		private System.Windows.Forms.Label c1Label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox com_GroupSelect;
		private System.Windows.Forms.Button btn_GroupDel;
		private System.Windows.Forms.Label c1Label1;
		private C1.Win.C1FlexGrid.C1FlexGrid gridAccountToSelect;
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BRIVATIX7101()
		{
			//
			// Windows 窗體設計工具支援的必要項
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing)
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

		#region Windows 窗體設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7101));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.gridSelectedAct = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.gridAccountToSelect = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btn_AccountRemove = new System.Windows.Forms.Button();
			this.btn_AccountAdd = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btn_FrmCancel = new System.Windows.Forms.Button();
			this.btn_FrmOK = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.txt_GroupAdd = new System.Windows.Forms.TextBox();
			this.btn_GroupAdd = new System.Windows.Forms.Button();
			this.c1Label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.com_GroupSelect = new System.Windows.Forms.ComboBox();
			this.btn_GroupDel = new System.Windows.Forms.Button();
			this.c1Label1 = new System.Windows.Forms.Label();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSelectedAct)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridAccountToSelect)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.gridSelectedAct,
																					this.gridAccountToSelect,
																					this.btn_AccountRemove,
																					this.btn_AccountAdd});
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 66);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(498, 237);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "群組編輯";
			this.groupBox2.Resize += new System.EventHandler(this.groupBox2_Resize);
			// 
			// gridSelectedAct
			// 
			this.gridSelectedAct.AutoResize = false;
			this.gridSelectedAct.BackColor = System.Drawing.SystemColors.Window;
			this.gridSelectedAct.ColumnInfo = "3,0,0,0,0,95,Columns:";
			this.gridSelectedAct.ExtendLastCol = true;
			this.gridSelectedAct.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridSelectedAct.Location = new System.Drawing.Point(258, 16);
			this.gridSelectedAct.Name = "gridSelectedAct";
			this.gridSelectedAct.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.gridSelectedAct.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.gridSelectedAct.Size = new System.Drawing.Size(233, 264);
			this.gridSelectedAct.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridSelectedAct.Styles"));
			this.gridSelectedAct.TabIndex = 11;
			// 
			// gridAccountToSelect
			// 
			this.gridAccountToSelect.AllowEditing = false;
			this.gridAccountToSelect.AutoResize = false;
			this.gridAccountToSelect.BackColor = System.Drawing.Color.WhiteSmoke;
			this.gridAccountToSelect.ColumnInfo = "3,0,0,0,0,95,Columns:";
			this.gridAccountToSelect.ExtendLastCol = true;
			this.gridAccountToSelect.ForeColor = System.Drawing.SystemColors.WindowText;
			this.gridAccountToSelect.Location = new System.Drawing.Point(6, 16);
			this.gridAccountToSelect.Name = "gridAccountToSelect";
			this.gridAccountToSelect.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.gridAccountToSelect.Size = new System.Drawing.Size(200, 264);
			this.gridAccountToSelect.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("gridAccountToSelect.Styles"));
			this.gridAccountToSelect.TabIndex = 8;
			// 
			// btn_AccountRemove
			// 
			this.btn_AccountRemove.Location = new System.Drawing.Point(212, 152);
			this.btn_AccountRemove.Name = "btn_AccountRemove";
			this.btn_AccountRemove.Size = new System.Drawing.Size(40, 31);
			this.btn_AccountRemove.TabIndex = 10;
			this.btn_AccountRemove.Text = "移除";
			this.btn_AccountRemove.Click += new System.EventHandler(this.btn_AccountRemove_Click);
			// 
			// btn_AccountAdd
			// 
			this.btn_AccountAdd.Location = new System.Drawing.Point(212, 57);
			this.btn_AccountAdd.Name = "btn_AccountAdd";
			this.btn_AccountAdd.Size = new System.Drawing.Size(40, 31);
			this.btn_AccountAdd.TabIndex = 9;
			this.btn_AccountAdd.Text = "加入";
			this.btn_AccountAdd.Click += new System.EventHandler(this.btn_AccountAdd_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.btn_FrmCancel,
																				 this.btn_FrmOK});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 303);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(498, 48);
			this.panel1.TabIndex = 12;
			// 
			// btn_FrmCancel
			// 
			this.btn_FrmCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_FrmCancel.Location = new System.Drawing.Point(323, 8);
			this.btn_FrmCancel.Name = "btn_FrmCancel";
			this.btn_FrmCancel.Size = new System.Drawing.Size(64, 32);
			this.btn_FrmCancel.TabIndex = 13;
			this.btn_FrmCancel.Text = "關  閉";
			this.btn_FrmCancel.Click += new System.EventHandler(this.btn_FrmCancel_Click);
			// 
			// btn_FrmOK
			// 
			this.btn_FrmOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_FrmOK.Location = new System.Drawing.Point(395, 8);
			this.btn_FrmOK.Name = "btn_FrmOK";
			this.btn_FrmOK.Size = new System.Drawing.Size(56, 32);
			this.btn_FrmOK.TabIndex = 14;
			this.btn_FrmOK.Text = "套  用";
			this.btn_FrmOK.Click += new System.EventHandler(this.btn_FrmOK_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.groupBox3,
																				 this.groupBox1});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(498, 66);
			this.panel2.TabIndex = 6;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.txt_GroupAdd,
																					this.btn_GroupAdd,
																					this.c1Label2});
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(227, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(271, 66);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "群組新增";
			// 
			// txt_GroupAdd
			// 
			this.txt_GroupAdd.Location = new System.Drawing.Point(48, 24);
			this.txt_GroupAdd.Name = "txt_GroupAdd";
			this.txt_GroupAdd.Size = new System.Drawing.Size(72, 22);
			this.txt_GroupAdd.TabIndex = 5;
			// 
			// btn_GroupAdd
			// 
			this.btn_GroupAdd.Location = new System.Drawing.Point(144, 24);
			this.btn_GroupAdd.Name = "btn_GroupAdd";
			this.btn_GroupAdd.Size = new System.Drawing.Size(72, 24);
			this.btn_GroupAdd.TabIndex = 6;
			this.btn_GroupAdd.Text = "新增群組";
			this.btn_GroupAdd.Click += new System.EventHandler(this.btn_GroupAdd_Click);
			// 
			// c1Label2
			// 
			this.c1Label2.Location = new System.Drawing.Point(8, 32);
			this.c1Label2.Name = "c1Label2";
			this.c1Label2.Size = new System.Drawing.Size(32, 16);
			this.c1Label2.TabIndex = 6;
			this.c1Label2.Text = "群組";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.com_GroupSelect,
																					this.btn_GroupDel,
																					this.c1Label1});
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(227, 66);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "群組編輯/刪除";
			// 
			// com_GroupSelect
			// 
			this.com_GroupSelect.Font = new System.Drawing.Font("新細明體", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.com_GroupSelect.Location = new System.Drawing.Point(40, 24);
			this.com_GroupSelect.Name = "com_GroupSelect";
			this.com_GroupSelect.Size = new System.Drawing.Size(88, 21);
			this.com_GroupSelect.TabIndex = 2;
			this.com_GroupSelect.SelectedIndexChanged += new System.EventHandler(this.com_GroupSelect_SelectedIndexChanged);
			// 
			// btn_GroupDel
			// 
			this.btn_GroupDel.Location = new System.Drawing.Point(152, 24);
			this.btn_GroupDel.Name = "btn_GroupDel";
			this.btn_GroupDel.Size = new System.Drawing.Size(64, 24);
			this.btn_GroupDel.TabIndex = 3;
			this.btn_GroupDel.Text = "刪除群組";
			this.btn_GroupDel.Click += new System.EventHandler(this.btn_GroupDel_Click);
			// 
			// c1Label1
			// 
			this.c1Label1.Location = new System.Drawing.Point(8, 32);
			this.c1Label1.Name = "c1Label1";
			this.c1Label1.Size = new System.Drawing.Size(32, 16);
			this.c1Label1.TabIndex = 5;
			this.c1Label1.Text = "群組";
			// 
			// BRIVATIX7101
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(498, 351);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox2,
																		  this.panel2,
																		  this.panel1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "BRIVATIX7101";
			this.Text = "[7101]群組管理";
			this.Load += new System.EventHandler(this.BRIVATIX7101_Load);
			this.Shown += new System.EventHandler(this.BRIVATIX7101_Shown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.BRIVATIX7101_Closing);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSelectedAct)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridAccountToSelect)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_FrmCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
			this.Dispose();		
		}

		/// <summary>
		/// Order matters: the combo must be bound and have a selection before the selection handler
		/// is called, or the handler returns without loading gridSelectedAct. The final resize fits
		/// both grids to the group box height.
		/// </summary>
		private void BRIVATIX7101_Shown(object sender, System.EventArgs e)
		{										

			ShowAllGroup();
			
			com_GroupSelect_SelectedIndexChanged(com_GroupSelect,null);
			
			ShowAllAccount();

			this.groupBox2_Resize(this.groupBox2,System.EventArgs.Empty);
		}

		private void ShowAllGroup()
		{			
			// Empty filter and sort over current rows, so the view starts with every group.
			DvGroup = new DataView(Global.DsGroupKey.Tables[0],"","",DataViewRowState.CurrentRows);
			if (Global.DsGroupKey.Tables[0].Rows.Count > 0)
			{
				// Hides rows whose group_name equals this literal. The filter is set only when the
				// table has rows.
				DvGroup.RowFilter = "group_name <> '*******'";
			}
			com_GroupSelect.DataSource = DvGroup;
			com_GroupSelect.ValueMember="group_name";
			com_GroupSelect.DisplayMember="group_name";
			// Selecting index 0 makes the first group the default. With no groups SelectedValue
			// stays null, and the handlers that need a group return or warn.
			if (com_GroupSelect.Items.Count > 0)
			{
				com_GroupSelect.SelectedIndex = 0;
			}

		}

		private void ShowAllAccount()
		{
			if(Global.Trader.SubType == "外法")
			{
				DsAct = Global.wsRouting.InvokeServiceReturnDataSet(new string[] {"ServiceName", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
					new string[] {"BRIVATIX7101", "Account", "LegalF", "", "", "", "", ""});

			}
            else
            {
                DsAct = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey", "GroupName", "Account", "SalesId", "OrderSort", "OrderMultiple" },
                    new string[] { "BRIVATIX7101", "Account", Global.Trader.Key, "", "", "", "", "" });
            }

						
			// Each account_name is replaced by the result of lib.姓名隱中間字其餘明文. AcceptChanges then
			// commits these edits so the rows carry no pending changes.
			foreach (DataRow x in DsAct.Tables[0].Rows)
			{
				x["account_name"] = lib.姓名隱中間字其餘明文(x["account_name"].ToString());
			}
			DsAct.Tables[0].AcceptChanges();
			
			gridAccountToSelect.DataSource = DsAct;
			gridAccountToSelect.DataMember = "Account";
			gridAccountToSelect.Cols[0].Caption = "客戶帳號"; 
			gridAccountToSelect.Cols[0].TextAlignFixed =TextAlignEnum.CenterCenter;
			gridAccountToSelect.Cols[0].Width = 55;  
			gridAccountToSelect.Cols[1].Caption = "分帳";
			gridAccountToSelect.Cols[1].TextAlignFixed =TextAlignEnum.CenterCenter;
			// With split accounts on, column 1 is 30 wide and the name column 125-30=95. Otherwise
			// the widths are 0 and 125, so the two columns total 125 either way.
			gridAccountToSelect.Cols[1].Width = (Global.Trader.isMultipleSalesId?30:0);
			gridAccountToSelect.Cols[2].Caption = "客戶姓名"; 
			gridAccountToSelect.Cols[2].TextAlignFixed =TextAlignEnum.CenterCenter;
			gridAccountToSelect.Cols[2].Width = 125 - gridAccountToSelect.Cols[1].Width;       
			if (Global.Trader.isMultipleSalesId) //有開啟分帳功能
			{
				gridAccountToSelect.Cols[1].Width =30;  
			}
			else
				gridAccountToSelect.Cols[1].Visible = false;
		}

		private void btn_AccountAdd_Click(object sender, System.EventArgs e)
		{
			bool isDataExist=false;
			// Without a selected group nothing is added and a warning is shown.
			if (com_GroupSelect.SelectedValue != null)
			{
				// With '|' as the column separator, an AddItem string such as A1|02|Name|1 fills
				// account, sales_id, account_name and a quantity of 1.
				gridSelectedAct.ClipSeparators = "|;";
				RowCollection SelectedRows = gridAccountToSelect.Rows.Selected;
				
				for (int i = 0; i < SelectedRows.Count ; i++)
				{
					isDataExist=false;

					// Scanning starts after the fixed rows. A row counts as a duplicate only when
					// both account and sales_id match, so the same account under another sales_id
					// can still be added.
					for(int j = gridSelectedAct.Rows.Fixed; j<gridSelectedAct.Rows.Count; j++)
					{
						if(SelectedRows[i]["account"].ToString()==gridSelectedAct.Rows[j]["account"].ToString() && SelectedRows[i]["sales_id"].ToString()==gridSelectedAct.Rows[j]["sales_id"].ToString())
						{
							isDataExist=true;
							break;
						}
					}
					if(isDataExist==false)
					{
						gridSelectedAct.AddItem(SelectedRows[i]["account"].ToString()+"|"+
							SelectedRows[i]["sales_id"].ToString()+"|"+
							SelectedRows[i]["account_name"].ToString()+"|"+
							"1");       
						
					}
					else
					{
						// Each duplicate gets its own warning, and the loop goes on with the
						// remaining selected rows.
						MessageBox.Show("欲加入的客戶("+SelectedRows[i]["account"].ToString()+")已存在群組內!."  ,"警告!");
					}


				}

				
			}
			else
				MessageBox.Show("請先選擇群組!"  ,"警告!");		
		}

		private void btn_AccountRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				RowCollection SelectedRows = gridSelectedAct.Rows.Selected;
				
				// Walks the selection from its last entry to its first and removes each row by its
				// Index. Any exception lands in the catch, which asks the user to pick a client.
				for (int i = SelectedRows.Count - 1; i >= 0 ; i--)
				{
					gridSelectedAct.RemoveItem(SelectedRows[i].Index);
				}
			}
			catch
			{
				MessageBox.Show("請選擇欲移除的客戶!."  ,"警告!")	;	
			}
		}

		private void com_GroupSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This happens at startup or after a reload that leaves the combo empty.
			if (com_GroupSelect.SelectedValue == null)
			{
				return;
			}
			
			if(Global.Trader.SubType == "外法")
			{
				DsGroupAct = Global.wsRouting.InvokeServiceReturnDataSet(new string[] {"ServiceName", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
					new string[] {"BRIVATIX7101", "GroupAccount", "LegalF", com_GroupSelect.SelectedValue.ToString(), "", "", "", ""});
			}
			else
			{
				DsGroupAct = Global.wsRouting.InvokeServiceReturnDataSet(new string[] {"ServiceName", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
					new string[] {"BRIVATIX7101", "GroupAccount", Global.Trader.Key, com_GroupSelect.SelectedValue.ToString(), "", "", "", ""});
			}
			
							
			foreach (DataRow x in DsGroupAct.Tables[0].Rows)
			{
				x["account_name"] = lib.姓名隱中間字其餘明文(x["account_name"].ToString());
			}
			// Commits the rewritten names, so each row's Original version now equals what the grid
			// shows.
			DsGroupAct.Tables[0].AcceptChanges();
			
			gridSelectedAct.DataSource = DsGroupAct;
			gridSelectedAct.DataMember="GroupAccount";
			gridSelectedAct.Cols[0].Caption = "客戶帳號"; 
			gridSelectedAct.Cols[0].TextAlignFixed =TextAlignEnum.CenterCenter;
			gridSelectedAct.Cols[0].Width = 55;
			gridSelectedAct.Cols[1].Caption = "分帳";
			gridSelectedAct.Cols[1].TextAlignFixed =TextAlignEnum.CenterCenter;
			// Uses the same 30/95 versus 0/125 split as the left grid.
			gridSelectedAct.Cols[1].Width = (Global.Trader.isMultipleSalesId?30:0);
			gridSelectedAct.Cols[2].Caption = "客戶姓名";
			gridSelectedAct.Cols[2].TextAlignFixed =TextAlignEnum.CenterCenter;
			gridSelectedAct.Cols[2].Width = 125 - gridSelectedAct.Cols[1].Width;
			gridSelectedAct.Cols[3].Caption = "數量";
			gridSelectedAct.Cols[3].Width = 20;
			gridSelectedAct.Cols[3].TextAlignFixed =TextAlignEnum.CenterCenter;

		}

		private void btn_FrmOK_Click(object sender, System.EventArgs e)
		{			
			if (com_GroupSelect.SelectedValue != null)
			{
				// restoreNeeded is true only after DGA has been sent and until every IGA has
				// finished. If DGA itself throws, the catch shows the failure without replaying
				// anything.
				bool restoreNeeded = false;
				try
				{
					if(Global.Trader.SubType == "外法")
					{
						Global.wsRouting.InvokeServiceNonReturn(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
							new string[] {"BRIVATIX7101", "DGA", "LegalF", com_GroupSelect.SelectedValue.ToString(), "", "", "", ""});
					}
					else
					{
						Global.wsRouting.InvokeServiceNonReturn(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
							new string[] {"BRIVATIX7101", "DGA", Global.Trader.Key, com_GroupSelect.SelectedValue.ToString(), "", "", "", ""});
					}
					restoreNeeded = true;

					// Starts at 1 to skip row 0. OrderSort is the row index, so three accounts are
					// sent with 1, 2 and 3 in grid order.
					for (int i = 1; i<gridSelectedAct.Rows.Count; i++)
					{
						if (Global.Trader.SubType == "外法")
						{
							Global.wsRouting.InvokeServiceNonReturn(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
								new string[] {"BRIVATIX7101", "IGA", "LegalF", com_GroupSelect.SelectedValue.ToString(), gridSelectedAct.Rows[i]["account"].ToString(),gridSelectedAct.Rows[i]["sales_id"].ToString(),i.ToString(),gridSelectedAct.Rows[i]["order_multiple"].ToString()});
						}
						else
						{
							Global.wsRouting.InvokeServiceNonReturn(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
								new string[] {"BRIVATIX7101", "IGA", Global.Trader.Key, com_GroupSelect.SelectedValue.ToString(), gridSelectedAct.Rows[i]["account"].ToString(),gridSelectedAct.Rows[i]["sales_id"].ToString(),i.ToString(),gridSelectedAct.Rows[i]["order_multiple"].ToString()});
						}
					}
					restoreNeeded = false;
					MessageBox.Show("變更群組代操客戶 成功!!\n程式必須重新啟動", "成功", MessageBoxButtons.OK, MessageBoxIcon.None);
					// Reloading replaces DsGroupAct from the service, so a later restore uses the
					// rows just saved.
					com_GroupSelect_SelectedIndexChanged(com_GroupSelect,null);
					BRIVATIX.Initial.clsInitial Initial = new BRIVATIX.Initial.clsInitial();
					// After the reload, group settings are fetched through a new clsInitial.
					Initial.mm取得群組設定();
					
					
				}
				catch
				{
					if (restoreNeeded)
					{
						RestoreGroupAccounts(com_GroupSelect.SelectedValue.ToString());
					}
					MessageBox.Show("變更群組代操客戶 失敗!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Resends DGA and then IGA for the group from DsGroupAct. Rows in the Added state are
		/// skipped. Values are read from the Original version, so rows deleted since loading (whose
		/// current values cannot be read) are still sent, and edited quantities go back as loaded.
		/// </summary>
		private void RestoreGroupAccounts(string groupName)
		{
			// Puts back the group's accounts as they were loaded, using the rows' original values.
			string traderKey = (Global.Trader.SubType == "外法") ? "LegalF" : Global.Trader.Key;
			try
			{
				Global.wsRouting.InvokeServiceNonReturn(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
					new string[] {"BRIVATIX7101", "DGA", traderKey, groupName, "", "", "", ""});
				// OrderSort is renumbered from 1 over only the rows actually sent. With rows
				// [loaded, added, loaded] the values sent are 1 and 2.
				int sort = 1;
				foreach (DataRow r in DsGroupAct.Tables[0].Rows)
				{
					if (r.RowState == DataRowState.Added)
					{
						continue;
					}
					Global.wsRouting.InvokeServiceNonReturn(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
						new string[] {"BRIVATIX7101", "IGA", traderKey, groupName, r["account", DataRowVersion.Original].ToString(), r["sales_id", DataRowVersion.Original].ToString(), sort.ToString(), r["order_multiple", DataRowVersion.Original].ToString()});
					sort++;
				}
			}
			catch
			{
			}
		}

		private void btn_GroupAdd_Click(object sender, System.EventArgs e)
		{
			// Blank or whitespace-only names are rejected before any service call, and focus
			// returns to the text box.
			if (txt_GroupAdd.Text.Trim() == "")
			{
				MessageBox.Show("群組不可為空白!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txt_GroupAdd.Focus();
				return;
			}


			try 
			{
				if(Global.Trader.SubType == "外法")
				{
					// The returned data set replaces Global.DsGroupKey, and ShowAllGroup then
					// rebuilds the combo from it.
					Global.DsGroupKey = Global.wsRouting.InvokeServiceReturnDataSet(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
						new string[] {"BRIVATIX7101", "IG", "LegalF", txt_GroupAdd.Text.Trim(), "", "", "", ""});
				}
				else
				{
					Global.DsGroupKey = Global.wsRouting.InvokeServiceReturnDataSet(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
						new string[] {"BRIVATIX7101", "IG", Global.Trader.Key, txt_GroupAdd.Text.Trim(), "", "", "", ""});
				}
			
			
			
				MessageBox.Show("新增群組成功!!", "成功", MessageBoxButtons.OK, MessageBoxIcon.None);
				// Rebinding resets the selection to the first group.
				ShowAllGroup();
			}
			catch
			{
				MessageBox.Show("新增群組失敗!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void btn_GroupDel_Click(object sender, System.EventArgs e)
		{

			// Without a selected group the button does nothing.
			if (com_GroupSelect.SelectedValue == null)
			{
				return;
			}

			try 
			{
				if(Global.Trader.SubType == "外法")
				{
					// As with adding, the response becomes the new Global.DsGroupKey, and
					// ShowAllGroup rebinds the combo from it.
					Global.DsGroupKey = Global.wsRouting.InvokeServiceReturnDataSet(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
						new string[] {"BRIVATIX7101", "DG", "LegalF", com_GroupSelect.SelectedValue.ToString(), "", "", "", ""});
				}
				else
				{
					Global.DsGroupKey = Global.wsRouting.InvokeServiceReturnDataSet(new string[] {"Service", "ActionCode", "TraderKey", "GroupName", "Account" ,"SalesId", "OrderSort", "OrderMultiple"},
						new string[] {"BRIVATIX7101", "DG", Global.Trader.Key, com_GroupSelect.SelectedValue.ToString(), "", "", "", ""});
				}
			
			
							
				MessageBox.Show("刪除群組成功!!", "成功", MessageBoxButtons.OK, MessageBoxIcon.None);
				ShowAllGroup();
			}
			catch
			{
				MessageBox.Show("刪除群組失敗!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void BRIVATIX7101_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{				
			// The form disposes itself whenever it closes, including through the close button.
			this.Dispose();		
		}

		private void groupBox2_Resize(object sender, System.EventArgs e)
		{			
			// Each grid fills the group box below its top edge, leaving a 10-pixel margin. At the
			// designer height of 237 with top 16, that gives 237-16-10=211.
			this.gridAccountToSelect.Height = this.groupBox2.Height - this.gridAccountToSelect.Top - 10;			
			this.gridSelectedAct.Height = this.groupBox2.Height - this.gridSelectedAct.Top - 10;			
		}

		private void BRIVATIX7101_Load(object sender, System.EventArgs e)
		{
		}
	}
}
