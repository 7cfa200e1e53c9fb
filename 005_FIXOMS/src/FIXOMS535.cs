/*
 * Shows the orders a user picked elsewhere as a read-only list and, once confirmed, sends one
 * outgoing message per eligible order for the chosen action. The caller creates the form and calls
 * LoadRows with the order kind, the selected grid rows, the action and an emergency flag; LoadRows
 * must run before the button is pressed, because btnActive_Click reads the view and action it
 * fills. LoadRows looks up each selected row in Global.DtOrderManual or Global.DtOrderPre by
 * SenderCompID, ClOrdID and AcceptDate, copies the rows CopyDataRow accepts into a private table,
 * and binds that table to the grid. Messages are sent by enqueueing on ConnJas1Svr.queUp under a
 * lock and then signalling ConnJas1Svr.areSendMsg, one pair per order.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using NLog;
using JAS1;
using C1.Win.C1FlexGrid;
using FIXOMS.util;
using FIXOMS.F500;

namespace FIXOMS
{
	public class FIXOMS535 : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by LoadRows; when true, the red panel with the password box is shown and the header
		/// grows by that panel's height.
		/// </summary>
		private bool Emergency = false;//是否為例外狀況
		/// <summary>
		/// Label of the chosen action, set in LoadRows and reused for the button text, both memo
		/// labels and the Yes/No prompt, so the prompt always names the button pressed. Stays empty
		/// for an action LoadRows does not list.
		/// </summary>
		private string BtnName="";

		/// <summary>
		/// Only builds the controls; the grid stays empty until LoadRows is called.
		/// </summary>
		public FIXOMS535()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Releases designer components, then the form's own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private System.Windows.Forms.Panel panel2B_0Main;
		private System.Windows.Forms.Panel panel2B_Close;
		internal System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.Panel panel3M;
		/// <summary>
		/// Its designer DialogResult is Cancel, the same as both close buttons, so a caller showing
		/// the form modally gets Cancel whether or not orders were sent.
		/// </summary>
		internal System.Windows.Forms.Button btnActive;
		internal System.Windows.Forms.Button btnClose2;
		private System.Windows.Forms.Panel panel1T_0Main;
		private System.Windows.Forms.Panel panel1T_Memo;
		private System.Windows.Forms.Panel panel1T_2B;
		private System.Windows.Forms.Panel panel2T_3Reject;
		internal System.Windows.Forms.Label label2;
		internal System.Windows.Forms.TextBox txtReason;
		private System.Windows.Forms.Label labMemo;
		private System.Windows.Forms.Panel panel2T_InputData;
		private System.Windows.Forms.Label labMemo2;
		private System.Windows.Forms.Panel panel3T_Emergency;
		private System.Windows.Forms.Panel panel3T_1Password;
		internal System.Windows.Forms.TextBox txtPassword;
		internal System.Windows.Forms.Label label1;
		internal System.Windows.Forms.TextBox MessageTextBox;
		/// <summary>
		/// Read-only, row-select grid; its columns are replaced by CFGrid_LoadData each time rows
		/// are loaded.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;

		/// <summary>
		/// Stacks the memo, reason-input and emergency panels in the top area with the button bar
		/// docked under them. The middle grid fills the rest, and a status box with a small close
		/// button sits at the bottom. The reason and emergency panels start hidden until LoadRows
		/// shows them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FIXOMS535));
			this.panel1T_0Main = new System.Windows.Forms.Panel();
			this.panel3T_Emergency = new System.Windows.Forms.Panel();
			this.panel3T_1Password = new System.Windows.Forms.Panel();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labMemo2 = new System.Windows.Forms.Label();
			this.panel2T_InputData = new System.Windows.Forms.Panel();
			this.panel2T_3Reject = new System.Windows.Forms.Panel();
			this.txtReason = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1T_2B = new System.Windows.Forms.Panel();
			this.btnClose2 = new System.Windows.Forms.Button();
			this.btnActive = new System.Windows.Forms.Button();
			this.panel1T_Memo = new System.Windows.Forms.Panel();
			this.labMemo = new System.Windows.Forms.Label();
			this.panel2B_0Main = new System.Windows.Forms.Panel();
			this.MessageTextBox = new System.Windows.Forms.TextBox();
			this.panel2B_Close = new System.Windows.Forms.Panel();
			this.btn_Close = new System.Windows.Forms.Button();
			this.panel3M = new System.Windows.Forms.Panel();
			this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel1T_0Main.SuspendLayout();
			this.panel3T_Emergency.SuspendLayout();
			this.panel3T_1Password.SuspendLayout();
			this.panel2T_InputData.SuspendLayout();
			this.panel2T_3Reject.SuspendLayout();
			this.panel1T_2B.SuspendLayout();
			this.panel1T_Memo.SuspendLayout();
			this.panel2B_0Main.SuspendLayout();
			this.panel2B_Close.SuspendLayout();
			this.panel3M.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1T_0Main
			// 
			this.panel1T_0Main.BackColor = System.Drawing.SystemColors.Control;
			this.panel1T_0Main.Controls.Add(this.panel3T_Emergency);
			this.panel1T_0Main.Controls.Add(this.panel2T_InputData);
			this.panel1T_0Main.Controls.Add(this.panel1T_2B);
			this.panel1T_0Main.Controls.Add(this.panel1T_Memo);
			this.panel1T_0Main.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1T_0Main.Location = new System.Drawing.Point(0, 0);
			this.panel1T_0Main.Name = "panel1T_0Main";
			this.panel1T_0Main.Size = new System.Drawing.Size(842, 254);
			this.panel1T_0Main.TabIndex = 0;
			// 
			// panel3T_Emergency
			// 
			this.panel3T_Emergency.BackColor = System.Drawing.Color.Firebrick;
			this.panel3T_Emergency.Controls.Add(this.panel3T_1Password);
			this.panel3T_Emergency.Controls.Add(this.labMemo2);
			this.panel3T_Emergency.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3T_Emergency.Location = new System.Drawing.Point(0, 111);
			this.panel3T_Emergency.Name = "panel3T_Emergency";
			this.panel3T_Emergency.Size = new System.Drawing.Size(842, 71);
			this.panel3T_Emergency.TabIndex = 115;
			this.panel3T_Emergency.Visible = false;
			// 
			// panel3T_1Password
			// 
			this.panel3T_1Password.Controls.Add(this.txtPassword);
			this.panel3T_1Password.Controls.Add(this.label1);
			this.panel3T_1Password.Location = new System.Drawing.Point(160, 36);
			this.panel3T_1Password.Name = "panel3T_1Password";
			this.panel3T_1Password.Size = new System.Drawing.Size(248, 31);
			this.panel3T_1Password.TabIndex = 170;
			// 
			// txtPassword
			// 
			this.txtPassword.BackColor = System.Drawing.Color.White;
			this.txtPassword.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPassword.Location = new System.Drawing.Point(141, 5);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(91, 21);
			this.txtPassword.TabIndex = 0;
			this.txtPassword.UseSystemPasswordChar = true;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(8, 5);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(127, 23);
			this.label1.TabIndex = 8;
			this.label1.Text = "Enter Password";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labMemo2
			// 
			this.labMemo2.BackColor = System.Drawing.SystemColors.Info;
			this.labMemo2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labMemo2.ForeColor = System.Drawing.Color.Red;
			this.labMemo2.Location = new System.Drawing.Point(8, 8);
			this.labMemo2.Name = "labMemo2";
			this.labMemo2.Size = new System.Drawing.Size(820, 25);
			this.labMemo2.TabIndex = 169;
			this.labMemo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel2T_InputData
			// 
			this.panel2T_InputData.BackColor = System.Drawing.Color.Transparent;
			this.panel2T_InputData.Controls.Add(this.panel2T_3Reject);
			this.panel2T_InputData.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2T_InputData.Location = new System.Drawing.Point(0, 71);
			this.panel2T_InputData.Name = "panel2T_InputData";
			this.panel2T_InputData.Size = new System.Drawing.Size(842, 40);
			this.panel2T_InputData.TabIndex = 114;
			this.panel2T_InputData.Visible = false;
			// 
			// panel2T_3Reject
			// 
			this.panel2T_3Reject.Controls.Add(this.txtReason);
			this.panel2T_3Reject.Controls.Add(this.label2);
			this.panel2T_3Reject.Location = new System.Drawing.Point(160, 4);
			this.panel2T_3Reject.Name = "panel2T_3Reject";
			this.panel2T_3Reject.Size = new System.Drawing.Size(544, 31);
			this.panel2T_3Reject.TabIndex = 112;
			// 
			// txtReason
			// 
			this.txtReason.BackColor = System.Drawing.Color.White;
			this.txtReason.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtReason.Location = new System.Drawing.Point(171, 5);
			this.txtReason.Name = "txtReason";
			this.txtReason.Size = new System.Drawing.Size(357, 21);
			this.txtReason.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(165, 23);
			this.label2.TabIndex = 8;
			this.label2.Text = "Enter Reject Reason";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1T_2B
			// 
			this.panel1T_2B.BackColor = System.Drawing.SystemColors.Control;
			this.panel1T_2B.Controls.Add(this.btnClose2);
			this.panel1T_2B.Controls.Add(this.btnActive);
			this.panel1T_2B.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1T_2B.Location = new System.Drawing.Point(0, 214);
			this.panel1T_2B.Name = "panel1T_2B";
			this.panel1T_2B.Size = new System.Drawing.Size(842, 40);
			this.panel1T_2B.TabIndex = 112;
			// 
			// btnClose2
			// 
			this.btnClose2.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnClose2.ForeColor = System.Drawing.Color.Black;
			this.btnClose2.Location = new System.Drawing.Point(480, 8);
			this.btnClose2.Name = "btnClose2";
			this.btnClose2.Size = new System.Drawing.Size(192, 28);
			this.btnClose2.TabIndex = 1;
			this.btnClose2.Text = "Close";
			this.btnClose2.UseVisualStyleBackColor = false;
			this.btnClose2.Click += new System.EventHandler(this.btnClose2_Click);
			// 
			// btnActive
			// 
			this.btnActive.BackColor = System.Drawing.SystemColors.Control;
			this.btnActive.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnActive.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnActive.ForeColor = System.Drawing.Color.Maroon;
			this.btnActive.Location = new System.Drawing.Point(224, 8);
			this.btnActive.Name = "btnActive";
			this.btnActive.Size = new System.Drawing.Size(192, 28);
			this.btnActive.TabIndex = 0;
			this.btnActive.Text = "Active";
			this.btnActive.UseVisualStyleBackColor = false;
			this.btnActive.Click += new System.EventHandler(this.btnActive_Click);
			// 
			// panel1T_Memo
			// 
			this.panel1T_Memo.Controls.Add(this.labMemo);
			this.panel1T_Memo.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1T_Memo.Location = new System.Drawing.Point(0, 0);
			this.panel1T_Memo.Name = "panel1T_Memo";
			this.panel1T_Memo.Size = new System.Drawing.Size(842, 71);
			this.panel1T_Memo.TabIndex = 109;
			// 
			// labMemo
			// 
			this.labMemo.BackColor = System.Drawing.SystemColors.Info;
			this.labMemo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labMemo.Location = new System.Drawing.Point(8, 8);
			this.labMemo.Name = "labMemo";
			this.labMemo.Size = new System.Drawing.Size(820, 56);
			this.labMemo.TabIndex = 168;
			// 
			// panel2B_0Main
			// 
			this.panel2B_0Main.BackColor = System.Drawing.SystemColors.Control;
			this.panel2B_0Main.Controls.Add(this.MessageTextBox);
			this.panel2B_0Main.Controls.Add(this.panel2B_Close);
			this.panel2B_0Main.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2B_0Main.Location = new System.Drawing.Point(0, 484);
			this.panel2B_0Main.Name = "panel2B_0Main";
			this.panel2B_0Main.Size = new System.Drawing.Size(842, 32);
			this.panel2B_0Main.TabIndex = 1;
			// 
			// MessageTextBox
			// 
			this.MessageTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.MessageTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MessageTextBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MessageTextBox.Location = new System.Drawing.Point(0, 0);
			this.MessageTextBox.Name = "MessageTextBox";
			this.MessageTextBox.ReadOnly = true;
			this.MessageTextBox.Size = new System.Drawing.Size(782, 21);
			this.MessageTextBox.TabIndex = 152;
			// 
			// panel2B_Close
			// 
			this.panel2B_Close.BackColor = System.Drawing.Color.LightGray;
			this.panel2B_Close.Controls.Add(this.btn_Close);
			this.panel2B_Close.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2B_Close.Location = new System.Drawing.Point(782, 0);
			this.panel2B_Close.Name = "panel2B_Close";
			this.panel2B_Close.Size = new System.Drawing.Size(60, 32);
			this.panel2B_Close.TabIndex = 3;
			// 
			// btn_Close
			// 
			this.btn_Close.BackColor = System.Drawing.Color.LightGray;
			this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Close.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Close.Location = new System.Drawing.Point(5, 4);
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.Size = new System.Drawing.Size(50, 24);
			this.btn_Close.TabIndex = 160;
			this.btn_Close.TabStop = false;
			this.btn_Close.Text = "Close";
			this.btn_Close.UseVisualStyleBackColor = false;
			this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
			// 
			// panel3M
			// 
			this.panel3M.Controls.Add(this.c1FlexGrid1);
			this.panel3M.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3M.Location = new System.Drawing.Point(0, 254);
			this.panel3M.Name = "panel3M";
			this.panel3M.Size = new System.Drawing.Size(842, 230);
			this.panel3M.TabIndex = 2;
			// 
			// c1FlexGrid1
			// 
			this.c1FlexGrid1.AllowEditing = false;
			this.c1FlexGrid1.AutoResize = false;
			this.c1FlexGrid1.BackColor = System.Drawing.SystemColors.Window;
			this.c1FlexGrid1.ColumnInfo = "10,0,0,0,0,90,Columns:";
			this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1FlexGrid1.ExtendLastCol = true;
			this.c1FlexGrid1.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.c1FlexGrid1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.c1FlexGrid1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			this.c1FlexGrid1.Location = new System.Drawing.Point(0, 0);
			this.c1FlexGrid1.Name = "c1FlexGrid1";
			this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.c1FlexGrid1.Size = new System.Drawing.Size(842, 230);
			this.c1FlexGrid1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("c1FlexGrid1.Styles"));
			this.c1FlexGrid1.TabIndex = 1;
			// 
			// FIXOMS535
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btn_Close;
			this.ClientSize = new System.Drawing.Size(842, 516);
			this.Controls.Add(this.panel3M);
			this.Controls.Add(this.panel2B_0Main);
			this.Controls.Add(this.panel1T_0Main);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "FIXOMS535";
			this.Text = "[ 535 ] Action Confirm ";
			this.Load += new System.EventHandler(this.FIXOMS535_Load);
			this.panel1T_0Main.ResumeLayout(false);
			this.panel3T_Emergency.ResumeLayout(false);
			this.panel3T_1Password.ResumeLayout(false);
			this.panel3T_1Password.PerformLayout();
			this.panel2T_InputData.ResumeLayout(false);
			this.panel2T_3Reject.ResumeLayout(false);
			this.panel2T_3Reject.PerformLayout();
			this.panel1T_2B.ResumeLayout(false);
			this.panel1T_Memo.ResumeLayout(false);
			this.panel2B_0Main.ResumeLayout(false);
			this.panel2B_0Main.PerformLayout();
			this.panel2B_Close.ResumeLayout(false);
			this.panel3M.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//--------------------------------------------------------------------
		static private RowCollection Rows;
		/// <summary>
		/// Static, so it is shared by every open instance; the static CFGrid_LoadData reads it to
		/// choose company columns, and a second form's LoadRows overwrites it.
		/// </summary>
		static F500.Orders.TypeOrder TypeOrder;
		/// <summary>
		/// Chosen action; drives both the layout in LoadRows and the branch taken in
		/// btnActive_Click.
		/// </summary>
		private F500.Orders.TypeAct type;
		/// <summary>
		/// Private copy of the selected orders, created on the first LoadRows and only cleared on
		/// later calls, keyed like the source tables.
		/// </summary>
		private DataTable dtSel;
		/// <summary>
		/// View over every current row of dtSel; btnActive_Click walks it by index.
		/// </summary>
		private DataView dvSel;

		//--------------------------------------------------------------------
		public bool LoadRows(F500.Orders.TypeOrder TypeOrder0, RowCollection RowColls, F500.Orders.TypeAct type0, bool Emergency0)
		{
			// Returns true only when rows are loaded and the layout is set. A null or empty
			// selection closes the form and returns false. Any exception shows a message and
			// returns false, leaving whatever was loaded so far.
			try
			{
				Global.loggerLog.Info("[535][LoadRows] --------------------");

				TypeOrder = TypeOrder0;
				type = type0;
				Rows = RowColls;

				Emergency = Emergency0;//是否為例外狀況
				if (Rows == null)
				{
					LogUtil.Msg.MsgBoxLog("Fail to select rows (null) !!", LogUtil.Msg.LogType.Warn);										
					Close();
					return false;
				}
				if (Rows.Count < 1)
				{
					LogUtil.Msg.MsgBoxLog("Fail to select rows !!", LogUtil.Msg.LogType.Warn);					
					Close();
					return false;
				}

				// Only ManualOrder and PreOrder perform a lookup below; for any other order kind
				// the switch does not assign drOrder.
				DataRow drOrder = null,drSelNew=null;

                // The schema is built once; later calls reuse the table.
                if (dtSel == null)
				    CreateDataTable(ref dtSel);
				
				// Emptied so that a repeated LoadRows does not keep rows from an earlier call.
				dtSel.Clear();
				foreach (Row r in Rows)
				{
					switch (TypeOrder)
					{
						case F500.Orders.TypeOrder.ManualOrder:
							// Key values must be in the order SenderCompID, ClOrdID, AcceptDate to
							// match the source table's key; Find returns null when no order
							// matches.
							drOrder = Global.DtOrderManual.Rows.Find(new string[] 
						{
							r["SenderCompID"].ToString(),r["ClOrdID"].ToString(), r["AcceptDate"].ToString()
						});
							break;
						case F500.Orders.TypeOrder.PreOrder:
							drOrder = Global.DtOrderPre.Rows.Find(new string[] 
						{
							r["SenderCompID"].ToString(),r["ClOrdID"].ToString(),r["AcceptDate"].ToString()
						});
							break;
					}


					// Unmatched rows are skipped silently, so the count shown later can be below
					// the number selected. For example, 5 selected, 1 not found and 1 with an
					// OrderID beginning with "Rj" gives "3 Rows".
					if (drOrder != null)
					{
						drSelNew = dtSel.NewRow();
						// When CopyDataRow returns false the new row is never added and is
						// discarded.
						if (CopyDataRow(drOrder, ref drSelNew))
						{
							// A row whose three key values are already in dtSel makes Rows.Add
							// throw, which ends in the catch below.
							if (drSelNew.RowState == DataRowState.Detached)
								dtSel.Rows.Add(drSelNew);
						}
					}
                    
				}//foreach

				dvSel = new DataView(dtSel, "", "", DataViewRowState.CurrentRows);
			    
				// Must come after TypeOrder is assigned above, because this static method reads
				// it.
				CFGrid_LoadData(c1FlexGrid1, dvSel);


				// Header height is rebuilt from its parts: memo 71 plus button bar 40 gives 111.
				// Emergency adds 71, giving 182, and Reject adds 40, so both together give 222.
				panel1T_0Main.Height = panel1T_Memo.Height + panel1T_2B.Height;
				if (Emergency)
				{
					panel3T_Emergency.Visible = true;
					panel1T_0Main.Height = panel1T_0Main.Height + panel3T_Emergency.Height;
					// Centres the password panel less 30 pixels; with a width of 850 and a panel
					// of 248, x = (850 - 248) / 2 - 30 = 271.
					panel3T_1Password.Location = new Point(((this.Width - panel3T_1Password.Width) / 2) - 30, 36);
				}
				else
				{
					panel3T_Emergency.Visible = false;
				}

				//-------------------
				switch (type)
				{
					case F500.Orders.TypeAct.UnsolicitedCancel:
						panel2T_InputData.Visible = false;
						BtnName = "Unsolicited Cancel";
						break;
					case F500.Orders.TypeAct.Accept:
						panel2T_InputData.Visible = false;
						BtnName = "Accept";
						break;
					case F500.Orders.TypeAct.DoneForDay:
						panel2T_InputData.Visible = false;
						BtnName = "Done for day";
						break;
					case F500.Orders.TypeAct.Cancel:
						panel2T_InputData.Visible = false;
						BtnName = "Cancel";
						break;
					// Reject is the only action that shows the reason box; with a width of 850 and
					// a panel of 544 it lands at x = 123.
					case F500.Orders.TypeAct.Reject:
						BtnName = "Reject";
						panel2T_InputData.Visible = true;
						panel2T_3Reject.Location = new Point((this.Width - panel2T_3Reject.Width) / 2 - 30, 0);
						panel1T_0Main.Height += panel2T_InputData.Height;
						break;
				}//switch

				btnActive.Text = BtnName;
				// Warns that the action cannot be undone, naming the same label as the button.
				labMemo.Text = "Please double check the orders as below . \r\n\r\n" +
					"You can't undo it if press the button「" + BtnName + "」!!";
				
				// Shown only when the emergency panel is visible.
				labMemo2.Text = "[ Attention ] " + BtnName + " on FIXOMS Only.  Please handle relevant parties manually.";

				// Counts rows in the view, i.e. those that survived lookup and CopyDataRow.
				MessageTextBox.Text = dvSel.Count.ToString() + " Rows";
				return true;
			}
			catch (Exception e)
			{
				LogUtil.Msg.MsgWinLog("Exception. " + e.Message, true);
			}
			return false;
		}//LoadRows

		//--------------------------------------------------------------------
		private void FIXOMS535_Load(object sender, System.EventArgs e)
		{
			// Runs when the form is first shown: applies the current colour group to the panels
			// and fixes the size and position. Errors are only logged.
			try
			{
				#region 變色
				panel1T_0Main.BackColor = Global.ColorGroupCurrent.Color1;
				panel1T_Memo.BackColor = Global.ColorGroupCurrent.Color1;
				panel1T_2B.BackColor = Global.ColorGroupCurrent.Color2;
				panel2T_3Reject.BackColor = Global.ColorGroupCurrent.Color1;
				panel2B_0Main.BackColor = Global.ColorGroupCurrent.Color1;
				panel2B_Close.BackColor = Global.ColorGroupCurrent.Color1;
				panel3M.BackColor = Global.ColorGroupCurrent.Color1;
				#endregion

				this.Width = 850;
				this.Height = 550;
				this.Top = 90;
				this.Left = 150;
			}
			catch (Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
			}
		}//FIXOMS535_Load

		//---------------------------------------------------------------------
		static private void CFGrid_LoadData(C1FlexGrid C1FlexGrid0, DataView dv0)
		{
			// Binds the view, applies the shared cell style, then lays out the columns; exceptions
			// are logged and leave the grid partly set up.
			try
			{
				C1FlexGrid0.SetDataBinding(dv0, "");
                F500.Orders.CFGrid_CellStyle(C1FlexGrid0);

				// Passed by ref to every CFGrid_AddCols call; the column count is later set to its
				// final value plus one, dropping any bound columns past that index.
				int ColIndex = -1;

                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "OrderID", true, 80);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "OrdStatus", true, 70);

				// PreOrder and FIXDayOrder show CompID and SenderCompID, ManualOrder shows
				// CompName, and any other kind shows neither.
				switch (TypeOrder)
				{
					case F500.Orders.TypeOrder.PreOrder:
					case F500.Orders.TypeOrder.FIXDayOrder:
                        F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "CompID", true, 120);
                        F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "SenderCompID", true, 120);
						break;
					case F500.Orders.TypeOrder.ManualOrder:
                        F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "CompName", true, 120);
						break;
				}

                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "Account", true, 60);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "Name", true, 100);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "Side", true, 30);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "StockID", true, 50);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "QFIINo", true, 70);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "ClOrdID", false, 200);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "AcceptDate", false, 200);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "OrigClOrdID", false, 100);
                F500.Orders.CFGrid_AddCols(C1FlexGrid0, ref ColIndex, "ExecID", true, 80);
              
				C1FlexGrid0.Cols.Count = ColIndex + 1;

				//設定座標提示功能
				C1FlexGrid0.DrawMode = DrawModeEnum.OwnerDraw;
                // Owner drawing lets the shared handler in F500.Orders paint the cells.
                C1FlexGrid0.OwnerDrawCell += new OwnerDrawCellEventHandler(F500.Orders.CFGrid_OwnerDrawCell_Action);
			}
			catch (Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
			}
		}//CFGrid_LoadData

		//---------------------------------------------------------------------
		private void btnActive_Click(object sender, System.EventArgs e)
		{
			// Every branch asks Yes/No first. No shows "Do Nothing" and returns with the form
			// still open. Yes handles the view rows in order and then closes the form. An
			// exception is logged and the form stays open, with messages already queued left in
			// the queue.
			try
			{
				bool okSend = false;
				string MsgReason="";
				string SenderCompID="";
				string ClOrdID="";
				string AcceptDate="";
				string OrderID="";
				string HandlInst="";
				string OrigClOrdID="";
				string OrdStatus="";
				string strReason="";
				string SecSenderCompID="";
				string ExecID="";
				// Row count taken once before the loops.
				int i = dvSel.Count;

				switch (type)
				{
					//############################################################################################################
					//### 非主動刪改單
					case F500.Orders.TypeAct.UnsolicitedCancel:
						if (System.Windows.Forms.MessageBox.Show("Are you sure you want to send these orders as 「" + BtnName + "」? ", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
							for (int j = 0; j < i; j++)
							{
								okSend = false;
								OrdStatus = dvSel[j]["OrdStatus"].ToString();
								MsgReason = " OrderID=" + dvSel[j]["OrderID"].ToString() + ". (OrdStatus=" + OrdStatus + ") You can Only cancel [Pending New][New][Done For Day][Partially Filled][Pending Cancel][Replaced]. ";

								SenderCompID = dvSel[j]["SenderCompID"].ToString();
								ClOrdID = dvSel[j]["ClOrdID"].ToString();
								AcceptDate = dvSel[j]["AcceptDate"].ToString();
								OrderID = dvSel[j]["OrderID"].ToString();
								HandlInst = dvSel[j]["HandlInst"].ToString();
								OrigClOrdID = dvSel[j]["OrigClOrdID"].ToString();
								ExecID = dvSel[j]["ExecID"].ToString();    
								strReason = "";

								// The lock guards the queue shared with the connection side; the
								// signal after it wakes the sender for each order.
								lock (ConnJas1Svr.queUp)
								{
									// Unsolicited Cancel queues every row without a status check,
									// using only OrderID and ExecID.
									ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_UnsolicitedCancel(OrderID, ExecID));   
								}
								ConnJas1Svr.areSendMsg.Set();
							}
						}
						else
						{
							MessageBox.Show("              Do Nothing !!                   ", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}
						break;

					//############################################################################################################

					case F500.Orders.TypeAct.Accept:
						if (System.Windows.Forms.MessageBox.Show("Are you sure you want to send these orders as 「" + BtnName + "」? ", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
							for (int j = 0; j < i; j++)
							{

								// Accept hands each row to F500.Orders.Action_Accept, including
								// its AcceptAgain value; any status checks happen there.
								F500.Orders.Action_Accept(
									dvSel[j]["OrdStatus"].ToString(),
									dvSel[j]["OrderID"].ToString(),
									dvSel[j]["AcceptAgain"].ToString(),
									dvSel[j]["SenderCompID"].ToString(),
									dvSel[j]["ClOrdID"].ToString(),
									dvSel[j]["AcceptDate"].ToString(),
									dvSel[j]["HandlInst"].ToString(),
									dvSel[j]["OrigClOrdID"].ToString());
							}
						}//if (System.Windows.Forms.MessageBox.Show
						else
						{
							MessageBox.Show("              Do Nothing !!                   ", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}
						break;//Accept

					case F500.Orders.TypeAct.DoneForDay:
						if (System.Windows.Forms.MessageBox.Show("Are you sure you want to send these orders as 「" + BtnName + "」? ", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
							//草稿單用 Manual
							for (int j = 0; j < i; j++)
							{
								SenderCompID = dvSel[j]["SenderCompID"].ToString();
								ClOrdID = dvSel[j]["ClOrdID"].ToString();
								AcceptDate = dvSel[j]["AcceptDate"].ToString();
								OrderID = dvSel[j]["OrderID"].ToString();
								HandlInst = dvSel[j]["HandlInst"].ToString();
								OrigClOrdID = dvSel[j]["OrigClOrdID"].ToString();
								ExecID = dvSel[j]["ExecID"].ToString();    
								OrdStatus = "3";
								strReason = "";

								lock (ConnJas1Svr.queUp)
								{
                                    // Done For Day queues every row regardless of status, adding
                                    // the ClientID from Global.ConnData.
                                    ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.DoneForDayOrder(SenderCompID, ExecID, OrderID, Global.ConnData.ClientID));
								}
								ConnJas1Svr.areSendMsg.Set();
							}
						}
						else
						{
							MessageBox.Show("              Do Nothing !!                   ", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}
						break;//DoneForDay

					case F500.Orders.TypeAct.Cancel:
						if (System.Windows.Forms.MessageBox.Show("Are you sure you want to send these orders as 「" + BtnName + "」? ", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{

							for (int j = 0; j < i; j++)
							{
								okSend = false;
								OrdStatus = dvSel[j]["OrdStatus"].ToString();
								MsgReason = " OrderID=" + dvSel[j]["OrderID"].ToString() + ". (OrdStatus=" + OrdStatus + ") You can Only cancel [Pending New][New][Done For Day][Partially Filled][Pending Cancel][Replaced]. ";
								// Status gate for Cancel: 8, 2, 4 and E show a message for that
								// row; A, 0, 3, 1, 6 and 5 pass; any other code is skipped with no
								// message. For example, "2" shows the message and moves to the
								// next row.
								switch (OrdStatus)
								{
									case "8"://Rejected
									case "2"://Filled
									case "4"://Canceled   
									case "E"://Pending Replace
										F500.Orders.MsgShowWin(MsgReason);
										break;
									case "A":
									case "0":
									case "3":
									case "1":
									case "6":
									case "5":
										okSend = true;
										break;
								}//switch
								if (okSend)
								{
									//草稿單用 Manual
									SenderCompID = dvSel[j]["SenderCompID"].ToString();
									ClOrdID = dvSel[j]["ClOrdID"].ToString();
									AcceptDate = dvSel[j]["AcceptDate"].ToString();
									OrderID = dvSel[j]["OrderID"].ToString();
									HandlInst = dvSel[j]["HandlInst"].ToString();
									OrigClOrdID = dvSel[j]["OrigClOrdID"].ToString();
									OrdStatus = "4";
									strReason = "";

									lock (ConnJas1Svr.queUp)
									{
									}
									ConnJas1Svr.areSendMsg.Set();
								}//if (okSend)

							}//for (int j = 0; j < i; j++)


						}//if (System.Windows.Forms.MessageBox.Show
						else
						{
							MessageBox.Show("              Do Nothing !!                   ", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}
						break;//Cancel

					case F500.Orders.TypeAct.Reject:
						if (System.Windows.Forms.MessageBox.Show("Are you sure you want to send these orders as 「" + BtnName + "」? ", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{

							for (int j = 0; j < i; j++)
							{
								okSend = false;
								OrdStatus = dvSel[j]["OrdStatus"].ToString();
								MsgReason = " OrderID=" + dvSel[j]["OrderID"].ToString() + ". (OrdStatus=" + OrdStatus + ") You can Only reject [Pending New][New][Partially Filled][Pending Cancel][Pending Replace]. ";

								// Status gate for Reject, which differs from Cancel: E passes here
								// but 3 and 5 are blocked. So "E" can be rejected but not
								// cancelled, and "3" can be cancelled but not rejected. Codes not
								// listed are skipped silently.
								switch (OrdStatus)
								{

									case "8"://Rejected
									case "2"://Filled
									case "4"://Canceled   
									case "3":
									case "5":
										F500.Orders.MsgShowWin(MsgReason);
										break;
									case "A":
									case "0":
									case "1":
									case "6":
									case "E":
										okSend = true;
										break;
								}//switch

								if (okSend)
								{
									SenderCompID = dvSel[j]["SenderCompID"].ToString();
									ClOrdID = dvSel[j]["ClOrdID"].ToString();
									AcceptDate = dvSel[j]["AcceptDate"].ToString();
									OrderID = dvSel[j]["OrderID"].ToString();
									HandlInst = dvSel[j]["HandlInst"].ToString();
									OrigClOrdID = dvSel[j]["OrigClOrdID"].ToString();
                                    SecSenderCompID = dvSel[j]["SecSenderCompID"].ToString();
									OrdStatus = "8";
									ExecID = dvSel[j]["ExecID"].ToString();    
									// The same trimmed reason is sent for every row; an empty
									// reason is not refused.
									strReason = txtReason.Text.Trim();
									lock (ConnJas1Svr.queUp)
									{
										
                                        // An empty SecSenderCompID uses the overload without it.
                                        // It is also empty when the source table lacked that
                                        // column, since the copied DBNull gives "" from ToString.
                                        if (SecSenderCompID == "")
                                        {
                                            ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.RejectOrder(SenderCompID, ClOrdID, AcceptDate, ExecID, OrderID, strReason));
    
                                        }
                                        else
                                        {
                                            ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.RejectOrder(SenderCompID, ClOrdID, AcceptDate, ExecID, OrderID, strReason,SecSenderCompID));
    
                                        }
									}
									ConnJas1Svr.areSendMsg.Set();

								}//if (okSend)
							}//for (int j = 0; j < i; j++)
						}//if (System.Windows.Forms.MessageBox.Show
						else
						{
							MessageBox.Show("              Do Nothing !!                   ", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}
						break;//Reject

					// An unlisted action is only logged; the form still closes below.
					default:
						Global.loggerLog.Error("btnActive_Click Error!");
						break;

				}//switch
				// Reached after any confirmed branch, even when every row was blocked by its
				// status gate.
				this.Close();
			}
			//end try
			catch (Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
			}
		}//btnActive_Click

		//---------------------------------------------------------------------
		private void btnClose2_Click(object sender, System.EventArgs e)
		{
			// Closes without sending anything.
			this.Close();
		}//btnClose2_Click

		//---------------------------------------------------------------------
		private void btn_Close_Click(object sender, System.EventArgs e)
		{
			// Also the form's CancelButton, so Esc does the same.
			this.Close();
		}//btn_Close_Click

		//---------------------------------------------------------------------
		private void CreateDataTable(ref DataTable dt)
		{
			// Base columns come from StoreDetail.CreateOrderDT_Col_Conn; SenderCompID, ClOrdID and
			// AcceptDate are not added here, so that helper must supply them for the key below.
			dt = new DataTable();
			StoreDetail.CreateOrderDT_Col_Conn( ref dt);
            // Every extra column is a string, matching the ToString reads in btnActive_Click.
            dt.Columns.Add("ExecID", System.Type.GetType("System.String"));  
            dt.Columns.Add("OrderID", System.Type.GetType("System.String"));
			dt.Columns.Add("SecOrderID", System.Type.GetType("System.String"));
			dt.Columns.Add("ExecType", System.Type.GetType("System.String"));
			dt.Columns.Add("OrdStatus", System.Type.GetType("System.String"));
			dt.Columns.Add("HandlInst", System.Type.GetType("System.String"));
			dt.Columns.Add("Symbol", System.Type.GetType("System.String"));
			dt.Columns.Add("StockID", System.Type.GetType("System.String"));
			dt.Columns.Add("Side", System.Type.GetType("System.String"));
			dt.Columns.Add("OrderQty", System.Type.GetType("System.String"));
			dt.Columns.Add("OrdType", System.Type.GetType("System.String"));
			dt.Columns.Add("Price", System.Type.GetType("System.String"));
			dt.Columns.Add("CumQty", System.Type.GetType("System.String"));
			dt.Columns.Add("AcceptAgain", System.Type.GetType("System.String"));
			dt.Columns.Add("SecSenderCompID", System.Type.GetType("System.String"));
			dt.PrimaryKey = new DataColumn[]{dt.Columns["SenderCompID"], 
												dt.Columns["ClOrdID"], 
												dt.Columns["AcceptDate"]};
		}//CreateDataTable

		//---------------------------------------------------------------------
		private bool CopyDataRow(DataRow drOrig, ref DataRow drNew)
		{

			// Copies only columns the source table has, leaving the rest DBNull, and returns false
			// to exclude a row.
			if (drOrig.Table.Columns["OrderID"] != null)
			{
				// The check is case-sensitive, so an OrderID starting with "rj" is still copied.
				if (drOrig["OrderID"].ToString().StartsWith("Rj"))
				{
					//過作業時間 "Rj" 不重送
					return false;
				}
				else
				{
					drNew["OrderID"] = drOrig["OrderID"];
				}
			}

			// Runs before the other columns are copied, so an excluded row returns with at most
			// OrderID filled; the caller discards it anyway.
			if (drOrig.Table.Columns["OrdStatus"] != null)
			{
				//排除訂單回覆及已終止狀態
				if (drOrig["OrdStatus"].ToString() == "X" || drOrig["OrdStatus"].ToString() == "Y")
					return false;
				drNew["OrdStatus"] = drOrig["OrdStatus"];
			}

			if (drOrig.Table.Columns["ExecType"] != null)
				drNew["ExecType"] = drOrig["ExecType"];

			if (drOrig.Table.Columns["SenderCompID"] != null)
				drNew["SenderCompID"] = drOrig["SenderCompID"];

			if (drOrig.Table.Columns["SenderSubID"] != null)
				drNew["SenderSubID"] = drOrig["SenderSubID"];

			if (drOrig.Table.Columns["DeliverToCompID"] != null)
				drNew["DeliverToCompID"] = drOrig["DeliverToCompID"];

			if (drOrig.Table.Columns["DeliverToSubID"] != null)
				drNew["DeliverToSubID"] = drOrig["DeliverToSubID"];

			// SenderCompID, ClOrdID and AcceptDate form dtSel's primary key, which refuses DBNull,
			// so a source lacking any of them makes the later Rows.Add throw.
			if (drOrig.Table.Columns["ClOrdID"] != null)
				drNew["ClOrdID"] = drOrig["ClOrdID"];

			if (drOrig.Table.Columns["AcceptDate"] != null)
				drNew["AcceptDate"] = drOrig["AcceptDate"];

			if (drOrig.Table.Columns["HandlInst"] != null)
				drNew["HandlInst"] = drOrig["HandlInst"];

			if (drOrig.Table.Columns["OrigClOrdID"] != null)
				drNew["OrigClOrdID"] = drOrig["OrigClOrdID"];

			if (drOrig.Table.Columns["Account"] != null)
				drNew["Account"] = drOrig["Account"];

			if (drOrig.Table.Columns["CompID"] != null)
				drNew["CompID"] = drOrig["CompID"];

			if (drOrig.Table.Columns["CompName"] != null)
				drNew["CompName"] = drOrig["CompName"];

			if (drOrig.Table.Columns["SecOrderID"] != null)
				drNew["SecOrderID"] = drOrig["SecOrderID"];

			if (drOrig.Table.Columns["ExecType"] != null)
				drNew["ExecType"] = drOrig["ExecType"];

			if (drOrig.Table.Columns["OrdStatus"] != null)
				drNew["OrdStatus"] = drOrig["OrdStatus"];

			if (drOrig.Table.Columns["Symbol"] != null)
				drNew["Symbol"] = drOrig["Symbol"];

			if (drOrig.Table.Columns["StockID"] != null)
				drNew["StockID"] = drOrig["StockID"];

			if (drOrig.Table.Columns["Side"] != null)
				drNew["Side"] = drOrig["Side"];

			if (drOrig.Table.Columns["OrderQty"] != null)
				drNew["OrderQty"] = drOrig["OrderQty"];

			if (drOrig.Table.Columns["OrdType"] != null)
				drNew["OrdType"] = drOrig["OrdType"];

			if (drOrig.Table.Columns["Price"] != null)
				drNew["Price"] = drOrig["Price"];

			if (drOrig.Table.Columns["CumQty"] != null)
				drNew["CumQty"] = drOrig["CumQty"];

			if (drOrig.Table.Columns["AcceptAgain"] != null)
				drNew["AcceptAgain"] = drOrig["AcceptAgain"];

			if (drOrig.Table.Columns["ExecID"] != null)
				drNew["ExecID"] = drOrig["ExecID"];

			if (drOrig.Table.Columns["SecSenderCompID"] != null)
				drNew["SecSenderCompID"] = drOrig["SecSenderCompID"];
			// True means the row is complete and can be added to dtSel.
			return true;

		}//CopyDataRow
	}//class
}//namespace
