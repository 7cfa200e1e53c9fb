/*
 * A user control with one grid that, on Load, binds to a live filtered view of the shared
 * Global.Ds "Quote" table. Only rows whose Symbol contains "TW" are shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using BRIVATIX.UserControls;

namespace BRIVATIX
{
	/// <summary>
	/// Basic 的摘要描述。
	/// </summary>
	public class Basic :System.Windows.Forms.UserControl
	{
        C1FlexGrid FTQuoteFlexGrid;
		DataView DvFTQuote;
		private System.ComponentModel.Container components = null;
        public Basic()
        {
            InitializeComponent();
        }
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region 組件設計器產生的程式碼
		private void InitializeComponent()
		{
		    this.FTQuoteFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
		    ((System.ComponentModel.ISupportInitialize)(this.FTQuoteFlexGrid)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // FTQuoteFlexGrid
		    // 
		    this.FTQuoteFlexGrid.BackColor = System.Drawing.SystemColors.Window;
		    this.FTQuoteFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
		    this.FTQuoteFlexGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
		    this.FTQuoteFlexGrid.Location = new System.Drawing.Point(8, 8);
		    this.FTQuoteFlexGrid.Name = "FTQuoteFlexGrid";
		    this.FTQuoteFlexGrid.Rows.Count = 4;
		    this.FTQuoteFlexGrid.Size = new System.Drawing.Size(488, 184);
		    this.FTQuoteFlexGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("");
		    this.FTQuoteFlexGrid.TabIndex = 0;
		    // 
		    // Basic
		    // 
		    this.Controls.Add(this.FTQuoteFlexGrid);
		    this.Name = "Basic";
		    this.Size = new System.Drawing.Size(504, 200);
		    this.Load += new System.EventHandler(this.Basic_Load);
		    ((System.ComponentModel.ISupportInitialize)(this.FTQuoteFlexGrid)).EndInit();
		    this.ResumeLayout(false);

		}
		#endregion
		private void Basic_Load(object sender, System.EventArgs e)
		{
			// The pattern '%TW%' matches TW anywhere in Symbol. The empty sort string keeps the
			// table order, and CurrentRows hides deleted rows. Global.Ds must already hold a Quote
			// table when Load fires.
			DvFTQuote=new DataView(Global.Ds.Tables["Quote"],"[Symbol] like '%TW%'","",DataViewRowState.CurrentRows);
			FTQuoteFlexGrid.SetDataBinding(DvFTQuote,"");
		}
	}
}
