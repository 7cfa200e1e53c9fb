namespace BRIVATIX.UserControls.InfoBar
{
    partial class InfoOIProfit
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoOIProfit));
            this.fg = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg)).BeginInit();
            this.SuspendLayout();
            // 
            // fg
            // 
            this.fg.AutoResize = false;
            this.fg.BackColor = System.Drawing.SystemColors.Window;
            this.fg.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.fg.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.fg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fg.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fg.ForeColor = System.Drawing.SystemColors.WindowText;
            this.fg.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg.Location = new System.Drawing.Point(0, 0);
            this.fg.Margin = new System.Windows.Forms.Padding(0);
            this.fg.Name = "fg";
            this.fg.Rows.Count = 0;
            this.fg.Rows.Fixed = 0;
            this.fg.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.fg.Size = new System.Drawing.Size(150, 150);
            this.fg.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("fg.Styles"));
            this.fg.TabIndex = 6;
            // 
            // InfoOIProfit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fg);
            this.Name = "InfoOIProfit";
            this.Resize += new System.EventHandler(this.InfoOIProfit_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.fg)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public C1.Win.C1FlexGrid.C1FlexGrid fg;
    }
}
