/*
 * Edits one parent-order row in the shared CDWizardList.cdList table and mirrors its settings into
 * a CDInfo2 object kept in CDWizardList.CDInfoItem and CDWizardList.dic_is觸發 under the same SNID.
 * The constructor binds the symbol and account selector and hooks the host form's closing and the
 * list's DataRowChange event. Load then either reads an existing row by SNID (SetData, then
 * GetData) or adds a blank one (newRow). GetData checks the controls and writes both Info and dr;
 * btnSave_Click and btnExec_Click build on it, and running sets Doing and Status and starts the
 * list's timer1. DR_Changed refreshes this panel when the list reports a change to this row's
 * SNID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using BRIVATIX.UserControls;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX
{
    /// <summary>
    /// Lives inside the form f passed to the constructor, while frm72052 is a separate window that
    /// this panel moves, resizes, shows and hides.
    /// </summary>
    public class CDWizard3 : UserControl
    {
        /// <summary>
        /// Setting object whose frm holds the list ID, quantity, side and account fields that this
        /// panel reads and writes.
        /// </summary>
        WizardSetting s;
        /// <summary>
        /// The one settings object for this row; the same instance is stored in
        /// CDWizardList.CDInfoItem, so the list and this panel work on one object.
        /// </summary>
        public CDInfo2 Info;
        public Form frm;
        /// <summary>
        /// Set to true only when Load found an existing row for the SNID.
        /// </summary>
        public Boolean isEdit;
        public BRIVATIX72052 frm72052;

        /// <summary>
        /// The cdList row this panel edits; it stays null until Load runs, and GetData, the closing
        /// handler and DR_Changed all read it.
        /// </summary>
        DataRow dr;
        private RegistrySymbolHelper symbolHelperA = new RegistrySymbolHelper();
        
        /// <summary>
        /// Order matters: the selector must hold a Packet before the title is built from
        /// s.Packet.Symbol, and frm72052 must be resolved before its TopMost is copied to the host
        /// form.
        /// </summary>
        public CDWizard3(WizardSetting setting, string grp, string acnt, string sales, Form f)
        {
            InitializeComponent();

            s = setting;
            // Precondition: s.frm must sit two parents below an BRIVATIX72052, or this cast throws
            // InvalidCastException.
            frm72052 = (BRIVATIX72052)s.frm.Parent.Parent;
            // With no Packet this is a new order: the selector's picker is run at once to choose a
            // symbol, then its button is hidden so the symbol cannot change afterwards.
            if (s.Packet==null)
            {
                Logger.TraceLogFlush("[CD單][建構新CD]");
                (accoutCommoditySelect1).picSetSymbol_Click(null, null);
                s.Packet = (accoutCommoditySelect1).Packet;
                (accoutCommoditySelect1).picSetSymbol.Visible = false; //Botton,  Visible = false
                frm72052.SetSymbol(s.Packet);
                // Moves frm72052 right by the host form's width so the two windows sit side by
                // side.
                frm72052.Left += f.Width;
            }
            else
            {
                // An existing order loads its symbol and account into the selector, then locks the
                // selector and the buy/sell group, so those fields cannot be edited.
                Logger.TraceLogFlush("[CD單][建構舊CD]");
                (accoutCommoditySelect1).SetSymbol(s.Packet);
                (accoutCommoditySelect1).UcGroupAccount.SetAccount(grp, acnt, sales);
                (accoutCommoditySelect1).picSetSymbol.Visible = false;
                (accoutCommoditySelect1).Enabled = false;
                this.groupBox1.Enabled = false;
            }
            // frm is assigned only here, after the branches above, so the closing handler and
            // message boxes use this host form.
            frm = f;
            frm.FormClosing += CDWizard2_FormClosing;
            frm.TopMost = frm72052.TopMost;
            lb_sn.Text = s.frm.ManualOrderListID;

            frm.Text = string.Format("CD Symbol: {0}, Acnt:{1} {2} {3}",s.Packet.Symbol,grp,acnt,sales);

            // Creates the list window only when it is missing or disposed; InitCDList runs in both
            // cases.
            if (Global.frmMain.Frm7224CD == null || Global.frmMain.Frm7224CD.IsDisposed)
            {
                Logger.TraceLogFlush("[CD單][開啟母單清單!!!]");
                Global.frmMain.Frm7224CD = new CDWizardList();
                Global.frmMain.Frm7224CD.SetFormsTab(Global.frmMain.FFormsTab);
                Global.frmMain.Frm7224CD.Owner = Global.frmMain;
            }
            Global.frmMain.Frm7224CD.InitCDList();
            // DataRowChange is static, so this panel stays subscribed until the closing handler
            // removes DR_Changed.
            CDWizardList.DataRowChange += DR_Changed;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted DataTable filter literal,
        /// e.g. AB'1 becomes AB''1; null is returned as null.
        /// </summary>
        private static string EscapeFilter(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Manual-order windows, and windows closed by the system rather than the user, unsubscribe
        /// and drop their row if it never got an account; a user closing a non-manual window only
        /// closes frm72052 here.
        /// </summary>
        private void CDWizard2_FormClosing(object sender, FormClosingEventArgs e)
        {
            Logger.TraceLogFlush("[CD單][關閉]");
            if (frm72052.isManualOrder)
            {
                CDWizardList.DataRowChange -= DR_Changed;
                // An empty Account means GetData never got past its first checks for this row,
                // since GetData writes Account as account-dash-salesid and that is at least "-".
                if (dr.RowState != DataRowState.Detached &&
                    dr.RowState != DataRowState.Deleted &&
                    dr["Account"].ToString() == string.Empty)
                {
                    // Both dictionaries are cleaned by SNID before dr.Delete, because a deleted
                    // row's values can no longer be read.
                    if (CDWizardList.CDInfoItem.ContainsKey(dr["SNID"].ToString()))
                    {
                        CDWizardList.CDInfoItem.Remove(dr["SNID"].ToString());
                    }
                    if (CDWizardList.dic_is觸發.ContainsKey(dr["SNID"].ToString()))
                    {
                        CDWizardList.dic_is觸發.Remove(dr["SNID"].ToString());
                    }
                    dr.Delete();
                }
            }
            else
            {
                // Closing frm72052 here ties the two windows together when the user shuts the host
                // form.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    frm72052.Close();
                }
                else
                {
                    CDWizardList.DataRowChange -= DR_Changed;
                    if (dr.RowState != DataRowState.Detached &&
                        dr.RowState != DataRowState.Deleted &&
                        dr["Account"].ToString() == string.Empty)
                    {
                        if (CDWizardList.CDInfoItem.ContainsKey(dr["SNID"].ToString()))
                        {
                            CDWizardList.CDInfoItem.Remove(dr["SNID"].ToString());
                        }
                        if (CDWizardList.dic_is觸發.ContainsKey(dr["SNID"].ToString()))
                        {
                            CDWizardList.dic_is觸發.Remove(dr["SNID"].ToString());
                        }
                        dr.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the row by the list ID from s.frm; a match means editing, no match means a new
        /// blank row.
        /// </summary>
        private void CDWizard3_Load(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[CD單][開啟視窗]");
            Info = new CDInfo2();
            if (CDWizardList.cdList.Select("SNID='" + EscapeFilter(s.frm.ManualOrderListID) + "'").Length > 0)
            {
                Logger.TraceLogFlush("[CD單][開啟視窗][讀取舊資料]");
                // The same filter is run a second time to take the first match; SNID values are
                // expected to be unique in cdList.
                dr = CDWizardList.cdList.Select("SNID='" + EscapeFilter(s.frm.ManualOrderListID) + "'")[0];
                // SetData fills the controls from dr, then GetData reads them back, so Info is
                // rebuilt from the stored row before anything else uses it.
                SetData();
                GetData();
                frm72052.miniTradePlus1.ManualOrderAccount = (accoutCommoditySelect1).UcGroupAccount.Account;
                frm72052.miniTradePlus1.ManualOrderSalesid = (accoutCommoditySelect1).UcGroupAccount.SalesID;
                frm72052.miniTradePlus1.ManualOrderGroup = (accoutCommoditySelect1).UcGroupAccount.Group;
                // Finds the branch for the account and sales ID pair; with no match,
                // ManualOrderBranch keeps its previous value.
                DataView dv_account = new DataView(Global.DsAccount.Tables[0], "account ='" + EscapeFilter(frm72052.miniTradePlus1.ManualOrderAccount) + "' and sales_id='" + EscapeFilter(frm72052.miniTradePlus1.ManualOrderSalesid) + "'", "", DataViewRowState.CurrentRows);
                if (dv_account.Count > 0)
                {
                    frm72052.miniTradePlus1.ManualOrderBranch = dv_account[0]["branch"].ToString();
                }
                frm72052.miniTradePlus1.ChangeAccount();
                // Column value "B" maps to side "1"; anything else maps to "2".
                frm72052.miniTradePlus1.ManualSide = dr["BS"].ToString() == "B" ? "1" : "2";
                frm72052.miniTradePlus1.ManualOrderQty = lib.ConvertSafe<int>(dr["TotalLot"].ToString());
                frm72052.miniTradePlus1.ManualCumQty = lib.ConvertSafe<int>(dr["TrdCount"].ToString());
                // A "_limitPriceType" of "0" means the upper limit, matching GetData, which writes
                // 0 when rbnUp is checked; "_limitSendPrice" "0" likewise means the checkbox was
                // ticked.
                frm72052.miniTradePlus1.ManualIsOver = dr["_limitPriceType"].ToString() == "0" ? true : false;
                frm72052.miniTradePlus1.ManualPriceLimit = dr["_limitPrice"].ToString();
                frm72052.miniTradePlus1.ManualIsSendbyPrcLimit = dr["_limitSendPrice"].ToString() == "0" ? true : false;
                frm72052.btnBuyMarket.Enabled = frm72052.btnSellMarket.Enabled = frm72052.miniTradePlus1.Enabled = true;
                UpdateLastLot();
                isEdit = true;
            }
            else
            {
                Logger.TraceLogFlush("[CD單][開啟視窗][建立新資料]");
                // Trading buttons stay disabled for a new row until a save enables them again.
                frm72052.btnBuyMarket.Enabled = frm72052.btnSellMarket.Enabled = frm72052.miniTradePlus1.Enabled = false;
                newRow();
                // A new CD order keeps frm72052 hidden; btnSave_Click shows it beside the host
                // form after the first successful save.
                if (frm72052.isCDOrder)
                {
                    frm72052.Hide();
                }
                // Called with null arguments only to fill default start and end times.
                btnNow_Click(null, null);
            }

            // A manual order takes its total and side from s.frm and locks them, and it hides Save
            // and Delete, so only Exec and the trading buttons remain.
            if (!frm72052.isCDOrder)
            {
                Logger.TraceLogFlush("[CD單][開啟視窗]:MO");
                tbxTotalLot.Text = s.frm.ManualOrderQty.ToString();
                if (s.frm.ManualSide == "1")
                {
                    rbnBuy.Checked = true;
                }

                if (s.frm.ManualSide == "2")
                {
                    rbnSell.Checked = true;
                }
                tbxTotalLot.Enabled = false;
                btnDel.Visible = false;
                btnSave.Visible = false;
                frm72052.btnBuyMarket.Enabled = frm72052.btnSellMarket.Enabled = frm72052.miniTradePlus1.Enabled = true;
            }
            else
            {
                Logger.TraceLogFlush("[CD單][開啟視窗]:CD");
            }

            // A null sender keeps tbxPrice's text, so a price restored by SetData survives; the
            // second call aligns the limit direction with the side.
            rbnPrice_CheckedChanged(null, null);
            rbnBuySell_CheckedChanged(null, null);
            frm72052.Height = frm.Height;
        }

        /// <summary>
        /// 試算。
        /// </summary>
        private void btnCalc_Click(object sender, EventArgs e)
        {
            // GetData must succeed first because CaleMemo works on the Info fields GetData fills.
            if (GetData()==true)
            {
                Info.CaleMemo(false);
                btnCalc.Text = "試算(" + Info.memo + ")";
            }
        }

        /// <summary>
        /// The start is one minute ahead and the end one minute after that, with seconds zeroed and
        /// no day offset; e.g. at 09:15:42 this gives 09:16:00 to 09:17:00, and at 23:59:30 the
        /// hour wraps to 00:00:00 to 00:01:00.
        /// </summary>
        private void btnNow_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[CD單][按現]");
            DateTime dtNow = DateTime.Now;
            dtNow = dtNow.AddMinutes(1);
            txtTimeMinHH.Text = dtNow.ToString("HH");
            txtTimeMinmm.Text = dtNow.ToString("mm");
            txtTimeMinss.Text = "00";
            dtNow = dtNow.AddMinutes(1);
            txtDateMaxDD.Text = "00";
            txtTimeMaxHH.Text = dtNow.ToString("HH");
            txtTimeMaxmm.Text = dtNow.ToString("mm");
            txtTimeMaxss.Text = "00";
        }

        /// <summary>
        /// Convert.ToDateTime on a time-only string gives today's date, so the start and end are
        /// compared as today plus the day offset in txtDateMaxDD.
        /// </summary>
        private void btnPlusBegin_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[CD單][按開始+1]");
            DateTime dtBegin = Convert.ToDateTime(txtTimeMinHH.Text + ":" + txtTimeMinmm.Text + ":" + txtTimeMinss.Text);
            dtBegin = dtBegin.AddMinutes(1);
            txtTimeMinHH.Text = dtBegin.ToString("HH");
            txtTimeMinmm.Text = dtBegin.ToString("mm");
            txtTimeMinss.Text = "00";

            DateTime dtEnd = Convert.ToDateTime(txtTimeMaxHH.Text + ":" + txtTimeMaxmm.Text + ":" + txtTimeMaxss.Text);
            int daysPlus;
            if (int.TryParse(txtDateMaxDD.Text, out daysPlus) && (daysPlus > 0))
            {
                dtEnd = dtEnd.AddDays(daysPlus);
            }

            // Keeps the end after the start: e.g. start 10:05 and end 10:06 with offset 0 become
            // start 10:06, which equals the end, so the end moves to 10:07.
            if (dtBegin >= dtEnd)
            {
                dtBegin = dtBegin.AddMinutes(1);
                txtTimeMaxHH.Text = dtBegin.ToString("HH");
                txtTimeMaxmm.Text = dtBegin.ToString("mm");
                txtTimeMaxss.Text = "00";
            }
        }
        /// <summary>
        /// Moves the end one minute later; the seconds field is reset to 00.
        /// </summary>
        private void btnPlusEnd_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[CD單][按結束+1]");
            DateTime dt = Convert.ToDateTime(txtTimeMaxHH.Text + ":" + txtTimeMaxmm.Text + ":" + txtTimeMaxss.Text);
            dt = dt.AddMinutes(1);
            int daysPlus;
            if (int.TryParse(txtDateMaxDD.Text, out daysPlus) && (daysPlus > 0))
            {
                dt = dt.AddDays(daysPlus);
            }
            txtTimeMaxHH.Text = dt.ToString("HH");
            txtTimeMaxmm.Text = dt.ToString("mm");
            txtTimeMaxss.Text = "00";
        }

        /// <summary>
        /// Reuses a live list window and only brings it forward; a missing or disposed one is
        /// rebuilt and made owned by the main form.
        /// </summary>
        private void btnSNList_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[CD單][按母單清單]");
            if (Global.frmMain.Frm7224CD == null || Global.frmMain.Frm7224CD.IsDisposed)
            {
                Global.frmMain.Frm7224CD = new CDWizardList();
                Global.frmMain.Frm7224CD.SetFormsTab(Global.frmMain.FFormsTab);
                Global.frmMain.Frm7224CD.Show();
                Global.frmMain.Frm7224CD.TopLevel = true;
                Global.frmMain.Frm7224CD.Owner = Global.frmMain;
            }
            else
            {
                Global.frmMain.Frm7224CD.Show();
                Global.frmMain.Frm7224CD.Focus();
            }
        }

        public void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Logger.TraceLogFlush("[CD單][按儲存]");
                // GetData below rejects the same case for non-CD orders and returns false, so the
                // save stops there.
                if (!frm72052.isCDOrder && (accoutCommoditySelect1).UcGroupAccount.Account == string.Empty)
                {
                    lib.ShowErrorBox("請選擇一個帳號");
                }
                if (GetData()==true)
                {
                    #region If SaveAll don't refresh

                    // An empty account on a CD order fans the order out: one extra row for each
                    // non-blank account in the account combo, each copying dr's settings with
                    // zeroed counters.
                    if ((accoutCommoditySelect1).UcGroupAccount.Account == string.Empty)
                    {
                        // Asks for one ID per combo item plus the group ID in slot 0, so i can
                        // never run past the list even when blank items are skipped.
                        List<string> snids = GenSNIDGroup((accoutCommoditySelect1).UcGroupAccount.combo_Actno.Items.Count);
                        // i grows only for rows actually added; e.g. items "", A1 and A2 give A1
                        // the ID ending in 0 and A2 the ID ending in 1, both with GSNID set to the
                        // bare group ID.
                        int i = 1;
                        foreach (DataRowView row in (accoutCommoditySelect1).UcGroupAccount.combo_Actno.Items)
                        {
                            if (row["account"].ToString() == string.Empty) continue;
                            DataRow newRow = CDWizardList.cdList.NewRow();
                            newRow["Doing"] = false;
                            newRow["Del"] = "刪";
                            newRow["Account"] = row["account"];
                            newRow["BS"] = dr["BS"];
                            newRow["Symbol"] = (accoutCommoditySelect1).Packet.Symbol;
                            newRow["SymbolFullname"] = (accoutCommoditySelect1).Packet.中文名稱;
                            newRow["OrderType"] = dr["OrderType"];
                            newRow["PriceLimit"] = dr["PriceLimit"];
                            newRow["StartTime"] = dr["StartTime"];
                            newRow["EndTime"] = dr["EndTime"];
                            newRow["Memo"] = dr["Memo"];
                            newRow["TotalLot"] = 0;
                            newRow["SendedLot"] = 0;
                            newRow["LastLot"] = 0;
                            newRow["TrdCount"] = 0;
                            newRow["TrdPrice"] = 0;
                            newRow["TrdPriceAvg"] = 0d;
                            newRow["TrdCount2"] = 0;
                            newRow["TrdPrice2"] = 0;
                            newRow["TrdPriceAvg2"] = 0d;
                            newRow["Balance"] = 0;
                            newRow["Group"] = (accoutCommoditySelect1).UcGroupAccount.Group;
                            newRow["SNID"] = snids[i];
                            newRow["GSNID"] = snids[0];
                            newRow["Status"] = 0;
                            newRow["_M"] = 0;
                            newRow["_isMO"] = !frm72052.isCDOrder;
                            newRow["CDate"] = DateTime.Now;
                            newRow["Creator"] = Global.Trader.Id;
                            newRow["Executor"] = Global.Trader.Id;
                            newRow["_canSend"] = true;
                            newRow["_x"] = "";
                            newRow["_y"] = "";
                            CDWizardList.cdList.Rows.Add(newRow);
                            // Every fan-out row shares this same Info instance; Add throws on a
                            // duplicate SNID, which the catch below reports as a failed save.
                            CDWizardList.CDInfoItem.Add(snids[i], Info);   //!!!!!!!Add!!!!!!!
                            CDWizardList.dic_is觸發.Add(snids[i], null);    //!!!!!!!Add!!!!!!!
                            i++;
                        }
                    }
                    #endregion
                    #region Save

                    Logger.TraceLog("[CD單][儲存確認]OK");
                    Info.isOK = true;
                    (accoutCommoditySelect1).Enabled = false;
                    this.groupBox1.Enabled = false;

                    dr["Group"] = Info.Group;
                    // Stored as account, dash, sales ID; SetData splits on the dash to restore
                    // both parts.
                    dr["Account"] = Info.Account + "-" + Info.Saleid;
                    dr["SNID"] = Info.SN;
                    frm.Text = string.Format("CD Symbol: {0}, Acnt:{1} {2} {3}", s.Packet.Symbol, Info.Group, Info.Account, Info.Saleid);
                    if (Info.BS == Order.YOrder.SideEnum.買)
                    {
                        dr["BS"] = "B";
                    }
                    else
                    {
                        dr["BS"] = "S";
                    }
                    dr["Symbol"] = Info.Packet.Symbol;
                    if (Info.xx指定價格 == "")
                    {
                        // The tick offset carries an explicit plus for zero and above: SendTick 2
                        // gives 成交價+2, 0 gives 成交價+0 and -1 gives 成交價-1.
                        dr["OrderType"] = Info.SendKind == Order.YOrder.LimitEnum.限價 ?
                        ("成交價" + (Info.SendTick > -1 ? "+" : "") + Info.SendTick.ToString()) : "市價";
                    }
                    else
                    {
                        dr["OrderType"] = Info.xx指定價格;
                    }
                    // A zero limit is shown as 0 with its direction only when the CP flag is 'Y'
                    // and the box has text; otherwise the column is blank.
                    if (Info.PriceLimit == 0)
                    {
                        if (Info.Packet.CP=='Y' && this.tbxLimitPrice.TextLength>0)
                        {
                        dr["PriceLimit"] = "0" +(Info.IsOver ? "以上" : "以下");
                    }
                        else
                        {
                            dr["PriceLimit"] ="";
                        }
                    }
                    else
                    {
                        dr["PriceLimit"] = Info.PriceLimit + (Info.IsOver ? "以上" : "以下");
                    }
                    // Time mode shows clock times, while touch mode shows the trigger price and
                    // the run length in seconds.
                    if (Info.isStartByTime == true)
                    {
                        dr["StartTime"] = Info.StartTime.ToString("HH:mm:ss");
                        dr["EndTime"] = Info.EndTime.ToString("HH:mm:ss");
                    }
                    else
                    {
                        dr["StartTime"] = "觸" + Info.StartPrice.ToString();
                        dr["EndTime"] = "執" + Info.RunSec + "秒";
                    }
                    Info.CaleMemo(false);
                    dr["Memo"] = Info.memo;
                    btnCalc.Text = "試算(" + Info.memo + ")";
                    dr["TotalLot"] = Info.TotalLot;
                    dr["LastLot"] = Info.LastLot;
                    // Balance is TotalLot minus TrdCount, e.g. 10 total with 4 traded gives 6;
                    // Int32.Parse throws on non-integer text, which lands in the catch.
                    dr["Balance"] = Info.TotalLot - Int32.Parse(dr["TrdCount"].ToString());
                    frm72052.miniTradePlus1.ManualOrderAccount = Info.Account;
                    frm72052.miniTradePlus1.ManualOrderSalesid = Info.Saleid;
                    frm72052.miniTradePlus1.ManualOrderGroup = Info.Group;
                    DataView dv_account = new DataView(Global.DsAccount.Tables[0], "account ='" + EscapeFilter(frm72052.miniTradePlus1.ManualOrderAccount) + "' and sales_id='" + EscapeFilter(frm72052.miniTradePlus1.ManualOrderSalesid) + "'", "", DataViewRowState.CurrentRows);
                    if (dv_account.Count > 0)
                    {
                        frm72052.miniTradePlus1.ManualOrderBranch = dv_account[0]["branch"].ToString();
                    }
                    // ChangeAccount runs after the account, sales ID, group and branch are set, so
                    // it works on the new values.
                    frm72052.miniTradePlus1.ChangeAccount();//營業員變更
                    frm72052.miniTradePlus1.ManualSide = dr["BS"].ToString() == "B" ? "1" : "2";
                    frm72052.miniTradePlus1.ManualIsOver = dr["_limitPriceType"].ToString() == "0" ? true : false;
                    frm72052.miniTradePlus1.ManualPriceLimit = dr["_limitPrice"].ToString();
                    frm72052.miniTradePlus1.ManualIsSendbyPrcLimit = dr["_limitSendPrice"].ToString() == "0" ? true : false;
                    frm72052.miniTradePlus1.ManualCumQty = lib.ConvertSafe<int>(dr["TrdCount"].ToString());
                    frm72052.miniTradePlus1.ManualOrderQty = lib.ConvertSafe<int>(Info.TotalLot);
                    frm72052.btnBuyMarket.Enabled = frm72052.btnSellMarket.Enabled = frm72052.miniTradePlus1.Enabled = true;
                    // Persists the whole list after the row is updated.
                    Global.frmMain.Frm7224CD.SaveSetting();
                    Logger.TraceLog(string.Format("[CD單][儲存]Params:{0} {1} {2} / {3} / {4} {5} {6} / {7} {8}", Info.Account, Info.Saleid, Info.Group, frm72052.miniTradePlus1.ManualSide, frm72052.miniTradePlus1.ManualIsOver, frm72052.miniTradePlus1.ManualPriceLimit, frm72052.miniTradePlus1.ManualIsSendbyPrcLimit, frm72052.miniTradePlus1.ManualCumQty, frm72052.miniTradePlus1.ManualOrderQty));
                    #endregion
                }
                // Shows frm72052 beside the host form only after a successful save; before that it
                // stays hidden.
                if (frm72052.Visible == false)
                {
                    frm72052.Location = new Point(frm.Left + frm.Width, frm.Top);
                    if (Info.isOK == true)
                    {
                        frm72052.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // The user is told, and isOK is cleared so btnExec does not run an unsaved row.
                Info.isOK = false;
                lib.ShowErrorBox("儲存失敗 " + ex.Message);
                Logger.TraceLog("[CD單][儲存錯誤]Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// btnExec's caption serves as the state flag: 儲存並執行 means idle and starts a run, while any
        /// other caption cancels one.
        /// </summary>
        private void btnExec_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnExec.Text == "儲存並執行")
                {
                    Logger.TraceLogFlush("[CD單][按儲存並執行]");
                    // Status "2" marks a finished task; the user may reset it to "0" and continue,
                    // or stop here.
                    if (dr["Status"].ToString() == "2") {
                        if (MessageBox.Show(this.frm,
                            "此任務已完成! 是否要繼續執行任務?", "確認視窗",
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            dr["Status"] = "0";
                            Logger.TraceLog("[CD單]任務已完成!選擇繼續執行任務!");
                        }
                        else { return; }
                    }
                    
                    // The save runs first, and a failure there (Info.isOK false) stops execution.
                    btnSave_Click(sender, e);
                    if (Info.isOK == false)
                    {
                        return;
                    }
                    // One second of grace after EndTime is allowed before the run is refused.
                    if (Info.isStartByTime && DateTime.Now > Info.EndTime.AddSeconds(1))
                    {
                        lib.ShowErrorBox("已超過執行時間!");
                        Logger.TraceLog(string.Format("[CD單]已超過執行時間!({0})", Info.EndTime.ToString("HHmmss")));
                        return;
                    }
                    if (Info.LastLot <= 0)
                    {
                        lib.ShowErrorBox("已達成目標口數!");
                        Logger.TraceLog(string.Format("[CD單]已達成目標口數!({0}={1}-{2})", Info.LastLot, Info.TotalLot, Info.SendedLot));
                        return;
                    }
                    // Clearing NextTime resets the scheduling state for this run.
                    Info.NextTime = null;
                    Logger.TraceLog("[CD單][執行確認]OK and Run");
                    dr["Doing"] = true;
                    dr["Status"] = 1;
                    // The list's timer1 is started only if it is not already running, so several
                    // panels can share it.
                    if (Global.frmMain.Frm7224CD.timer1.Enabled == false)
                    {
                        Global.frmMain.Frm7224CD.timer1.Enabled = true;
                        Global.frmMain.Frm7224CD.timer1.Start();
                    }
                    ChgState(1);
                }
                else
                {
                    // Cancelling clears Doing only; Status keeps its value.
                    Logger.TraceLogFlush("[CD單][按取消執行]");
                    dr["Doing"] = false;
                    ChgState(0);
                }
            }
            catch (Exception ex)
            {
                ChgState(0);
                Logger.TraceLog("[CD單][執行錯誤]Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Needs a list ID and a full account and sales pair; otherwise it returns without doing
        /// anything.
        /// </summary>
        private void btnOrder_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[CD單][按委成回清單]");
            if (s.frm.ManualOrderListID == string.Empty) return;

            if ((accoutCommoditySelect1).UcGroupAccount.Account == string.Empty ||
                (accoutCommoditySelect1).UcGroupAccount.SalesID == string.Empty)
            {
                return;
            }

            // This local frm is frm72052 again, found the same way as in the constructor, and it
            // hides the field frm inside this method.
            BRIVATIX72052 frm = (BRIVATIX72052)s.frm.Parent.Parent;
            // The shortcut window is rebuilt when it is missing or its handle was never created,
            // and it is registered with a fresh GUID; in both cases it ends up focused.
            if (!frm.shortcutForm.ContainsKey(BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString()) || !frm.shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString()].IsHandleCreated)  //for shortcut
            {
                frm.shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString()] = new BRIVATIX7301CD(s.frm.ManualOrderListID, (accoutCommoditySelect1).UcGroupAccount.Group, (accoutCommoditySelect1).UcGroupAccount.Account, (accoutCommoditySelect1).UcGroupAccount.SalesID);
                frm.shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString()].Owner = frm;
                frm.shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString()].Show();
                frm.shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString()].TopLevel = true;
                frm.ShortcutFormSetting(BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString(), Guid.NewGuid().ToString());
            }
            frm.shortcutForm[BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString()].Focus();
        }

        /// <summary>
        /// After the user confirms, the dictionaries are cleaned before the row is removed; a
        /// failure is only logged, and the list is still saved and frm72052 closed.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush("[CD單][按刪除]");
            if (MessageBox.Show("確認要刪除此CD單嗎？", "確認",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    if (CDWizardList.CDInfoItem.ContainsKey(dr["SNID"].ToString()))
                    {
                        CDWizardList.CDInfoItem.Remove(dr["SNID"].ToString());
                    }
                    if (CDWizardList.dic_is觸發.ContainsKey(dr["SNID"].ToString()))
                    {
                        CDWizardList.dic_is觸發.Remove(dr["SNID"].ToString());
                    }
                    CDWizardList.cdList.Rows.Remove(dr); //#DELETE
                }
                catch (Exception ex)
                {
                    Logger.TraceLogFlush(string.Format("[CD單][按刪除exception][{0}]", ex.Message));
                }
                Global.frmMain.Frm7224CD.SaveSetting();
                frm72052.Close();
            }
        }

        /// <summary>
        /// Adds the row to the table before setting its fields, so list listeners see it at once;
        /// its SNID is the list ID from s.frm and GSNID stays blank.
        /// </summary>
        private void newRow()
        {
            dr = CDWizardList.cdList.NewRow();
            CDWizardList.cdList.Rows.Add(dr); //#ADD
            dr["Doing"] = false;
            dr["Del"] = "刪";
            dr["Account"] = "";
            dr["BS"] = "";
            dr["Symbol"] = (accoutCommoditySelect1).Packet.Symbol;
            dr["SymbolFullname"] = (accoutCommoditySelect1).Packet.中文名稱;
            dr["OrderType"] = "";
            dr["PriceLimit"] = "";
            dr["StartTime"] = "";
            dr["EndTime"] = "";
            dr["Memo"] = "";
            dr["TotalLot"] = 0;
            dr["SendedLot"] = 0;
            dr["LastLot"] = 0;
            dr["TrdCount"] = 0;
            dr["TrdPrice"] = 0;
            dr["TrdPriceAvg"] = 0d;
            dr["TrdCount2"] = 0;
            dr["TrdPrice2"] = 0;
            dr["TrdPriceAvg2"] = 0d;
            dr["Balance"] = 0;
            dr["Group"] = (accoutCommoditySelect1).UcGroupAccount.Group;
            dr["SNID"] = s.frm.ManualOrderListID;
            dr["GSNID"] = "";
            dr["Status"] = 0;
            dr["_M"] = 0;
            dr["_isMO"] = !frm72052.isCDOrder;
            dr["CDate"] = DateTime.Now;
            dr["Creator"] = Global.Trader.Id;
            dr["Executor"] = Global.Trader.Id;
            dr["_canSend"] = true;
            dr["_x"] = "";
            dr["_y"] = "";
            // Add throws if this SNID is already registered; Info here is the object Load created
            // just before.
            CDWizardList.CDInfoItem.Add(s.frm.ManualOrderListID, Info); //!!!!!!!Add!!!!!!!
            CDWizardList.dic_is觸發.Add(s.frm.ManualOrderListID, null);    //!!!!!!!Add!!!!!!!
        }

        /// <summary>
        /// 處理Info及dr的資料
        /// </summary>
        public bool GetData()
        {
            if ((accoutCommoditySelect1).Packet.Symbol == "")
            {
                lib.ShowErrorBox("請選商品");
                return false;
            }

            if (tbxTotalLot.Text == "")
            {
                lib.ShowErrorBox("總口數不可為空");
                return false;
            }

            if (!frm72052.isCDOrder)
            {
                if ((accoutCommoditySelect1).UcGroupAccount.Account == string.Empty)
                {
                    lib.ShowErrorBox("請選擇一個帳號");
                    return false;
                }
            }

            s.frm.ManualOrderAccount = (accoutCommoditySelect1).UcGroupAccount.Account;
            s.frm.ManualOrderSalesid = (accoutCommoditySelect1).UcGroupAccount.SalesID;
            s.frm.ManualOrderGroup = (accoutCommoditySelect1).UcGroupAccount.Group;
            // ChangeAccount is called only after the three account fields are copied into s.frm.
            s.frm.ChangeAccount();//營業員變更
            // The SNID comes from the label, which Load or the constructor filled from the list ID
            // or the stored row.
            dr["SNID"] = Info.SN = lb_sn.Text;
            Info.Broker = (accoutCommoditySelect1).UcGroupAccount.Broker;
            dr["Group"] = Info.Group = (accoutCommoditySelect1).UcGroupAccount.Group;
            Info.Account = (accoutCommoditySelect1).UcGroupAccount.Account;
            Info.Saleid = (accoutCommoditySelect1).UcGroupAccount.SalesID;
            dr["Account"] = Info.Account + "-" + Info.Saleid;
            Info.Packet = (accoutCommoditySelect1).Packet;
            // Info.Packet is the selector's Packet object, so setting Group, Account and Sales
            // here also sets them on the selector's Packet.
            Info.Packet.Group = (accoutCommoditySelect1).UcGroupAccount.Group;
            Info.Packet.Account = (accoutCommoditySelect1).UcGroupAccount.Account;
            Info.Packet.Sales = (accoutCommoditySelect1).UcGroupAccount.SalesID;
            this.frm72052.SetSymbol(Info.Packet);
            dr["Symbol"] = Info.Packet.Symbol;
            dr["SymbolFullname"] = Info.Packet.中文名稱;
            dr["CP"] = Info.Packet.CP;
            dr["_M"] = Info.Packet.m;
            dr["TotalLot"] = Info.TotalLot = lib.ConvertSafe<int>(tbxTotalLot.Text);
            dr["Balance"] = Info.TotalLot - Int32.Parse(dr["TrdCount"].ToString());
            Info.SendedLot = lib.ConvertSafe<int>(dr["SendedLot"].ToString());
            // Remaining lots are the total minus those already sent, e.g. 10 total and 4 sent
            // leave 6.
            dr["LastLot"] = Info.LastLot = Info.TotalLot - Info.SendedLot;
            UpdateLastLot();
            // Reaching the target only warns; the method still goes on and can return true.
            if (Info.LastLot <= 0)
            {
                lib.ShowErrorBox(string.Format("{0} 已達成目標口數({1})!", lb_sn.Text, Info.TotalLot));
            }

            //高低價格限制
            Info.PriceLimit = lib.ConvertSafe<double>(this.tbxLimitPrice.Text);
            Info.IsOver = this.rbnUp.Checked;
            Info.IsSendByPrcLimit = this.chkSendbyPrcLimit.Checked;
            // A typed zero leaves the stored limit fields unchanged, and with CP 'Y' shows 0 and
            // its direction. An empty box falls to the else branch with PriceLimit 0, which
            // btnSave_Click later rewrites.
            if (Info.PriceLimit == 0 && this.tbxLimitPrice.TextLength > 0)
            {
                if (Info.Packet.CP == 'Y')
                {
                    dr["PriceLimit"] = "0" + (Info.IsOver ? "以上" : "以下");
                }
                else
                {
                    dr["PriceLimit"] = "";
                }
            }
            else
            {
                dr["PriceLimit"] = Info.PriceLimit + (Info.IsOver ? "以上" : "以下");
                dr["_limitPrice"] = Info.PriceLimit;
                // Codes that Load and SetData read back: type 0 means the upper limit (rbnUp) and
                // 1 the lower; send 0 means the checkbox was ticked.
                dr["_limitPriceType"] = this.rbnUp.Checked ? 0 : 1;
                dr["_limitSendPrice"] = this.chkSendbyPrcLimit.Checked ? 0 : 1;
            }

            //買賣
            if (rbnBuy.Checked)
            {
                Info.BS = Order.YOrder.SideEnum.買;
                dr["BS"] = "B";
            }
            else
            {
                Info.BS = Order.YOrder.SideEnum.賣;
                dr["BS"] = "S";
            }

            //送單方式
            if (this.rbnMarket.Checked)
            {
                Info.SendKind = Order.YOrder.LimitEnum.市價;
                Info.xx指定價格 = "";
                dr["OrderType"] = "市價";
                // _SendType 0, 1 and 2 mean market, tick offset and fixed price; SetData uses the
                // same codes to pick the radio button.
                dr["_SendType"] = 0;
            }
            else if (this.rbnTick.Checked)
            {
                Info.SendKind = Order.YOrder.LimitEnum.限價;
                Info.xx指定價格 = "";
                Info.SendTick = lib.ConvertSafe<int>(this.tbxTick.Text);
                dr["OrderType"] = "成交價" + (Info.SendTick > -1 ? "+" : "") + Info.SendTick.ToString();
                dr["_SendType"] = 1;
                dr["_txtTick"] = tbxTick.Text;
            }
            else
            {
                Info.SendKind = Order.YOrder.LimitEnum.限價;
                Info.xx指定價格 = this.tbxPrice.Text.Trim();
                Info.SendTick = 0;
                dr["OrderType"] = Info.xx指定價格;
                dr["_SendType"] = 2;
                dr["_txtPrice"] = Info.xx指定價格;
            }

            //執行時間與方式
            if (rbnTimeStart.Checked)
            {
                Info.isStartByTime = true;
                // Time-only strings give today's date, and the hidden day offset in txtDateMaxDD
                // moves the end forward.
                Info.StartTime = Convert.ToDateTime(txtTimeMinHH.Text + ":" + txtTimeMinmm.Text + ":" + txtTimeMinss.Text);
                Info.EndTime = Convert.ToDateTime(txtTimeMaxHH.Text + ":" + txtTimeMaxmm.Text + ":" + txtTimeMaxss.Text);
                int daysPlus;
                if (int.TryParse(txtDateMaxDD.Text, out daysPlus) && (daysPlus > 0))
                {
                    Info.EndTime = Info.EndTime.AddDays(daysPlus);
                }

                // An end before the start asks whether the end is on the next day; e.g. 23:50 to
                // 00:10 with offset 0, once confirmed, sets offset 01 and moves the end to
                // tomorrow 00:10.
                if (Info.StartTime > Info.EndTime)
                {
                    if (MessageBox.Show(frm, "結束時間是否為跨日?", "請確認時間", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                    txtDateMaxDD.Text = "01";
                    Info.EndTime = Info.EndTime.AddDays(1);
                }
                else if (Convert.ToDateTime(txtTimeMaxHH.Text + ":" + txtTimeMaxmm.Text + ":" + txtTimeMaxss.Text) >= Info.StartTime)
                {
                    Info.EndTime = Convert.ToDateTime(txtTimeMaxHH.Text + ":" + txtTimeMaxmm.Text + ":" + txtTimeMaxss.Text);
                    txtDateMaxDD.Text = "00";
                }
                dr["StartTime"] = Info.StartTime.ToString("HH:mm:ss");
                dr["EndTime"] = Info.EndTime.ToString("HH:mm:ss");
                dr["_StartType"] = 0;
                // Full date and time strings are kept so SetData can rebuild the day offset.
                dr["_ST"] = Info.StartTime.ToString("yyyy/MM/dd HH:mm:ss");
                dr["_ET"] = Info.EndTime.ToString("yyyy/MM/dd HH:mm:ss");
            }
            else if (rbnTouchStart.Checked)
            {
                Info.isStartByTime = false;
                Info.StartPrice = lib.ConvertSafe<double>(this.tbxTouchPrice.Text);
                Info.RunSec = lib.ConvertSafe<int>(this.tbxRunSec.Text);
                // A trigger price and a run length of zero are both rejected.
                if (Info.StartPrice == 0 || Info.RunSec == 0)
                {
                    lib.ShowErrorBox(string.Format("執行時間設定有誤(觸價={0})(執行秒數={1})", Info.StartPrice, Info.RunSec));
                    return false;
                }
                dr["StartTime"] = "觸" + Info.StartPrice.ToString();
                dr["EndTime"] = "執" + Info.RunSec + "秒";
                dr["_StartType"] = 1;
                dr["_TouchPrice"] = tbxTouchPrice.Text;
                dr["_RunSec"] = tbxRunSec.Text;
            }

            //執行方式
            Info.IntervalLot = 0;
            if (rbnInterval.Checked)
            {
                Info.Type = CDType.byTime;
                Info.IsViaTime = true;
                Info.IntervalSecond = lib.ConvertSafe<int>(this.txtInterval.Text);
                if (Info.IntervalSecond == 0)
                {
                    lib.ShowErrorBox("以間隔秒數設定有誤");
                    return false;
                }
                // _OrderType codes are 2 for seconds, 1 for lots, 3 for volume rate and 0 for
                // count; SetData maps any other value to the volume-rate option.
                dr["_OrderType"] = 2;
                dr["_txtInterval"] = txtInterval.Text;
            }
            else if (rbnLot.Checked)
            {
                Info.Type = CDType.byLot;
                Info.IsViaTime = true;
                Info.IntervalLot = lib.ConvertSafe<int>(this.txtLot.Text);
                if (Info.IntervalLot <= 0)
                {
                    lib.ShowErrorBox("以間隔口數設定有誤");
                    return false;
                }
                dr["_OrderType"] = 1;
                dr["_txtLot"] = txtLot.Text;
            }
            else if (rbnRate.Checked)
            {
                Info.Type = CDType.byVol;
                Info.IsViaTime = false;
                Info.Rate = lib.ConvertSafe<decimal>(this.tbxRate.Text);
                if (Info.Rate == 0 || Info.Lot == 0)
                {
                    lib.ShowErrorBox("以總成交量設定有誤");
                    return false;
                }
                dr["_OrderType"] = 3;
                dr["_txtRate"] = tbxRate.Text;
            }
            else if (rbnCount.Checked)
            {
                Info.Type = CDType.byCount;
                Info.IntervalCount = lib.ConvertSafe<int>(this.itbCount.Text);
                // The count is refused only for a running row: e.g. 3 lots left and 10 orders with
                // status "1" fails, while the same values with status "0" pass.
                if (Info.IntervalCount > Info.LastLot&&dr["status"].ToString()=="1")
                {
                    lib.ShowErrorBox(string.Format("筆數設定有誤(剩餘口數={0})(總筆數={1})", Info.LastLot, Info.IntervalCount));
                    return false;
                }
                dr["_OrderType"] = 0;
                dr["_txtCount"] = itbCount.Text;
            }
            dr["Remark"] = s.frm.legalInfoSetting.Text;

            Info.CaleMemo(false);
            dr["Memo"] = Info.memo;
            btnCalc.Text = "試算(" + Info.memo + ")";
            // Registers or replaces the entry for this SN with Info; dic_is觸發 gets a null entry
            // only when the SN is missing.
            if (!CDWizardList.CDInfoItem.ContainsKey(Info.SN)) {
                CDWizardList.CDInfoItem.Add(Info.SN, Info);
            }
            else
            {
                CDWizardList.CDInfoItem[Info.SN] = Info;
            }
            if (!CDWizardList.dic_is觸發.ContainsKey(Info.SN))
            {
                CDWizardList.dic_is觸發.Add(Info.SN, null);    //!!!!!!!Add!!!!!!!
            }
            return true;
        }

        /// <summary>
        /// 由dr設定畫面資料
        /// </summary>
        private void SetData()
        {
            Logger.TraceLogFlush("[CD單][設定資料]");
            lb_sn.Text = dr["SNID"].ToString();
            (accoutCommoditySelect1).UcGroupAccount.Group = dr["Group"].ToString();
            (accoutCommoditySelect1).UcGroupAccount.Account = dr["Account"].ToString().Split('-')[0];
            (accoutCommoditySelect1).UcGroupAccount.SalesID = dr["Account"].ToString().Split('-')[1];
            (accoutCommoditySelect1).Packet.Symbol = dr["Symbol"].ToString();
            tbxTotalLot.Text = dr["TotalLot"].ToString();
            tbxLimitPrice.Text = dr["_limitPrice"].ToString();
            if (dr["_limitPriceType"].ToString() == "0") { this.rbnUp.Checked = true; }
            else { this.rbnDown.Checked = true; }
            // Values other than "0" or "1" leave the checkbox as it was.
            if (dr["_limitSendPrice"].ToString() == "0") { this.chkSendbyPrcLimit.Checked = true; }
            else if (dr["_limitSendPrice"].ToString() == "1") { this.chkSendbyPrcLimit.Checked = false; }

            if (dr["BS"].ToString() == "B")
            {
                this.rbnBuy.Checked = true;
            }
            else
            {
                this.rbnSell.Checked = true;
            }
            if (dr["_SendType"].ToString() == "0")
            {
                this.rbnMarket.Checked = true;
            }
            else if (dr["_SendType"].ToString() == "1")
            {
                this.rbnTick.Checked = true;
                tbxTick.Text = dr["_txtTick"].ToString();
            }
            else
            {
                this.rbnPrice.Checked = true;
                tbxPrice.Text = dr["_txtPrice"].ToString();
            }
            if (dr["_StartType"].ToString() == "0")
            {
                this.rbnTimeStart.Checked = true;
                DateTime dts = Convert.ToDateTime(dr["_ST"].ToString());
                DateTime dte = Convert.ToDateTime(dr["_ET"].ToString());
                txtTimeMinHH.Text = dts.ToString("HH");
                txtTimeMinmm.Text = dts.ToString("mm");
                txtTimeMinss.Text = dts.ToString("ss");
                txtTimeMaxHH.Text = dte.ToString("HH");
                txtTimeMaxmm.Text = dte.ToString("mm");
                txtTimeMaxss.Text = dte.ToString("ss");
                // The day offset is the whole-day gap between the stored start and end dates, e.g.
                // 1 when the end is on the next calendar day.
                txtDateMaxDD.Text = ((int)(dte.Date - dts.Date).TotalDays).ToString();
            }
            else
            {
                this.rbnTouchStart.Checked = true;
                // Touch mode also restores the tick box from the row.
                tbxTick.Text = dr["_txtTick"].ToString();
                tbxTouchPrice.Text = dr["_TouchPrice"].ToString();
                tbxRunSec.Text = dr["_RunSec"].ToString();
            }
            if (dr["_OrderType"].ToString() == "0")
            {
                this.rbnCount.Checked = true;
                itbCount.Text = dr["_txtCount"].ToString();
            }
            else if (dr["_OrderType"].ToString() == "1")
            {
                this.rbnLot.Checked = true;
                txtLot.Text = dr["_txtLot"].ToString();
            }
            else if (dr["_OrderType"].ToString() == "2")
            {
                this.rbnInterval.Checked = true;
                txtInterval.Text = dr["_txtInterval"].ToString();
            }
            else
            {
                this.rbnRate.Checked = true;
                tbxRate.Text = dr["_txtRate"].ToString();
            }
        }

        /// <summary>
        /// Resets the tick offset to "0" whenever this option is checked or unchecked.
        /// </summary>
        private void rbnTick_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbnTick.Checked) { this.tbxTick.Visible = true; }
            else { this.tbxTick.Visible = false; }

            this.tbxTick.Text = "0";
        }
        private void rbnPrice_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbnPrice.Checked) { this.tbxPrice.Visible = true; }
            else { this.tbxPrice.Visible = false; }

            // Only a user-driven change, which has a non-null sender, clears the price.
            if (sender != null) { this.tbxPrice.Text = ""; }
        }

        /// <summary>
        /// Turns the time of day, read as the number HHmmssfff, into hex padded to 7 digits; e.g.
        /// 09:30:15.123 gives 93015123, hex 58B4C53, so the result is CD58B4C53A. Two calls in the
        /// same millisecond return the same ID.
        /// </summary>
        public static string GenSNID()
        {
            long time1 = Convert.ToInt64(DateTime.Now.ToString("HHmmssfff"));
            string id = time1.ToString("X").PadLeft(7, '0') + "A";
            return "CD" + id;
        }

        /// <summary>
        /// Returns len + 1 IDs: the bare group ID first, then one for each index; e.g. len 2 at the
        /// same instant gives CD58B4C53, CD58B4C530 and CD58B4C531.
        /// </summary>
        public static List<string> GenSNIDGroup(int len)
        {
            long time1 = Convert.ToInt64(DateTime.Now.ToString("HHmmssfff"));
            string id = time1.ToString("X").PadLeft(7, '0');
            List<string> snids = new List<string>();
            snids.Add("CD" + id);
            for (int i = 0; i < len; i++)
            {
                snids.Add("CD" + id + i);
            }
            return snids;
        }

        /// <summary>
        /// State 0 shows idle: default caption and colour, with the settings groups and Delete
        /// enabled. Any other value shows running: caption 取消 in orange, with those inputs locked.
        /// </summary>
        private void ChgState(int state)
        {
            if (state == 0)
            {
                btnExec.Text = "儲存並執行";
                btnExec.BackColor = System.Drawing.SystemColors.Control;
                this.groupBox4.Enabled = this.groupBox5.Enabled = this.groupBox2.Enabled = this.groupBox3.Enabled = this.btnDel.Enabled = true;
            }
            else
            {
                btnExec.Text = "取消";
                btnExec.BackColor = System.Drawing.Color.Orange;
                this.groupBox4.Enabled = this.groupBox5.Enabled = this.groupBox2.Enabled = this.groupBox3.Enabled = this.btnDel.Enabled = false;
            }
        }

        /// <summary>
        /// 母單資料變更時的回呼
        /// </summary>		
        private void DR_Changed(string snid)
        {
            try
            {
                // A null dr makes this line throw, and the catch below handles it.
                if (dr.RowState == DataRowState.Deleted) return;
                if (!snid.StartsWith("<")) return;
                snid.Substring(1, 1); //Action
                snid = snid.Substring(3); //target SNID
                if (snid != dr["SNID"].ToString()) return;
                Logger.TraceLog(string.Format("[CD單][DRChange Callback]:{0}", snid));
                // GetData is retried only while Info is not OK, so a row that already passed is
                // not read from the controls again.
                if (Info.isOK==false){Info.isOK = GetData();}
                btnCalc.Text = "試算(" + dr["Memo"].ToString() + ")";
                UpdateLastLot();
                // Int32.Parse throws on a TrdCount that is not an integer, which lands in the
                // catch.
                frm72052.miniTradePlus1.ManualCumQty = Int32.Parse(dr["TrdCount"].ToString());
                if (Info.isOK == false)
                {
                    dr["Doing"] = false;
                    ChgState(0);
                    return;
                }

                // An idle row that is not finished just shows the idle state; a finished row goes
                // on, so the completion message is shown.
                if (Convert.ToBoolean(dr["Doing"]) == false
                    && dr["Status"].ToString() != "2")
                {
                    ChgState(0);
                    return;
                }

                // The shared timer is restarted if a running or finished row reports while it is
                // stopped.
                if (Global.frmMain.Frm7224CD.timer1.Enabled == false)
                {
                    Global.frmMain.Frm7224CD.timer1.Enabled = true;
                    Global.frmMain.Frm7224CD.timer1.Start();
                }
                if (dr["Status"].ToString() == "0")
                {
                    ChgState(0);
                }
                else if (dr["Status"].ToString() == "1")
                {
                    ChgState(1);
                }
                else if (dr["Status"].ToString() == "2")
                {
                    ChgState(0);
                    lib.ShowErrorBox(string.Format("母單：{0} 已完成", snid));
                }
            }
            catch (Exception)
            {
                // Only a form that has no row yet makes one; a row removed from the list stays
                // removed.
                if (dr == null)
                {
                    newRow();
                }
                Logger.TraceLog(string.Format("[CD單][DRChange Callback 刪單!]:{0}", snid));
            }
        }

        /// <summary>
        /// 秀出已委託 剩餘
        /// </summary>
        public void UpdateLastLot()
        {
            lb_LeftLot.Text = string.Format("已成功委託{0}口，剩餘{1}口", Info.SendedLot, Info.LastLot);
        }

        /// <summary>
        /// Changes only the box; Info and dr keep the old total until GetData runs.
        /// </summary>
        public void UpdateTotalLot(string lot)
        {
            this.tbxTotalLot.Text = lot;
        }
        private void tbxTotalLot_TextChanged(object sender, EventArgs e)
        {
            UpdateLastLot();
        }

        /// <summary>
        /// Ties the limit direction to the side: buying selects the lower limit and selling the
        /// upper; the designer disables both limit buttons, so only this handler sets them.
        /// </summary>
        private void rbnBuySell_CheckedChanged(object sender, EventArgs e)
        {
            this.rbnDown.Checked = this.rbnBuy.Checked;
            this.rbnUp.Checked= this.rbnSell.Checked;
        }

        /// <summary>
        /// Shows the manual send panel.
        /// </summary>
        private void btnSendEnable_Click(object sender, EventArgs e)
        {
            this.groupBox6.Visible = true;
        }
        /// <summary>
        /// Needs a price and a lot that both parse as numbers; it sends one limit order built in a
        /// new CDInfo2 that copies symbol, side, account, group, SN and remaining lots from Info,
        /// and it changes neither Info nor dr.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            string yuantaPrice = tbxPriceManual.Text.Trim();
            if (yuantaPrice == string.Empty) { tbxPriceManual.Focus(); return; }
            string yuantaLot = tbxLotManual.Text.Trim();
            if (yuantaLot == string.Empty) { tbxLotManual.Focus(); return; }
            double dPrice, dLot;
            if (double.TryParse(yuantaPrice, out dPrice) && double.TryParse(yuantaLot, out dLot))
            {
                CDInfo2 info2 = new CDInfo2();
                info2.SendKind = Order.YOrder.LimitEnum.限價;
                info2.xx指定價格 = yuantaPrice;
                info2.Packet = Info.Packet;
                info2.BS = Info.BS;
                info2.Account = Info.Account;
                info2.Saleid = Info.Saleid;
                info2.Group = Info.Group;
                info2.NextLot = int.Parse(tbxLotManual.Text);
                info2.LastLot = Info.LastLot;
                info2.SN = Info.SN;
                Global.frmMain.Frm7224CD.SendOrder(info2);
            }
            else
            {
                // Focus moves to the first box that fails to parse.
                if (!double.TryParse(yuantaPrice, out dPrice)) { tbxPriceManual.Focus(); }
                else if (!double.TryParse(yuantaLot, out dLot)) { tbxLotManual.Focus(); }
            }
        }

        /// <summary>
        /// Clears the price but keeps the lot before hiding the panel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            tbxPriceManual.Text = "";
            this.groupBox6.Visible = false;
        }


        /// <summary>
        /// Selecting all text on hover and on click lets typed input replace the value.
        /// </summary>
        private void Textbox_MouseEnter(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                ((TextBox)sender).SelectAll();
            }
        }

        private void Textbox_MouseUp(object sender, MouseEventArgs e)
        {
            if (sender is TextBox)
            {
                ((TextBox)sender).SelectAll();
            }
        }

        /// <summary>
        /// Designer container, released in Dispose only when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Defaults: buy, upper limit, tick-offset send, time
        /// start, count mode, total and count both 10, send-by-limit ticked, and the day offset box
        /// hidden with "0".
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnPlusBegin = new System.Windows.Forms.Button();
            this.btnPlusEnd = new System.Windows.Forms.Button();
            this.btnNow = new System.Windows.Forms.Button();
            this.rbnTouchStart = new System.Windows.Forms.RadioButton();
            this.rbnTimeStart = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.rbnCount = new System.Windows.Forms.RadioButton();
            this.label16 = new System.Windows.Forms.Label();
            this.rbnLot = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCalc = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbnSell = new System.Windows.Forms.RadioButton();
            this.rbnBuy = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.rbnRate = new System.Windows.Forms.RadioButton();
            this.rbnInterval = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblFixQty = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.rbnPrice = new System.Windows.Forms.RadioButton();
            this.rbnMarket = new System.Windows.Forms.RadioButton();
            this.rbnTick = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkSendbyPrcLimit = new System.Windows.Forms.CheckBox();
            this.tbxLimitPrice = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.rbnDown = new System.Windows.Forms.RadioButton();
            this.rbnUp = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbxRunSec = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.tbxTouchPrice = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMinss = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMaxss = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMaxmm = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMaxHH = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMinmm = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMinHH = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtDateMaxDD = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbxPrice = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.tbxTick = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.lb_sn = new System.Windows.Forms.Label();
            this.btnOrder = new System.Windows.Forms.Button();
            this.btnSNList = new System.Windows.Forms.Button();
            this.btnExec = new System.Windows.Forms.Button();
            this.lb_LeftLot = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tbxRate = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.tbxTotalLot = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.txtInterval = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.txtLot = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.itbCount = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSendEnable = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbxLotManual = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btnSend = new System.Windows.Forms.Button();
            this.tbxPriceManual = new BRIVATIX.UserControls.CustomControls.IntegerTextBox();
            this.accoutCommoditySelect1 = new BRIVATIX.UserControls.AccoutCommoditySelect();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(166, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 293;
            this.label1.Text = "每次??口間隔??秒";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label7.Location = new System.Drawing.Point(138, 128);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 13);
            this.label7.TabIndex = 276;
            this.label7.Text = "秒 平均總口數";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnPlusBegin
            // 
            this.btnPlusBegin.Location = new System.Drawing.Point(142, 20);
            this.btnPlusBegin.Name = "btnPlusBegin";
            this.btnPlusBegin.Size = new System.Drawing.Size(31, 28);
            this.btnPlusBegin.TabIndex = 269;
            this.btnPlusBegin.TabStop = false;
            this.btnPlusBegin.Text = "+1";
            this.btnPlusBegin.Click += new System.EventHandler(this.btnPlusBegin_Click);
            // 
            // btnPlusEnd
            // 
            this.btnPlusEnd.Location = new System.Drawing.Point(302, 20);
            this.btnPlusEnd.Name = "btnPlusEnd";
            this.btnPlusEnd.Size = new System.Drawing.Size(31, 28);
            this.btnPlusEnd.TabIndex = 268;
            this.btnPlusEnd.TabStop = false;
            this.btnPlusEnd.Text = "+1";
            this.btnPlusEnd.Click += new System.EventHandler(this.btnPlusEnd_Click);
            // 
            // btnNow
            // 
            this.btnNow.Location = new System.Drawing.Point(24, 20);
            this.btnNow.Name = "btnNow";
            this.btnNow.Size = new System.Drawing.Size(23, 28);
            this.btnNow.TabIndex = 267;
            this.btnNow.TabStop = false;
            this.btnNow.Text = "現";
            this.btnNow.Click += new System.EventHandler(this.btnNow_Click);
            // 
            // rbnTouchStart
            // 
            this.rbnTouchStart.AutoSize = true;
            this.rbnTouchStart.Location = new System.Drawing.Point(6, 58);
            this.rbnTouchStart.Name = "rbnTouchStart";
            this.rbnTouchStart.Size = new System.Drawing.Size(47, 16);
            this.rbnTouchStart.TabIndex = 266;
            this.rbnTouchStart.Text = "觸價";
            this.rbnTouchStart.UseVisualStyleBackColor = true;
            // 
            // rbnTimeStart
            // 
            this.rbnTimeStart.AutoSize = true;
            this.rbnTimeStart.Checked = true;
            this.rbnTimeStart.Location = new System.Drawing.Point(6, 27);
            this.rbnTimeStart.Name = "rbnTimeStart";
            this.rbnTimeStart.Size = new System.Drawing.Size(14, 13);
            this.rbnTimeStart.TabIndex = 265;
            this.rbnTimeStart.TabStop = true;
            this.rbnTimeStart.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label12.Location = new System.Drawing.Point(148, 60);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 13);
            this.label12.TabIndex = 264;
            this.label12.Text = "後 執行";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label6.Location = new System.Drawing.Point(270, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(20, 13);
            this.label6.TabIndex = 262;
            this.label6.Text = "秒";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbnCount
            // 
            this.rbnCount.AutoSize = true;
            this.rbnCount.Checked = true;
            this.rbnCount.Location = new System.Drawing.Point(3, 70);
            this.rbnCount.Name = "rbnCount";
            this.rbnCount.Size = new System.Drawing.Size(59, 16);
            this.rbnCount.TabIndex = 296;
            this.rbnCount.TabStop = true;
            this.rbnCount.Text = "總共下";
            this.rbnCount.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label16.Location = new System.Drawing.Point(138, 72);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(20, 13);
            this.label16.TabIndex = 295;
            this.label16.Text = "筆";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbnLot
            // 
            this.rbnLot.AutoSize = true;
            this.rbnLot.Location = new System.Drawing.Point(3, 97);
            this.rbnLot.Name = "rbnLot";
            this.rbnLot.Size = new System.Drawing.Size(59, 16);
            this.rbnLot.TabIndex = 292;
            this.rbnLot.Text = "每次下";
            this.rbnLot.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(138, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 291;
            this.label3.Text = "口";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCalc
            // 
            this.btnCalc.Location = new System.Drawing.Point(177, 449);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new System.Drawing.Size(180, 64);
            this.btnCalc.TabIndex = 289;
            this.btnCalc.TabStop = false;
            this.btnCalc.Text = "試算";
            this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(174, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "終止";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbnSell);
            this.groupBox1.Controls.Add(this.rbnBuy);
            this.groupBox1.Location = new System.Drawing.Point(177, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(172, 48);
            this.groupBox1.TabIndex = 285;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "買賣別";
            // 
            // rbnSell
            // 
            this.rbnSell.AutoSize = true;
            this.rbnSell.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rbnSell.ForeColor = System.Drawing.Color.Green;
            this.rbnSell.Location = new System.Drawing.Point(97, 16);
            this.rbnSell.Name = "rbnSell";
            this.rbnSell.Size = new System.Drawing.Size(46, 23);
            this.rbnSell.TabIndex = 1;
            this.rbnSell.Text = "賣";
            this.rbnSell.UseVisualStyleBackColor = true;
            this.rbnSell.CheckedChanged += new System.EventHandler(this.rbnBuySell_CheckedChanged);
            // 
            // rbnBuy
            // 
            this.rbnBuy.AutoSize = true;
            this.rbnBuy.Checked = true;
            this.rbnBuy.Font = new System.Drawing.Font("新細明體", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.rbnBuy.ForeColor = System.Drawing.Color.Red;
            this.rbnBuy.Location = new System.Drawing.Point(26, 16);
            this.rbnBuy.Name = "rbnBuy";
            this.rbnBuy.Size = new System.Drawing.Size(46, 23);
            this.rbnBuy.TabIndex = 0;
            this.rbnBuy.TabStop = true;
            this.rbnBuy.Text = "買";
            this.rbnBuy.UseVisualStyleBackColor = true;
            this.rbnBuy.CheckedChanged += new System.EventHandler(this.rbnBuySell_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label9.Location = new System.Drawing.Point(4, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 16);
            this.label9.TabIndex = 284;
            this.label9.Text = "總口數";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(235, 128);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 13);
            this.label8.TabIndex = 283;
            this.label8.Text = "每間隔??下??口";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbnRate
            // 
            this.rbnRate.AutoSize = true;
            this.rbnRate.Location = new System.Drawing.Point(3, 158);
            this.rbnRate.Name = "rbnRate";
            this.rbnRate.Size = new System.Drawing.Size(122, 16);
            this.rbnRate.TabIndex = 282;
            this.rbnRate.Text = "以目前總成交量 每";
            this.rbnRate.UseVisualStyleBackColor = true;
            // 
            // rbnInterval
            // 
            this.rbnInterval.AutoSize = true;
            this.rbnInterval.Location = new System.Drawing.Point(3, 126);
            this.rbnInterval.Name = "rbnInterval";
            this.rbnInterval.Size = new System.Drawing.Size(59, 16);
            this.rbnInterval.TabIndex = 281;
            this.rbnInterval.Text = "以間隔";
            this.rbnInterval.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label5.Location = new System.Drawing.Point(161, 162);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 280;
            this.label5.Text = "% 下單";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.Location = new System.Drawing.Point(205, 162);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 13);
            this.label4.TabIndex = 279;
            this.label4.Text = "1口";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFixQty
            // 
            this.lblFixQty.AutoSize = true;
            this.lblFixQty.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblFixQty.ForeColor = System.Drawing.Color.Blue;
            this.lblFixQty.Location = new System.Drawing.Point(235, 162);
            this.lblFixQty.Name = "lblFixQty";
            this.lblFixQty.Size = new System.Drawing.Size(110, 13);
            this.lblFixQty.TabIndex = 277;
            this.lblFixQty.Text = "每增量??口下1口";
            this.lblFixQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label10.Location = new System.Drawing.Point(263, 27);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(14, 15);
            this.label10.TabIndex = 249;
            this.label10.Text = "：";
            this.label10.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // rbnPrice
            // 
            this.rbnPrice.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnPrice.Location = new System.Drawing.Point(178, 13);
            this.rbnPrice.Name = "rbnPrice";
            this.rbnPrice.Size = new System.Drawing.Size(86, 29);
            this.rbnPrice.TabIndex = 3;
            this.rbnPrice.Text = "指定委託價";
            this.rbnPrice.UseVisualStyleBackColor = true;
            this.rbnPrice.CheckedChanged += new System.EventHandler(this.rbnPrice_CheckedChanged);
            // 
            // rbnMarket
            // 
            this.rbnMarket.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnMarket.Location = new System.Drawing.Point(5, 14);
            this.rbnMarket.Name = "rbnMarket";
            this.rbnMarket.Size = new System.Drawing.Size(50, 29);
            this.rbnMarket.TabIndex = 0;
            this.rbnMarket.Text = "市價";
            this.rbnMarket.UseVisualStyleBackColor = true;
            // 
            // rbnTick
            // 
            this.rbnTick.Checked = true;
            this.rbnTick.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnTick.Location = new System.Drawing.Point(66, 14);
            this.rbnTick.Name = "rbnTick";
            this.rbnTick.Size = new System.Drawing.Size(63, 29);
            this.rbnTick.TabIndex = 1;
            this.rbnTick.TabStop = true;
            this.rbnTick.Text = "成交價";
            this.rbnTick.UseVisualStyleBackColor = true;
            this.rbnTick.CheckedChanged += new System.EventHandler(this.rbnTick_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkSendbyPrcLimit);
            this.groupBox3.Controls.Add(this.tbxLimitPrice);
            this.groupBox3.Controls.Add(this.rbnDown);
            this.groupBox3.Controls.Add(this.rbnUp);
            this.groupBox3.Location = new System.Drawing.Point(8, 443);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(160, 70);
            this.groupBox3.TabIndex = 287;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "價格限制";
            // 
            // chkSendbyPrcLimit
            // 
            this.chkSendbyPrcLimit.AutoSize = true;
            this.chkSendbyPrcLimit.Checked = true;
            this.chkSendbyPrcLimit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSendbyPrcLimit.Location = new System.Drawing.Point(13, 48);
            this.chkSendbyPrcLimit.Name = "chkSendbyPrcLimit";
            this.chkSendbyPrcLimit.Size = new System.Drawing.Size(144, 16);
            this.chkSendbyPrcLimit.TabIndex = 259;
            this.chkSendbyPrcLimit.Text = "超過時以限制價格丟出";
            this.chkSendbyPrcLimit.UseVisualStyleBackColor = true;
            // 
            // tbxLimitPrice
            // 
            this.tbxLimitPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxLimitPrice.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxLimitPrice.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbxLimitPrice.Location = new System.Drawing.Point(13, 20);
            this.tbxLimitPrice.MaxLength = 6;
            this.tbxLimitPrice.Name = "tbxLimitPrice";
            this.tbxLimitPrice.Size = new System.Drawing.Size(49, 23);
            this.tbxLimitPrice.TabIndex = 0;
            this.tbxLimitPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbxLimitPrice.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.tbxLimitPrice.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // rbnDown
            // 
            this.rbnDown.AutoSize = true;
            this.rbnDown.Enabled = false;
            this.rbnDown.Location = new System.Drawing.Point(74, 28);
            this.rbnDown.Name = "rbnDown";
            this.rbnDown.Size = new System.Drawing.Size(47, 16);
            this.rbnDown.TabIndex = 258;
            this.rbnDown.Text = "以下";
            this.rbnDown.UseVisualStyleBackColor = true;
            // 
            // rbnUp
            // 
            this.rbnUp.AutoSize = true;
            this.rbnUp.Checked = true;
            this.rbnUp.Enabled = false;
            this.rbnUp.Location = new System.Drawing.Point(74, 12);
            this.rbnUp.Name = "rbnUp";
            this.rbnUp.Size = new System.Drawing.Size(47, 16);
            this.rbnUp.TabIndex = 257;
            this.rbnUp.TabStop = true;
            this.rbnUp.Text = "以上";
            this.rbnUp.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnPlusBegin);
            this.groupBox4.Controls.Add(this.btnPlusEnd);
            this.groupBox4.Controls.Add(this.btnNow);
            this.groupBox4.Controls.Add(this.rbnTouchStart);
            this.groupBox4.Controls.Add(this.rbnTimeStart);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.tbxRunSec);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.tbxTouchPrice);
            this.groupBox4.Controls.Add(this.txtTimeMinss);
            this.groupBox4.Controls.Add(this.txtTimeMaxss);
            this.groupBox4.Controls.Add(this.txtTimeMaxmm);
            this.groupBox4.Controls.Add(this.txtTimeMaxHH);
            this.groupBox4.Controls.Add(this.txtTimeMinmm);
            this.groupBox4.Controls.Add(this.txtTimeMinHH);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.txtDateMaxDD);
            this.groupBox4.Location = new System.Drawing.Point(8, 108);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(350, 87);
            this.groupBox4.TabIndex = 288;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "執行時間";
            // 
            // tbxRunSec
            // 
            this.tbxRunSec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxRunSec.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxRunSec.Location = new System.Drawing.Point(199, 55);
            this.tbxRunSec.Name = "tbxRunSec";
            this.tbxRunSec.Size = new System.Drawing.Size(65, 22);
            this.tbxRunSec.TabIndex = 7;
            this.tbxRunSec.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.tbxRunSec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // tbxTouchPrice
            // 
            this.tbxTouchPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxTouchPrice.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxTouchPrice.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbxTouchPrice.Location = new System.Drawing.Point(58, 55);
            this.tbxTouchPrice.MaxLength = 6;
            this.tbxTouchPrice.Name = "tbxTouchPrice";
            this.tbxTouchPrice.Size = new System.Drawing.Size(86, 23);
            this.tbxTouchPrice.TabIndex = 6;
            this.tbxTouchPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbxTouchPrice.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.tbxTouchPrice.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // txtTimeMinss
            // 
            this.txtTimeMinss.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTimeMinss.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimeMinss.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtTimeMinss.Location = new System.Drawing.Point(115, 23);
            this.txtTimeMinss.MaxLength = 2;
            this.txtTimeMinss.Name = "txtTimeMinss";
            this.txtTimeMinss.Size = new System.Drawing.Size(22, 23);
            this.txtTimeMinss.TabIndex = 2;
            this.txtTimeMinss.Text = "00";
            this.txtTimeMinss.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeMinss.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMinss.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // txtTimeMaxss
            // 
            this.txtTimeMaxss.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTimeMaxss.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimeMaxss.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtTimeMaxss.Location = new System.Drawing.Point(273, 23);
            this.txtTimeMaxss.MaxLength = 2;
            this.txtTimeMaxss.Name = "txtTimeMaxss";
            this.txtTimeMaxss.Size = new System.Drawing.Size(22, 23);
            this.txtTimeMaxss.TabIndex = 5;
            this.txtTimeMaxss.Text = "00";
            this.txtTimeMaxss.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeMaxss.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMaxss.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // txtTimeMaxmm
            // 
            this.txtTimeMaxmm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTimeMaxmm.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimeMaxmm.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtTimeMaxmm.Location = new System.Drawing.Point(241, 23);
            this.txtTimeMaxmm.MaxLength = 2;
            this.txtTimeMaxmm.Name = "txtTimeMaxmm";
            this.txtTimeMaxmm.Size = new System.Drawing.Size(22, 23);
            this.txtTimeMaxmm.TabIndex = 4;
            this.txtTimeMaxmm.Text = "00";
            this.txtTimeMaxmm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeMaxmm.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMaxmm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // txtTimeMaxHH
            // 
            this.txtTimeMaxHH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTimeMaxHH.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimeMaxHH.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtTimeMaxHH.Location = new System.Drawing.Point(209, 23);
            this.txtTimeMaxHH.MaxLength = 2;
            this.txtTimeMaxHH.Name = "txtTimeMaxHH";
            this.txtTimeMaxHH.Size = new System.Drawing.Size(22, 23);
            this.txtTimeMaxHH.TabIndex = 3;
            this.txtTimeMaxHH.Text = "00";
            this.txtTimeMaxHH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeMaxHH.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMaxHH.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // txtTimeMinmm
            // 
            this.txtTimeMinmm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTimeMinmm.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimeMinmm.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtTimeMinmm.Location = new System.Drawing.Point(83, 23);
            this.txtTimeMinmm.MaxLength = 2;
            this.txtTimeMinmm.Name = "txtTimeMinmm";
            this.txtTimeMinmm.Size = new System.Drawing.Size(22, 23);
            this.txtTimeMinmm.TabIndex = 1;
            this.txtTimeMinmm.Text = "00";
            this.txtTimeMinmm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeMinmm.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMinmm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // txtTimeMinHH
            // 
            this.txtTimeMinHH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTimeMinHH.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTimeMinHH.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtTimeMinHH.Location = new System.Drawing.Point(51, 23);
            this.txtTimeMinHH.MaxLength = 2;
            this.txtTimeMinHH.Name = "txtTimeMinHH";
            this.txtTimeMinHH.Size = new System.Drawing.Size(22, 23);
            this.txtTimeMinHH.TabIndex = 0;
            this.txtTimeMinHH.Text = "00";
            this.txtTimeMinHH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeMinHH.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMinHH.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label11.Location = new System.Drawing.Point(73, 26);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(10, 16);
            this.label11.TabIndex = 1;
            this.label11.Text = "：";
            this.label11.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label14.Location = new System.Drawing.Point(105, 26);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(10, 16);
            this.label14.TabIndex = 250;
            this.label14.Text = "：";
            this.label14.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label13.Location = new System.Drawing.Point(231, 27);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(14, 15);
            this.label13.TabIndex = 4;
            this.label13.Text = "：";
            this.label13.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // txtDateMaxDD
            // 
            this.txtDateMaxDD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDateMaxDD.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDateMaxDD.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtDateMaxDD.Location = new System.Drawing.Point(209, 33);
            this.txtDateMaxDD.MaxLength = 2;
            this.txtDateMaxDD.Name = "txtDateMaxDD";
            this.txtDateMaxDD.Size = new System.Drawing.Size(22, 23);
            this.txtDateMaxDD.TabIndex = 271;
            this.txtDateMaxDD.Text = "0";
            this.txtDateMaxDD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDateMaxDD.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbxPrice);
            this.groupBox2.Controls.Add(this.rbnPrice);
            this.groupBox2.Controls.Add(this.tbxTick);
            this.groupBox2.Controls.Add(this.rbnMarket);
            this.groupBox2.Controls.Add(this.rbnTick);
            this.groupBox2.Location = new System.Drawing.Point(8, 391);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(350, 46);
            this.groupBox2.TabIndex = 286;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "送單方式";
            // 
            // tbxPrice
            // 
            this.tbxPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxPrice.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxPrice.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbxPrice.Location = new System.Drawing.Point(267, 16);
            this.tbxPrice.MaxLength = 0;
            this.tbxPrice.Name = "tbxPrice";
            this.tbxPrice.Size = new System.Drawing.Size(74, 23);
            this.tbxPrice.TabIndex = 4;
            this.tbxPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbxPrice.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.tbxPrice.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // tbxTick
            // 
            this.tbxTick.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxTick.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxTick.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbxTick.Location = new System.Drawing.Point(134, 17);
            this.tbxTick.MaxLength = 2;
            this.tbxTick.Name = "tbxTick";
            this.tbxTick.Size = new System.Drawing.Size(32, 23);
            this.tbxTick.TabIndex = 2;
            this.tbxTick.Text = "0";
            this.tbxTick.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbxTick.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.tbxTick.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("新細明體", 12F);
            this.label15.Location = new System.Drawing.Point(11, 48);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(72, 16);
            this.label15.TabIndex = 297;
            this.label15.Text = "母單單號";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_sn
            // 
            this.lb_sn.AutoSize = true;
            this.lb_sn.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_sn.ForeColor = System.Drawing.Color.Blue;
            this.lb_sn.Location = new System.Drawing.Point(84, 51);
            this.lb_sn.Name = "lb_sn";
            this.lb_sn.Size = new System.Drawing.Size(82, 13);
            this.lb_sn.TabIndex = 298;
            this.lb_sn.Text = "CD17131100";
            this.lb_sn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOrder
            // 
            this.btnOrder.Location = new System.Drawing.Point(134, 64);
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Size = new System.Drawing.Size(27, 28);
            this.btnOrder.TabIndex = 299;
            this.btnOrder.TabStop = false;
            this.btnOrder.Text = "委託成交清單";
            this.btnOrder.Visible = false;
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // btnSNList
            // 
            this.btnSNList.Location = new System.Drawing.Point(104, 64);
            this.btnSNList.Name = "btnSNList";
            this.btnSNList.Size = new System.Drawing.Size(27, 28);
            this.btnSNList.TabIndex = 300;
            this.btnSNList.TabStop = false;
            this.btnSNList.Text = "母單清單";
            this.btnSNList.Visible = false;
            this.btnSNList.Click += new System.EventHandler(this.btnSNList_Click);
            // 
            // btnExec
            // 
            this.btnExec.Location = new System.Drawing.Point(281, 79);
            this.btnExec.Name = "btnExec";
            this.btnExec.Size = new System.Drawing.Size(75, 28);
            this.btnExec.TabIndex = 302;
            this.btnExec.TabStop = false;
            this.btnExec.Text = "儲存並執行";
            this.btnExec.Click += new System.EventHandler(this.btnExec_Click);
            // 
            // lb_LeftLot
            // 
            this.lb_LeftLot.AutoSize = true;
            this.lb_LeftLot.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_LeftLot.ForeColor = System.Drawing.Color.Blue;
            this.lb_LeftLot.Location = new System.Drawing.Point(0, 41);
            this.lb_LeftLot.Name = "lb_LeftLot";
            this.lb_LeftLot.Size = new System.Drawing.Size(171, 13);
            this.lb_LeftLot.TabIndex = 307;
            this.lb_LeftLot.Text = "已成功委託??口，剩餘??口";
            this.lb_LeftLot.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.tbxRate);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.lb_LeftLot);
            this.groupBox5.Controls.Add(this.tbxTotalLot);
            this.groupBox5.Controls.Add(this.lblFixQty);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.rbnInterval);
            this.groupBox5.Controls.Add(this.rbnRate);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.groupBox1);
            this.groupBox5.Controls.Add(this.txtInterval);
            this.groupBox5.Controls.Add(this.txtLot);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.itbCount);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.rbnCount);
            this.groupBox5.Controls.Add(this.rbnLot);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Location = new System.Drawing.Point(8, 199);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(351, 187);
            this.groupBox5.TabIndex = 308;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "下單方式";
            // 
            // tbxRate
            // 
            this.tbxRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxRate.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxRate.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbxRate.Location = new System.Drawing.Point(126, 155);
            this.tbxRate.MaxLength = 2;
            this.tbxRate.Name = "tbxRate";
            this.tbxRate.Size = new System.Drawing.Size(32, 23);
            this.tbxRate.TabIndex = 273;
            this.tbxRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbxRate.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.tbxRate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // tbxTotalLot
            // 
            this.tbxTotalLot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxTotalLot.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxTotalLot.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbxTotalLot.Location = new System.Drawing.Point(60, 11);
            this.tbxTotalLot.MaxLength = 4;
            this.tbxTotalLot.Name = "tbxTotalLot";
            this.tbxTotalLot.Size = new System.Drawing.Size(76, 27);
            this.tbxTotalLot.TabIndex = 271;
            this.tbxTotalLot.Text = "10";
            this.tbxTotalLot.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbxTotalLot.TextChanged += new System.EventHandler(this.tbxTotalLot_TextChanged);
            this.tbxTotalLot.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.tbxTotalLot.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // txtInterval
            // 
            this.txtInterval.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtInterval.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtInterval.Location = new System.Drawing.Point(65, 122);
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(65, 22);
            this.txtInterval.TabIndex = 272;
            this.txtInterval.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.txtInterval.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // txtLot
            // 
            this.txtLot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLot.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtLot.Location = new System.Drawing.Point(65, 93);
            this.txtLot.Name = "txtLot";
            this.txtLot.Size = new System.Drawing.Size(65, 22);
            this.txtLot.TabIndex = 290;
            this.txtLot.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.txtLot.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // itbCount
            // 
            this.itbCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.itbCount.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.itbCount.Location = new System.Drawing.Point(65, 66);
            this.itbCount.Name = "itbCount";
            this.itbCount.Size = new System.Drawing.Size(65, 22);
            this.itbCount.TabIndex = 294;
            this.itbCount.Text = "10";
            this.itbCount.MouseEnter += new System.EventHandler(this.Textbox_MouseEnter);
            this.itbCount.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Textbox_MouseUp);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(13, 71);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(54, 28);
            this.btnDel.TabIndex = 309;
            this.btnDel.TabStop = false;
            this.btnDel.Text = "刪除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(221, 79);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(54, 28);
            this.btnSave.TabIndex = 310;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "儲存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSendEnable
            // 
            this.btnSendEnable.Enabled = false;
            this.btnSendEnable.Location = new System.Drawing.Point(164, 64);
            this.btnSendEnable.Name = "btnSendEnable";
            this.btnSendEnable.Size = new System.Drawing.Size(27, 28);
            this.btnSendEnable.TabIndex = 311;
            this.btnSendEnable.TabStop = false;
            this.btnSendEnable.Text = "開啟手動送單";
            this.btnSendEnable.Visible = false;
            this.btnSendEnable.Click += new System.EventHandler(this.btnSendEnable_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label17.Location = new System.Drawing.Point(6, 22);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(20, 13);
            this.label17.TabIndex = 312;
            this.label17.Text = "價";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox6
            // 
            this.groupBox6.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.groupBox6.Controls.Add(this.btnCancel);
            this.groupBox6.Controls.Add(this.tbxLotManual);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.btnSend);
            this.groupBox6.Controls.Add(this.tbxPriceManual);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Location = new System.Drawing.Point(307, 451);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(52, 45);
            this.groupBox6.TabIndex = 314;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "手動送單";
            this.groupBox6.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Location = new System.Drawing.Point(170, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(46, 25);
            this.btnCancel.TabIndex = 317;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbxLotManual
            // 
            this.tbxLotManual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxLotManual.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxLotManual.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbxLotManual.Location = new System.Drawing.Point(83, 16);
            this.tbxLotManual.MaxLength = 0;
            this.tbxLotManual.Name = "tbxLotManual";
            this.tbxLotManual.Size = new System.Drawing.Size(31, 23);
            this.tbxLotManual.TabIndex = 316;
            this.tbxLotManual.Text = "1";
            this.tbxLotManual.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label18.Location = new System.Drawing.Point(66, 22);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(20, 13);
            this.label18.TabIndex = 315;
            this.label18.Text = "口";
            this.label18.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnSend
            // 
            this.btnSend.BackColor = System.Drawing.SystemColors.Control;
            this.btnSend.Location = new System.Drawing.Point(122, 15);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(46, 25);
            this.btnSend.TabIndex = 314;
            this.btnSend.TabStop = false;
            this.btnSend.Text = "送單";
            this.btnSend.UseVisualStyleBackColor = false;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // tbxPriceManual
            // 
            this.tbxPriceManual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxPriceManual.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbxPriceManual.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tbxPriceManual.Location = new System.Drawing.Point(25, 16);
            this.tbxPriceManual.MaxLength = 0;
            this.tbxPriceManual.Name = "tbxPriceManual";
            this.tbxPriceManual.Size = new System.Drawing.Size(36, 23);
            this.tbxPriceManual.TabIndex = 313;
            this.tbxPriceManual.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // accoutCommoditySelect1
            // 
            this.accoutCommoditySelect1.Dock = System.Windows.Forms.DockStyle.Top;
            this.accoutCommoditySelect1.Location = new System.Drawing.Point(8, 0);
            this.accoutCommoditySelect1.Name = "accoutCommoditySelect1";
            this.accoutCommoditySelect1.Size = new System.Drawing.Size(354, 50);
            this.accoutCommoditySelect1.TabIndex = 278;
            // 
            // CDWizard3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCalc);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.btnSendEnable);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnExec);
            this.Controls.Add(this.btnSNList);
            this.Controls.Add(this.btnOrder);
            this.Controls.Add(this.lb_sn);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.accoutCommoditySelect1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CDWizard2";
            this.Padding = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.Size = new System.Drawing.Size(370, 525);
            this.Load += new System.EventHandler(this.CDWizard3_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnPlusBegin;
        private System.Windows.Forms.Button btnPlusEnd;
        private System.Windows.Forms.Button btnNow;
        private System.Windows.Forms.RadioButton rbnTouchStart;
        private System.Windows.Forms.RadioButton rbnTimeStart;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton rbnCount;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.RadioButton rbnLot;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Public selector supplying the Packet and the group, account and sales fields read
        /// throughout this panel.
        /// </summary>
        public BRIVATIX.UserControls.AccoutCommoditySelect accoutCommoditySelect1;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxPrice;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxTick;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxLimitPrice;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxRunSec;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxTouchPrice;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtTimeMinss;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtTimeMaxss;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtTimeMaxmm;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtTimeMaxHH;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtTimeMinmm;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtTimeMinHH;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox itbCount;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtLot;
        private System.Windows.Forms.Button btnCalc;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtInterval;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxRate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbnSell;
        private System.Windows.Forms.RadioButton rbnBuy;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton rbnRate;
        private System.Windows.Forms.RadioButton rbnInterval;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblFixQty;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RadioButton rbnPrice;
        private System.Windows.Forms.RadioButton rbnMarket;
        private System.Windows.Forms.RadioButton rbnTick;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbnDown;
        private System.Windows.Forms.RadioButton rbnUp;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// Holds the total lots; GetData reads it with lib.ConvertSafe, and an empty box is
        /// refused.
        /// </summary>
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxTotalLot;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lb_sn;
        private System.Windows.Forms.Button btnOrder;
        public System.Windows.Forms.Button btnSNList;
        private System.Windows.Forms.Button btnExec;
        private System.Windows.Forms.Label lb_LeftLot;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnDel;
        public System.Windows.Forms.Button btnSave;
        public System.Windows.Forms.Button btnSendEnable;
        private System.Windows.Forms.Label label17;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxPriceManual;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label label18;
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox tbxLotManual;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Its checked state is stored as _limitSendPrice 0 and unchecked as 1.
        /// </summary>
        private System.Windows.Forms.CheckBox chkSendbyPrcLimit;
        /// <summary>
        /// Hidden day offset for the end time, read by the +1 buttons and GetData and rewritten by
        /// GetData and SetData.
        /// </summary>
        private BRIVATIX.UserControls.CustomControls.IntegerTextBox txtDateMaxDD;
    }
}
