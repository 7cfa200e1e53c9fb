/*
 * Fills a drop-down list from the account table when the form loads and preselects the first
 * entry. OK stores the chosen text and closes with OK; Cancel closes through its DialogResult.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// Asks for one of the trader's accounts (Global.DsAccount's first table, column account);
    /// OK keeps the choice in Account, Cancel leaves it unset.
    /// </summary>
    public class SelectAccount : Form
    {
        private Label label1;
        private ComboBox comAccount;
        private Button btnOK;
        private Button btnCancel;

        public string Account = "";

        public SelectAccount()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comAccount = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "帳號";
            // 
            // comAccount
            // 
            this.comAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comAccount.Location = new System.Drawing.Point(48, 12);
            this.comAccount.Name = "comAccount";
            this.comAccount.Size = new System.Drawing.Size(180, 20);
            this.comAccount.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(72, 44);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "確定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(153, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectAccount
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(240, 78);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comAccount);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectAccount";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "選擇帳號";
            this.Load += new System.EventHandler(this.SelectAccount_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SelectAccount_Load(object sender, EventArgs e)
        {
            foreach (DataRow row in Global.DsAccount.Tables[0].Rows)
            {
                string account = row["account"].ToString();
                // An account that appears on several rows is listed once, so the list shows
                // distinct accounts in table order.
                if (!comAccount.Items.Contains(account)) comAccount.Items.Add(account);
            }
            if (comAccount.Items.Count > 0) comAccount.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With an empty table nothing is selected, so OK does nothing and the dialog stays
            // open.
            if (comAccount.SelectedItem == null) return;
            Account = comAccount.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
        }
    }
}
