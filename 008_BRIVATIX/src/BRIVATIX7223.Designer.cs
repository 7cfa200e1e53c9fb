namespace BRIVATIX
{
    partial class BRIVATIX7223
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該公開 Disposal 則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbxNext1 = new System.Windows.Forms.CheckBox();
            this.abCompose1 = new BRIVATIX.UISetting.SynchronizeHotKey.ABCompose();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxNext2 = new System.Windows.Forms.CheckBox();
            this.abCompose2 = new BRIVATIX.UISetting.SynchronizeHotKey.ABCompose();
            this.abCompose3 = new BRIVATIX.UISetting.SynchronizeHotKey.ABCompose();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.abCompose3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(628, 311);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbxNext1);
            this.panel1.Controls.Add(this.abCompose1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(628, 103);
            this.panel1.TabIndex = 3;
            // 
            // cbxNext1
            // 
            this.cbxNext1.AutoSize = true;
            this.cbxNext1.Location = new System.Drawing.Point(85, 86);
            this.cbxNext1.Name = "cbxNext1";
            this.cbxNext1.Size = new System.Drawing.Size(15, 14);
            this.cbxNext1.TabIndex = 1;
            this.cbxNext1.UseVisualStyleBackColor = true;
            this.cbxNext1.CheckedChanged += new System.EventHandler(this.cbxNext1_CheckedChanged);
            // 
            // abCompose1
            // 
            this.abCompose1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.abCompose1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abCompose1.Location = new System.Drawing.Point(0, 0);
            this.abCompose1.Name = "abCompose1";
            this.abCompose1.Size = new System.Drawing.Size(628, 103);
            this.abCompose1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbxNext2);
            this.panel2.Controls.Add(this.abCompose2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 103);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(628, 103);
            this.panel2.TabIndex = 4;
            // 
            // cbxNext2
            // 
            this.cbxNext2.AutoSize = true;
            this.cbxNext2.Location = new System.Drawing.Point(85, 87);
            this.cbxNext2.Name = "cbxNext2";
            this.cbxNext2.Size = new System.Drawing.Size(15, 14);
            this.cbxNext2.TabIndex = 2;
            this.cbxNext2.UseVisualStyleBackColor = true;
            this.cbxNext2.CheckedChanged += new System.EventHandler(this.cbxNext2_CheckedChanged);
            // 
            // abCompose2
            // 
            this.abCompose2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.abCompose2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abCompose2.Location = new System.Drawing.Point(0, 0);
            this.abCompose2.Name = "abCompose2";
            this.abCompose2.Size = new System.Drawing.Size(628, 103);
            this.abCompose2.TabIndex = 0;
            // 
            // abCompose3
            // 
            this.abCompose3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.abCompose3.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abCompose3.Location = new System.Drawing.Point(14, 207);
            this.abCompose3.Margin = new System.Windows.Forms.Padding(0);
            this.abCompose3.Name = "abCompose3";
            this.abCompose3.Size = new System.Drawing.Size(599, 105);
            this.abCompose3.TabIndex = 2;
            // 
            // BRIVATIX7223
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 392);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("新細明體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "BRIVATIX7223";
            this.Text = "BRIVATIX[7223]同步下單";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7223_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private BRIVATIX.UISetting.SynchronizeHotKey.ABCompose abCompose3;
        private System.Windows.Forms.Panel panel1;
        private BRIVATIX.UISetting.SynchronizeHotKey.ABCompose abCompose1;
        private System.Windows.Forms.Panel panel2;
        private BRIVATIX.UISetting.SynchronizeHotKey.ABCompose abCompose2;
        private System.Windows.Forms.CheckBox cbxNext1;
        private System.Windows.Forms.CheckBox cbxNext2;
    }
}
