/*
 * Holds the state of a Windows Forms window built on TBrivatixForm: FlexGrids, tab pages, combo
 * boxes, labels, DataViews, two chart controls and the column indexes and price values that code
 * working with these grids would share. The constructor hides the base form's small top-right box,
 * has the designer code build the controls, and only then attaches two context menus to three of
 * the grids. Dispose releases the designer's component container before handing off to the base
 * class.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using System.Security.Cryptography;


using BRIVATIX.Lib;
using BRIVATIX.UserControls;


namespace BRIVATIX.BRIVATIX7703
{
	/// <summary>
	/// BRIVATIX7703 的摘要描述。
	/// </summary>
	/// 
	public partial class BRIVATIX7703 : TBrivatixForm
	{
		/// <summary>
		/// 封包處理類別
		/// </summary>
		private TMessagePacket p;

		#region DataView物件....
		/// <summary>
		/// 明細報價表DataView
		/// </summary>
		private DataView DvDetail;
		/// <summary>
		/// FTQuote_Combo
		/// </summary>
		private DataView DrDetail;
		/// <summary>
		/// FTQuote_Combo
		/// </summary>
		private DataView OIDetail;
		/// <summary>
		/// dvComFTQuote
		/// </summary>
		private DataView DvcomFTQuote;

		/// <summary>
		/// dvCom
		/// </summary>
		private DataView DvCom;
		/// <summary>
		/// DvMonth
		/// </summary>
		private DataView DvMonth;

		/// <summary>
		/// 期貨即時報價單
		/// </summary>
		private DataView DvFTQuote;


		/// <summary>
		/// dvQuote
		/// </summary>
		private DataView DvQuote;

		/// <summary>
		/// dvDetal
		/// </summary>
		private DataView DvDetal;

		/// <summary>
		/// 期貨最佳五檔
		/// </summary>
		private DataView DvOptionQuote;

		/// <summary>
		/// 單式買、賣總委託量
		/// </summary>
		private DataView BestQuote;
		#endregion
		#region "共用變數"
		/// <summary>
		/// Reference, top and bottom prices start at 0 and are not set anywhere in this file, so a
		/// reader sees 0 until other code assigns them.
		/// </summary>
		private double RefPrc = 0;
		private double TopPrc = 0;
		private double BtmPrc = 0;

		/// <summary>
		/// Column indexes for the strike, call and put columns; each starts at 0, so until it is
		/// assigned it points at the grid's first column.
		/// </summary>
		private int col_StrikePrice = 0;
		private int col_C_BidPrice = 0;
		private int col_C_AskPrice = 0;
		private int col_C_Price = 0;
		private int col_C_Diff = 0;

		private int col_P_BidPrice = 0;
		private int col_P_AskPrice = 0;
		private int col_P_Price = 0;
		private int col_P_Diff = 0;

		/// <summary>
		/// Column indexes for bid, ask, price, size and volume, likewise 0 until assigned.
		/// </summary>
		private int colTSBidPrc = 0;
		private int colTSAskPrc = 0;
		private int colTSPrc = 0;
		private int colTSSz = 0;
		private int colTSVol = 0;


		#endregion

		private System.Windows.Forms.GroupBox Futures_Group;
		private System.Windows.Forms.TabControl Futures_Tab;
		private C1.Win.C1FlexGrid.C1FlexGrid QuoteGrid;
		private System.Windows.Forms.ComboBox comFTQuote;
		private C1.Win.C1FlexGrid.C1FlexGrid FTQuoteFlexGrid;
		private System.Windows.Forms.TabPage Quote_TabPage;
		private System.Windows.Forms.TabPage Futures_TabPage;
		private C1.Win.C1FlexGrid.C1FlexGrid OptionQuoteGrid;
		private System.Windows.Forms.ComboBox comComno;
		private System.Windows.Forms.ComboBox comMonth;
		private System.Windows.Forms.TabControl Option_Tab;
		private System.Windows.Forms.TabPage Option_TabPage1;
		private System.Windows.Forms.TabPage Option_TabPage2;
		private System.Windows.Forms.TabPage Option_TabPage3;
		private C1.Win.C1FlexGrid.C1FlexGrid BidAskGrid;
		private C1.Win.C1FlexGrid.C1FlexGrid OrderGrid;
		private C1.Win.C1FlexGrid.C1FlexGrid ReportGrid;
		private System.Windows.Forms.Label Quote_Label;
		private C1.Win.C1FlexGrid.C1FlexGrid GridTS;
		private System.Windows.Forms.TabControl OIReport_Tab;
		private System.Windows.Forms.TabPage Order_TabPage;
		private System.Windows.Forms.TabPage Report_TabPage;
		private System.Windows.Forms.TabPage OI_TabPage;
		private System.Windows.Forms.GroupBox Order_GroupBox;
		private System.Windows.Forms.GroupBox TS_GroupBox;
		private BRIVATIX.Lib.ucGroupAccount UcGroupAccount;
		
		//TWT
		private BRIVATIX.UserControls.CurrentChartControl chartTWT = new BRIVATIX.UserControls.CurrentChartControl();
		/// <summary>
		/// The field initializers for each chart and its RegistrySymbolHelper run before the
		/// constructor body. These two objects are therefore already built when InitializeComponent
		/// runs. The other pair is kept apart from them.
		/// </summary>
		private RegistrySymbolHelper symbolHelperTWT = new RegistrySymbolHelper();
		//FITX
		private BRIVATIX.UserControls.CurrentChartControl chart = new BRIVATIX.UserControls.CurrentChartControl();
		private RegistrySymbolHelper symbolHelper = new RegistrySymbolHelper();

		/// <summary>
		/// The base form's top-right box is turned off here, and the existing comment says it must
		/// not also be set in TBrivatixForm.
		/// </summary>
		public BRIVATIX7703()
		{
			//請勿與TBrivatixForm同時設定
			Is顯示右上小框=false;
				

			
			// 此為 Windows Form 設計工具所需的呼叫。
			InitializeComponent();

			// The grid and menu fields have no initializer, so these calls must come after
			// InitializeComponent or they would receive null controls.
			AddFlexGridEvent( FTQuoteFlexGrid, contextMenu1 );
			AddFlexGridEvent(OptionQuoteGrid, contextMenu1);
			// The open-interest grid gets contextMenu2, while the two quote grids share
			// contextMenu1.
			AddFlexGridEvent(GridOIReport, contextMenu2);

			
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false, managed components are left alone and only the base class
			// is called.
			if( disposing )
			{
				// components may still be null if the designer code added nothing to the
				// container.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class is called on both paths, whatever the value of disposing.
			base.Dispose( disposing );
		}
		private System.Windows.Forms.Label lbl_HisVol;
		private System.Windows.Forms.Label lbl_DueDay;
		private System.Windows.Forms.Label TWT_lab;
        private System.Windows.Forms.Label FITX_lab;
        private C1.Win.C1FlexGrid.C1FlexGrid QuoteDetalGrid;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid1;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid2;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid3;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid4;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid5;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid6;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid7;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid8;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid9;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid0;
		private System.Windows.Forms.Label Bid_Sum;
		private System.Windows.Forms.Label Ask_Sum;
        private System.Windows.Forms.Panel Pan_Ask;
        private System.Windows.Forms.Panel Pan_Bid;
		private System.Windows.Forms.Button Canel_All;
		/// <summary>
		/// A single ContextMenu instance is attached to two grids in the constructor.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu1;
		private C1.Win.C1FlexGrid.C1FlexGrid GridOIReport;
		private System.Windows.Forms.ContextMenu contextMenu2;



		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// A price value shared by the form's methods, starting at 0.
		/// </summary>
		private double dPrice;
	}


}
