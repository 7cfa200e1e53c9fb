namespace BRIVATIX
{
    partial class BRIVATIX7301BEST
    {
        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1FlexGrid.C1FlexGrid dgBidAsk;
        private System.Windows.Forms.LinkLabel lllMarketPrice;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7301BEST));
            this.dgBidAsk = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lllMarketPrice = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).BeginInit();
            this.SuspendLayout();
            // 
            // dgBidAsk
            // 
            this.dgBidAsk.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.dgBidAsk.AllowEditing = false;
            this.dgBidAsk.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.dgBidAsk.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.dgBidAsk.AutoResize = false;
            this.dgBidAsk.BackColor = System.Drawing.SystemColors.Window;
            this.dgBidAsk.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.dgBidAsk.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.dgBidAsk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dgBidAsk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgBidAsk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dgBidAsk.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.dgBidAsk.Location = new System.Drawing.Point(0, 0);
            this.dgBidAsk.Name = "dgBidAsk";
            this.dgBidAsk.Rows.Count = 2;
            this.dgBidAsk.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgBidAsk.ShowSort = false;
            this.dgBidAsk.Size = new System.Drawing.Size(127, 421);
            this.dgBidAsk.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("dgBidAsk.Styles"));
            this.dgBidAsk.TabIndex = 11;
            this.dgBidAsk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgBidAsk_MouseClick);
            this.dgBidAsk.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgBidAsk_MouseMove);
            this.dgBidAsk.MouseHover += new System.EventHandler(this.dgBidAsk_MouseHover);
            this.dgBidAsk.MouseLeave += new System.EventHandler(this.dgBidAsk_MouseLeave);
            // 
            // lllMarketPrice
            // 
            this.lllMarketPrice.BackColor = System.Drawing.SystemColors.Control;
            this.lllMarketPrice.LinkColor = System.Drawing.Color.Black;
            this.lllMarketPrice.Location = new System.Drawing.Point(1, 0);
            this.lllMarketPrice.Margin = new System.Windows.Forms.Padding(0);
            this.lllMarketPrice.Name = "lllMarketPrice";
            this.lllMarketPrice.Size = new System.Drawing.Size(108, 19);
            this.lllMarketPrice.TabIndex = 12;
            this.lllMarketPrice.TabStop = true;
            this.lllMarketPrice.Text = "市價";
            this.lllMarketPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lllMarketPrice.VisitedLinkColor = System.Drawing.Color.Black;
            this.lllMarketPrice.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lllMarketPrice_LinkClicked);
            // 
            // BRIVATIX7301BEST
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(127, 421);
            this.Controls.Add(this.lllMarketPrice);
            this.Controls.Add(this.dgBidAsk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BRIVATIX7301BEST";
            this.Text = "最新報價";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BRIVATIX7301BEST_FormClosing);
            this.Load += new System.EventHandler(this.BRIVATIX7301BEST_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
