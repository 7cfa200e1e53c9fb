namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    partial class BatchHotKey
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchHotKey));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.QuoteDetalGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.nsLot = new System.Windows.Forms.ComboBox();
            this.rbnSell = new System.Windows.Forms.RadioButton();
            this.rbnBuy = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.hkxHotKey = new BRIVATIX.UserControls.CustomControls.HotKeyTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuoteDetalGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.QuoteDetalGrid, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 429F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(42, 606);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // QuoteDetalGrid
            // 
            this.QuoteDetalGrid.AllowEditing = false;
            this.QuoteDetalGrid.AutoResize = false;
            this.QuoteDetalGrid.BackColor = System.Drawing.SystemColors.Window;
            this.QuoteDetalGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            this.QuoteDetalGrid.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.QuoteDetalGrid.ForeColor = System.Drawing.SystemColors.WindowText;
            this.QuoteDetalGrid.Location = new System.Drawing.Point(0, 115);
            this.QuoteDetalGrid.Margin = new System.Windows.Forms.Padding(0);
            this.QuoteDetalGrid.Name = "QuoteDetalGrid";
            this.QuoteDetalGrid.Rows.Count = 2;
            this.QuoteDetalGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.QuoteDetalGrid.Size = new System.Drawing.Size(39, 428);
            this.QuoteDetalGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("QuoteDetalGrid.Styles"));
            this.QuoteDetalGrid.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRun);
            this.panel1.Controls.Add(this.nsLot);
            this.panel1.Controls.Add(this.hkxHotKey);
            this.panel1.Controls.Add(this.rbnSell);
            this.panel1.Controls.Add(this.rbnBuy);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(42, 115);
            this.panel1.TabIndex = 0;
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.SystemColors.Control;
            this.btnRun.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnRun.Location = new System.Drawing.Point(1, 5);
            this.btnRun.Margin = new System.Windows.Forms.Padding(0);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(40, 25);
            this.btnRun.TabIndex = 16;
            this.btnRun.Text = "啟動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnClear.Location = new System.Drawing.Point(1, 30);
            this.btnClear.Margin = new System.Windows.Forms.Padding(0);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(40, 25);
            this.btnClear.TabIndex = 50;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // nsLot
            // 
            this.nsLot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nsLot.DropDownWidth = 40;
            this.nsLot.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.nsLot.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.nsLot.FormattingEnabled = true;
            this.nsLot.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.nsLot.Location = new System.Drawing.Point(4, 60);
            this.nsLot.Margin = new System.Windows.Forms.Padding(0);
            this.nsLot.MaxDropDownItems = 9;
            this.nsLot.Name = "nsLot";
            this.nsLot.Size = new System.Drawing.Size(35, 21);
            this.nsLot.TabIndex = 49;
            this.toolTip1.SetToolTip(this.nsLot, "口數");
            this.nsLot.SelectedIndexChanged += new System.EventHandler(this.nsTick_SelectedIndexChanged);
            // 
            // rbnSell
            // 
            this.rbnSell.AutoSize = true;
            this.rbnSell.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnSell.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbnSell.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.rbnSell.Location = new System.Drawing.Point(18, 80);
            this.rbnSell.Name = "rbnSell";
            this.rbnSell.Size = new System.Drawing.Size(23, 31);
            this.rbnSell.TabIndex = 13;
            this.rbnSell.Text = "賣";
            this.rbnSell.UseVisualStyleBackColor = true;
            this.rbnSell.CheckedChanged += new System.EventHandler(this.rbnSell_CheckedChanged);
            // 
            // rbnBuy
            // 
            this.rbnBuy.AutoSize = true;
            this.rbnBuy.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rbnBuy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbnBuy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.rbnBuy.Location = new System.Drawing.Point(1, 80);
            this.rbnBuy.Name = "rbnBuy";
            this.rbnBuy.Size = new System.Drawing.Size(23, 31);
            this.rbnBuy.TabIndex = 14;
            this.rbnBuy.Text = "買";
            this.rbnBuy.UseVisualStyleBackColor = true;
            this.rbnBuy.CheckedChanged += new System.EventHandler(this.rbnBuy_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnClear);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 544);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(42, 62);
            this.panel2.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnSave.Location = new System.Drawing.Point(1, 4);
            this.btnSave.Margin = new System.Windows.Forms.Padding(0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(40, 25);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "儲存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // hkxHotKey
            // 
            this.hkxHotKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hkxHotKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.hkxHotKey.Location = new System.Drawing.Point(4, 32);
            this.hkxHotKey.Margin = new System.Windows.Forms.Padding(0);
            this.hkxHotKey.Name = "hkxHotKey";
            this.hkxHotKey.Size = new System.Drawing.Size(34, 26);
            this.hkxHotKey.TabIndex = 12;
            this.hkxHotKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.hkxHotKey, "快鍵");
            this.hkxHotKey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hkxHotKey_KeyUp);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(-163, 55);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(281, 5);
            this.panel3.TabIndex = 51;
            // 
            // BatchHotKey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BatchHotKey";
            this.Size = new System.Drawing.Size(42, 606);
            this.Load += new System.EventHandler(this.BatchHotKey_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.QuoteDetalGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private BRIVATIX.UserControls.CustomControls.HotKeyTextBox hkxHotKey;
        private System.Windows.Forms.RadioButton rbnSell;
        private System.Windows.Forms.RadioButton rbnBuy;
        private C1.Win.C1FlexGrid.C1FlexGrid QuoteDetalGrid;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.ComboBox nsLot;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Panel panel3;
    }
}
