namespace BRIVATIX
{
    partial class FormSetting
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetting));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbrOpacity = new System.Windows.Forms.TrackBar();
            this.cbxTop = new System.Windows.Forms.CheckBox();
            this.fgKeyList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnDefalut = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbxPin = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxExeClose = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.tbrOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgKeyList)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(7, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "透明度";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Location = new System.Drawing.Point(17, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "最上層";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbrOpacity
            // 
            this.tbrOpacity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbrOpacity.BackColor = System.Drawing.SystemColors.Control;
            this.tbrOpacity.Location = new System.Drawing.Point(56, 3);
            this.tbrOpacity.Maximum = 100;
            this.tbrOpacity.Minimum = 10;
            this.tbrOpacity.Name = "tbrOpacity";
            this.tbrOpacity.Size = new System.Drawing.Size(157, 45);
            this.tbrOpacity.TabIndex = 2;
            this.tbrOpacity.Value = 100;
            this.tbrOpacity.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // cbxTop
            // 
            this.cbxTop.AutoSize = true;
            this.cbxTop.BackColor = System.Drawing.SystemColors.Control;
            this.cbxTop.Location = new System.Drawing.Point(60, 48);
            this.cbxTop.Name = "cbxTop";
            this.cbxTop.Size = new System.Drawing.Size(72, 16);
            this.cbxTop.TabIndex = 3;
            this.cbxTop.Text = "是否啟用";
            this.cbxTop.UseVisualStyleBackColor = false;
            this.cbxTop.CheckedChanged += new System.EventHandler(this.cbxTop_CheckedChanged);
            // 
            // fgKeyList
            // 
            this.fgKeyList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgKeyList.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgKeyList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fgKeyList.AutoResize = false;
            this.fgKeyList.BackColor = System.Drawing.SystemColors.Window;
            this.fgKeyList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.fgKeyList.ColumnInfo = "0,0,0,0,0,100,Columns:";
            this.fgKeyList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.fgKeyList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.fgKeyList.Location = new System.Drawing.Point(3, 85);
            this.fgKeyList.Name = "fgKeyList";
            this.fgKeyList.Rows.Count = 2;
            this.fgKeyList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.fgKeyList.Size = new System.Drawing.Size(217, 258);
            this.fgKeyList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("fgKeyList.Styles"));
            this.fgKeyList.TabIndex = 6;
            this.fgKeyList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.fgKeyList_MouseClick);
            this.fgKeyList.MouseLeave += new System.EventHandler(this.fgKeyList_MouseLeave);
            this.fgKeyList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.fgKeyList_MouseMove);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOK.Location = new System.Drawing.Point(93, 349);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 21);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "套用";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDefalut
            // 
            this.btnDefalut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDefalut.BackColor = System.Drawing.SystemColors.Control;
            this.btnDefalut.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDefalut.Location = new System.Drawing.Point(6, 349);
            this.btnDefalut.Name = "btnDefalut";
            this.btnDefalut.Size = new System.Drawing.Size(60, 21);
            this.btnDefalut.TabIndex = 8;
            this.btnDefalut.Text = "預設";
            this.btnDefalut.UseVisualStyleBackColor = false;
            this.btnDefalut.Click += new System.EventHandler(this.btnDefalut_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(155, 347);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 21);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // fontDialog1
            // 
            this.fontDialog1.Color = System.Drawing.SystemColors.ControlText;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.RestoreDirectory = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(219, 374);
            this.panel1.TabIndex = 10;
            // 
            // cbxPin
            // 
            this.cbxPin.AutoSize = true;
            this.cbxPin.BackColor = System.Drawing.SystemColors.Control;
            this.cbxPin.Location = new System.Drawing.Point(55, 0);
            this.cbxPin.Name = "cbxPin";
            this.cbxPin.Size = new System.Drawing.Size(72, 16);
            this.cbxPin.TabIndex = 4;
            this.cbxPin.Text = "是否啟用";
            this.cbxPin.UseVisualStyleBackColor = false;
            this.cbxPin.CheckedChanged += new System.EventHandler(this.cbxPin_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "固定右側";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxExeClose
            // 
            this.cbxExeClose.AutoSize = true;
            this.cbxExeClose.BackColor = System.Drawing.SystemColors.Control;
            this.cbxExeClose.Enabled = false;
            this.cbxExeClose.Location = new System.Drawing.Point(129, 0);
            this.cbxExeClose.Name = "cbxExeClose";
            this.cbxExeClose.Size = new System.Drawing.Size(84, 16);
            this.cbxExeClose.TabIndex = 11;
            this.cbxExeClose.Text = "執行後關閉";
            this.cbxExeClose.UseVisualStyleBackColor = false;
            this.cbxExeClose.CheckedChanged += new System.EventHandler(this.cbxExeClose_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.cbxExeClose);
            this.panel2.Controls.Add(this.cbxPin);
            this.panel2.Location = new System.Drawing.Point(3, 65);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(213, 17);
            this.panel2.TabIndex = 12;
            // 
            // FormSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DodgerBlue;
            this.ClientSize = new System.Drawing.Size(223, 378);
            this.Controls.Add(this.btnDefalut);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.fgKeyList);
            this.Controls.Add(this.cbxTop);
            this.Controls.Add(this.tbrOpacity);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSetting";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "視窗設定";
            this.Load += new System.EventHandler(this.FormSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbrOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgKeyList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TrackBar tbrOpacity;
        private System.Windows.Forms.CheckBox cbxTop;
        private C1.Win.C1FlexGrid.C1FlexGrid fgKeyList;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnDefalut;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        public System.Windows.Forms.CheckBox cbxPin;
        public System.Windows.Forms.CheckBox cbxExeClose;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel2;
    }
}
