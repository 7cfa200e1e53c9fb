/*
 * Edits the execution reports of one manual order. LoadRows must run first with exactly one
 * selected order row. It stores the order in shared static fields, shows or hides the leg price
 * inputs, filters the global order and ER tables into two DataViews and binds them to the upper
 * and lower grids. Clicking an ER row copies its values into the edit boxes. Add, Update and
 * Delete each check their input, ask for confirmation, build a deal report through
 * FIXBodyMaker.U_MDealRpt with token I, M or D, put it on ConnJas1Svr.queUp and signal areSendMsg.
 * button1 shows quantity-weighted leg average prices next to the order's AvgPx.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using FIXOMS.F500;
using FIXOMS.util;

namespace FIXOMS.ER {
  public partial class frmEditER : System.Windows.Forms.Form {
    /// <summary>
    /// Rows belongs to each form; the rest are static, so every open instance of this form shares
    /// them. The static grid loaders read TypeOrder from here.
    /// </summary>
    private RowCollection Rows;
    /// <summary>
    /// Set by LoadRows and read by the static CFGrid_LoadData3 switch and by every GetOrderInfo
    /// call, so LoadRows must assign it before loading the grids.
    /// </summary>
    public static Orders.TypeOrder TypeOrder ;
    public static string OrderID = "";
    public static string StockID = "";

    /// <summary>
    /// These hold references to the global tables picked in LoadRows, so rows changed here, such as
    /// the Message column written by Delete, change the shared tables too.
    /// </summary>
    private DataTable dtOrderID;
    private DataView dvOrderID;
    private DataTable dtDetail;
    private DataView dvDetail;

    /// <summary>
    /// Built in LoadRows. filter_Detail also requires ERStatus='0', and chkShowInvalid switches
    /// dvDetail between the two filters.
    /// </summary>
    private String filter_OrderID = "";
    private String filter_Detail = "";

    private System.Windows.Forms.Label labMemo;
    private System.Windows.Forms.Splitter splitterT3;
    private System.Windows.Forms.Panel panel1T2;
    private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridOrderID;
    private System.Windows.Forms.Panel panel2B_L1;
    internal System.Windows.Forms.Button btnDel;
    internal System.Windows.Forms.Button btnAdd;
    internal System.Windows.Forms.Button btnUpd;
    internal System.Windows.Forms.TextBox txtMsg;
    private System.Windows.Forms.Panel panel2B_0Main;
    private System.Windows.Forms.Panel panel2B_Close;
    internal System.Windows.Forms.Button btn_Close;
    private System.Windows.Forms.Panel panel1T1;
    private System.Windows.Forms.Panel panelEditorButton;
    private System.Windows.Forms.Panel panelEditorContentL;
    private System.Windows.Forms.Panel panelEditorContentR;
    private System.Windows.Forms.Label label9;
    internal System.Windows.Forms.TextBox txbPrice;
    internal System.Windows.Forms.TextBox txbShares;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label labelExecID;
    private System.Windows.Forms.Label labOrderID;
    private System.Windows.Forms.Label labBeforeInfo;
    private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridDetail;
    private System.Windows.Forms.Label labSecOrderID;
    private System.Windows.Forms.Label label2;
    private CheckBox chkShowInvalid;
    internal TextBox txtLeg2Px;
    private Label lblLeg2Px;
    internal TextBox txtLeg1Px;
    private Label lblLeg1Px;
    private TextBox txtAvgPx;
    internal Button button1;
    /// <summary>
    /// Static and set by LoadRows from the StockID separators. It decides whether Add and Update
    /// skip the LastPrice check and whether their confirmation text lists leg prices.
    /// </summary>
    public static bool IsMultiLeg = false;
    private System.ComponentModel.IContainer components = null;

    public frmEditER() {
      InitializeComponent();
    }

    /// <summary>
    /// Applies the current global color group to the header, footer and left footer panels, and
    /// clears the average price box left from earlier use.
    /// </summary>
    private void frmEditER_Load(object sender, EventArgs e) {
      this.panel1T1.BackColor = Global.ColorGroupCurrent.Color1;
      this.panel2B_0Main.BackColor = Global.ColorGroupCurrent.Color1;
      this.panel2B_L1.BackColor = Global.ColorGroupCurrent.Color2;

      this.labMemo.Text = "Please double check the orders as below and edit ER. ";

      this.txtAvgPx.Text = "";
    }

    //#############################################################################
    public bool LoadRows(Orders.TypeOrder TypeOrder0, RowCollection RowColls, bool Emergency0 ) {

      // Returns false from every validation failure. Exceptions are shown in a window and also end
      // at the final return false.
      try {
        Global.loggerLog.Info("[536][LoadRows] --------------------");
        // Cleared first, so the shared query ID only gets the new order ID once both tables are
        // found below.
        Orders.ERQry_OrderID = "";
        Rows = RowColls;
        TypeOrder = TypeOrder0;

        if (Rows == null) {
          LogUtil.Msg.MsgBoxLog("Fail to select rows !!", LogUtil.Msg.LogType.Error);
          return false;
        }
        // Exactly one order row is needed because Add and the grid filters use Rows[0] only.
        if (Rows.Count != 1) {
          LogUtil.Msg.MsgBoxLog("No Data. Please Select 1 Row that you want to Edit ER", LogUtil.Msg.LogType.Error);
          return false;
        }

        OrderID = Rows[0]["OrderID"].ToString();
        StockID = Rows[0]["StockID"].ToString();
        // A StockID with none of '/', ':' or '-' is a single-leg order and hides both leg inputs.
        // For example, "A/B" contains '/', so the leg boxes are shown and IsMultiLeg is true.
        if (StockID.IndexOfAny("/:-".ToCharArray()) < 0) { 
            lblLeg1Px.Visible = false;
            txtLeg1Px.Visible = false;
            lblLeg1Px.Text = "";
            lblLeg2Px.Visible = false;
            txtLeg2Px.Visible = false;
            txtLeg2Px.Text = "";

            IsMultiLeg = false;
        }
        else{
            lblLeg1Px.Visible = true;
            txtLeg1Px.Visible = true;
            lblLeg2Px.Visible = true;
            txtLeg2Px.Visible = true;

            IsMultiLeg = true;        
        }
        
        // Resets the edit boxes so values from an earlier order or ER row are not sent by mistake.
        this.labOrderID.Text = OrderID;
        this.labelExecID.Text = "";
        this.labSecOrderID.Text = "";
        this.txbPrice.Text = "";
        this.txbShares.Text = "";
        this.txtMsg.Text = "";

        // For an OrderID of X1, filter_Detail becomes "OrderID='X1' and ERStatus='0'".
        filter_OrderID = "OrderID='" + OrderID + "'";
        filter_Detail = "OrderID='" + OrderID + "' and ERStatus='0'";

        // Only ManualOrder is handled. Any other type warns and returns before the views are
        // built.
        switch (TypeOrder) {
          case Orders.TypeOrder.ManualOrder:
            dtOrderID = Global.DtOrderManual;
            dtDetail = Global.DtOrderER;
            break;
          default:
            LogUtil.Msg.MsgBoxLog("Unknow OrderType", LogUtil.Msg.LogType.Warn);
            return false;
        }

        if (dtOrderID == null || dtDetail == null) {
          LogUtil.Msg.MsgBoxLog("Fail to get data into DataTable", LogUtil.Msg.LogType.Warn);
          return false;
        }
        // 紀錄目前的 OrderID (Qry)
        Orders.ERQry_OrderID = OrderID;

        // The order view sorts by OrderID, then by ExecID descending. The detail view sorts by
        // ExecID. CurrentRows leaves out deleted rows.
        dvOrderID = new DataView(dtOrderID, filter_OrderID, "OrderID,ExecID desc", DataViewRowState.CurrentRows);
        dvDetail = new DataView(dtDetail, filter_Detail, "ExecID", DataViewRowState.CurrentRows);

        CFGrid_LoadData3(c1FlexGridOrderID, dvOrderID);   //original data for editing
        CFGrid_LoadData1(c1FlexGridDetail, dvDetail);     //ER to Client. for display

      } catch (Exception exp) {
        LogUtil.Msg.MsgWinLog("Exception. " + exp.Message, true);
      }
      return false;
    }

    /// <summary>
    /// Row 0 is the header, so only Row &gt; 0 points at data. The ExecID is looked up in the whole
    /// dtDetail table, not the filtered view, and the first match fills the boxes. If nothing
    /// matches, indexing foundRows throws and the error is only logged.
    /// </summary>
    private void c1FlexGridDetail_Click(object sender, EventArgs e) {
      try {
        if (c1FlexGridDetail.Row > 0) {
          DataRow[] foundRows = dtDetail.Select("ExecID ='" + c1FlexGridDetail[c1FlexGridDetail.Row, "ExecID"].ToString() + "'");
          DataRow drow0 = foundRows[0];

          if (drow0 != null) {
            this.labOrderID.Text = drow0["OrderID"].ToString();
            this.labelExecID.Text = drow0["ExecID"].ToString();
            this.labSecOrderID.Text = drow0["SecOrderID"].ToString();
            this.txbPrice.Text = drow0["Price"].ToString();
            this.txbShares.Text = drow0["Shares"].ToString();
            this.txtMsg.Text = drow0["Message"].ToString();
            this.txtLeg1Px.Text = drow0["Leg1Price"].ToString();
            this.txtLeg2Px.Text = drow0["Leg2Price"].ToString();
          }
        }
        else {
          // labOrderID is kept, because it still names the order loaded by LoadRows.
          this.labelExecID.Text = "";
          this.labSecOrderID.Text = "";
          this.txbPrice.Text = "";
          this.txbShares.Text = "";
          this.txtMsg.Text = "";
          this.txtLeg1Px.Text = "";
          this.txtLeg2Px.Text = "";
        }
      } catch (Exception E) {
        Global.loggerLog.Error(E.ToString());
      }
    }

    /// <summary>
    /// Binds the order view, applies the shared cell style, and defines the columns when the order
    /// type is ManualOrder. The counter c starts at -1 and goes by ref through the column helpers.
    /// Its final value plus one becomes the column count, so any other order type leaves the grid
    /// with zero columns.
    /// </summary>
    private static void CFGrid_LoadData3(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0, System.Data.DataView dv0) {
      try {
        C1FlexGrid0.SetDataBinding(dv0, "");
        Orders.CFGrid_CellStyle(C1FlexGrid0);
        //-------------------------------------------------
        int c = -1;
        // Reads the static TypeOrder, not a parameter, so it depends on LoadRows having set it
        // just before.
        switch (TypeOrder) {
          case Orders.TypeOrder.ManualOrder:                                                                   
            Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "TradeDate", true, 80);  //日期
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "AcceptDate", true, 80);   //建立時間
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "OrderID", true, 80);      //委託書號
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "OrdStatus", true, 60);
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "ExecType", true, 60);
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "CompName", true, 80);     //分公司簡稱
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "Account", true, 60);      //客戶帳號
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "Name", true, 80);         //客戶簡稱
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "Side", true, 40);         //買賣別
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "StockID", true, 50);      //股票代號
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "OrdType", true, 50);      //價格類型
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "Price", true, 60);        //委託成交價
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "OrderQty", true, 70);     //股數
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "CumQty", true, 40);       //已成交股數
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "AvgPx", true, 80);        //成交均價
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "LastShares", true, 40);   //成交股數
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "LastPx", true, 70);       //成交價
            Orders.CFGrid_AddCols(C1FlexGrid0, ref c, "LeavesQty", true, 40);    //殘餘股數
            break;
        }
        // Owner drawing is turned on after the columns exist, and the shared Orders handler draws
        // each cell.
        C1FlexGrid0.Cols.Count = c = c + 1;
        C1FlexGrid0.DrawMode = DrawModeEnum.OwnerDraw;
        C1FlexGrid0.OwnerDrawCell += new OwnerDrawCellEventHandler(Orders.CFGrid_OwnerDrawCell_Order);

      } catch (Exception E) {
        Global.loggerLog.Error(E.ToString());
      }
    }

    /// <summary>
    /// Same binding pattern as CFGrid_LoadData1's sibling above, but with a fixed list of 13 ER
    /// columns for any order type, and drawn by the ER-specific handler.
    /// </summary>
    private static void CFGrid_LoadData1(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0, System.Data.DataView dv0) {
      try {
        C1FlexGrid0.SetDataBinding(dv0, "");
        Orders.CFGrid_CellStyle(C1FlexGrid0);
        //-------------------------------------------------
        int c = -1;
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "TradeDate", true, 80);      //日期
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "AcceptDate", true, 80);
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "OrderID", true, 80);
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "ExecID", true, 80);
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "SecOrderID", true, 70);
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "Price", true, 100);      //委託成交價
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "Shares", true, 40);      //股數
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "TransactTime", true, 120);      //時間
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "ERStatus", true, 70);

        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "RefExecID", true, 70);

        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "Message", true, 80);

        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "Leg1Price", true, 100);
        Orders.CFGrid_AddColsER(C1FlexGrid0, ref c, "Leg2Price", true, 100);

        //-------------------------------------------------
        C1FlexGrid0.Cols.Count = c = c + 1;
        C1FlexGrid0.DrawMode = DrawModeEnum.OwnerDraw;
        C1FlexGrid0.OwnerDrawCell += new OwnerDrawCellEventHandler(Orders.CFGrid_OwnerDrawCell_ER);
      } catch (Exception E) {
        Global.loggerLog.Error(E.ToString());
      }

    }    // CFGrid_LoadData1

    /// <summary>
    /// Adds a new execution for the loaded order. Shares must be above zero in every case.
    /// LastPrice must be above zero only for single-leg orders, so a multi-leg add may go out with
    /// a zero price. Nothing is sent unless the user confirms and GetOrderInfo succeeds.
    /// </summary>
    private void btnAdd_Click(object sender, EventArgs e) {
      try {
        string sMsg = "";
        string ChannelID = "";
        string CustomerName = "";
        string OrderQty = "";
        string OrdType = "";
        string AcceptDate = "";
        string TradeDate = "";
        string OrderID = "";
        string InfoTradeDate = "";
        string InfoClOrdID = "";
        string InfoTxToken = "";

        string TxToken = "";
        string ExecType = "";
        string CumQty = "";
        string AvgPx = "";
        string ClOrdID = "";

        // Both numbers come from Common helpers. Text they cannot convert ends in the "<= 0"
        // checks below only if those helpers return zero or less for it.
        double iPrice = Common.Covt_Double(txbPrice.Text.Trim());
        int iShares = Common.Covt_Int32(txbShares.Text.Trim());

        if (IsMultiLeg) {
          sMsg = "Are you sure you want to Add the record ?  ";
          sMsg = sMsg + "\r\n\r\n LastShares = " + txbShares.Text.Trim();
          sMsg = sMsg + " , LastPrice = " + txbPrice.Text.Trim();
          sMsg = sMsg + " , Leg1LastPrice = " + txtLeg1Px.Text.Trim();
          sMsg = sMsg + " , Leg2LastPrice = " + txtLeg2Px.Text.Trim();
        }
        else {
          sMsg = "Are you sure you want to Add the record ?  ";
          sMsg = sMsg + "\r\n\r\n LastShares = " + txbShares.Text.Trim();
          sMsg = sMsg + " , LastPrice = " + txbPrice.Text.Trim();
          if (iPrice <= 0) {
            LogUtil.Msg.MsgBoxLog("please input LastPrice", LogUtil.Msg.LogType.Warn);
            txbPrice.Focus();
            return;
          }
        }
        if (iShares <= 0) {
          LogUtil.Msg.MsgBoxLog("please input LastShares", LogUtil.Msg.LogType.Warn);
          txbShares.Focus();
          return;
        }

        if (MessageBox.Show(sMsg, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) return;
        txtMsg.Text = "Start to add. OrderID=" + labOrderID.Text.Trim();
        // Order data comes from Rows[0], the row given to LoadRows, not from the ER grid
        // selection. ExecType stays empty because a new ER has no existing ExecID to pass.
        AcceptDate = Rows[0]["AcceptDate"].ToString();
        TradeDate = Rows[0]["TradeDate"].ToString(); 
        OrderID = Rows[0]["OrderID"].ToString();
        ExecType = "";
        CumQty = txbShares.Text.Trim();
        // Uses the parsed number, so "10.50" typed in the box is sent as "10.5".
        AvgPx = iPrice.ToString();

        ClOrdID = labSecOrderID.Text.Trim();
        TxToken = "I";

        string Leg1Px = txtLeg1Px.Text.Trim();
        string Leg2Px = txtLeg2Px.Text.Trim();

        // On failure sMsg carries the error text shown to the user, and nothing is queued.
        if (!Orders.GetOrderInfo(TypeOrder, OrderID, ref ChannelID, ref CustomerName, ref OrderQty, ref OrdType, ref AcceptDate, ref InfoTradeDate, ref InfoClOrdID, ref InfoTxToken, ref sMsg)) {
          LogUtil.Msg.MsgBoxLog(sMsg, LogUtil.Msg.LogType.Error);
        }
        else {
          // The report is queued only when the order's Trader equals this connection's ClientID.
          // Otherwise the click ends silently after the "Start to add" message.
          if (Rows[0]["Trader"].ToString().Trim() ==  Global.ConnData.ClientID) //[個別模式]
          {
            // The queue is locked only for the enqueue. areSendMsg is signalled after the lock is
            // released.
            lock (ConnJas1Svr.queUp) {
              ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_MDealRpt(TxToken, OrderID, ExecType, AvgPx, CumQty, TradeDate, Leg1Px, Leg2Px));   // TxBody string
            }
            ConnJas1Svr.areSendMsg.Set();
          }
        }

      }
      catch (Exception E) {
        Global.loggerLog.Error(E.ToString());
      }
    }

    /// <summary>
    /// Checks happen in this order: price (single-leg only), shares, invalid status, exactly one
    /// selected ER, non-empty ExecID, an actual change, user confirmation, then the GetOrderInfo
    /// lookup. Any failure stops before anything is queued.
    /// </summary>
    private void btnUpd_Click(object sender, EventArgs e) {
      try {

        string sMsg = "";
        string ChannelID = "";
        string CustomerName = "";
        string OrderQty = "";
        string OrdType = "";
        string AcceptDate = "";
        string TradeDate = "";
        string OrderID = "";
        string InfoTradeDate = "";
        string InfoClOrdID = "";
        string InfoTxToken = "";
        
        string TxToken = "";
        string CumQty = "";
        string AvgPx = "";
        string ClOrdID = "";

        double iPrice = Common.Covt_Double(txbPrice.Text.Trim());

        if(!IsMultiLeg)
        {
          if (iPrice <= 0) { 
            LogUtil.Msg.MsgBoxLog("please input LastPrice", LogUtil.Msg.LogType.Warn);
            txbPrice.Focus();
            return;
          }
        }
        int iShares = Common.Covt_Int32(txbShares.Text.Trim());
        if (iShares <= 0) { 
          LogUtil.Msg.MsgBoxLog("please input LastShares", LogUtil.Msg.LogType.Warn);
          txbShares.Focus();
          return;
        }

        RowCollection RowColl = c1FlexGridDetail.Rows.Selected;
        // Only the first selected row's ERStatus is checked. Status "4" shows a message and stops
        // before the selection count is checked.
        if (RowColl.Count > 0 && RowColl[0]["ERStatus"].ToString() == "4")
        {
            MessageBox.Show("已失效回報!");
            return;
        }
        if (RowColl.Count != 1) {
          LogUtil.Msg.MsgBoxLog("No Data. Please Select One Row that you want to modify.", LogUtil.Msg.LogType.Warn);
          return;
        }

        // The selected ER's ExecID is sent in the ExecType slot of U_MDealRpt, so the M message
        // names the report being replaced.
        string OldExecID = RowColl[0]["ExecID"].ToString();
        if (OldExecID.Length <= 0) { 
          return;
        }

        sMsg = "Are you sure you want to Modify the record ?  ";
        sMsg = sMsg + "\r\n\r\n The data [ ExecID = " + OldExecID + " ] will be modified as below";
        sMsg = sMsg + "\r\n\r\n LastShares = " + txbShares.Text.Trim();
        sMsg = sMsg + " , LastPrice = " + txbPrice.Text.Trim();
        
        if (IsMultiLeg)        
        {
          sMsg = sMsg + " , Leg1LastPrice = " + txtLeg1Px.Text.Trim();
          sMsg = sMsg + " , Leg2LastPrice = " + txtLeg2Px.Text.Trim();
        }

        TradeDate = RowColl[0]["TradeDate"].ToString(); 
        AcceptDate = RowColl[0]["AcceptDate"].ToString();
        OrderID = RowColl[0]["OrderID"].ToString();
        CumQty = (txbShares.Text.Trim());
        AvgPx = iPrice.ToString();
        ClOrdID = labSecOrderID.Text.Trim();
        // 得是真的有改過才可以
        if (Common.Covt_Double(AvgPx) == Common.Covt_Double(RowColl[0]["Price"].ToString())
            && Common.Covt_Int32(CumQty) == Common.Covt_Int32(RowColl[0]["Shares"].ToString()))
        {
            LogUtil.Msg.MsgBoxLog("Price and Shares can NOT be the same as original data", LogUtil.Msg.LogType.Warn);
             return;
        }

        if (MessageBox.Show(sMsg, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) return;

        TxToken = "M";

        if (!Orders.GetOrderInfo(TypeOrder, OrderID, ref ChannelID, ref CustomerName, ref OrderQty, ref OrdType, ref AcceptDate, ref InfoTradeDate, ref InfoClOrdID, ref InfoTxToken, ref sMsg)) {
          LogUtil.Msg.MsgBoxLog(sMsg, LogUtil.Msg.LogType.Error);
        } else {
          txtMsg.Text = "Start to update. ExecID=" + labelExecID.Text.Trim();

          lock (ConnJas1Svr.queUp) {
            ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_MDealRpt(TxToken, OrderID, OldExecID, AvgPx, CumQty, TradeDate, "", ""));   // TxBody string
          }
          ConnJas1Svr.areSendMsg.Set();
        }

      }
      catch (Exception E) {
        Global.loggerLog.Error(E.ToString());
      }
    }

    /// <summary>
    /// 刪除 ER data.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnDel_Click(object sender, EventArgs e) {
      // Unlike Update, this accepts several selected rows, but only the first one is checked for
      // status "4".
      try {

        DataRow[] foundRows;
        string sMsg = "";
        string ChannelID = "";
        string CustomerName = "";
        string OrderQty = "";
        string OrdType = "";
        string AcceptDate = "";
        string TradeDate = "";
        string OrderID = "";
        string InfoTradeDate = "";
        string InfoClOrdID = "";
        string InfoTxToken = "";
        string ExecType = "";
        string CumQty = "";
        string AvgPx = "";
        string ClOrdID = "";
        string TxToken = "";

        RowCollection RowColl = c1FlexGridDetail.Rows.Selected;
        if (RowColl.Count > 0 && RowColl[0]["ERStatus"].ToString() == "4")
        {
            MessageBox.Show("已失效回報!");
            return;
        }
        if (RowColl.Count <= 0) {
          sMsg = "No Data. Please Select Rows that you want to Delete";
          LogUtil.Msg.MsgBoxLog(sMsg, LogUtil.Msg.LogType.Warn);
          return;
        }else{
          int iCount = 0;
          string sExecIDs = "";
          // For two selected rows E1 and E2, sExecIDs becomes "[ E1 ][ E2 ]" and iCount becomes 2.
          for (int j = 0; j < RowColl.Count; j++) {
            iCount = iCount + 1;
            sExecIDs = sExecIDs + "[ " + RowColl[j]["ExecID"].ToString() + " ]";
          }
          if (sExecIDs.Length <= 0) {
            return;
          }

          sMsg = "Are you sure you want to Delete these " + iCount.ToString() + " records ?  \r\n\r\nExecID : " + sExecIDs;
          if (MessageBox.Show(sMsg, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) return;

          txtMsg.Text = "Start to delete. ExecID=" + sExecIDs;
          for (int j = 0; j < RowColl.Count; j++) {
            // Each selected ExecID is looked up again in dtDetail. A row with no match is skipped
            // without a message.
            foundRows = dtDetail.Select("ExecID='" + RowColl[j]["ExecID"].ToString() + "'");
            if (foundRows.Length > 0) {
              // TradeDate and AcceptDate always come from the first selected row, even on later
              // passes of the loop.
              TradeDate = RowColl[0]["TradeDate"].ToString();
              AcceptDate = RowColl[0]["AcceptDate"].ToString();
              OrderID = foundRows[0]["OrderID"].ToString();
              ExecType = foundRows[0]["ExecID"].ToString();
              CumQty = (foundRows[0]["Shares"].ToString());
              AvgPx = (foundRows[0]["Price"].ToString());
              ClOrdID = foundRows[0]["SecOrderID"].ToString();
              TxToken = "D";

              if (!Orders.GetOrderInfo(TypeOrder, OrderID, ref ChannelID, ref CustomerName, ref OrderQty, ref OrdType, ref AcceptDate, ref InfoTradeDate, ref InfoClOrdID, ref InfoTxToken, ref sMsg)) {
                // Writing into the bound table row shows the status in the Message column of the
                // ER grid at once.
                foundRows[0]["Message"] = sMsg;
                LogUtil.Msg.MsgWinLog(sMsg, true, true, false);
              } else {
                foundRows[0]["Message"] = "Starting to Delete";

                lock (ConnJas1Svr.queUp) {
                  // A D message carries only the order, the ExecID and TradeDate. Price and shares
                  // are passed as empty strings.
                  ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_MDealRpt(TxToken, OrderID, ExecType, "", "", TradeDate, "", ""));   // TxBody string
                }
                ConnJas1Svr.areSendMsg.Set();
              }

            }
          }

        }

      }
      catch (Exception E) {
        Global.loggerLog.Error(E.ToString());
      }

    }

    private void btn_Close_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// Checked shows every ER of the order, whatever its ERStatus. Unchecked goes back to ERStatus
    /// '0' only. The button1 averages use whichever rows this filter leaves visible.
    /// </summary>
    private void chkShowInvalid_CheckedChanged(object sender, EventArgs e)
    {
        if (this.chkShowInvalid.Checked)
        {
          dvDetail.RowFilter = filter_OrderID;          
        }
        else
        {
          dvDetail.RowFilter = filter_Detail;          
        }
    }

    /// <summary>
    /// KeyPreview is on, so Escape closes the form even when a child control has focus.
    /// </summary>
    private void frmEditER_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            this.Close();
        }
    }

    /// <summary>
    /// Shows the order's own AvgPx and, for an 8-character StockID, a share-weighted average of
    /// each leg price over the ER rows now in dvDetail.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
      // Read from the first row of the order view. LoadRows filters that view to the single loaded
      // OrderID.
      decimal OryAvgPx = Common.Covt_Decimal(dvOrderID[0]["AvgPx"].ToString());

      decimal SumLegPx = 0;
      decimal SumLeg1Px = 0;
      decimal SumLeg2Px = 0;
      decimal sumLastQty = 0;
      string StockID = dvOrderID[0]["StockID"].ToString();
      string Leg1StockID = "";
      string Leg2StockID = "";

      if (dvDetail.Count > 0 )
      {
        decimal dLegQty = 0;
        decimal dLeg1Px = 0;
        decimal dLeg2Px = 0;
        foreach (DataRowView dr in dvDetail)
        {
          dLegQty = Common.Covt_Decimal(dr["Shares"].ToString());
          dLeg1Px = Common.Covt_Decimal(dr["Leg1Price"].ToString());
          dLeg2Px = Common.Covt_Decimal(dr["Leg2Price"].ToString());

          // For ERs of 2 shares at Leg1Price 100 and 3 shares at 110, SumLeg1Px is 530 and
          // sumLastQty is 5, giving 106.0000.
          SumLeg1Px += dLeg1Px * dLegQty;
          SumLeg2Px += dLeg2Px * dLegQty;
          sumLastQty += dLegQty ;
        }
      }

      if (StockID.Length == 8)
      {
        // For "ABCDE/FG", Leg1StockID is "ABCDE" and Leg2StockID is "ABC" plus "FG", which gives
        // "ABCFG".
        Leg1StockID = StockID.Substring(0, 5);
        Leg2StockID = string.Format("{0}{1}", (StockID.Substring(0, 3).ToString()), (StockID.Substring(6, 2).ToString()));
        // A zero share total shows 0 for both legs instead of dividing by zero. All three values
        // are formatted to four decimals.
        txtAvgPx.Text = string.Format("{0}={1:0.0000}, {2}={3:0.0000}, {4}={5:0.0000}", StockID, OryAvgPx, Leg1StockID, sumLastQty == 0 ? 0 : SumLeg1Px / sumLastQty,   Leg2StockID, sumLastQty == 0 ? 0 : SumLeg2Px / sumLastQty);
      }
      else
      {
        // Any other StockID length shows only the order's average price.
        txtAvgPx.Text = string.Format("{0}={1:0.0000}", StockID, OryAvgPx);
      }     
    }

  }
}
