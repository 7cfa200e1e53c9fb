namespace BRIVATIX
{
    partial class BRIVATIX7221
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
            this.panelInput = new System.Windows.Forms.Panel();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.picSetSymbol = new System.Windows.Forms.Button();
            this.lblSymbol = new System.Windows.Forms.Label();
            this.comCondition = new System.Windows.Forms.ComboBox();
            this.txtTrigger = new System.Windows.Forms.TextBox();
            this.radBuy = new System.Windows.Forms.RadioButton();
            this.radSell = new System.Windows.Forms.RadioButton();
            this.lblPrice = new System.Windows.Forms.Label();
            this.txtPrice = new System.Windows.Forms.TextBox();
            this.lblQty = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.dgvCondition = new System.Windows.Forms.DataGridView();
            this.panelInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCondition)).BeginInit();
            this.SuspendLayout();
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.Location = new System.Drawing.Point(6, 6);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(300, 24);
            this.UcGroupAccount.TabIndex = 0;
            // 
            // picSetSymbol
            // 
            this.picSetSymbol.Location = new System.Drawing.Point(6, 34);
            this.picSetSymbol.Name = "picSetSymbol";
            this.picSetSymbol.Size = new System.Drawing.Size(50, 23);
            this.picSetSymbol.TabIndex = 1;
            this.picSetSymbol.Text = "商品";
            this.picSetSymbol.UseVisualStyleBackColor = true;
            this.picSetSymbol.Click += new System.EventHandler(this.picSetSymbol_Click);
            // 
            // lblSymbol
            // 
            this.lblSymbol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSymbol.Location = new System.Drawing.Point(60, 34);
            this.lblSymbol.Name = "lblSymbol";
            this.lblSymbol.Size = new System.Drawing.Size(140, 23);
            this.lblSymbol.TabIndex = 2;
            this.lblSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comCondition
            // 
            this.comCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comCondition.Items.AddRange(new object[] { "成交價 >=", "成交價 <=" });
            this.comCondition.Location = new System.Drawing.Point(206, 35);
            this.comCondition.Name = "comCondition";
            this.comCondition.Size = new System.Drawing.Size(80, 20);
            this.comCondition.TabIndex = 3;
            // 
            // txtTrigger
            // 
            this.txtTrigger.Location = new System.Drawing.Point(290, 34);
            this.txtTrigger.Name = "txtTrigger";
            this.txtTrigger.Size = new System.Drawing.Size(70, 22);
            this.txtTrigger.TabIndex = 4;
            this.txtTrigger.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radBuy
            // 
            this.radBuy.Checked = true;
            this.radBuy.ForeColor = System.Drawing.Color.Red;
            this.radBuy.Location = new System.Drawing.Point(6, 62);
            this.radBuy.Name = "radBuy";
            this.radBuy.Size = new System.Drawing.Size(46, 22);
            this.radBuy.TabIndex = 5;
            this.radBuy.TabStop = true;
            this.radBuy.Text = "買";
            // 
            // radSell
            // 
            this.radSell.ForeColor = System.Drawing.Color.Green;
            this.radSell.Location = new System.Drawing.Point(54, 62);
            this.radSell.Name = "radSell";
            this.radSell.Size = new System.Drawing.Size(46, 22);
            this.radSell.TabIndex = 6;
            this.radSell.Text = "賣";
            // 
            // lblPrice
            // 
            this.lblPrice.Location = new System.Drawing.Point(104, 64);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(96, 20);
            this.lblPrice.Text = "委託價(空白市價)";
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new System.Drawing.Point(206, 62);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(70, 22);
            this.txtPrice.TabIndex = 7;
            this.txtPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblQty
            // 
            this.lblQty.Location = new System.Drawing.Point(282, 64);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(32, 20);
            this.lblQty.Text = "口數";
            // 
            // txtQty
            // 
            this.txtQty.Location = new System.Drawing.Point(316, 62);
            this.txtQty.MaxLength = 3;
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(44, 22);
            this.txtQty.TabIndex = 8;
            this.txtQty.Text = "1";
            this.txtQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(366, 6);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(70, 36);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "新增條件";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(366, 48);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(70, 36);
            this.btnDelete.TabIndex = 10;
            this.btnDelete.Text = "刪除條件";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // panelInput
            // 
            this.panelInput.Controls.Add(this.UcGroupAccount);
            this.panelInput.Controls.Add(this.picSetSymbol);
            this.panelInput.Controls.Add(this.lblSymbol);
            this.panelInput.Controls.Add(this.comCondition);
            this.panelInput.Controls.Add(this.txtTrigger);
            this.panelInput.Controls.Add(this.radBuy);
            this.panelInput.Controls.Add(this.radSell);
            this.panelInput.Controls.Add(this.lblPrice);
            this.panelInput.Controls.Add(this.txtPrice);
            this.panelInput.Controls.Add(this.lblQty);
            this.panelInput.Controls.Add(this.txtQty);
            this.panelInput.Controls.Add(this.btnAdd);
            this.panelInput.Controls.Add(this.btnDelete);
            this.panelInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInput.Name = "panelInput";
            this.panelInput.Size = new System.Drawing.Size(444, 90);
            this.panelInput.TabIndex = 0;
            // 
            // dgvCondition
            // 
            this.dgvCondition.AllowUserToAddRows = false;
            this.dgvCondition.AllowUserToDeleteRows = false;
            this.dgvCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCondition.Name = "dgvCondition";
            this.dgvCondition.ReadOnly = true;
            this.dgvCondition.RowHeadersVisible = false;
            this.dgvCondition.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCondition.TabIndex = 1;
            // 
            // BRIVATIX7221
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 260);
            this.Controls.Add(this.dgvCondition);
            this.Controls.Add(this.panelInput);
            this.Name = "BRIVATIX7221";
            this.Text = "[7221] 期/權條件式下單";
            this.Load += new System.EventHandler(this.BRIVATIX7221_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7221_FormClosing);
            this.panelInput.ResumeLayout(false);
            this.panelInput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCondition)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelInput;
        private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private System.Windows.Forms.Button picSetSymbol;
        private System.Windows.Forms.Label lblSymbol;
        private System.Windows.Forms.ComboBox comCondition;
        private System.Windows.Forms.TextBox txtTrigger;
        private System.Windows.Forms.RadioButton radBuy;
        private System.Windows.Forms.RadioButton radSell;
        private System.Windows.Forms.Label lblPrice;
        private System.Windows.Forms.TextBox txtPrice;
        private System.Windows.Forms.Label lblQty;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.DataGridView dgvCondition;
    }
}
