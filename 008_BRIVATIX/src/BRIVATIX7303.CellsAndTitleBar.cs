/*
 * Handles the two open-position grids, the account-finance grid, and the finance query result on
 * this form. Both position grids are coloured while they are drawn: the summary grid by the sign
 * of profit values, and the detail grid by price limits, profit, touch and stop levels.
 * Context-menu items and title-bar buttons all lead to three shared actions: CSV export, the
 * column-style dialog, or a TMessagePacket handed to Global.frmMain.OpenForm. btnQuery_Click
 * stores the chosen accounts in the htAaccount field and starts a back-office query. The
 * completion handler reads that field, adds computed profit and risk columns to the returned
 * table, and refreshes the grids. A System.Timers.Timer built from settings exports the detail
 * grid to a configured folder at a fixed interval.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using C1.Win.C1FlexGrid;
using BRIVATIX.BRIVATIXWebReference;
using System.Timers;
using System.Windows.Forms;
using BRIVATIX.Lib;

namespace BRIVATIX
{
    public partial class BRIVATIX7303 : TBrivatixForm 
    {

        #region OIReportSum

        /// <summary>
        /// Row 0 gets the control background and nothing else. Account, name and trader columns
        /// keep their default look. Row 1 (the grand total) is styled by the sign of each value
        /// converted to an integer. Other rows colour only Profit, TheoyProfit and Return, and show
        /// Return as a percentage.
        /// </summary>
        private void GridOIReportSum_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // 合計列文字顏色
            if (e.Row == 0) 
            {
                e.Style.BackColor = System.Drawing.SystemColors.Control;
                return;
            }
            // 明細改變文字顏色
            if (GridOIReportSum.Cols[e.Col].Name == "account" || GridOIReportSum.Cols[e.Col].Name == "AccountName" || GridOIReportSum.Cols[e.Col].Name == "trader")
                return;
            // 總計
            if (e.Row == 1)
            {
                if (e.Col > 0 && GridOIReportSum[e.Row, e.Col] != DBNull.Value)
                {
                    // Convert.ToInt32 rounds before the sign test, so a total of 0.4 becomes 0 and
                    // gets the neutral TotalProfit style rather than TotalProfitHigher.
                    if (Convert.ToInt32(GridOIReportSum[e.Row, e.Col]) > 0)
                        e.Style = GridOIReportSum.Styles["TotalProfitHigher"];
                    else if (Convert.ToInt32(GridOIReportSum[e.Row, e.Col]) < 0)
                        e.Style = GridOIReportSum.Styles["TotalProfitLower"];
                    else
                        e.Style = GridOIReportSum.Styles["TotalProfit"];
                }
                else
                { 
                    // Column 0 and DBNull cells in the total row still get the neutral total
                    // style, so the whole row keeps the same background.
                    e.Style = GridOIReportSum.Styles["TotalProfit"]; 
                }
            }
            else
            {
                string col = GridOIReportSum.Cols[e.Col].Name;
                if (col == "Profit" || col == "TheoyProfit" || col == "Return")
                {
                    // A DBNull value is drawn as an empty cell and leaves the style unchanged. A
                    // value of exactly zero also keeps the default style, because neither
                    // comparison below matches it.
                    if (GridOIReportSum[e.Row, col] == DBNull.Value)
                    {
                        e.Text = "";
                    }
                    else if (Convert.ToDouble(GridOIReportSum[e.Row, col]) > 0)
                        e.Style = GridOIReportSum.Styles["ProfitHigher"];
                    else if (Convert.ToDouble(GridOIReportSum[e.Row, col]) < 0)
                        e.Style = GridOIReportSum.Styles["ProfitLower"];
                }
                // Return holds a ratio and is shown as a percentage: 0.0123 times 100 formatted
                // with "#,##0.00" gives "1.23%". A zero or DBNull Return keeps the grid's own
                // formatting.
                if(col =="Return" && GridOIReportSum[e.Row, col] != DBNull.Value && Convert.ToDouble(GridOIReportSum[e.Row, col]) != 0)
                    e.Text = (Convert.ToDouble(GridOIReportSum[e.Row, col])*100).ToString("#,##0.00") + "%";
            }
        }
        #endregion

        #region OIReport

        /// <summary>
        /// Each non-fixed, non-null cell is handled by its column name. Many branches unbox cell
        /// values directly with (double) or (int), so a cell holding another type throws. The catch
        /// below logs that exception, and the cell is drawn with whatever style had been set up to
        /// that point.
        /// </summary>
        private void GridOIReport_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < GridOIReport.Rows.Fixed)
                return;

            if (GridOIReport[e.Row, e.Col] == null)
                return;

            string col = GridOIReport.Cols[e.Col].Name;
            try
            {
                switch (col)
                {
                    case "CommodityFullName":
                        //大台.TX-P系列.跨月價差.價差.小台會用紅綠上下箭頭來表示
                        string prefix = "";
                        // The first three characters of the commodity name pick the branch. A
                        // blank name gives an empty prefix and falls to the default case.
                        if (GridOIReport[e.Row, "CommodityFullName"].ToString().Trim() != "")
                            prefix = GridOIReport[e.Row, "CommodityFullName"].ToString().Substring(0, 3);
                        switch (prefix)
                        {
                            case "TX1":
                            case "TX2":
                            case "TX4":
                            case "TX5":
                            case "TXU":
                            case "TXV":
                            case "TXX":
                            case "TXY":
                            case "TXZ":
                                break;
                            default:
                                // Commodities outside the listed TX prefixes get the Normal style
                                // when their lot count is zero. Rows with the listed prefixes keep
                                // their existing style.
                                if (GridOIReport[e.Row, "Lots"] != null && (int)GridOIReport[e.Row, "Lots"] == 0)
                                {
                                    e.Style = GridOIReport.Styles["Normal"];
                                }
                                break;
                        }
                        break;
                    case "BS":
                        // This branch sets the style of the whole row, not only this cell. Zero
                        // lots give the Normal style and blank the side text. Otherwise "B" picks
                        // the Buy style and "S" picks the Sell style.
                        if (GridOIReport[e.Row, "Lots"] != null && (int)GridOIReport[e.Row, "Lots"] == 0)
                        {
                            GridOIReport.Rows[e.Row].Style = GridOIReport.Styles["Normal"];
                            e.Text = "";
                        }
                        else if (GridOIReport[e.Row, "BS"] != null)
                        {
                            if (GridOIReport[e.Row, "BS"].ToString() == "B")
                            {
                                GridOIReport.Rows[e.Row].Style = GridOIReport.Styles["Buy"];
                            }
                            else if (GridOIReport[e.Row, "BS"].ToString() == "S")
                            {
                                GridOIReport.Rows[e.Row].Style = GridOIReport.Styles["Sell"];
                            }
                        }
                        break;
                    case "Price":
                        // A price of zero or less leaves the cell in its default style.
                        if ((double)GridOIReport[e.Row, "Price"] <= 0)
                            break;

                        double Price = Convert.ToDouble(GridOIReport[e.Row, "Price"]);
                        // The price is compared with the reference price. A limit price counts
                        // only when it is positive. For example, with reference 100 and topmost
                        // 110, a price of 110 gets TopPrc and a price of 105 only gets the rising
                        // colour.
                        if (Price > (double)GridOIReport[e.Row, "ReferencePrice"])
                        {
                            if ((double)GridOIReport[e.Row, "TopmostPrice"] > 0 && Price >= (double)GridOIReport[e.Row, "TopmostPrice"])
                            {
                                e.Style = GridOIReport.Styles["TopPrc"];
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorRising;
                            }
                        }
                        else if (Price < (double)GridOIReport[e.Row, "ReferencePrice"])
                        {
                            // This mirrors the rising case: at or below a positive bottom limit
                            // the cell gets BtmPrc, and otherwise it gets the decline colour.
                            if ((double)GridOIReport[e.Row, "ButtommostPrice"] > 0 && Price <= (double)GridOIReport[e.Row, "ButtommostPrice"])
                            {
                                e.Style = GridOIReport.Styles["BtmPrc"];
                            }
                            else
                            {
                                e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
                            }
                        }
                        break;
                    case "Profit":
                    case "EuroProfit":
                    case "TheoyProfit":
                        // A zero profit shows "--" but keeps the ProfitHigher style, so it looks
                        // like a positive value apart from its text.
                        if ((double)GridOIReport[e.Row, col] == 0)
                        {
                            e.Text = "--";
                            e.Style = GridOIReport.Styles["ProfitHigher"];
                        }
                        else if ((double)GridOIReport[e.Row, col] > 0)
                            e.Style = GridOIReport.Styles["ProfitHigher"];
                        else if ((double)GridOIReport[e.Row, col] < 0)
                            e.Style = GridOIReport.Styles["ProfitLower"];
                        break;
                    case "TheoyPrice":
                        if ((double)GridOIReport[e.Row, col] == 0)
                            e.Text = "--";
                        break;
                    case "LotsOld":
                    case "LotsNew":
                    case "BuyLotsNew":
                    case "SellLotsNew":
                        if ((int)GridOIReport[e.Row, col] == 0)
                            e.Text = "--";
                        break;
                    case "AVGPrice":
                    case "AVGPriceOld":
                    case "AVGPriceNew":
                    case "BuyAvgPriceNew":
                    case "SellAvgPriceNew":
                        if ((double)GridOIReport[e.Row, col] == 0)
                            e.Text = "--";
                        else e.Text = ((double)GridOIReport[e.Row, col]).ToString("###0.#####").PadLeft(9, ' ');
                        break;
                    case "TouchPrice1":
                        // The cell is highlighted once the current price is above a positive
                        // TouchPrice1. TouchPrice2 below works the other way, for a price below
                        // its level.
                        if ((Convert.ToDouble(GridOIReport[e.Row, col])) > 0 && (Convert.ToDouble(GridOIReport[e.Row, "Price"])) > (Convert.ToDouble(GridOIReport[e.Row, col])))
                        {
                            e.Style = GridOIReport.Styles["ProfitTopmost"];
                        }
                        break;
                    case "TouchPrice2":
                        if ((Convert.ToDouble(GridOIReport[e.Row, col])) > 0 && (Convert.ToDouble(GridOIReport[e.Row, "Price"])) < (Convert.ToDouble(GridOIReport[e.Row, col])))
                        {
                            e.Style = GridOIReport.Styles["ProfitButtommost"];
                        }
                        break;
                    case "StopLoss":
                        // Profit and the threshold are both rounded to integers. For example,
                        // StopLoss 5000 with Profit 3000 gives 3000 < 5000, so the cell is
                        // highlighted. A zero threshold turns the check off.
                        if ((Convert.ToInt32(GridOIReport[e.Row, col])) > 0 && Convert.ToInt32(GridOIReport[e.Row, "Profit"]) < (Convert.ToInt32(GridOIReport[e.Row, col])))
                        {
                            e.Style = GridOIReport.Styles["ProfitButtommost"];
                        }
                        break;
                    case "StopProfit":
                        if ((Convert.ToInt32(GridOIReport[e.Row, col])) > 0 && Convert.ToInt32(GridOIReport[e.Row, "Profit"]) > (Convert.ToInt32(GridOIReport[e.Row, col])))
                        {
                            e.Style = GridOIReport.Styles["ProfitTopmost"];
                        }
                        break;
                }
            }
            catch (Exception oe)
            {
                // The message and stack trace share one log line, and the empty line after it
                // separates entries.
                Global.swLog.WriteLine("BRIVATIX7303 GridOIReport_OwnerDrawCell: " + oe.Message + oe.StackTrace);
                Global.swLog.WriteLine("");
            }
            finally
            {
            }
        }


        #endregion
        /// <summary>
        /// 按鈕-變更樣式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChangeStyle_Click(object sender, EventArgs e)
        {
            // The sender picks the grid: btnChangeStyleSum, btnChangeStyle, or any other sender
            // (such as btnChangeStyle2) for gridCash. Frozen columns are worked out again for both
            // report grids whatever the dialog returns. gridCash is refreshed only after OK.
            TChangeStyleForm FmStyle;

            if (sender == btnChangeStyleSum)
            {
                FmStyle = new TChangeStyleForm(GridOIReportSum, false);
                ((Form)FmStyle).Text = "保證金欄位異動";
            }
            else if (sender == btnChangeStyle)
            {
                FmStyle = new TChangeStyleForm(GridOIReport, false);
                ((Form)FmStyle).Text = "在倉部位欄位異動";
            }
            else
            {
                FmStyle = new TChangeStyleForm(gridCash, false);
            }

            DialogResult result = FmStyle.ShowDialog();

            int i;
            if (sender == btnChangeStyleSum)
            {
                GridOIReportSum.Cols.Frozen = 0;
                // Frozen is a count of leading columns, not a set of named columns. For example,
                // with the order account, AccountName, Profit, trader there are three matches, so
                // columns 0 to 2 freeze, including Profit. Indexes 0 to 3 are read, so the grid
                // needs at least four columns.
                for (i = 0; i < 4 ; i++)
                {
                    if (GridOIReportSum.Cols[i].Name == "account" || GridOIReportSum.Cols[i].Name == "AccountName" || GridOIReportSum.Cols[i].Name == "trader" || GridOIReportSum.Cols[i].Name == "TodayProfit")
                    {
                        GridOIReportSum.Cols.Frozen = GridOIReportSum.Cols.Frozen + 1;
                    }
                }
            }
            else if (sender == btnChangeStyle)
            {
                GridOIReport.Cols.Frozen = 0;
                // The same count is taken over the first two columns, so the detail grid freezes
                // zero, one or two leading columns.
                for (i = 0; i < 2; i++)
                {
                    if (GridOIReport.Cols[i].Name == "CommodityFullName" || GridOIReport.Cols[i].Name == "BS")
                    {
                        GridOIReport.Cols.Frozen = GridOIReport.Cols.Frozen + 1;
                    }
                }
            }
            else if (result == DialogResult.OK)
            {
                gridCash.Refresh();
            }

        }

        /// <summary>
        /// 按鈕-下載保證金明細至EXECL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void but_Execel_Click(object sender, EventArgs e)
        {
            // Exports the summary grid under the given report name. Title-bar Button1 does the
            // same.
            SaveGridToCsvFile(GridOIReportSum, "部位保證金報表");
        }

        /// <summary>
        /// The source control is recognised by the type name "C1FlexGrid". For gridCash only the
        /// field-setting item does anything. For the other grids the item text sets up a
        /// TMessagePacket. Symbol and price are always read from GridOIReport's current row, even
        /// when the menu was opened on GridOIReportSum.
        /// </summary>
        public override void OnContactMenuClick(object sender, EventArgs e)
        {
            MenuItem mi_menu = sender as MenuItem;
            ContextMenu cm_menu = mi_menu.GetContextMenu();

            object objSource = cm_menu.SourceControl;

            if (objSource.GetType().Name.Equals("C1FlexGrid"))
            {
                C1FlexGrid grd = ((C1FlexGrid)objSource);
                if (grd.Name == "gridCash")       // 科目
                {
                    switch (mi_menu.Text)
                    {
                        case "欄位設定":
                            // btnChangeStyle2 is neither report-grid button, so
                            // btnChangeStyle_Click edits gridCash.
                            btnChangeStyle_Click(btnChangeStyle2, null);
                            return;

                    }
                }
                else
                {
                    TMessagePacket newData = new TMessagePacket();

                    switch (mi_menu.Text)
                    {
                        // Buy and sell only set the side. The close action also fills group,
                        // account and trader, and uses a market order for the full lot count of
                        // the selected row.
                        case "我要買":
                            newData.Status = "Order";
                            newData.Type = "B";
                            break;
                        case "我要賣":
                            newData.Status = "Order";
                            newData.Type = "S";
                            break;
                        case "我要平倉":
                            newData.Group = (string)ucGroupAccount2.combo_Group.SelectedValue;
                            newData.Account = GridOIReport[GridOIReport.Row, "Account"].ToString();
                            newData.Sales = GridOIReport[GridOIReport.Row, "Trader"].ToString();
                            newData.Status = "Market";
                            // Closing takes the opposite side of the held position: a bought ("B")
                            // position is closed with "S", and anything else with "B".
                            if (GridOIReport[GridOIReport.Row, "BS"].ToString() == "B")
                                newData.Type = "S";
                            else
                                newData.Type = "B";
                            newData.Count = GridOIReport[GridOIReport.Row, "Lots"].ToString();
                            break;
                        case "五檔報價":
                            newData.Status = "FiveQuote";
                            newData.FormID = "74041";
                            break;
                        case "即時走勢圖":
                            newData.Status = "TSQuote";
                            newData.FormID = "7405";
                            break;
                        case "欄位設定":
                            // Field settings open the style dialog for the grid the menu came
                            // from, then return without building a packet or calling the base
                            // handler.
                            switch (grd.Name)
                            {
                                case "GridOIReport":
                                    btnChangeStyle_Click(btnChangeStyle, null);
                                    return;
                                case "GridOIReportSum":
                                    btnChangeStyle_Click(btnChangeStyleSum, null);
                                    return;
                                default:
                                    return;
                            }
                    }
                    // Any menu text not matched above still reaches this point, so a packet with
                    // only symbol and price is filled and opened.
                    newData.Symbol = GridOIReport[GridOIReport.Row, "Symbol"].ToString();
                    newData.Price = GridOIReport[GridOIReport.Row, "Price"].ToString();
                    // FillPacketBySymbol completes the packet from the symbol before frmMain opens
                    // the form given by Status or FormID.
                    lib.FillPacketBySymbol(newData);
                    Global.frmMain.OpenForm(newData);
                }
            }

            // The base handler runs for non-grid sources, for unmatched gridCash items, and after
            // a packet form has been opened.
            base.OnContactMenuClick(sender, e);
        }
        /// <summary>
        /// 按鈕-下載至EXECL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void but_Execel2_Click(object sender, EventArgs e)
        {
            SaveGridToCsvFile(GridOIReport, "OI部位報表");
        }

        private void BRIVATIX7303_FormClosed(object sender, FormClosedEventArgs e)
        {
            // On close the view filter is set back to the grand-total row only. The value includes
            // a leading space, which must match the stored account text exactly.
            OIReportSumView.RowFilter = "account=' 總 計'";
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The splitter position is stored as a string setting.
            // tabControl1_SelectedIndexChanged reads it back with a default of 131.
            SetSettingItem("string", "Splitter", splitter1.SplitPosition.ToString(), "false");
        }
        //Init return ITS default value
        public override void TitleBarButton_Default() { SettingInit(true); }

        /// <summary>
        /// Buttons 1 to 6 map in pairs to export and column style for the summary, detail and cash
        /// grids, in the order their labels are set in SettingInit.
        /// </summary>
        public override void TitleBarButton_Button1() { SaveGridToCsvFile(GridOIReportSum, "部位保證金報表"); }
        public override void TitleBarButton_Button2() { btnChangeStyle_Click(btnChangeStyleSum, null); }

        public override void TitleBarButton_Button3() { SaveGridToCsvFile(GridOIReport, "OI部位報表"); }

        public override void TitleBarButton_Button4() { btnChangeStyle_Click(btnChangeStyle, null); }

        public override void TitleBarButton_Button5() { SaveGridToCsvFile(gridCash, "帳務報表"); }
        /// <summary>
        /// Button6 calls btnChangeStyle2_Click, not btnChangeStyle_Click.
        /// </summary>
        public override void TitleBarButton_Button6() { btnChangeStyle2_Click(btnChangeStyle2, null); }




        // 設定refsh值 by user set
        public override void TitleBarButton_SettingChange()
        {

            // The setting is an interval in seconds, and a value of zero or less turns the export
            // off. For example, 60 gives an Interval of 60000 ms. Any old timer is stopped and
            // replaced, and only the new timer gets the Elapsed handler.
            if (this.GetSettingItem<int>("定時產生部位報表") > 0)
            {
                if (CheckTimer != null)
                    CheckTimer.Stop();
                CheckTimer = new System.Timers.Timer();
                // AutoReset is on, but CheckTimer_Elapsed stops and restarts the timer itself, so
                // exports cannot overlap.
                CheckTimer.AutoReset = true;
                CheckTimer.Interval = this.GetSettingItem<int>("定時產生部位報表") * 1000;
                CheckTimer.Elapsed += new ElapsedEventHandler(CheckTimer_Elapsed);
                CheckTimer.Start();
            }
            else
            {
                if (CheckTimer != null)
                    CheckTimer.Stop();
            }
        }
        void CheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread. The timer is stopped
            // first, and the grid export is sent to the UI thread through Invoke.
            CheckTimer.Stop();
            filePath = this.GetSettingItem<string>("產生預設位置");
            if (filePath != "")
            {
                Global.frmMain.Invoke(new MethodInvoker(() =>
                {
                    // Invoke waits for the export to finish, so the restart below happens only
                    // after the file has been written.
                    SaveGridToCsvFileByFilePath(GridOIReport, Path.Combine(filePath, "OI部位報表"));
                }));
            }
            else
            {
                // With no folder set, an error box is shown and the timer stays stopped until the
                // settings change again.
                lib.ShowErrorBox(new object[] { "定時產生在倉部位報表 需要填入 產生預設位置" });
                return;
            }
            CheckTimer.Start();
        }

        //writting filesetting
        private void SettingInit(bool setDefault)
        {
            // When setDefault is true, as from TitleBarButton_Default, every item goes back to its
            // default. The timer interval defaults to 0 (off) and the output folder defaults to
            // empty.
            InitSettingItem("Button1", "保證金報表", "產生", "true", setDefault);
            InitSettingItem("Button2", "保證金欄位", "設定", "true", setDefault);
            InitSettingItem("Button3", "在倉部位報表", "產生", "true", setDefault);
            InitSettingItem("Button4", "在倉部位欄位", "設定", "true", setDefault);
            InitSettingItem("Button5", "國內帳務報表", "產生", "true", setDefault);
            InitSettingItem("Button6", "國內帳務欄位", "設定", "true", setDefault);

            InitSettingItem("Int", "定時產生部位報表", "0", "true", setDefault);
            InitSettingItem("String", "產生預設位置", "", "true", setDefault);
            fontSize1.SettingInit(setDefault);
            fontSize2.SettingInit(setDefault);
        }
        /// <summary>
        /// Tab index 1 is set up only the first time it is shown. chkTWD is hidden unless OMSKind
        /// is "0", gridCash gets font control, and the saved splitter position is restored.
        /// Clearing the flag keeps later tab switches from repeating this.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //第一次切換國內帳務時做字型控制
            if (tabControl1.SelectedIndex == 1 && Is第一次切換到帳務查詢)
            {
                if(Global.OMSKind!="0")
                    chkTWD.Visible=false;
                fontSize2.init(this, new C1FlexGrid[] {gridCash});
                splitter1.SplitPosition = this.GetSettingItem<int>("Splitter", 131);
                Is第一次切換到帳務查詢 = false;
            }
        }

        /// <summary>
        /// 選擇只顯示台幣
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTWD_CheckedChanged(object sender, EventArgs e)
        {
            // Runs the account-selection handler again, so the TWD-only choice takes effect at
            // once.
            combo_Actno_SelectedIndexChanged(ucGroupAccount2, EventArgs.Empty);
        }

        /// <summary>
        /// An empty selected account means all accounts. Index 0 of the combo is the "all" entry
        /// and is skipped. A single account is keyed by its number, and the all-accounts case by
        /// account plus sales_id. The result goes into the htAaccount field, which the completion
        /// handler reads.
        /// </summary>
        public void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                string branch = "";
                System.Collections.Generic.Dictionary<String, AccountDetail> htAaccount = new System.Collections.Generic.Dictionary<string, AccountDetail>();
                string account = ucGroupAccount2.combo_Actno.SelectedValue.ToString();
                if (account != "")
                {
                    //查單一帳號
                    branch = BRIVATIXOrderLib.AcnoGetBranch(account);
                    AccountDetail aAccounts = new AccountDetail();
                    aAccounts.brach = branch;
                    aAccounts.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(account);
                    aAccounts.account = account;
                    // The sub-account is the sales_id of the selected combo row.
                    aAccounts.subAccount = ((System.Data.DataRowView)(ucGroupAccount2.combo_Actno.Items[ucGroupAccount2.combo_Actno.SelectedIndex]))["sales_id"].ToString();
                    if (!htAaccount.ContainsKey(account)) htAaccount.Add(account, aAccounts);
                }
                else
                {
                    //查多筆 by 分公司
                    for (int i = 1; i <= ucGroupAccount2.combo_Actno.Items.Count - 1; i++)//排除全部
                    {
                        account = ((System.Data.DataRowView)(ucGroupAccount2.combo_Actno.Items[i]))["account"].ToString();
                        branch = BRIVATIXOrderLib.AcnoGetBranch(account);

                        if (!htAaccount.ContainsKey(((System.Data.DataRowView)(ucGroupAccount2.combo_Actno.Items[i]))["account"].ToString()+((System.Data.DataRowView)(ucGroupAccount2.combo_Actno.Items[i]))["account"].ToString()))
                        {
                            AccountDetail aAccounts = new AccountDetail();
                            aAccounts.account = account;
                            aAccounts.brach = branch;
                            aAccounts.branch_full = BRIVATIXOrderLib.AcnoGetBranchFull(account);
                            aAccounts.subAccount = ((System.Data.DataRowView)(ucGroupAccount2.combo_Actno.Items[i]))["sales_id"].ToString();
                            // Keying on account plus sales_id keeps one account listed once per
                            // sales id. For example, "A1" with "S9" gives the key "A1S9".
                            if (!htAaccount.ContainsKey(aAccounts.account +aAccounts.subAccount)) htAaccount.Add(aAccounts.account+ aAccounts.subAccount, aAccounts);
                        }
                    }
                }
                this.htAaccount = htAaccount;
                // The back-office query runs only when at least one account was collected.
                if (htAaccount.Count > 0) mm查凌群後台_客戶財務查詢();
                ucGroupAccount2.Focus();

            }
            catch (Exception oe)
            {
                MessageBox.Show(oe.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// The handler detaches itself first, so each query gets exactly one callback. An error or
        /// a null result turns the query button back on and stops here. The result table is then
        /// extended with computed columns, joined with the summary dataset, and shown.
        /// </summary>
        private void brivatixWs_SybaseQuery_Cps_custCompleted_Polaris(object sender, BRIVATIX.BRIVATIXWebReference.SybaseQuery_Cps_custCompletedEventArgs e)
        {
            BRIVATIXWebService webService = (BRIVATIXWebService)sender;
            webService.SybaseQuery_Cps_custCompleted -= new SybaseQuery_Cps_custCompletedEventHandler(brivatixWs_SybaseQuery_Cps_custCompleted_Polaris);

            if (e.Error != null) { butQuery.Enabled = true; MessageBox.Show(e.Error.Message); return; }
            if (e.Result == null) { butQuery.Enabled = true; return; }

            dts = e.Result;

            // The mid-office check runs only when the server flag is set for the current trader.
            // It reads the same htAaccount collected by btnQuery_Click.
            if (ByServer.IsExist("lib", "中台檢核", Global.Trader.Key))
                Global.edsQuery.mm查中台(htAaccount, dts.Tables[0]);

            try
            {
                // The account_name column marks a table that has already been extended, so the
                // nine computed columns are added only once.
                if (dts.Tables[0].Columns.IndexOf("account_name") < 0)
                {
                    dts.Tables[0].Columns.Add("account_name", typeof(string));
                    dts.Tables[0].Columns.Add("Deposit", typeof(int));
                    dts.Tables[0].Columns.Add("Contract", typeof(int));
                    dts.Tables[0].Columns.Add("TodayProfit", typeof(double));
                    dts.Tables[0].Columns.Add("TodayProfit%", typeof(double));
                    dts.Tables[0].Columns.Add("TotalProfit", typeof(double));
                    dts.Tables[0].Columns.Add("TotalProfit%", typeof(double));
                    dts.Tables[0].Columns.Add("rtn_equity_mm", typeof(double));
                    dts.Tables[0].Columns.Add("exrate", typeof(double));
                }

                if (Global.DsOIReportSum == null) DataSetSum.CreateDataSetOIReportSum();

                DataRow drOIReportSum = null;
                DataRow drAccount = null;
                bool isCash = false;
                double total_premium = 0;
                bool sub_flag = false;

                foreach (DataRow dr in dts.Tables[0].Rows)
                {
                    // The account is looked up by the pair of account and da_ae. Its display name
                    // is the Display text up to the last hyphen, so "123 Name-X" becomes "123
                    // Name".
                    drAccount = Global.DsAccount.Tables[0].Rows.Find(new object[] { dr["rtn_account"], dr["rtn_da_ae"] });
                    if (drAccount != null)
                    {
                        dr["account_name"] = drAccount["Display"].ToString().Substring(0,drAccount["Display"].ToString().LastIndexOf("-"));
                        sub_flag = drAccount["sub_flag"].ToString().Trim() == "Y" ? true : false;
                    }

                    // Only TWD rows are joined with the summary dataset. Other currencies get only
                    // the margin and risk figures below.
                    if (dr["rtn_currency"].ToString() == "TWD")
                    {
                        drOIReportSum = Global.DsOIReportSum.Tables[0].Rows.Find(new object[] { dr["rtn_account"], dr["rtn_da_ae"] });
                        if (drOIReportSum != null)
                        {
                            //後台沒有自已小計的部分，在不需要重覆的部分會先做扣掉
                            if (Convert.ToInt32(drOIReportSum["other_comm_exp"]) != 0)
                                dr["commission"] = Convert.ToInt32(dr["commission"]) - Convert.ToInt32(drOIReportSum["other_comm_exp"]);
                            // TodayProfit = equity + other commission - withdrawal - previous
                            // account value. For example, 1,000,000 + 500 - 0 - 950,000 gives
                            // 50,500. Sub-accounts whose summary trader is "0000" get 0 instead.
                            if (sub_flag && drOIReportSum["trader"].ToString().Trim() == "0000")
                                dr["TodayProfit"] = 0;
                            else
                                dr["TodayProfit"] = Convert.ToDouble(dr["equit_float_premium"]) + Convert.ToInt32(drOIReportSum["other_comm_exp"]) - Convert.ToDouble(dr["withdrawal"]) - Convert.ToDouble(drOIReportSum["prev_account_value"]);
                            total_premium += Convert.ToDouble(dr["equit_float_premium"]);
                            if ((int)drOIReportSum["Contract"] > 0)
                            {
                                isCash = true;
                                dr["Deposit"] = (int)drOIReportSum["Deposit"];
                                dr["Contract"] = (int)drOIReportSum["Contract"];
                                // The Contract > 0 check keeps the percentages from dividing by
                                // zero. For example, a TodayProfit of 50,500 on a 200,000 contract
                                // gives 25.25. TotalProfit = equity + Deposit - Contract.
                                dr["TodayProfit%"] = Convert.ToDouble(dr["TodayProfit"]) * 100 / (int)drOIReportSum["Contract"];
                                dr["TotalProfit"] = Convert.ToDouble(dr["equit_float_premium"]) + (int)drOIReportSum["Deposit"] - (int)drOIReportSum["Contract"];
                                dr["TotalProfit%"] = Convert.ToDouble(dr["TotalProfit"]) * 100 / (int)drOIReportSum["Contract"];
                            }
                            // The withdrawal is copied into the summary row as money_flow, and
                            // then UpdateSum recomputes that account and trader's summary.
                            drOIReportSum["money_flow"] = dr["withdrawal"];
                            OIReport.UpdateSum(drOIReportSum["account"].ToString(), drOIReportSum["trader"].ToString(), false, false);
                        }
                    }
                    // Every row, whatever its currency, gets equity minus maintenance margin and a
                    // risk rate. Risk = equity / (im + float premium + supplement) × 100. For
                    // example, 300,000 / (100,000 + 50,000 + 0) gives 200. The rate is set to 0
                    // when im plus supplement is at most zero.
                    dr["rtn_equity_mm"] = Convert.ToDouble(dr["rtn_equity"]) - Convert.ToDouble(dr["mm"]);
                    if (Convert.ToDouble(dr["im"]) + (double)dr["rtn_supplement_mrg"] <= 0)
                        dr["all_risk_rate"] = 0;
                    else
                        dr["all_risk_rate"] = (double)dr["equit_float_premium"] / ((double)dr["im"] + (double)dr["rtn_float_premium"] + (double)dr["rtn_supplement_mrg"]) * 100;
                }
                // The label shows the TWD equity summed over matched summary rows, with thousands
                // separators: 1234567 is shown as "1,234,567".
                lblTotalPremiumValue.Text =  String.Format("{0:0,0}", total_premium); 
                // The largest TWD equity, rounded to a whole number, goes to the quantity check.
                DataRow[] drTWD = dts.Tables[0].Select("rtn_currency = 'TWD'", "equit_float_premium DESC");
                if (drTWD.Length > 0)
                    DataSetSum.UpdateQtyCheck(Convert.ToInt64(drTWD[0]["equit_float_premium"]));
                ShowGrid(isCash);
                // Verification info is updated on a pool thread, and any exception there is
                // swallowed so it cannot stop the handler.
                ThreadPool.QueueUserWorkItem(o =>     //更新單檔統計  
                {
                    try
                    {
                        UpdateVerifyInfoPolaris();
                    }
                    catch { }
                }, "");

            }
            catch (Exception oe)
            {
                MessageBox.Show(oe.Message.ToString());
            }

            // Turns the query button back on even when a row fails. The early returns for an
            // error or a null result turn it back on as well.
            butQuery.Enabled = true;
        }
    }
}
