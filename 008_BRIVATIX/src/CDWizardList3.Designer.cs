namespace BRIVATIX
{
    partial class CDWizardList3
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDWizardList3));
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SmartOrderGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOver = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmartOrderGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SmartOrderGrid
            // 
            this.SmartOrderGrid.BackColor = System.Drawing.SystemColors.Window;
            this.SmartOrderGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.SmartOrderGrid.ColumnInfo = "4,0,0,0,0,95,Columns:";
            this.SmartOrderGrid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SmartOrderGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SmartOrderGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.SmartOrderGrid.Location = new System.Drawing.Point(0, 26);
            this.SmartOrderGrid.Name = "SmartOrderGrid";
            this.SmartOrderGrid.Rows.Count = 6;
            this.SmartOrderGrid.Size = new System.Drawing.Size(830, 106);
            this.SmartOrderGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("SmartOrderGrid.Styles"));
            this.SmartOrderGrid.TabIndex = 9;
            this.SmartOrderGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SmartOrderGrid_MouseClick);
            this.SmartOrderGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SmartOrderGrid_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAddNew);
            this.panel1.Controls.Add(this.btnSetting);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnOver);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(830, 26);
            this.panel1.TabIndex = 10;
            // 
            // btnAddNew
            // 
            this.btnAddNew.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddNew.Location = new System.Drawing.Point(311, 3);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new System.Drawing.Size(100, 17);
            this.btnAddNew.TabIndex = 73;
            this.btnAddNew.Text = "新增CD條件";
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(810, 0);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 26);
            this.btnSetting.TabIndex = 72;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(6, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(266, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "※CD單需在YMF開啟狀態下才可執行!";
            // 
            // btnOver
            // 
            this.btnOver.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOver.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOver.Location = new System.Drawing.Point(521, 3);
            this.btnOver.Name = "btnOver";
            this.btnOver.Size = new System.Drawing.Size(100, 17);
            this.btnOver.TabIndex = 11;
            this.btnOver.Text = "取消全部運行";
            this.btnOver.Click += new System.EventHandler(this.btnOver_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDelete.Location = new System.Drawing.Point(707, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 17);
            this.btnDelete.TabIndex = 10;
            this.btnDelete.Text = "刪除全部目錄";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnStart
            // 
            this.btnStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnStart.Location = new System.Drawing.Point(417, 3);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(100, 17);
            this.btnStart.TabIndex = 9;
            this.btnStart.Text = "開始全部運行";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // CDWizardList3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(830, 132);
            this.Controls.Add(this.SmartOrderGrid);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.MinimumSize = new System.Drawing.Size(48, 39);
            this.Name = "CDWizardList";
            this.Text = "母單清單";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDWizardList_FormClosing);
            this.Load += new System.EventHandler(this.CDWizardList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmartOrderGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDelete;
        private C1.Win.C1FlexGrid.C1FlexGrid SmartOrderGrid;
        private System.Windows.Forms.Button btnOver;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Button btnAddNew;
    }
}
