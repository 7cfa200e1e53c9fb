namespace BRIVATIX
{
    partial class BRIVATIXOrderSet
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
            this.chkConfirmOrder = new System.Windows.Forms.CheckBox();
            this.chkConfirmCancel = new System.Windows.Forms.CheckBox();
            this.chkConfirmTouch = new System.Windows.Forms.CheckBox();
            this.chkPromptOrderFail = new System.Windows.Forms.CheckBox();
            this.chkPromptCancelFail = new System.Windows.Forms.CheckBox();
            this.chkWavOrder = new System.Windows.Forms.CheckBox();
            this.chkWavDeal = new System.Windows.Forms.CheckBox();
            this.chkWavFail = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkConfirmOrder
            // 
            this.chkConfirmOrder.Location = new System.Drawing.Point(16, 12);
            this.chkConfirmOrder.Name = "chkConfirmOrder";
            this.chkConfirmOrder.Size = new System.Drawing.Size(200, 20);
            this.chkConfirmOrder.TabIndex = 0;
            this.chkConfirmOrder.Text = "下單前確認";
            // 
            // chkConfirmCancel
            // 
            this.chkConfirmCancel.Location = new System.Drawing.Point(16, 36);
            this.chkConfirmCancel.Name = "chkConfirmCancel";
            this.chkConfirmCancel.Size = new System.Drawing.Size(200, 20);
            this.chkConfirmCancel.TabIndex = 1;
            this.chkConfirmCancel.Text = "刪單前確認";
            // 
            // chkConfirmTouch
            // 
            this.chkConfirmTouch.Location = new System.Drawing.Point(16, 60);
            this.chkConfirmTouch.Name = "chkConfirmTouch";
            this.chkConfirmTouch.Size = new System.Drawing.Size(200, 20);
            this.chkConfirmTouch.TabIndex = 2;
            this.chkConfirmTouch.Text = "觸價單確認";
            // 
            // chkPromptOrderFail
            // 
            this.chkPromptOrderFail.Location = new System.Drawing.Point(16, 84);
            this.chkPromptOrderFail.Name = "chkPromptOrderFail";
            this.chkPromptOrderFail.Size = new System.Drawing.Size(200, 20);
            this.chkPromptOrderFail.TabIndex = 3;
            this.chkPromptOrderFail.Text = "委託失敗提示";
            // 
            // chkPromptCancelFail
            // 
            this.chkPromptCancelFail.Location = new System.Drawing.Point(16, 108);
            this.chkPromptCancelFail.Name = "chkPromptCancelFail";
            this.chkPromptCancelFail.Size = new System.Drawing.Size(200, 20);
            this.chkPromptCancelFail.TabIndex = 4;
            this.chkPromptCancelFail.Text = "刪單失敗提示";
            // 
            // chkWavOrder
            // 
            this.chkWavOrder.Location = new System.Drawing.Point(16, 132);
            this.chkWavOrder.Name = "chkWavOrder";
            this.chkWavOrder.Size = new System.Drawing.Size(200, 20);
            this.chkWavOrder.TabIndex = 5;
            this.chkWavOrder.Text = "委託成功音效";
            // 
            // chkWavDeal
            // 
            this.chkWavDeal.Location = new System.Drawing.Point(16, 156);
            this.chkWavDeal.Name = "chkWavDeal";
            this.chkWavDeal.Size = new System.Drawing.Size(200, 20);
            this.chkWavDeal.TabIndex = 6;
            this.chkWavDeal.Text = "成交音效";
            // 
            // chkWavFail
            // 
            this.chkWavFail.Location = new System.Drawing.Point(16, 180);
            this.chkWavFail.Name = "chkWavFail";
            this.chkWavFail.Size = new System.Drawing.Size(200, 20);
            this.chkWavFail.TabIndex = 7;
            this.chkWavFail.Text = "委託失敗音效";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(40, 212);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "儲存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(125, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BRIVATIXOrderSet
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(240, 250);
            this.Controls.Add(this.chkConfirmOrder);
            this.Controls.Add(this.chkConfirmCancel);
            this.Controls.Add(this.chkConfirmTouch);
            this.Controls.Add(this.chkPromptOrderFail);
            this.Controls.Add(this.chkPromptCancelFail);
            this.Controls.Add(this.chkWavOrder);
            this.Controls.Add(this.chkWavDeal);
            this.Controls.Add(this.chkWavFail);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "BRIVATIXOrderSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "下單設定";
            this.Load += new System.EventHandler(this.BRIVATIXOrderSet_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckBox chkConfirmOrder;
        private System.Windows.Forms.CheckBox chkConfirmCancel;
        private System.Windows.Forms.CheckBox chkConfirmTouch;
        private System.Windows.Forms.CheckBox chkPromptOrderFail;
        private System.Windows.Forms.CheckBox chkPromptCancelFail;
        private System.Windows.Forms.CheckBox chkWavOrder;
        private System.Windows.Forms.CheckBox chkWavDeal;
        private System.Windows.Forms.CheckBox chkWavFail;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
