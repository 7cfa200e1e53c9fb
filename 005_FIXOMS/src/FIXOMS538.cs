/*
 * Dialog that sends an updated execution report for one manual order, taking a cumulative quantity
 * plus either an average price or a cumulative deal amount. LoadData fills the read-only order ID
 * and resets the entry mode, and the link label switches between the two modes by relabelling the
 * shared txtValue2 box. On Update the inputs are validated, the order's identifiers are fetched
 * through Orders.GetOrderInfo, and FIXBodyMaker builds a body. That body is enqueued on
 * ConnJas1Svr.queUp under its lock, and areSendMsg is then set. The form closes only after a
 * successful enqueue.
 */
using System;
using System.Data;

using FIXOMS.F500;
using FIXOMS.util;
using System.Windows.Forms;

namespace FIXOMS
{
    public class FIXOMS538 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Row passed to LoadData; only its OrderID column is read.
        /// </summary>
        DataRow drOrder;
        private System.Windows.Forms.Panel panel2B_0Main;

        /// <summary>
        /// True while txtValue2 is read as AvgPx, false while it is read as CumDealAmt; changed
        /// only by LoadData and linkflag_LinkClicked.
        /// </summary>
        private bool flagAvg = false;
        protected override void Dispose( bool disposing )
        {
            if (disposing){
                if (components != null){
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        internal System.Windows.Forms.Button btnUpd;
        internal System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Panel panel1T;
        private System.Windows.Forms.Panel panel1M;
        internal System.Windows.Forms.TextBox txtCumQty;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox txtOrderID;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.Label lblCumDealAmt;
        private System.Windows.Forms.LinkLabel linkflag;
        internal System.Windows.Forms.TextBox txtValue2;
        private System.Windows.Forms.Label labAvgMemo;

        

        private System.ComponentModel.Container components = null;



        public FIXOMS538()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Setting flagAvg to true and then invoking the toggle leaves it false. Every load
        /// therefore starts in CumDealAmt mode with the memo hidden, whatever mode the form was
        /// last in. Exceptions, such as a row without an OrderID column, are only logged.
        /// </summary>
        public void LoadData(DataRow drOrder0)
        {
            try
            {
                flagAvg = true;
                linkflag_LinkClicked(linkflag, null);

                drOrder = drOrder0;

                txtOrderID.Text = drOrder["OrderID"].ToString();
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(Convert.ToString("(comName_SelectedIndexChanged)") + ex.ToString());
            }

        }

        /// <summary>
        /// Applies the current global colour group and places the window at a fixed 250, 250
        /// offset.
        /// </summary>
        private void FIXOMS538_Load( object sender, EventArgs e )
        {
            panel1M.BackColor = Global.ColorGroupCurrent.Color1;
            panel1T.BackColor = Global.ColorGroupCurrent.Color1;
            panel2B_0Main.BackColor = Global.ColorGroupCurrent.Color2;

            this.Top = 250;
            this.Left = 250;

        }

    
        private void btn_Close_Click( object sender, EventArgs e )
        {
            Close();
        }

        private void btnUpd_Click( object sender, EventArgs e )
        {
            try
            {
                string OrderID = "";
                string strOrderInfo1 = "";
                string strOrderInfo2 = "";
                string strSenderCompID = "";
                string strSenderSubID = "";
                string strClOrdID = "";
                string SecurityID = "";
                string Symbol = "";
                string Currency = "";
                string CumQty = "";
                string CumDealAmt = "";
                string MsgError = "";
                int intCumQty; 
                // A quantity of zero or less is rejected with a warning and the form stays open.
                // The accepted value is re-rendered from the integer, so the CumQty that is sent
                // carries no surrounding whitespace.
                intCumQty=Common.Covt_Int32(txtCumQty.Text.Trim());
                if (intCumQty <= 0)
                {
                    MessageBox.Show("CumQty must an integer ( > 0 ) ", "Warn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                OrderID = txtOrderID.Text.Trim();

                CumQty = intCumQty.ToString();  
                             
                // Looks up the sender IDs, ClOrdID, symbol, currency and security ID by OrderID.
                // On failure its MsgError is shown and nothing is queued.
                bool rc = Orders.GetOrderInfo(Orders.TypeOrder.ManualOrder, OrderID, ref strOrderInfo1, ref strOrderInfo2, ref strSenderCompID, ref strSenderSubID, ref strClOrdID, ref Symbol, ref Currency, ref SecurityID, ref MsgError);
                
                if (rc == false) {
                    MessageBox.Show(MsgError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (flagAvg) 
                {
                    string AvgPx = "";
                    AvgPx = txtValue2.Text.Trim();

                    if (Common.Verify.AvgPx(AvgPx, "AvgPx", 6, true, ref MsgError) == false)
                        return;

                    double insDouble = Common.Covt_Double(AvgPx);
                    if (insDouble <= 0)
                    {
                        MessageBox.Show("AvgPx must an number ( > 0 ) ", "Warn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The price is re-rendered from the parsed double, so an entry typed as
                    // "12.50" that parses to 12.5 is sent as "12.5".
                    AvgPx = insDouble.ToString();

                    // queUp is shared with the sender thread, so it is locked for the Enqueue. The
                    // event is set after the lock is released, which wakes the sender.
                    lock (ConnJas1Svr.queUp)
                    {
                      ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.UDealER_AvgPx(strSenderCompID, strSenderSubID, strClOrdID, OrderID, Symbol, Currency, SecurityID, CumQty, AvgPx));
                       
                    }
                    ConnJas1Svr.areSendMsg.Set();
                }
                else
                {
                    string CumDealAmt0 = txtValue2.Text.Trim();
                    double insDouble = Common.Covt_Double(CumDealAmt0);
                    if (insDouble <= 0)
                    {
                        MessageBox.Show("CumDealAmt shall be any number that greater than 0 and it could be a integral number or a number with decimal places. ", "Warn", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    CumDealAmt = insDouble.ToString();

                    lock (ConnJas1Svr.queUp)
                    {
                        ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.UDealER_CumDealAmt(strSenderCompID, strSenderSubID, strClOrdID, OrderID, Symbol, Currency, SecurityID, CumQty, CumDealAmt));
                    }
                    ConnJas1Svr.areSendMsg.Set();
                }

                Close();
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(Convert.ToString("(comName_SelectedIndexChanged)") + ex.ToString());
            }
        }

        /// <summary>
        /// Flips the mode and swaps the labels. lblCumDealAmt names the field now being entered,
        /// and the link shows the mode a click switches to. The memo is visible only in AvgPx mode.
        /// </summary>
        private void linkflag_LinkClicked( object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
        {
            flagAvg = !flagAvg;
            if (flagAvg)
            {
                lblCumDealAmt.Text = "AvgPx";
                linkflag.Text = "CumDealAmt";
                labAvgMemo.Visible = true;
            }
            else
            {
                lblCumDealAmt.Text = "CumDealAmt";
                linkflag.Text = "AvgPx";
                labAvgMemo.Visible = false;
            }
        }

        /// <summary>
        /// btn_Close is the form's CancelButton, so Esc closes without sending anything; txtCumQty
        /// is limited to 10 characters and txtValue2 to 20.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2B_0Main = new System.Windows.Forms.Panel();
            this.linkflag = new System.Windows.Forms.LinkLabel();
            this.btn_Close = new System.Windows.Forms.Button();
            this.btnUpd = new System.Windows.Forms.Button();
            this.panel1T = new System.Windows.Forms.Panel();
            this.panel1M = new System.Windows.Forms.Panel();
            this.labAvgMemo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOrderID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtValue2 = new System.Windows.Forms.TextBox();
            this.txtCumQty = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCumDealAmt = new System.Windows.Forms.Label();
            this.panel2B_0Main.SuspendLayout();
            this.panel1M.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2B_0Main
            // 
            this.panel2B_0Main.BackColor = System.Drawing.SystemColors.Control;
            this.panel2B_0Main.Controls.Add(this.btnUpd);
            this.panel2B_0Main.Controls.Add(this.btn_Close);
            this.panel2B_0Main.Controls.Add(this.linkflag);
            this.panel2B_0Main.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2B_0Main.Location = new System.Drawing.Point(0, 148);
            this.panel2B_0Main.Name = "panel2B_0Main";
            this.panel2B_0Main.Size = new System.Drawing.Size(369, 34);
            this.panel2B_0Main.TabIndex = 2;
            // 
            // btnUpd
            // 
            this.btnUpd.BackColor = System.Drawing.SystemColors.Control;
            this.btnUpd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.btnUpd.ForeColor = System.Drawing.Color.Maroon;
            this.btnUpd.Location = new System.Drawing.Point(104, 4);
            this.btnUpd.Name = "btnUpd";
            this.btnUpd.Size = new System.Drawing.Size(70, 26);
            this.btnUpd.TabIndex = 0;
            this.btnUpd.Text = "Update";
            this.btnUpd.UseVisualStyleBackColor = false;
            this.btnUpd.Click += new System.EventHandler(this.btnUpd_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Font = new System.Drawing.Font("Arial", 9F);
            this.btn_Close.Location = new System.Drawing.Point(203, 4);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(70, 26);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.TabStop = false;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // linkflag
            // 
            this.linkflag.Location = new System.Drawing.Point(5, 5);
            this.linkflag.Name = "linkflag";
            this.linkflag.Size = new System.Drawing.Size(91, 23);
            this.linkflag.TabIndex = 167;
            this.linkflag.TabStop = true;
            this.linkflag.Text = "AvgPx";
            this.linkflag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkflag.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkflag_LinkClicked);
            // 
            // panel1T
            // 
            this.panel1T.BackColor = System.Drawing.SystemColors.Control;
            this.panel1T.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1T.Location = new System.Drawing.Point(0, 0);
            this.panel1T.Name = "panel1T";
            this.panel1T.Size = new System.Drawing.Size(369, 8);
            this.panel1T.TabIndex = 0;
            // 
            // panel1M
            // 
            this.panel1M.BackColor = System.Drawing.SystemColors.Control;
            this.panel1M.Controls.Add(this.labAvgMemo);
            this.panel1M.Controls.Add(this.label2);
            this.panel1M.Controls.Add(this.txtOrderID);
            this.panel1M.Controls.Add(this.label3);
            this.panel1M.Controls.Add(this.txtValue2);
            this.panel1M.Controls.Add(this.txtCumQty);
            this.panel1M.Controls.Add(this.label1);
            this.panel1M.Controls.Add(this.lblCumDealAmt);
            this.panel1M.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1M.Location = new System.Drawing.Point(0, 8);
            this.panel1M.Name = "panel1M";
            this.panel1M.Size = new System.Drawing.Size(369, 140);
            this.panel1M.TabIndex = 1;
            // 
            // labAvgMemo
            // 
            this.labAvgMemo.Font = new System.Drawing.Font("Arial", 9F);
            this.labAvgMemo.ForeColor = System.Drawing.Color.Blue;
            this.labAvgMemo.Location = new System.Drawing.Point(53, 110);
            this.labAvgMemo.Name = "labAvgMemo";
            this.labAvgMemo.Size = new System.Drawing.Size(273, 23);
            this.labAvgMemo.TabIndex = 167;
            this.labAvgMemo.Text = "※ 均價若有小數可能導致總價金不正確";
            this.labAvgMemo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(251, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 23);
            this.label2.TabIndex = 166;
            this.label2.Text = "(Shares)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOrderID
            // 
            this.txtOrderID.BackColor = System.Drawing.Color.Gainsboro;
            this.txtOrderID.Font = new System.Drawing.Font("Arial", 9F);
            this.txtOrderID.Location = new System.Drawing.Point(141, 14);
            this.txtOrderID.Name = "txtOrderID";
            this.txtOrderID.ReadOnly = true;
            this.txtOrderID.Size = new System.Drawing.Size(104, 21);
            this.txtOrderID.TabIndex = 0;
            this.txtOrderID.TabStop = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 9F);
            this.label3.Location = new System.Drawing.Point(53, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 23);
            this.label3.TabIndex = 164;
            this.label3.Text = "OrderID";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtValue2
            // 
            this.txtValue2.BackColor = System.Drawing.Color.White;
            this.txtValue2.Font = new System.Drawing.Font("Arial", 9F);
            this.txtValue2.Location = new System.Drawing.Point(141, 78);
            this.txtValue2.MaxLength = 20;
            this.txtValue2.Name = "txtValue2";
            this.txtValue2.Size = new System.Drawing.Size(104, 21);
            this.txtValue2.TabIndex = 2;
            // 
            // txtCumQty
            // 
            this.txtCumQty.BackColor = System.Drawing.Color.White;
            this.txtCumQty.Font = new System.Drawing.Font("Arial", 9F);
            this.txtCumQty.Location = new System.Drawing.Point(141, 46);
            this.txtCumQty.MaxLength = 10;
            this.txtCumQty.Name = "txtCumQty";
            this.txtCumQty.Size = new System.Drawing.Size(104, 21);
            this.txtCumQty.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9F);
            this.label1.Location = new System.Drawing.Point(47, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 23);
            this.label1.TabIndex = 161;
            this.label1.Text = "CumQty";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCumDealAmt
            // 
            this.lblCumDealAmt.Font = new System.Drawing.Font("Arial", 9F);
            this.lblCumDealAmt.Location = new System.Drawing.Point(44, 80);
            this.lblCumDealAmt.Name = "lblCumDealAmt";
            this.lblCumDealAmt.Size = new System.Drawing.Size(88, 23);
            this.lblCumDealAmt.TabIndex = 160;
            this.lblCumDealAmt.Text = "CumDealAmt";
            this.lblCumDealAmt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FIXOMS538
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(369, 182);
            this.Controls.Add(this.panel1M);
            this.Controls.Add(this.panel1T);
            this.Controls.Add(this.panel2B_0Main);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "FIXOMS538";
            this.Text = "[ 538 ] Update Execution Report ";
            this.Load += new System.EventHandler(this.FIXOMS538_Load);
            this.panel2B_0Main.ResumeLayout(false);
            this.panel1M.ResumeLayout(false);
            this.panel1M.PerformLayout();
            this.ResumeLayout(false);

        }

    } //End Class
} // End Namespace
