
namespace BRIVATIX
{
    partial class BRIVATIX_Symbol
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        private void InitializeComponent()
        {
            this.commoditySelectList1 = new BRIVATIX.UserControls.CommoditySelectList();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // commoditySelectList1
            // 
            this.commoditySelectList1.IsOP = true;
            this.commoditySelectList1.IsShowTIMEX = true;
            this.commoditySelectList1.Location = new System.Drawing.Point(8, 10);
            this.commoditySelectList1.Margin = new System.Windows.Forms.Padding(0);
            this.commoditySelectList1.Name = "commoditySelectList1";
            this.commoditySelectList1.Size = new System.Drawing.Size(370, 24);
            this.commoditySelectList1.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(210, 44);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "確定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(295, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // BRIVATIX_Symbol
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(386, 78);
            this.Controls.Add(this.commoditySelectList1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BRIVATIX_Symbol";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "商品";
            this.Load += new System.EventHandler(this.BRIVATIX_Symbol_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BRIVATIX_Symbol_FormClosed);
            this.VisibleChanged += new System.EventHandler(this.BRIVATIX_Symbol_VisibleChanged);
            this.ResumeLayout(false);
        }

        #endregion

        private BRIVATIX.UserControls.CommoditySelectList commoditySelectList1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
