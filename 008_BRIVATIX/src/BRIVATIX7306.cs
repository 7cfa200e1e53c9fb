/*
 * Shows today's trades from Global.TradeTable in a read-only grid, filtered to the account picked
 * in UcGroupAccount. On load, SettingInit registers the two title-bar items and ShowTrans binds
 * DvDetail, builds the columns and the Buy/Sell styles, then hooks the account picker so that a
 * selection rewrites DvDetail.RowFilter. While painting, each row is colored by its bs value, and
 * each added trade scrolls the grid. Title-bar buttons, btnSetting and the grid's context menu
 * route to CSV export or the column-style dialog.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using BRIVATIX.Lib;

namespace BRIVATIX
{
	public class BRIVATIX7306 : BRIVATIX.TBrivatixForm
	{
		/// <summary>
		/// Created only in ShowTrans, so the account handler and TradeGrid_AfterDataRefresh depend
		/// on ShowTrans having run first.
		/// </summary>
		private System.Data.DataView DvDetail;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button but_EX;
		private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
        private C1.Win.C1FlexGrid.C1FlexGrid TradeGrid;
		private System.Windows.Forms.ContextMenu contextMenu2;
		private System.Windows.Forms.Button btnSetting;
		private System.ComponentModel.Container components = null;

		public BRIVATIX7306()
		{
			this.Is顯示右上小框 = false;

			//
			// Windows Form 設計工具支援所需
			//
			InitializeComponent();

			// Must follow InitializeComponent, because TradeGrid and contextMenu2 are created
			// there.
			this.AddFlexGridEvent(this.TradeGrid, null, this.contextMenu2 );
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIVATIX7306));
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.TradeGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSetting = new System.Windows.Forms.Button();
            this.UcGroupAccount = new BRIVATIX.Lib.ucGroupAccount();
            this.but_EX = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TradeGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TradeGrid
            // 
            this.TradeGrid.AllowEditing = false;
            this.TradeGrid.AutoResize = false;
            this.TradeGrid.BackColor = System.Drawing.SystemColors.Window;
            this.TradeGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.TradeGrid.ColumnInfo = "10,0,0,0,0,95,Columns:";
            this.TradeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TradeGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.TradeGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.TradeGrid.Location = new System.Drawing.Point(0, 40);
            this.TradeGrid.Name = "TradeGrid";
            this.TradeGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.TradeGrid.Size = new System.Drawing.Size(559, 471);
            this.TradeGrid.Styles = new C1.Win.C1FlexGrid.CellStyleCollection(resources.GetString("TradeGrid.Styles"));
            this.TradeGrid.TabIndex = 2;
            this.TradeGrid.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.TradeGrid_AfterDataRefresh);
            this.TradeGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.TradeGrid_OwnerDrawCell);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.groupBox1.Controls.Add(this.btnSetting);
            this.groupBox1.Controls.Add(this.UcGroupAccount);
            this.groupBox1.Controls.Add(this.but_EX);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(559, 40);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "今日成交查詢";
            this.groupBox1.Resize += new System.EventHandler(this.groupBox1_Resize);
            // 
            // btnSetting
            // 
            this.btnSetting.BackgroundImage = global::BRIVATIX.Properties.Resources.ic_menu_moreoverflow_normal_holo_light;
            this.btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSetting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSetting.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSetting.Location = new System.Drawing.Point(536, 18);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(20, 19);
            this.btnSetting.TabIndex = 74;
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // UcGroupAccount
            // 
            this.UcGroupAccount.AutoSize = true;
            this.UcGroupAccount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.UcGroupAccount.BackColor = System.Drawing.SystemColors.Control;
            this.UcGroupAccount.Location = new System.Drawing.Point(2, 14);
            this.UcGroupAccount.Name = "UcGroupAccount";
            this.UcGroupAccount.Size = new System.Drawing.Size(330, 24);
            this.UcGroupAccount.TabIndex = 44;
            // 
            // but_EX
            // 
            this.but_EX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.but_EX.Cursor = System.Windows.Forms.Cursors.Hand;
            this.but_EX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.but_EX.Image = ((System.Drawing.Image)(resources.GetObject("but_EX.Image")));
            this.but_EX.Location = new System.Drawing.Point(520, 8);
            this.but_EX.Name = "but_EX";
            this.but_EX.Size = new System.Drawing.Size(32, 32);
            this.but_EX.TabIndex = 43;
            this.but_EX.Visible = false;
            this.but_EX.Click += new System.EventHandler(this.but_EX_Click);
            // 
            // BRIVATIX7306
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(559, 511);
            this.Controls.Add(this.TradeGrid);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BRIVATIX7306";
            this.Text = "BRIVATIX[7306]-今日成交紀錄";
            this.Load += new System.EventHandler(this.BRIVATIX7306_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SettingItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TradeGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void BRIVATIX7306_Load(object sender, System.EventArgs e)
		{
            this.SettingInit(false);
			this.ShowTrans();
		}

		private void groupBox1_Resize(object sender, System.EventArgs e)
		{
			// but_EX is anchored top-right and moves as the box resizes, so the picker stretches
			// to 5 px short of it even while it is hidden; e.g. with but_EX.Left at 520 the width
			// becomes 515.
			this.UcGroupAccount.Width = this.but_EX.Left-5 ;
		}

		private void ShowTrans()
		{
			// The filter "1=2" matches no row, so the grid starts empty until the account filter
			// replaces it.
			DvDetail = new DataView( Global.TradeTable, "1=2", "", DataViewRowState.CurrentRows );

			this.TradeGrid.SetDataBinding( DvDetail , "" );

			// These names are looked up again in TradeGrid_OwnerDrawCell, so they must match "Buy"
			// and "Sell" there.
			CellStyle styleB = this.TradeGrid.Styles.Add( "Buy" );
			styleB.ForeColor = ColorSetting.Instance.ColorB ;
			styleB.BackColor = ColorSetting.Instance.ColorBC ;

			CellStyle styleS = this.TradeGrid.Styles.Add( "Sell" );
			styleS.ForeColor = ColorSetting.Instance.ColorS ;
			styleS.BackColor = ColorSetting.Instance.ColorSC ;
			
			// Col starts at -1 and is incremented before each use, so the columns fill indexes 0
			// to 7; each Name ties a grid column to a DataView field of the same name.
			int Col =-1;
			Col++; this.TradeGrid.Cols[Col].Caption = "帳號" ; this.TradeGrid.Cols[Col].Name = "acno" ;				this.TradeGrid.Cols[Col].Width = 60 ; this.TradeGrid.Cols[Col].TextAlign = TextAlignEnum.CenterCenter ; this.TradeGrid.Cols[Col].TextAlignFixed = TextAlignEnum.CenterCenter ;		
			this.TradeGrid.Cols.Add();
			Col++; this.TradeGrid.Cols[Col].Caption = "子帳" ; this.TradeGrid.Cols[Col].Name = "sales_id" ;			this.TradeGrid.Cols[Col].Width = 40 ; this.TradeGrid.Cols[Col].TextAlign = TextAlignEnum.CenterCenter ;
			// A zero width hides the sub-account column while keeping its index, so later columns
			// keep their positions.
			if ( !Global.Trader.isMultipleSalesId ) this.TradeGrid.Cols[Col].Width = 0; 
			Col++; this.TradeGrid.Cols[Col].Caption = "買賣" ; this.TradeGrid.Cols[Col].Name = "bs" ;					this.TradeGrid.Cols[Col].Width = 30 ; this.TradeGrid.Cols[Col].TextAlign = TextAlignEnum.CenterCenter ; this.TradeGrid.Cols[Col].TextAlignFixed = TextAlignEnum.CenterCenter ;
			Col++; this.TradeGrid.Cols[Col].Caption = "商品" ; this.TradeGrid.Cols[Col].Name = "comm_full_name" ;	this.TradeGrid.Cols[Col].Width = 120 ; this.TradeGrid.Cols[Col].TextAlign = TextAlignEnum.LeftCenter ; this.TradeGrid.Cols[Col].TextAlignFixed = TextAlignEnum.CenterCenter ;
			Col++; this.TradeGrid.Cols[Col].Caption = "委託書號" ; this.TradeGrid.Cols[Col].Name = "order_no" ;		this.TradeGrid.Cols[Col].Width = 50 ; this.TradeGrid.Cols[Col].TextAlign = TextAlignEnum.CenterCenter ; this.TradeGrid.Cols[Col].TextAlignFixed = TextAlignEnum.CenterCenter ;
			// The format keeps up to five decimals and drops trailing zeros, e.g. 12.50 shows as
			// "12.5" and 100 as "100".
			Col++; this.TradeGrid.Cols[Col].Caption = "成交價" ; this.TradeGrid.Cols[Col].Name = "price" ;				this.TradeGrid.Cols[Col].DataType = typeof(double) ; this.TradeGrid.Cols[Col].Format = "#####0.#####" ; this.TradeGrid.Cols[Col].Width = 50 ; this.TradeGrid.Cols[Col].TextAlign = TextAlignEnum.RightCenter ; this.TradeGrid.Cols[Col].TextAlignFixed = TextAlignEnum.CenterCenter ;
			Col++; this.TradeGrid.Cols[Col].Caption = "口數" ; this.TradeGrid.Cols[Col].Name = "trade_qty" ;		this.TradeGrid.Cols[Col].DataType = typeof(int) ; this.TradeGrid.Cols[Col].Format = "#,###" ; this.TradeGrid.Cols[Col].Width = 40 ; this.TradeGrid.Cols[Col].TextAlign = TextAlignEnum.RightCenter ; this.TradeGrid.Cols[Col].TextAlignFixed = TextAlignEnum.CenterCenter ;
			Col++; this.TradeGrid.Cols[Col].Caption = "時間" ; this.TradeGrid.Cols[Col].Name = "reply_date" ;		this.TradeGrid.Cols[Col].DataType = typeof(DateTime) ; this.TradeGrid.Cols[Col].Format = "HH:mm:ss" ; this.TradeGrid.Cols[Col].Width = 55 ; this.TradeGrid.Cols[Col].TextAlign = TextAlignEnum.RightCenter ;
			// Cuts the grid to exactly the 8 columns defined above (Col ends at 7) and drops any
			// extra ones.
			this.TradeGrid.Cols.Count = Col+1;

			//帳號
			this.UcGroupAccount.AccountColumnName = "acno";
			this.UcGroupAccount.SalesIdColumnName = "sales_id";
			// The callback is assigned before the forced commit below, so any selection change
			// raised by that call reaches combo_Actno_SelectedIndexChanged.
			this.UcGroupAccount.Ext_Actno_SelectedIndexChanged = new EventHandler( this.combo_Actno_SelectedIndexChanged );
			this.UcGroupAccount.combo_Actno_SelectionChangeCommitted( null , null );
		}

		private void combo_Actno_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Replaces the view's filter, including the initial "1=2", with the account condition
			// built by the picker.
			this.DvDetail.RowFilter = this.UcGroupAccount.WhereAccount;
			
		}

		private void but_EX_Click(object sender, System.EventArgs e)
		{
			TBrivatixForm.SaveGridToCsvFile( this.TradeGrid , "今日成交紀錄表" );
		}

        private void TradeGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Header rows hold captions, not trade data, so they keep their own style.
            if (e.Row < this.TradeGrid.Rows.Fixed)
                return;

            // The style is set on the whole row, but only when the bs cell is drawn; a value other
            // than "B" or "S" leaves the row's style unchanged.
            if (this.TradeGrid.Cols[e.Col].Name == "bs" )
            {
                if ((string)this.TradeGrid[e.Row, "bs" ] == "B" )
                {
					this.TradeGrid.Rows[ e.Row ].Style = this.TradeGrid.Styles["Buy"] ;
                }
                else if ((string)this.TradeGrid[e.Row, "bs" ] == "S" )
                {
					this.TradeGrid.Rows[ e.Row ].Style = this.TradeGrid.Styles["Sell"] ;
                }
			}
		}//end void

		//新增到grid後自動捲動
		private void TradeGrid_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			if ( e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded )
			{
				System.Drawing.Point pScrollPos = this.TradeGrid.ScrollPosition ;
				// A sort containing " DESC" puts new rows at the top, so the grid scrolls to 0;
				// otherwise it scrolls past the last row's bottom (negative, since ScrollPosition
				// Y is an offset). With the empty sort set in ShowTrans, IndexOf returns -1 and
				// the grid scrolls to the bottom.
				if( this.DvDetail.Sort.ToUpper().IndexOf(" DESC")>0 )
					pScrollPos.Y = 0 ;
				else
					pScrollPos.Y = -this.TradeGrid.Rows[ this.TradeGrid.Rows.Count-1 ].Bottom ;
				this.TradeGrid.ScrollPosition = pScrollPos ;
			}
		}

		public override void OnContactMenuClick( object sender , System.EventArgs e )
		{
			// Only menus opened on a C1FlexGrid are handled here; "欄位設定" opens the style dialog
			// and returns, and every other item falls through to the base handler.
			if ( (( System.Windows.Forms.MenuItem)sender).GetContextMenu( ).SourceControl.GetType().Name == "C1FlexGrid" )
			{
				string toolText = ((MenuItem)sender).Text;

				switch ( toolText )
				{
					case "欄位設定" : btnChangeStyle_Click( null , null ) ; return ;
					default : break;
				}
			}
			base.OnContactMenuClick( sender , e ) ;
		}

		private void btnChangeStyle_Click(object sender, System.EventArgs e)
		{
			// The dialog is modal and works directly on TradeGrid.
			TChangeStyleForm frmStyle = new TChangeStyleForm( this.TradeGrid , false );
			frmStyle.ShowDialog();
		}
		
		public override void TitleBarButton_Default() 
		{ 
			// Re-registers both title-bar items, passing true as setDefault.
			this.SettingInit( true );	
		}

		public override void TitleBarButton_Button1() 
		{
			this.but_EX_Click( null , null ) ;
		}

		public override void TitleBarButton_Button2() 
		{
			this.btnChangeStyle_Click( null , null );	
		}

		private void SettingInit( bool setDefault ){
			// The two items registered here are the ones reached through TitleBarButton_Button1
			// (CSV export) and TitleBarButton_Button2 (column settings).
			this.InitSettingItem("Button1", "報表", "產生", "true", setDefault);
			this.InitSettingItem("Button2", "欄位", "設定", "true", setDefault);			
		}

		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			// The corner button forwards to the base class's title-bar click handler with a null
			// sender.
			btn右上小框按鈕1_Click( null );
		}
	}
}
