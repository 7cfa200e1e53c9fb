namespace BRIVATIX
{
    partial class BRIVATIX7303_5
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPage = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.wbFuture1 = new BRIVATIX.EWebBrowser();
            this.panel2 = new System.Windows.Forms.Panel();
            this.butQuery = new System.Windows.Forms.Button();
            this.ucGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(850, 488);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabPage);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(844, 482);
            this.panel1.TabIndex = 70;
            // 
            // tabPage
            // 
            this.tabPage.Controls.Add(this.tabPage1);
            this.tabPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPage.Location = new System.Drawing.Point(0, 24);
            this.tabPage.Name = "tabPage";
            this.tabPage.SelectedIndex = 0;
            this.tabPage.Size = new System.Drawing.Size(844, 458);
            this.tabPage.TabIndex = 1;
            this.tabPage.SelectedIndexChanged += new System.EventHandler(this.tabPage_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.wbFuture1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(836, 432);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // wbFuture1
            // 
            this.wbFuture1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbFuture1.Location = new System.Drawing.Point(3, 3);
            this.wbFuture1.MinimumSize = new System.Drawing.Size(20, 18);
            this.wbFuture1.Name = "wbFuture1";
            this.wbFuture1.ScriptErrorsSuppressed = true;
            this.wbFuture1.Size = new System.Drawing.Size(830, 426);
            this.wbFuture1.TabIndex = 1;
            this.wbFuture1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.wbFuture1_DocumentCompleted);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.butQuery);
            this.panel2.Controls.Add(this.ucGroupAccount);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(844, 24);
            this.panel2.TabIndex = 2;
            // 
            // butQuery
            // 
            this.butQuery.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.butQuery.Location = new System.Drawing.Point(340, 0);
            this.butQuery.Name = "butQuery";
            this.butQuery.Size = new System.Drawing.Size(52, 24);
            this.butQuery.TabIndex = 69;
            this.butQuery.Text = "查詢";
            this.butQuery.UseVisualStyleBackColor = false;
            this.butQuery.Click += new System.EventHandler(this.butQuery_Click);
            // 
            // ucGroupAccount
            // 
            this.ucGroupAccount.AutoSize = true;
            this.ucGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.ucGroupAccount.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucGroupAccount.Location = new System.Drawing.Point(0, 0);
            this.ucGroupAccount.Name = "ucGroupAccount";
            this.ucGroupAccount.Size = new System.Drawing.Size(336, 24);
            this.ucGroupAccount.TabIndex = 68;
            // 
            // BRIVATIX7303_5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(850, 488);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(60, 35);
            this.Name = "BRIVATIX7303_5";
            this.Text = "BRIVATIX[7303_5]WEB查詢";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7303_5_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX7303_5_Load);
            this.Shown += new System.EventHandler(this.BRIVATIX7303_5_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TabControl tabPage;
        private System.Windows.Forms.TabPage tabPage1;
        private EWebBrowser wbFuture1;
        private System.Windows.Forms.Panel panel1;
        private BRIVATIX.Lib.ucGroupAccount ucGroupAccount;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button butQuery;
    }
}
