namespace BRIVATIX
{
    partial class BRIVATIX72071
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX72071));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnChangeMonth = new System.Windows.Forms.Button();
            this.rbnChageAll = new System.Windows.Forms.RadioButton();
            this.rbnChageByGroup = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fgGroupList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSaveGroup = new System.Windows.Forms.Button();
            this.btnGroupPlus100 = new System.Windows.Forms.Button();
            this.btnGroupMinus100 = new System.Windows.Forms.Button();
            this.btnDelAllGroup = new System.Windows.Forms.Button();
            this.btnDelGroup = new System.Windows.Forms.Button();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.fgCommodxList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPlus100 = new System.Windows.Forms.Button();
            this.btnMinus100 = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgGroupList)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgCommodxList)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnChangeMonth);
            this.groupBox1.Controls.Add(this.rbnChageAll);
            this.groupBox1.Controls.Add(this.rbnChageByGroup);
            this.groupBox1.Location = new System.Drawing.Point(2, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(646, 44);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "商品換月";
            // 
            // btnChangeMonth
            // 
            this.btnChangeMonth.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChangeMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangeMonth.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnChangeMonth.Location = new System.Drawing.Point(185, 14);
            this.btnChangeMonth.Name = "btnChangeMonth";
            this.btnChangeMonth.Size = new System.Drawing.Size(75, 24);
            this.btnChangeMonth.TabIndex = 3;
            this.btnChangeMonth.Text = "換月";
            this.btnChangeMonth.UseVisualStyleBackColor = true;
            this.btnChangeMonth.Click += new System.EventHandler(this.btnChangeMonth_Click);
            // 
            // rbnChageAll
            // 
            this.rbnChageAll.AutoSize = true;
            this.rbnChageAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbnChageAll.Location = new System.Drawing.Point(112, 17);
            this.rbnChageAll.Name = "rbnChageAll";
            this.rbnChageAll.Size = new System.Drawing.Size(48, 17);
            this.rbnChageAll.TabIndex = 1;
            this.rbnChageAll.Text = "全部";
            this.rbnChageAll.UseVisualStyleBackColor = true;
            // 
            // rbnChageByGroup
            // 
            this.rbnChageByGroup.AutoSize = true;
            this.rbnChageByGroup.Checked = true;
            this.rbnChageByGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbnChageByGroup.Location = new System.Drawing.Point(15, 17);
            this.rbnChageByGroup.Name = "rbnChageByGroup";
            this.rbnChageByGroup.Size = new System.Drawing.Size(72, 17);
            this.rbnChageByGroup.TabIndex = 0;
            this.rbnChageByGroup.TabStop = true;
            this.rbnChageByGroup.Text = "群組代碼";
            this.rbnChageByGroup.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.fgGroupList);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Location = new System.Drawing.Point(2, 56);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(729, 211);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "群組";
            // 
            // fgGroupList
            // 
            this.fgGroupList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgGroupList.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgGroupList.AutoResize = false;
            this.fgGroupList.BackColor = System.Drawing.SystemColors.Window;
            this.fgGroupList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.fgGroupList.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.fgGroupList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.fgGroupList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgGroupList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.fgGroupList.Location = new System.Drawing.Point(3, 16);
            this.fgGroupList.Name = "fgGroupList";
            this.fgGroupList.Rows.Count = 2;
            this.fgGroupList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.fgGroupList.Size = new System.Drawing.Size(723, 161);
            this.fgGroupList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("fgGroupList.Styles"));
            this.fgGroupList.TabIndex = 7;
            this.fgGroupList.Click += new System.EventHandler(this.fgGroupList_Click);
            this.fgGroupList.ChangeEdit += new System.EventHandler(this.fgGroupList_ChangeEdit);
            this.fgGroupList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgGroupList_AfterEdit);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSaveGroup);
            this.panel1.Controls.Add(this.btnGroupPlus100);
            this.panel1.Controls.Add(this.btnGroupMinus100);
            this.panel1.Controls.Add(this.btnDelAllGroup);
            this.panel1.Controls.Add(this.btnDelGroup);
            this.panel1.Controls.Add(this.btnAddGroup);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 177);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(723, 31);
            this.panel1.TabIndex = 6;
            // 
            // btnSaveGroup
            // 
            this.btnSaveGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSaveGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveGroup.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSaveGroup.Location = new System.Drawing.Point(591, 4);
            this.btnSaveGroup.Name = "btnSaveGroup";
            this.btnSaveGroup.Size = new System.Drawing.Size(114, 24);
            this.btnSaveGroup.TabIndex = 11;
            this.btnSaveGroup.Text = "儲存群組(含商品)";
            this.btnSaveGroup.UseVisualStyleBackColor = true;
            this.btnSaveGroup.Click += new System.EventHandler(this.btnSaveGroup_Click);
            // 
            // btnGroupPlus100
            // 
            this.btnGroupPlus100.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGroupPlus100.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGroupPlus100.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnGroupPlus100.Location = new System.Drawing.Point(465, 4);
            this.btnGroupPlus100.Name = "btnGroupPlus100";
            this.btnGroupPlus100.Size = new System.Drawing.Size(99, 24);
            this.btnGroupPlus100.TabIndex = 10;
            this.btnGroupPlus100.Text = "換下檔商品";
            this.btnGroupPlus100.UseVisualStyleBackColor = true;
            this.btnGroupPlus100.Click += new System.EventHandler(this.btnGroupPlus100_Click);
            // 
            // btnGroupMinus100
            // 
            this.btnGroupMinus100.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGroupMinus100.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGroupMinus100.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnGroupMinus100.Location = new System.Drawing.Point(356, 4);
            this.btnGroupMinus100.Name = "btnGroupMinus100";
            this.btnGroupMinus100.Size = new System.Drawing.Size(99, 24);
            this.btnGroupMinus100.TabIndex = 9;
            this.btnGroupMinus100.Text = "換上檔商品";
            this.btnGroupMinus100.UseVisualStyleBackColor = true;
            this.btnGroupMinus100.Click += new System.EventHandler(this.btnGroupMinus100_Click);
            // 
            // btnDelAllGroup
            // 
            this.btnDelAllGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelAllGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelAllGroup.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDelAllGroup.Location = new System.Drawing.Point(218, 4);
            this.btnDelAllGroup.Name = "btnDelAllGroup";
            this.btnDelAllGroup.Size = new System.Drawing.Size(75, 24);
            this.btnDelAllGroup.TabIndex = 8;
            this.btnDelAllGroup.Text = "全部刪除";
            this.btnDelAllGroup.UseVisualStyleBackColor = true;
            this.btnDelAllGroup.Click += new System.EventHandler(this.btnDelAllGroup_Click);
            // 
            // btnDelGroup
            // 
            this.btnDelGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelGroup.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDelGroup.Location = new System.Drawing.Point(137, 4);
            this.btnDelGroup.Name = "btnDelGroup";
            this.btnDelGroup.Size = new System.Drawing.Size(75, 24);
            this.btnDelGroup.TabIndex = 7;
            this.btnDelGroup.Text = "刪除群組";
            this.btnDelGroup.UseVisualStyleBackColor = true;
            this.btnDelGroup.Click += new System.EventHandler(this.btnDelGroup_Click);
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAddGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddGroup.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAddGroup.Location = new System.Drawing.Point(56, 4);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(75, 24);
            this.btnAddGroup.TabIndex = 6;
            this.btnAddGroup.Text = "新增群組";
            this.btnAddGroup.UseVisualStyleBackColor = true;
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.fgCommodxList);
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Location = new System.Drawing.Point(2, 273);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(729, 228);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "商品";
            // 
            // fgCommodxList
            // 
            this.fgCommodxList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgCommodxList.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgCommodxList.AutoResize = false;
            this.fgCommodxList.BackColor = System.Drawing.SystemColors.Window;
            this.fgCommodxList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.fgCommodxList.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.fgCommodxList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.fgCommodxList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgCommodxList.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.fgCommodxList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.fgCommodxList.Location = new System.Drawing.Point(3, 16);
            this.fgCommodxList.Name = "fgCommodxList";
            this.fgCommodxList.Rows.Count = 2;
            this.fgCommodxList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.fgCommodxList.Size = new System.Drawing.Size(723, 178);
            this.fgCommodxList.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("fgCommodxList.Styles"));
            this.fgCommodxList.TabIndex = 8;
            this.fgCommodxList.ChangeEdit += new System.EventHandler(this.fgCommodxList_ChangeEdit);
            this.fgCommodxList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgCommodityList_AfterEdit);
            this.fgCommodxList.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fgCommodxList_ValidateEdit);
            this.fgCommodxList.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.fgCommodxList_OwnerDrawCell);
            this.fgCommodxList.DoubleClick += new System.EventHandler(this.fgCommodityList_DoubleClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnPlus100);
            this.panel2.Controls.Add(this.btnMinus100);
            this.panel2.Controls.Add(this.btnCopy);
            this.panel2.Controls.Add(this.btnDelete);
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 194);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(723, 31);
            this.panel2.TabIndex = 7;
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSave.Location = new System.Drawing.Point(591, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 24);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "儲存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPlus100
            // 
            this.btnPlus100.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPlus100.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPlus100.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPlus100.Location = new System.Drawing.Point(465, 4);
            this.btnPlus100.Name = "btnPlus100";
            this.btnPlus100.Size = new System.Drawing.Size(99, 24);
            this.btnPlus100.TabIndex = 10;
            this.btnPlus100.Text = "換下檔商品";
            this.btnPlus100.UseVisualStyleBackColor = true;
            this.btnPlus100.Click += new System.EventHandler(this.btnPlus100_Click);
            // 
            // btnMinus100
            // 
            this.btnMinus100.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnMinus100.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMinus100.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMinus100.Location = new System.Drawing.Point(356, 4);
            this.btnMinus100.Name = "btnMinus100";
            this.btnMinus100.Size = new System.Drawing.Size(99, 24);
            this.btnMinus100.TabIndex = 9;
            this.btnMinus100.Text = "換上檔商品";
            this.btnMinus100.UseVisualStyleBackColor = true;
            this.btnMinus100.Click += new System.EventHandler(this.btnMinus100_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCopy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCopy.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCopy.Location = new System.Drawing.Point(218, 4);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 24);
            this.btnCopy.TabIndex = 8;
            this.btnCopy.Text = "複製";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnDelete.Location = new System.Drawing.Point(137, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 24);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "刪除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAdd.Location = new System.Drawing.Point(56, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 24);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnExit.Location = new System.Drawing.Point(654, 21);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 24);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "離開";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // BRIVATIX72071
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 505);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BRIVATIX72071";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "BRIVATIX[72071]商品設定";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.BRIVATIX72071_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BRIVATIX72071_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX72071_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgGroupList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgCommodxList)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbnChageAll;
        private System.Windows.Forms.RadioButton rbnChageByGroup;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnChangeMonth;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSaveGroup;
        private System.Windows.Forms.Button btnGroupPlus100;
        private System.Windows.Forms.Button btnGroupMinus100;
        private System.Windows.Forms.Button btnDelAllGroup;
        private System.Windows.Forms.Button btnDelGroup;
        private System.Windows.Forms.Button btnAddGroup;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnPlus100;
        private System.Windows.Forms.Button btnMinus100;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private C1.Win.C1FlexGrid.C1FlexGrid fgGroupList;
        private C1.Win.C1FlexGrid.C1FlexGrid fgCommodxList;
        private System.Windows.Forms.Button btnExit;
    }
}
