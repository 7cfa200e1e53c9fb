using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1FlexGrid.Util;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    partial class GroupSymbolWizard
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 元件設計工具產生的程式碼
        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改 
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteOrderWizard));
            this.dgBidAsk = new C1.Win.C1FlexGrid.C1FlexGrid();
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
            this.dgBidAsk.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.dgBidAsk.ColumnInfo = "5,0,0,0,0,90,Columns:0{TextAlignFixed:CenterBottom;}\t2{TextAlignFixed:CenterBotto" +
                "m;}\t3{TextAlignFixed:CenterBottom;}\t4{TextAlignFixed:CenterBottom;}\t";
            this.dgBidAsk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgBidAsk.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
            this.dgBidAsk.ExtendLastCol = true;
            this.dgBidAsk.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.dgBidAsk.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgBidAsk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dgBidAsk.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.dgBidAsk.Location = new System.Drawing.Point(0, 0);
            this.dgBidAsk.Name = "dgBidAsk";
            this.dgBidAsk.Rows.Count = 0;
            this.dgBidAsk.Rows.Fixed = 0;
            this.dgBidAsk.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgBidAsk.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.dgBidAsk.ShowSort = false;
            this.dgBidAsk.Size = new System.Drawing.Size(211, 208);
            this.dgBidAsk.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("dgBidAsk.Styles"));
            this.dgBidAsk.TabIndex = 35;
            this.dgBidAsk.TabStop = false;
            this.dgBidAsk.GridChanged += new C1.Win.C1FlexGrid.GridChangedEventHandler(this.dgBidAsk_GridChanged);
            this.dgBidAsk.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.dgBidAsk_BeforeMouseDown);
            this.dgBidAsk.RowColChange += new System.EventHandler(this.dgBidAsk_RowColChange);
            this.dgBidAsk.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgBidAsk_MouseUp);
            // 
            // GroupSymbolWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.dgBidAsk);
            this.Name = "GroupSymbolWizard";
            this.Size = new System.Drawing.Size(211, 208);
            this.Load += new System.EventHandler(this.GroupSymbolWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgBidAsk)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        public C1.Win.C1FlexGrid.C1FlexGrid dgBidAsk;
    }
}
