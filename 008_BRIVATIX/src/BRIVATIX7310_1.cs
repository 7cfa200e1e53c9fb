/*
 * Shows an account picker, a domestic or foreign choice and an embedded browser, and loads a
 * withdrawal page into the browser for the chosen account. The page address is the host read from
 * the lib setting, followed by a page path and the account's key. On load, the picker's handler
 * runs once, and the query fires by itself if an account is then selected. Closing the form
 * refreshes the money flow and logs any error from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// [7310] 線上出金及轉匯 (shown when lib/啟用新出金(7310_1) is Y, in place of the web pages of
    /// 7303_5): for the chosen account, 查詢 opens the withdrawal and transfer page of the
    /// 888出金轉匯主機 host, domestic (wsTwINTABF) or foreign (wsINTABF), with the account's key
    /// (EDSQuery.mm取B2CUK), as 7303_5's pages 13 and 12 do.
    /// </summary>
    public class BRIVATIX7310_1 : TBrivatixForm
    {
        private Panel panel1;
        private BRIVATIX.Lib.ucGroupAccount ucGroupAccount;
        private RadioButton rdoDomestic;
        private RadioButton rdoForeign;
        private Button butQuery;
        private EWebBrowser wbFuture1;
        private System.ComponentModel.IContainer components = null;

        public BRIVATIX7310_1()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.ucGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.rdoDomestic = new System.Windows.Forms.RadioButton();
            this.rdoForeign = new System.Windows.Forms.RadioButton();
            this.butQuery = new System.Windows.Forms.Button();
            this.wbFuture1 = new BRIVATIX.EWebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ucGroupAccount);
            this.panel1.Controls.Add(this.rdoDomestic);
            this.panel1.Controls.Add(this.rdoForeign);
            this.panel1.Controls.Add(this.butQuery);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(840, 26);
            this.panel1.TabIndex = 0;
            // 
            // ucGroupAccount
            // 
            this.ucGroupAccount.AutoSize = true;
            this.ucGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucGroupAccount.Location = new System.Drawing.Point(0, 1);
            this.ucGroupAccount.Name = "ucGroupAccount";
            this.ucGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.ucGroupAccount.TabIndex = 0;
            // 
            // rdoDomestic
            // 
            this.rdoDomestic.AutoSize = true;
            this.rdoDomestic.Checked = true;
            this.rdoDomestic.Location = new System.Drawing.Point(340, 4);
            this.rdoDomestic.Name = "rdoDomestic";
            this.rdoDomestic.Size = new System.Drawing.Size(47, 16);
            this.rdoDomestic.TabIndex = 1;
            this.rdoDomestic.TabStop = true;
            this.rdoDomestic.Text = "國內";
            this.rdoDomestic.UseVisualStyleBackColor = true;
            // 
            // rdoForeign
            // 
            this.rdoForeign.AutoSize = true;
            this.rdoForeign.Location = new System.Drawing.Point(392, 4);
            this.rdoForeign.Name = "rdoForeign";
            this.rdoForeign.Size = new System.Drawing.Size(47, 16);
            this.rdoForeign.TabIndex = 2;
            this.rdoForeign.Text = "國外";
            this.rdoForeign.UseVisualStyleBackColor = true;
            // 
            // butQuery
            // 
            this.butQuery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.butQuery.Location = new System.Drawing.Point(446, 1);
            this.butQuery.Name = "butQuery";
            this.butQuery.Size = new System.Drawing.Size(52, 24);
            this.butQuery.TabIndex = 3;
            this.butQuery.Text = "查詢";
            this.butQuery.UseVisualStyleBackColor = false;
            this.butQuery.Click += new System.EventHandler(this.butQuery_Click);
            // 
            // wbFuture1
            // 
            this.wbFuture1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbFuture1.IsWebBrowserContextMenuEnabled = false;
            this.wbFuture1.Location = new System.Drawing.Point(0, 26);
            this.wbFuture1.MinimumSize = new System.Drawing.Size(20, 18);
            this.wbFuture1.Name = "wbFuture1";
            this.wbFuture1.ScriptErrorsSuppressed = true;
            this.wbFuture1.Size = new System.Drawing.Size(840, 594);
            this.wbFuture1.TabIndex = 1;
            // 
            // BRIVATIX7310_1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(840, 620);
            this.Controls.Add(this.wbFuture1);
            this.Controls.Add(this.panel1);
            this.Name = "BRIVATIX7310_1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BRIVATIX[7310]線上出金及轉匯";
            this.Load += new System.EventHandler(this.BRIVATIX7310_1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7310_1_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private void BRIVATIX7310_1_Load(object sender, EventArgs e)
        {
            // The column names are set before the selection handler is run by hand with null
            // arguments, so the handler sees them.
            ucGroupAccount.AccountColumnName = "acno";
            ucGroupAccount.SalesIdColumnName = "sales_id";
            ucGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);
            // The page opens on load only when a non-empty account is selected; otherwise the
            // browser stays blank until 查詢 is pressed.
            if (ucGroupAccount.combo_Actno.SelectedValue != null && ucGroupAccount.combo_Actno.SelectedValue.ToString() != "")
            {
                butQuery.PerformClick();
            }
        }

        private void butQuery_Click(object sender, EventArgs e)
        {
            string Actno = ucGroupAccount.combo_Actno.SelectedValue.ToString();
            // The branch B and the account both go to mm取B2CUK, whose out value becomes the UK
            // parameter of the page address.
            string B = BRIVATIXOrderLib.AcnoGetBranchFull(Actno);
            string B2CUK = string.Empty;
            // The host is joined straight to a path that starts with a slash, so a host value
            // ending in a slash would give a doubled slash.
            string BABFEach = ByServer.GetEachTime("lib", "888出金轉匯主機");

            EDSQuery.mm取B2CUK(Actno, B, out B2CUK);
            if (rdoDomestic.Checked)
            {
                // Setting Url starts navigation; the Uri constructor throws if the joined string
                // is not an absolute URI.
                wbFuture1.Url = new Uri(BABFEach + string.Format("/INTABF/wsTwINTABF.htm?UK={0}", B2CUK)); //國內線上出金及轉匯
                Logger.TraceLog("[7310_1]OpenWeb wsTwINTABF");
            }
            else
            {
                wbFuture1.Url = new Uri(BABFEach + string.Format("/INTABF/wsINTABF.htm?UK={0}", B2CUK)); //國外線上出金及轉匯
                Logger.TraceLog("[7310_1]OpenWeb wsINTABF");
            }
        }

        private void BRIVATIX7310_1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A withdrawal changes the money flow, so it is read again on close, as 7303_5 does.
            try
            {
                // The exception is caught and logged, so a refresh failure never stops the form
                // from closing.
                OIReport.UpdateMoneyFlow();
            }
            catch (Exception ex)
            {
                Logger.TraceLog("更新mf", ex);
            }
        }
    }
}
