/*
 * Edits one row of the static CDWizardList.cdList table and the CDInfo2 object Info that mirrors
 * it, and keeps the trade panel of the owning BRIVATIX72052 window in step. The constructor
 * resolves that window and the symbol. Load either finds the row by SNID and refills the controls
 * through SetData and then GetData, or adds a new row through newRow. GetData does most of the
 * work: it validates the form, writes each field to both dr and Info, and registers Info under its
 * SNID in CDWizardList's static dictionaries. Save and Execute build on it, and DR_Changed carries
 * Status changes pushed by CDWizardList back into the buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// Hosted on the Form passed to the constructor as f, while frm72052 is the grandparent of
    /// setting.frm. Most handlers use dr, Info and frm72052 without null checks, so they expect the
    /// constructor and Load to have run.
    /// </summary>
    public class CDWizard2 : UserControl
    {
        /// <summary>
        /// Runs before Load. If setting.frm has no parent, the host form is closed and the
        /// constructor returns at once, leaving frm72052, frm, the combo source and the list
        /// subscription unset. A null setting.Packet means a new CD: the selector's picker runs,
        /// its Packet becomes the shared setting.Packet, and frm72052 shifts right by the host
        /// width. A Packet that is already set means an existing CD, so its symbol and account are
        /// loaded and the selector and side group are locked.
        /// </summary>
        public CDWizard2(WizardSetting setting, string grp, string acnt, string sales, Form f)
        {
            this.InitializeComponent();
            this.s = setting;
            if (setting.frm.Parent == null)
            {
                Logger.TraceLogFlush("[CD單][72052是NULL]關閉視窗");
                f.Close();
                return;
            }
            // The cast throws InvalidCastException when the grandparent is not a BRIVATIX72052.
            // Every later use of frm72052 depends on this assignment.
            this.frm72052 = (BRIVATIX72052)setting.frm.Parent.Parent;
            if (this.s.Packet == null)
            {
                Logger.TraceLogFlush("[CD單][建構新CD]");
                // Calling the click handler with null sender and args runs the picker as if it
                // were clicked. Its result is read back from accoutCommoditySelect1.Packet on the
                // next line.
                this.accoutCommoditySelect1.picSetSymbol_Click(null, null);
                this.s.Packet = this.accoutCommoditySelect1.Packet;
                this.accoutCommoditySelect1.picSetSymbol.Visible = false;
                this.frm72052.SetSymbol(this.s.Packet);
                this.frm72052.Left += f.Width;
            }
            else
            {
                Logger.TraceLogFlush("[CD單][建構舊CD]");
                this.accoutCommoditySelect1.SetSymbol(this.s.Packet);
                // grp, acnt and sales come from the caller. Disabling the selector and groupBox1
                // keeps an existing CD bound to its original account, symbol and side.
                this.accoutCommoditySelect1.UcGroupAccount.SetAccount(grp, acnt, sales);
                this.accoutCommoditySelect1.picSetSymbol.Visible = false;
                this.accoutCommoditySelect1.Enabled = false;
                this.groupBox1.Enabled = false;
            }
            // ToTable builds a private copy of the combo rows. The RowFilter that CheckOpenClose
            // later sets on DvOpenClose, and the Display text it rewrites, therefore never touch
            // Global.DtComboBox.
            DataTable comboTable = Global.DtComboBox.DefaultView.ToTable();
            this.DvOpenClose = new DataView(comboTable, "[Type]='OpenClose'", "Value", DataViewRowState.CurrentRows);
            this.comOpenClose.DataSource = this.DvOpenClose;
            this.comOpenClose.ValueMember = "Value";
            this.comOpenClose.DisplayMember = "Display";
            // The constructor selects "3" by default, and CheckOpenClose selects it again whenever
            // it changes the filter.
            this.comOpenClose.SelectedValue = "3";
            this.frm = f;
            // Cleanup of dr and of the static dictionaries hangs off the host form's closing
            // event, not off this control's Dispose.
            this.frm.FormClosing += new FormClosingEventHandler(this.CDWizard2_FormClosing);
            this.frm.TopMost = this.frm72052.TopMost;
            this.lb_sn.Text = this.s.frm.ManualOrderListID;
            // The title comes from the constructor arguments here; btnSave_Click rebuilds it from
            // Info after a successful save.
            this.frm.Text = string.Format("CD Symbol: {0}, Acnt:{1} {2} {3}", this.s.Packet.Symbol, grp, acnt, sales);
            // The list form is created lazily and recreated if disposed. Save, Delete, Exec and
            // DR_Changed reach Frm7224CD.SaveSetting or its timer without checking, so it must
            // exist.
            if (Global.frmMain.Frm7224CD == null || Global.frmMain.Frm7224CD.IsDisposed)
            {
                Logger.TraceLogFlush("[CD單][開啟母單清單!!!]");
                Global.frmMain.Frm7224CD = new CDWizardList();
                Global.frmMain.Frm7224CD.SetFormsTab(Global.frmMain.FFormsTab);
                Global.frmMain.Frm7224CD.Owner = Global.frmMain;
            }
            // InitCDList runs on every construction, whether the list form was just created or
            // reused.
            Global.frmMain.Frm7224CD.InitCDList();
            // DataRowChange is static, so this handler keeps the control reachable until
            // CDWizard2_FormClosing removes it. Every open wizard receives every notification, and
            // DR_Changed filters them by SNID.
            CDWizardList.DataRowChange += new Global.EventHandlerArg3(this.DR_Changed);
            // The checkbox starts unchecked, so calling its handler once leaves btnReplace2Market
            // and label21 disabled until it is ticked.
            this.chkActive追價成交_CheckedChanged(null, null);
        }

        /// <summary>
        /// When frm72052 is not in manual-order mode and the user closed the host, the close is
        /// forwarded to frm72052 and nothing else runs here. Otherwise the handler unsubscribes
        /// from DataRowChange and discards a row that never got an account, removing its SNID from
        /// CDInfoItem, OrginCDInfoItem and dic_is觸發 before deleting it. Rows saved with an account
        /// stay in cdList. Any exception, such as dr still being null, is logged and swallowed so
        /// the close goes ahead.
        /// </summary>
        private void CDWizard2_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Logger.TraceLogFlush(string.Format("[CD單][關閉]:{0}", this.lb_sn.Text));
                if (!this.frm72052.isManualOrder && e.CloseReason == CloseReason.UserClosing)
                {
                    this.frm72052.Close();
                }
                else
                {
                    // Removal works with a new delegate instance because delegate equality
                    // compares target and method, which matches the constructor's subscription.
                    CDWizardList.DataRowChange -= new Global.EventHandlerArg3(this.DR_Changed);
                    // RowState is checked first because reading a column of a Deleted row throws,
                    // and a Detached row no longer belongs to cdList. GetData writes Account as
                    // "account-salesid", which is never empty, so only rows that never got that
                    // far are discarded.
                    if (this.dr.RowState != DataRowState.Detached && this.dr.RowState != DataRowState.Deleted && this.dr["Account"].ToString() == string.Empty)
                    {
                        string snid = this.dr["SNID"].ToString();
                        if (CDWizardList.CDInfoItem.ContainsKey(snid))
                        {
                            CDWizardList.CDInfoItem.Remove(snid);
                        }
                        if (CDWizardList.OrginCDInfoItem.ContainsKey(snid))
                        {
                            CDWizardList.OrginCDInfoItem.Remove(snid);
                        }
                        if (CDWizardList.dic_is觸發.ContainsKey(snid))
                        {
                            CDWizardList.dic_is觸發.Remove(snid);
                        }
                        // Delete on a row still in the Added state removes it from cdList outright
                        // instead of marking it Deleted.
                        this.dr.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged without rethrowing, so the host form still closes.
                Logger.TraceLog("[CD單][關閉錯誤]Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Runs after the constructor. A row found by SNID becomes dr and is replayed into the
        /// controls; otherwise newRow creates one. The manual-order branch then overwrites
        /// quantity, side and limit from s.frm. The final calls sync dependent controls, and the
        /// Doing column decides whether the running state is shown.
        /// </summary>
        private void CDWizard2_Load(object sender, EventArgs e)
        {
            Logger.TraceLogFlush(string.Format("[CD單][開啟視窗]:{0}", this.lb_sn.Text));
            // Info is replaced on every load. The dictionaries point at the new instance only once
            // newRow or GetData writes them.
            this.Info = new CDInfo2();
            CDWizardList.cdList.CaseSensitive = true;
            // CaseSensitive makes the SNID match respect letter case. The SNID is concatenated
            // into the filter expression, and only the first match is used.
            DataRow[] found = CDWizardList.cdList.Select("SNID='" + this.s.frm.ManualOrderListID + "'");
            if (found.Length != 0)
            {
                Logger.TraceLogFlush(string.Format("[CD單][開啟視窗][讀取舊資料]:{0}", this.lb_sn.Text));
                this.dr = found[0];
                // SetData must run before GetData(true). GetData rebuilds Info and rewrites dr
                // from the controls, so calling it first would overwrite the stored row with
                // designer defaults.
                this.SetData();
                this.GetData(true);
                MiniTradePlus trade = this.frm72052.miniTradePlus1;
                trade.ManualOrderAccount = this.accoutCommoditySelect1.UcGroupAccount.Account;
                trade.ManualOrderSalesid = this.accoutCommoditySelect1.UcGroupAccount.SalesID;
                trade.ManualOrderGroup = this.accoutCommoditySelect1.UcGroupAccount.Group;
                // The branch is looked up in Global.DsAccount by account and sales id. With no
                // match, ManualOrderBranch keeps its previous value.
                DataView accounts = new DataView(Global.DsAccount.Tables[0], "account ='" + trade.ManualOrderAccount + "' and sales_id='" + trade.ManualOrderSalesid + "'", "", DataViewRowState.CurrentRows);
                if (accounts.Count > 0)
                {
                    trade.ManualOrderBranch = accounts[0]["branch"].ToString();
                }
                trade.ChangeAccount();
                // The row stores side as "B" or "S", while the trade panel takes "1" for B and "2"
                // for anything else. _limitPriceType "0" and _limitSendPrice "0" map to true,
                // mirroring how GetData encodes rbnUp and chkSendbyPrcLimit.
                trade.ManualSide = this.dr["BS"].ToString() == "B" ? "1" : "2";
                trade.ManualOrderQty = lib.ConvertSafe<int>(this.dr["TotalLot"].ToString());
                trade.ManualCumQty = lib.ConvertSafe<int>(this.dr["TrdCount"].ToString());
                trade.ManualIsOver = this.dr["_limitPriceType"].ToString() == "0";
                trade.ManualPriceLimit = this.dr["_limitPrice"].ToString();
                trade.ManualIsSendbyPrcLimit = this.dr["_limitSendPrice"].ToString() == "0";
                trade.Enabled = this.frm72052.btnBuyMarket.Enabled = this.frm72052.btnSellMarket.Enabled = true;
                this.UpdateLastLot();
                this.isEdit = true;
                // A stored Status of "-1" keeps frm72052 hidden. GetData writes that value when
                // required fields are missing in lenient mode.
                if (this.dr["Status"].ToString() == "-1")
                {
                    this.frm72052.Hide();
                }
            }
            else
            {
                Logger.TraceLogFlush(string.Format("[CD單][開啟視窗][建立新資料]:{0}", this.lb_sn.Text));
                // A new row starts with the trade panel and market buttons disabled.
                // btnSave_Click, and the manual-order branch below, turn them back on.
                this.frm72052.miniTradePlus1.Enabled = this.frm72052.btnBuyMarket.Enabled = this.frm72052.btnSellMarket.Enabled = false;
                this.newRow();
                // For a CD order, frm72052 stays hidden until a save or execute shows it.
                // Otherwise the time boxes get a default range from maxTimePeriod.
                if (this.frm72052.isCDOrder)
                {
                    this.frm72052.Hide();
                }
                else
                {
                    this.maxTimePeriod();
                }
            }
            // For a manual order (isCDOrder false), quantity, side and limit price come from s.frm
            // and overwrite whatever SetData loaded. The total lot is locked and the save button
            // hidden, which leaves btnExec_Click, with its call to btnSave_Click, as the path that
            // saves.
            if (!this.frm72052.isCDOrder)
            {
                Logger.TraceLogFlush(string.Format("[CD單][開啟視窗]:MO:{0}", this.lb_sn.Text));
                this.tbxTotalLot.Text = this.s.frm.ManualOrderQty.ToString();
                // ManualSide "1" selects buy and "2" sell. Any other value leaves the side radios
                // as they were.
                if (this.s.frm.ManualSide == "1")
                {
                    this.rbnBuy.Checked = true;
                }
                else if (this.s.frm.ManualSide == "2")
                {
                    this.rbnSell.Checked = true;
                }
                this.tbxLimitPrice.Text = this.s.frm.ManualPriceLimit;
                this.tbxTotalLot.Enabled = false;
                this.btnSave.Visible = false;
                this.frm72052.miniTradePlus1.Enabled = this.frm72052.btnBuyMarket.Enabled = this.frm72052.btnSellMarket.Enabled = true;
                // SetOrderCount refreshes TOrders, which btnExec_Click uses in its position
                // warnings.
                this.SetOrderCount();
            }
            else
            {
                Logger.TraceLogFlush(string.Format("[CD單][開啟視窗]:CD:{0}", this.lb_sn.Text));
            }
            // These handlers are called directly so tbxPrice visibility, the limit direction and
            // the Bid/Ask availability match the state restored by SetData, even where no
            // CheckedChanged fired.
            this.rbnPrice_CheckedChanged(null, null);
            this.rbnBuySell_CheckedChanged(null, null);
            // CheckOpenClose narrows the open/close choices for s.Packet, and the frm72052 height
            // is then matched to the host form.
            this.CheckOpenClose();
            this.frm72052.Height = this.frm.Height;
            // Doing is stored as a boolean and read back through its text. A reopened row that is
            // still marked running shows the cancel caption and locked settings.
            if (Convert.ToBoolean(this.dr["Doing"].ToString()))
            {
                this.ChgState(1);
                Logger.TraceLogFlush(string.Format("[CD單][開啟視窗][偵測到已在執行]:{0}", this.lb_sn.Text));
            }
        }

        /// <summary>
        /// Strict validation through GetData(true) also writes the form into dr and Info, so a
        /// trial run updates the stored row too. isOK then allows btnSave_Click and btnExec_Click
        /// to show frm72052.
        /// </summary>
        private void btnCalc_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush(string.Format("[CD單][按試算]:{0}", this.lb_sn.Text));
            if (this.GetData(true))
            {
                this.Info.CaleMemo(false);
                this.btnCalc.Text = "試算(" + this.Info.memo + ")";
                this.Info.isOK = true;
            }
        }

        /// <summary>
        /// Fills the widest same-day window. Start is now plus one minute with seconds zeroed. End
        /// is today's midnight minus one minute, read only as HH and mm, so 23:59:00. Example: at
        /// 09:15:40 the boxes read 09:16:00 to 23:59:00 with day offset "00". Used for new manual
        /// orders and by GetData when a manual order has incomplete times.
        /// </summary>
        private void maxTimePeriod()
        {
            DateTime start = DateTime.Now.AddMinutes(1.0);
            this.txtTimeMinHH.Text = start.ToString("HH");
            this.txtTimeMinmm.Text = start.ToString("mm");
            this.txtTimeMinss.Text = "00";
            DateTime end = DateTime.Today.AddMinutes(-1.0);
            this.txtDateMaxDD.Text = "00";
            this.txtTimeMaxHH.Text = end.ToString("HH");
            this.txtTimeMaxmm.Text = end.ToString("mm");
            this.txtTimeMaxss.Text = "00";
        }

        /// <summary>
        /// Sets a one-minute window starting at the next minute: at 09:15:40, start becomes
        /// 09:16:00 and end 09:17:00. Near midnight the end wraps, so 23:58:30 gives 23:59:00 to
        /// 00:00:00 with offset "00". GetData then sees an end before the start and asks whether it
        /// crosses midnight.
        /// </summary>
        private void btnNow_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush(string.Format("[CD單][按現]:{0}", this.lb_sn.Text));
            DateTime time = DateTime.Now.AddMinutes(1.0);
            this.txtTimeMinHH.Text = time.ToString("HH");
            this.txtTimeMinmm.Text = time.ToString("mm");
            this.txtTimeMinss.Text = "00";
            time = time.AddMinutes(1.0);
            this.txtDateMaxDD.Text = "00";
            this.txtTimeMaxHH.Text = time.ToString("HH");
            this.txtTimeMaxmm.Text = time.ToString("mm");
            this.txtTimeMaxss.Text = "00";
        }

        /// <summary>
        /// Moves the start one minute later with seconds zeroed; empty parts default to 08:00:00
        /// first, which gives 08:01:00. If the end is complete and, after adding the day offset, is
        /// no longer after the new start, the end is pushed one minute past it. Example: start
        /// 10:29 with end 10:30 becomes 10:30 to 10:31.
        /// </summary>
        private void btnPlusBegin_Click(object sender, EventArgs e)
        {
            if (this.txtTimeMinHH.Text == string.Empty)
            {
                this.txtTimeMinHH.Text = "8";
            }
            if (this.txtTimeMinmm.Text == string.Empty)
            {
                this.txtTimeMinmm.Text = "0";
            }
            if (this.txtTimeMinss.Text == string.Empty)
            {
                this.txtTimeMinss.Text = "0";
            }
            DateTime start = Convert.ToDateTime(this.txtTimeMinHH.Text + ":" + this.txtTimeMinmm.Text + ":" + this.txtTimeMinss.Text);
            start = start.AddMinutes(1.0);
            this.txtTimeMinHH.Text = start.ToString("HH");
            this.txtTimeMinmm.Text = start.ToString("mm");
            this.txtTimeMinss.Text = "00";
            if (this.txtTimeMaxHH.Text != string.Empty && this.txtTimeMaxmm.Text != string.Empty && this.txtTimeMaxss.Text != string.Empty)
            {
                DateTime end = Convert.ToDateTime(this.txtTimeMaxHH.Text + ":" + this.txtTimeMaxmm.Text + ":" + this.txtTimeMaxss.Text);
                int days;
                if (int.TryParse(this.txtDateMaxDD.Text, out days) && days > 0)
                {
                    end = end.AddDays(days);
                }
                if (start >= end)
                {
                    start = start.AddMinutes(1.0);
                    this.txtTimeMaxHH.Text = start.ToString("HH");
                    this.txtTimeMaxmm.Text = start.ToString("mm");
                    this.txtTimeMaxss.Text = "00";
                }
            }
            Logger.TraceLogFlush(string.Format("[CD單][按開始+1]:{0}_{1}", this.lb_sn.Text, start.ToString("HH:mm:ss")));
        }

        /// <summary>
        /// Moves the end one minute later, defaulting empty parts to 23:00:00. The day offset is
        /// added, but only HH and mm are written back, so the offset does not change the boxes.
        /// 23:59 becomes 00:00, and the offset box is left as it is.
        /// </summary>
        private void btnPlusEnd_Click(object sender, EventArgs e)
        {
            if (this.txtTimeMaxHH.Text == string.Empty)
            {
                this.txtTimeMaxHH.Text = "23";
            }
            if (this.txtTimeMaxmm.Text == string.Empty)
            {
                this.txtTimeMaxmm.Text = "0";
            }
            if (this.txtTimeMaxss.Text == string.Empty)
            {
                this.txtTimeMaxss.Text = "0";
            }
            DateTime end = Convert.ToDateTime(this.txtTimeMaxHH.Text + ":" + this.txtTimeMaxmm.Text + ":" + this.txtTimeMaxss.Text);
            end = end.AddMinutes(1.0);
            int days;
            if (int.TryParse(this.txtDateMaxDD.Text, out days) && days > 0)
            {
                end = end.AddDays(days);
            }
            this.txtTimeMaxHH.Text = end.ToString("HH");
            this.txtTimeMaxmm.Text = end.ToString("mm");
            this.txtTimeMaxss.Text = "00";
            Logger.TraceLogFlush(string.Format("[CD單][按結束+1]:{0}_{1}", this.lb_sn.Text, end.ToString("HH: mm:ss")));
        }

        /// <summary>
        /// Shows the list form. A missing or disposed one is created first and owned by
        /// Global.frmMain; an existing one is only shown and focused.
        /// </summary>
        private void btnSNList_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush(string.Format("[CD單][按母單清單]{0}", this.lb_sn.Text));
            if (Global.frmMain.Frm7224CD == null || Global.frmMain.Frm7224CD.IsDisposed)
            {
                Global.frmMain.Frm7224CD = new CDWizardList();
                Global.frmMain.Frm7224CD.SetFormsTab(Global.frmMain.FFormsTab);
                Global.frmMain.Frm7224CD.Show();
                Global.frmMain.Frm7224CD.TopLevel = true;
                Global.frmMain.Frm7224CD.Owner = Global.frmMain;
                return;
            }
            Global.frmMain.Frm7224CD.Show();
            Global.frmMain.Frm7224CD.Focus();
        }

        /// <summary>
        /// Lenient save. UpdatePositions(0) and SetOrderCount first refresh TPosition and TOrders.
        /// GetData(false) then lets missing fields mark Status "-1" instead of failing. On success
        /// the row gets account, side, order type, limit, time and lot columns, the trade panel
        /// gets account and limits, and Frm7224CD.SaveSetting stores the list. btnExec_Click calls
        /// this after its own strict GetData. Exceptions are logged and swallowed.
        /// </summary>
        public void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Logger.TraceLogFlush(string.Format("[CD單][按儲存]{0}", this.lb_sn.Text));
                // This box does not stop the save. GetData(false) repeats the account check, shows
                // its own box and returns false, which skips the body.
                if (!this.frm72052.isCDOrder && this.accoutCommoditySelect1.UcGroupAccount.Account == string.Empty)
                {
                    lib.ShowErrorBox(new object[] { "請選擇一個帳號" });
                }
                this.UpdatePositions(0);
                this.SetOrderCount();
                if (this.GetData(false))
                {
                    Logger.TraceLog(string.Format("[CD單][儲存確認]OK{0}", this.lb_sn.Text));
                    this.Info.isOK = true;
                    // After a successful save, the account selector and side group are locked, as
                    // they are for an existing CD in the constructor.
                    this.accoutCommoditySelect1.Enabled = false;
                    this.groupBox1.Enabled = false;
                    this.dr["Group"] = this.Info.Group;
                    this.dr["Account"] = this.Info.Account + "-" + this.Info.Saleid;
                    this.dr["SNID"] = this.Info.SN;
                    this.frm.Text = string.Format("CD Symbol: {0}, Acnt:{1} {2} {3}", this.s.Packet.Symbol, this.Info.Group, this.Info.Account, this.Info.Saleid);
                    this.dr["BS"] = this.Info.BS == Order.YOrder.SideEnum.買 ? "B" : "S";
                    this.dr["Symbol"] = this.Info.Packet.Symbol;
                    // An empty xx指定價格 means a market or tick-offset order. "Bid" and "Ask" are the
                    // quote-side choices. Any other text is a typed price and is stored as it is.
                    if (this.Info.xx指定價格 == "")
                    {
                        // The sign is added only for SendTick above -1, after the fixed prefix: 2
                        // gives "+2", 0 gives "+0", and -3 gives "-3".
                        this.dr["OrderType"] = this.Info.SendKind == Order.YOrder.LimitEnum.限價 ? "成交價" + (this.Info.SendTick > -1 ? "+" : "") + this.Info.SendTick.ToString() : "市價";
                    }
                    else if (this.Info.xx指定價格 == "Bid")
                    {
                        this.dr["OrderType"] = "委買價";
                    }
                    else if (this.Info.xx指定價格 == "Ask")
                    {
                        this.dr["OrderType"] = "委賣價";
                    }
                    else
                    {
                        this.dr["OrderType"] = this.Info.xx指定價格;
                    }
                    // A limit of 0 is kept as a real limit only when Packet.CP is 'Y' and the box
                    // has text; otherwise all four limit columns are blanked. A nonzero limit
                    // stores the value plus the suffix chosen by IsOver. The type and send flags
                    // are stored as 0 for rbnUp or chkSendbyPrcLimit and 1 otherwise.
                    if (this.Info.PriceLimit == 0.0)
                    {
                        if (this.Info.Packet.CP == 'Y' && this.tbxLimitPrice.TextLength > 0)
                        {
                            this.dr["PriceLimit"] = "0" + (this.Info.IsOver ? "以上" : "以下");
                            this.dr["_limitPrice"] = this.Info.PriceLimit;
                            this.dr["_limitPriceType"] = this.rbnUp.Checked ? 0 : 1;
                            this.dr["_limitSendPrice"] = this.chkSendbyPrcLimit.Checked ? 0 : 1;
                        }
                        else
                        {
                            this.dr["PriceLimit"] = "";
                            this.dr["_limitPrice"] = "";
                            this.dr["_limitPriceType"] = "";
                            this.dr["_limitSendPrice"] = "";
                        }
                    }
                    else
                    {
                        this.dr["PriceLimit"] = this.Info.PriceLimit + (this.Info.IsOver ? "以上" : "以下");
                        this.dr["_limitPrice"] = this.Info.PriceLimit;
                        this.dr["_limitPriceType"] = this.rbnUp.Checked ? 0 : 1;
                        this.dr["_limitSendPrice"] = this.chkSendbyPrcLimit.Checked ? 0 : 1;
                    }
                    // Time-started rows show the HH:mm:ss bounds. Price-started rows show the
                    // touch price and the run seconds behind fixed prefixes.
                    if (this.Info.isStartByTime)
                    {
                        this.dr["StartTime"] = this.Info.StartTime.ToString("HH:mm:ss");
                        this.dr["EndTime"] = this.Info.EndTime.ToString("HH:mm:ss");
                    }
                    else
                    {
                        this.dr["StartTime"] = "觸" + this.Info.StartPrice.ToString();
                        this.dr["EndTime"] = "執" + this.Info.RunSec + "秒";
                    }
                    this.Info.CaleMemo(false);
                    this.dr["Memo"] = this.Info.memo;
                    this.btnCalc.Text = "試算(" + this.Info.memo + ")";
                    this.dr["TotalLot"] = this.Info.TotalLot;
                    this.dr["LastLot"] = this.Info.LastLot;
                    // Balance is TotalLot minus the traded count: 10 lots with TrdCount 3 gives 7.
                    this.dr["Balance"] = this.Info.TotalLot - int.Parse(this.dr["TrdCount"].ToString());
                    // The open/close code saved here is mirrored, as a string, into frm72052's own
                    // combo.
                    this.frm72052.comOpenClose.SelectedValue = this.Info.OpenClose.ToString();
                    MiniTradePlus trade = this.frm72052.miniTradePlus1;
                    trade.ManualOrderAccount = this.Info.Account;
                    trade.ManualOrderSalesid = this.Info.Saleid;
                    trade.ManualOrderGroup = this.Info.Group;
                    DataView accounts = new DataView(Global.DsAccount.Tables[0], "account ='" + trade.ManualOrderAccount + "' and sales_id='" + trade.ManualOrderSalesid + "'", "", DataViewRowState.CurrentRows);
                    if (accounts.Count > 0)
                    {
                        trade.ManualOrderBranch = accounts[0]["branch"].ToString();
                    }
                    trade.ChangeAccount();
                    trade.ManualSide = this.dr["BS"].ToString() == "B" ? "1" : "2";
                    trade.ManualIsOver = this.dr["_limitPriceType"].ToString() == "0";
                    trade.ManualPriceLimit = this.dr["_limitPrice"].ToString();
                    trade.ManualIsSendbyPrcLimit = this.dr["_limitSendPrice"].ToString() == "0";
                    trade.ManualCumQty = lib.ConvertSafe<int>(this.dr["TrdCount"].ToString());
                    // Load takes ManualOrderQty from the TotalLot column; here it comes from
                    // Info.TotalLot, just computed by GetData.
                    trade.ManualOrderQty = this.Info.TotalLot;
                    trade.Enabled = this.frm72052.btnBuyMarket.Enabled = this.frm72052.btnSellMarket.Enabled = true;
                    this.frm72052.Text = this.frm72052.lblSymbol.Text + " 母單:" + this.lb_sn.Text + " 帳號:" + this.Info.Account;
                    // frm72052 receives the SendedLot and LastLot columns as text.
                    this.frm72052.Change已委託(this.dr["SendedLot"].ToString());
                    this.frm72052.Change可委託(this.dr["LastLot"].ToString());
                    // SaveSetting on the list form runs only after a successful GetData.
                    Global.frmMain.Frm7224CD.SaveSetting();
                    Logger.TraceLog(string.Format("[CD單][儲存]{0} : Params:A:{1} S:{2} G:{3} BS:{4} Sym:{5} OC:{6} P:{7} {8} PL:{9} {10} T:{11} {12} M:{13} LOT:{14} {15} {16} / {17} / {18} {19} {20} / {21} {22}", new object[]
                    {
                        this.lb_sn.Text, this.Info.Account, this.Info.Saleid, this.Info.Group, this.Info.BS, this.Info.Packet.Symbol, this.Info.OpenClose,
                        this.dr["OrderType"].ToString(), this.Info.xx指定價格, this.dr["PriceLimit"].ToString(), this.Info.PriceLimit,
                        this.dr["StartTime"].ToString(), this.dr["EndTime"].ToString(), this.Info.memo, this.Info.TotalLot, this.Info.LastLot,
                        this.dr["Balance"].ToString(), trade.ManualSide, trade.ManualIsOver, trade.ManualPriceLimit, trade.ManualIsSendbyPrcLimit,
                        trade.ManualCumQty, trade.ManualOrderQty
                    }));
                }
                // frm72052 is placed at the right edge of the host form. It is shown only when
                // Info has passed validation and Status is not "-1". This block runs even when
                // GetData failed.
                if (!this.frm72052.Visible)
                {
                    this.frm72052.Location = new Point(this.frm.Left + this.frm.Width, this.frm.Top);
                    if (this.Info.isOK && this.dr["Status"].ToString() != "-1")
                    {
                        this.frm72052.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog(string.Format("[CD單][儲存錯誤]{0} Exception:", this.lb_sn.Text) + ex.Message);
            }
        }

        /// <summary>
        /// One button with two modes keyed on its caption: the idle caption saves and starts, and
        /// the caption set by ChgState(1) cancels. Before starting, a row whose Status is "2", "-8"
        /// or "-9", or whose _canSend is false, needs a Yes and is reset to Status "0"; No aborts.
        /// Then come a strict GetData, a full btnSave_Click, the time, lot and size checks, and
        /// finally Doing true and Status 1.
        /// </summary>
        private void btnExec_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.btnExec.Text == "儲存並執行")
                {
                    Logger.TraceLogFlush(string.Format("[CD單][按儲存並執行]{0}", this.lb_sn.Text));
                    string status = this.dr["Status"].ToString();
                    if (status == "2")
                    {
                        if (MessageBox.Show(this.frm, "此任務已完成! 是[否]要繼續執行任務?", "確認視窗", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }
                        this.dr["Status"] = "0";
                        Logger.TraceLog("[CD單]任務已完成!選擇繼續執行任務!");
                    }
                    else if (status == "-8")
                    {
                        if (MessageBox.Show(this.frm, "此任務已暫停! 是[否]要繼續執行任務?", "確認視窗", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }
                        this.dr["Status"] = "0";
                        Logger.TraceLog("[CD單]已暫停之任務!選擇繼續執行任務!");
                    }
                    else if (status == "-9")
                    {
                        if (MessageBox.Show(this.frm, "此任務已做廢! 是[否]要繼續執行任務?", "確認視窗", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }
                        this.dr["Status"] = "0";
                        Logger.TraceLog("[CD單]已做廢之任務!選擇繼續執行任務!");
                    }
                    else if (!bool.Parse(this.dr["_canSend"].ToString()))
                    {
                        // _canSend is read with bool.Parse. Confirming also sets it back to true,
                        // so the next click skips this prompt.
                        if (MessageBox.Show(this.frm, "程式還沒收到回報，確定繼續執行?", "確認視窗", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }
                        this.dr["Status"] = "0";
                        this.dr["_canSend"] = true;
                        Logger.TraceLog("[CD單]程式還沒收到回報!選擇繼續執行任務!");
                    }
                    // GetData(true) is strict here, and btnSave_Click then runs GetData(false)
                    // again and writes the remaining columns. A strict failure skips both the save
                    // and the start.
                    if (this.GetData(true))
                    {
                        this.btnSave_Click(sender, e);
                        // Only time-started CDs are checked against the clock, with one second of
                        // grace. With EndTime 13:30:00, a click at 13:30:00.9 passes and one at
                        // 13:30:01.5 is refused.
                        if (this.Info.isStartByTime && DateTime.Now > this.Info.EndTime.AddSeconds(1.0))
                        {
                            lib.ShowErrorBox(new object[] { "已超過執行時間!" });
                            Logger.TraceLog(string.Format("[CD單]已超過執行時間!({0})", this.Info.EndTime.ToString("HHmmss")));
                            return;
                        }
                        // LastLot is TotalLot minus SendedLot from GetData. 10 total with 10 sent
                        // gives 0, and execution is refused.
                        if (this.Info.LastLot <= 0)
                        {
                            lib.ShowErrorBox(new object[] { "已達成目標口數!" });
                            Logger.TraceLog(string.Format("[CD單]已達成目標口數!({0}={1}-{2})", this.Info.LastLot, this.Info.TotalLot, this.Info.SendedLot));
                            return;
                        }
                        string warning = string.Empty;
                        // Warnings build up into one Yes/No prompt: one for 200 lots or more, then
                        // a position check whose direction depends on Packet.CP.
                        if (this.Info.TotalLot >= 200)
                        {
                            warning = "新增大額口數 " + this.Info.TotalLot + " 口，是否繼續？";
                        }
                        // With CP 'Y', the check fires when the order goes the same way as the
                        // position (buy while TPosition is positive, sell while negative).
                        // Example: TPosition 5, buying, TotalLot 4, LastLot 4 and TOrders 2 give
                        // 4+2=6 > 5, so the warning is added.
                        if (this.s.Packet.CP == 'Y')
                        {
                            if (this.TPosition > 0 && this.rbnBuy.Checked)
                            {
                                if (this.Info.TotalLot > this.TPosition || this.Info.LastLot + this.TOrders > this.TPosition)
                                {
                                    warning += "\n委託總口數已超過近月庫存部位，是否繼續？";
                                }
                            }
                            else if (this.TPosition < 0 && this.rbnSell.Checked && (this.Info.TotalLot > Math.Abs(this.TPosition) || this.Info.LastLot + Math.Abs(this.TOrders) > Math.Abs(this.TPosition)))
                            {
                                warning += "\n委託總口數已超過近月庫存部位，是否繼續？";
                            }
                        }
                        else if (this.TPosition > 0 && this.rbnSell.Checked)
                        {
                            // Without CP 'Y', the check fires against the position. Example:
                            // TPosition 5 while selling 3 lots with TOrders -3 gives 3+3=6 > 5.
                            // Math.Abs lets a negative TOrders count against a positive position.
                            if (this.Info.TotalLot > this.TPosition || this.Info.LastLot + Math.Abs(this.TOrders) > this.TPosition)
                            {
                                warning += "\n委託總口數已超過庫存部位，是否繼續？";
                            }
                        }
                        else if (this.TPosition < 0 && this.rbnBuy.Checked)
                        {
                            if (this.Info.TotalLot > Math.Abs(this.TPosition) || this.Info.LastLot + this.TOrders > Math.Abs(this.TPosition))
                            {
                                warning += "\n委託總口數已超過庫存部位，是否繼續？";
                            }
                        }
                        // Only an explicit No in the prompt aborts execution.
                        if (warning.Length > 0)
                        {
                            Logger.TraceLog(string.Format("[CD單][警示訊息] ({0})", warning));
                            if (MessageBox.Show(warning, "警示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                            Logger.TraceLog(string.Format("[CD單][警示訊息] ({0})[選擇Yes]", warning));
                        }
                        // CalSchedule is called only after every check has passed, so a refused
                        // start leaves the schedule untouched.
                        this.Info.CalSchedule();
                        this.Info.NextTime = null;
                        Logger.TraceLog("[CD單][執行確認]OK and Run");
                        this.dr["Doing"] = true;
                        this.dr["Status"] = 1;
                        this.dr["Memo2"] = this.Info.memo;
                        // OrginCDInfoItem gets the same Info instance that CDInfoItem holds,
                        // replacing any earlier entry for this SN.
                        if (!CDWizardList.OrginCDInfoItem.ContainsKey(this.Info.SN))
                        {
                            CDWizardList.OrginCDInfoItem.Add(this.Info.SN, this.Info);
                        }
                        else
                        {
                            CDWizardList.OrginCDInfoItem[this.Info.SN] = this.Info;
                        }
                        if (!this.frm72052.Visible)
                        {
                            this.frm72052.Location = new Point(this.frm.Left + this.frm.Width, this.frm.Top);
                            if (this.Info.isOK)
                            {
                                this.frm72052.Show();
                            }
                        }
                        // The shared Frm7224CD.timer1 is enabled and started only when it is not
                        // already running.
                        if (!Global.frmMain.Frm7224CD.timer1.Enabled)
                        {
                            Global.frmMain.Frm7224CD.timer1.Enabled = true;
                            Global.frmMain.Frm7224CD.timer1.Start();
                        }
                        this.ChgState(1);
                    }
                }
                else
                {
                    // Cancelling only clears Doing and restores the idle look. Status keeps its
                    // value, and DR_Changed reads it later.
                    Logger.TraceLogFlush(string.Format("[CD單][按取消執行]{0}", this.lb_sn.Text));
                    this.dr["Doing"] = false;
                    this.ChgState(0);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one in the prompts or parses above, leaves the button in
                // its idle state.
                this.ChgState(0);
                Logger.TraceLog(string.Format("[CD單][執行錯誤]{0} Exception:{1}", this.lb_sn.Text, ex.Message));
            }
        }

        /// <summary>
        /// Opens a BRIVATIX7301CD for this SNID as a single shortcut form on the owning
        /// BRIVATIX72052, keyed by the enum name. It does nothing when the SNID, account or sales
        /// id is empty. A form whose handle no longer exists is replaced and registered through
        /// ShortcutFormSetting with a fresh GUID.
        /// </summary>
        private void btnOrder_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush(string.Format("[CD單][按委成回清單]{0}", this.lb_sn.Text));
            if (this.s.frm.ManualOrderListID == string.Empty)
            {
                return;
            }
            if (this.accoutCommoditySelect1.UcGroupAccount.Account == string.Empty || this.accoutCommoditySelect1.UcGroupAccount.SalesID == string.Empty)
            {
                return;
            }
            BRIVATIX72052 owner = (BRIVATIX72052)this.s.frm.Parent.Parent;
            string key = BRIVATIX72052.ShortcutWindow.BRIVATIX7301CD.ToString();
            if (!owner.shortcutForm.ContainsKey(key) || !owner.shortcutForm[key].IsHandleCreated)
            {
                owner.shortcutForm[key] = new BRIVATIX7301CD(this.s.frm.ManualOrderListID, this.accoutCommoditySelect1.UcGroupAccount.Group, this.accoutCommoditySelect1.UcGroupAccount.Account, this.accoutCommoditySelect1.UcGroupAccount.SalesID);
                owner.shortcutForm[key].Owner = owner;
                owner.shortcutForm[key].Show();
                owner.shortcutForm[key].TopLevel = true;
                owner.ShortcutFormSetting(key, Guid.NewGuid().ToString());
            }
            owner.shortcutForm[key].Focus();
        }

        /// <summary>
        /// After a Yes, the SNID is removed from the three static dictionaries and the row from
        /// cdList; then the list is saved and frm72052 is closed. An exception during removal is
        /// logged, and the save and close still run.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            Logger.TraceLogFlush(string.Format("[CD單][按刪除]{0}", this.lb_sn.Text));
            if (MessageBox.Show("確認要刪除此CD單嗎？", "確認", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    string snid = this.dr["SNID"].ToString();
                    if (CDWizardList.CDInfoItem.ContainsKey(snid))
                    {
                        CDWizardList.CDInfoItem.Remove(snid);
                    }
                    if (CDWizardList.OrginCDInfoItem.ContainsKey(snid))
                    {
                        CDWizardList.OrginCDInfoItem.Remove(snid);
                    }
                    if (CDWizardList.dic_is觸發.ContainsKey(snid))
                    {
                        CDWizardList.dic_is觸發.Remove(snid);
                    }
                    CDWizardList.cdList.Rows.Remove(this.dr);
                }
                catch (Exception ex)
                {
                    Logger.TraceLogFlush(string.Format("[CD單][按刪除exception][{0}][{1}]", this.lb_sn.Text, ex.Message));
                }
                Global.frmMain.Frm7224CD.SaveSetting();
                this.frm72052.Close();
            }
        }

        /// <summary>
        /// The row is added to cdList before its columns are filled, so each assignment below edits
        /// a row already in the table. An empty ManualOrderListID gets a fresh GenSNID value, which
        /// also becomes the label text and the SNID column. Info is then added under that id to two
        /// dictionaries, with a null entry in dic_is觸發. An id that is already present makes Add
        /// throw; the catch logs it, and any later Add is skipped.
        /// </summary>
        private void newRow()
        {
            try
            {
                this.dr = CDWizardList.cdList.NewRow();
                CDWizardList.cdList.Rows.Add(this.dr);
                this.dr["Doing"] = false;
                this.dr["Del"] = "刪";
                this.dr["Account"] = "";
                this.dr["BS"] = "";
                this.dr["Symbol"] = this.accoutCommoditySelect1.Packet.Symbol;
                this.dr["SymbolFullname"] = this.accoutCommoditySelect1.Packet.中文名稱;
                this.dr["OrderType"] = "";
                this.dr["PriceLimit"] = "";
                this.dr["StartTime"] = "";
                this.dr["EndTime"] = "";
                this.dr["Memo"] = "";
                this.dr["TotalLot"] = 0;
                this.dr["SendedLot"] = 0;
                this.dr["LastLot"] = 0;
                this.dr["TrdCount"] = 0;
                this.dr["TrdPrice"] = 0;
                this.dr["TrdPriceAvg"] = 0.0;
                this.dr["TrdCount2"] = 0;
                this.dr["TrdPrice2"] = 0;
                this.dr["TrdPriceAvg2"] = 0.0;
                this.dr["TrdPriceAvgDiff"] = 0.0;
                this.dr["RollsBS"] = "";
                // openclose 3 matches the combo's default selection of "3".
                this.dr["openclose"] = 3;
                this.dr["AchievementRate"] = 100;
                this.dr["Memo2"] = "";
                this.dr["Balance"] = 0;
                this.dr["Group"] = this.accoutCommoditySelect1.UcGroupAccount.Group;
                if (string.IsNullOrEmpty(this.s.frm.ManualOrderListID))
                {
                    this.s.frm.ManualOrderListID = CDWizard2.GenSNID();
                    this.lb_sn.Text = this.s.frm.ManualOrderListID;
                }
                this.dr["SNID"] = this.s.frm.ManualOrderListID;
                this.dr["Status"] = 0;
                this.dr["_M"] = 0;
                // _isMO stores the inverse of frm72052.isCDOrder at the time the row is created.
                this.dr["_isMO"] = !this.frm72052.isCDOrder;
                this.dr["CDate"] = DateTime.Now;
                this.dr["Creator"] = Global.Trader.Id;
                this.dr["Executor"] = Global.Trader.Id;
                this.dr["_canSend"] = true;
                this.dr["_x"] = "";
                this.dr["_y"] = "";
                CDWizardList.CDInfoItem.Add(this.s.frm.ManualOrderListID, this.Info);
                CDWizardList.OrginCDInfoItem.Add(this.s.frm.ManualOrderListID, this.Info);
                CDWizardList.dic_is觸發.Add(this.s.frm.ManualOrderListID, null);
                Logger.TraceLogFlush(string.Format("[CD單][newrow][{0}]", this.s.frm.ManualOrderListID));
            }
            catch (Exception ex)
            {
                Logger.TraceLogFlush(string.Format("[CD單][newrow ex][{0}][{1}]", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Copies the form into Info and dr and validates it. ischeck true is strict: a missing or
        /// bad field shows a box and returns false. ischeck false is lenient: missing totals, times
        /// or intervals set Status "-1" and continue. A missing symbol or account, unparsable
        /// times, a zero touch price or zero seconds, a zero interval, a non-positive lot step or a
        /// zero rate still fail in both modes. Columns written before a failing check stay written.
        /// </summary>
        public bool GetData(bool ischeck = true)
        {
            if (this.accoutCommoditySelect1.Packet.Symbol == "")
            {
                lib.ShowErrorBox(new object[] { "請選商品" });
                return false;
            }
            if (this.accoutCommoditySelect1.UcGroupAccount.Account == string.Empty)
            {
                lib.ShowErrorBox(new object[] { "請選擇一個帳號" });
                return false;
            }
            if (this.tbxTotalLot.Text == "")
            {
                if (ischeck)
                {
                    lib.ShowErrorBox(new object[] { "總口數不可為空" });
                    return false;
                }
                this.dr["Status"] = "-1";
            }
            else
            {
                // The account is pushed into s.frm, followed by ChangeAccount, only when a total
                // lot is entered.
                this.s.frm.ManualOrderAccount = this.accoutCommoditySelect1.UcGroupAccount.Account;
                this.s.frm.ManualOrderSalesid = this.accoutCommoditySelect1.UcGroupAccount.SalesID;
                this.s.frm.ManualOrderGroup = this.accoutCommoditySelect1.UcGroupAccount.Group;
                this.s.frm.ChangeAccount();
            }
            bool startEmpty = this.txtTimeMinHH.Text == string.Empty || this.txtTimeMinmm.Text == string.Empty || this.txtTimeMinss.Text == string.Empty;
            bool endEmpty = this.txtTimeMaxHH.Text == string.Empty || this.txtTimeMaxmm.Text == string.Empty || this.txtTimeMaxss.Text == string.Empty;
            // When either bound is incomplete, strict mode fills a manual order with the
            // maxTimePeriod window and continues, but fails a CD order. Lenient mode sets the open
            // range and Status "-1".
            if (this.rbnTimeStart.Checked)
            {
                if (startEmpty || endEmpty)
                {
                    if (ischeck)
                    {
                        if (!this.frm72052.isCDOrder)
                        {
                            this.maxTimePeriod();
                        }
                        else
                        {
                            lib.ShowErrorBox(new object[] { "執行時間不可為空" });
                            return false;
                        }
                    }
                    else
                    {
                        this.Info.StartTime = DateTime.MinValue;
                        this.Info.EndTime = DateTime.MaxValue;
                        this.dr["Status"] = "-1";
                    }
                }
                else
                {
                    try
                    {
                        // These parses only validate. The times are parsed again below, after side
                        // and order type are written.
                        Convert.ToDateTime(this.txtTimeMinHH.Text + ":" + this.txtTimeMinmm.Text + ":" + this.txtTimeMinss.Text);
                        Convert.ToDateTime(this.txtTimeMaxHH.Text + ":" + this.txtTimeMaxmm.Text + ":" + this.txtTimeMaxss.Text);
                    }
                    catch (Exception ex)
                    {
                        lib.ShowErrorBox(new object[] { "執行時間有誤：" + ex.Message });
                        return false;
                    }
                }
            }
            else if (this.rbnTouchStart.Checked && (this.tbxTouchPrice.Text == string.Empty || this.tbxRunSec.Text == string.Empty))
            {
                if (ischeck)
                {
                    lib.ShowErrorBox(new object[] { "價格及執行時間不可為空" });
                    return false;
                }
                this.dr["Status"] = "-1";
            }
            // Each chained assignment gives Info and the row the same value. Account is stored as
            // account and sales id joined by '-', and SetData splits it back apart.
            this.dr["SNID"] = (this.Info.SN = this.lb_sn.Text);
            this.Info.Broker = this.accoutCommoditySelect1.UcGroupAccount.Broker;
            this.dr["Group"] = (this.Info.Group = this.accoutCommoditySelect1.UcGroupAccount.Group);
            this.Info.Account = this.accoutCommoditySelect1.UcGroupAccount.Account;
            this.Info.Saleid = this.accoutCommoditySelect1.UcGroupAccount.SalesID;
            this.dr["Account"] = this.Info.Account + "-" + this.Info.Saleid;
            this.Info.Packet = this.accoutCommoditySelect1.Packet;
            this.Info.Packet.Group = this.accoutCommoditySelect1.UcGroupAccount.Group;
            this.Info.Packet.Account = this.accoutCommoditySelect1.UcGroupAccount.Account;
            this.Info.Packet.Sales = this.accoutCommoditySelect1.UcGroupAccount.SalesID;
            this.label19.Text = this.Info.Packet.CP == 'Y' ? "近月部位" : "部位";
            // SetSymbol pushes the packet to frm72052 on every GetData call.
            this.frm72052.SetSymbol(this.Info.Packet);
            this.dr["Symbol"] = this.Info.Packet.Symbol;
            this.dr["SymbolFullname"] = this.Info.Packet.中文名稱;
            this.dr["CP"] = this.Info.Packet.CP;
            this.dr["_M"] = this.Info.Packet.m;
            // LastLot is TotalLot minus SendedLot from the row: TotalLot 10 with SendedLot 4 gives
            // 6. Balance uses TrdCount instead, so TrdCount 3 gives 7. Reaching the target only
            // shows a box; GetData carries on and can still return true.
            this.dr["TotalLot"] = (this.Info.TotalLot = lib.ConvertSafe<int>(this.tbxTotalLot.Text));
            this.dr["Balance"] = this.Info.TotalLot - int.Parse(this.dr["TrdCount"].ToString());
            this.Info.SendedLot = lib.ConvertSafe<int>(this.dr["SendedLot"].ToString());
            this.dr["LastLot"] = (this.Info.LastLot = this.Info.TotalLot - this.Info.SendedLot);
            this.UpdateLastLot();
            if (this.Info.TotalLot > 0 && this.Info.LastLot <= 0)
            {
                lib.ShowErrorBox(new object[] { string.Format("{0} 已達成目標口數({1})!", this.lb_sn.Text, this.Info.TotalLot) });
            }
            // The combo value is converted to int for Info and stored unconverted in the row.
            this.Info.OpenClose = lib.ConvertSafe<int>(this.comOpenClose.SelectedValue);
            this.dr["openclose"] = this.comOpenClose.SelectedValue;
            // PriceLimitText keeps the raw text, which lets btnReplace2Market_Click tell an
            // explicit 0 from an empty box when Packet.CP is 'Y'.
            this.Info.PriceLimit = lib.ConvertSafe<double>(this.tbxLimitPrice.Text);
            this.Info.PriceLimitText = this.tbxLimitPrice.Text;
            this.Info.IsOver = this.rbnUp.Checked;
            this.Info.IsSendByPrcLimit = this.chkSendbyPrcLimit.Checked;
            if (this.Info.PriceLimit == 0.0)
            {
                if (this.Info.Packet.CP == 'Y' && this.tbxLimitPrice.TextLength > 0)
                {
                    this.dr["PriceLimit"] = "0" + (this.Info.IsOver ? "以上" : "以下");
                    this.dr["_limitPrice"] = this.Info.PriceLimit;
                    this.dr["_limitPriceType"] = this.rbnUp.Checked ? 0 : 1;
                    this.dr["_limitSendPrice"] = this.chkSendbyPrcLimit.Checked ? 0 : 1;
                }
                else
                {
                    this.dr["PriceLimit"] = "";
                    this.dr["_limitPrice"] = "";
                    this.dr["_limitPriceType"] = "";
                    this.dr["_limitSendPrice"] = "";
                }
            }
            else
            {
                this.dr["PriceLimit"] = this.Info.PriceLimit + (this.Info.IsOver ? "以上" : "以下");
                this.dr["_limitPrice"] = this.Info.PriceLimit;
                this.dr["_limitPriceType"] = this.rbnUp.Checked ? 0 : 1;
                this.dr["_limitSendPrice"] = this.chkSendbyPrcLimit.Checked ? 0 : 1;
            }
            // Side goes to Info, BS and RollsBS. With CP 'Y', RollsBS gets the two-letter forms;
            // otherwise it gets the same letter as BS.
            if (this.rbnBuy.Checked)
            {
                this.Info.BS = Order.YOrder.SideEnum.買;
                this.dr["BS"] = "B";
                this.dr["RollsBS"] = this.Info.Packet.CP == 'Y' ? "LR" : "B";
            }
            else
            {
                this.Info.BS = Order.YOrder.SideEnum.賣;
                this.dr["BS"] = "S";
                this.dr["RollsBS"] = this.Info.Packet.CP == 'Y' ? "SR" : "S";
            }
            // _SendType encodes the price choice, and SetData reverses it: 0 market, 1 tick offset
            // (kept in _txtTick), 2 typed price (kept in _txtPrice), 3 Bid, 4 Ask. Bid, Ask and
            // typed price all use a limit with SendTick 0 and differ only in xx指定價格.
            if (this.rbnMarket.Checked)
            {
                this.Info.SendKind = Order.YOrder.LimitEnum.市價;
                this.Info.xx指定價格 = "";
                this.dr["OrderType"] = "市價";
                this.dr["_SendType"] = 0;
            }
            else if (this.rbnTick.Checked)
            {
                this.Info.SendKind = Order.YOrder.LimitEnum.限價;
                this.Info.xx指定價格 = "";
                this.Info.SendTick = lib.ConvertSafe<int>(this.tbxTick.Text);
                this.dr["OrderType"] = "成交價" + (this.Info.SendTick > -1 ? "+" : "") + this.Info.SendTick.ToString();
                this.dr["_SendType"] = 1;
                this.dr["_txtTick"] = this.tbxTick.Text;
            }
            else if (this.rbnBid.Checked)
            {
                this.Info.SendKind = Order.YOrder.LimitEnum.限價;
                this.Info.xx指定價格 = "Bid";
                this.Info.SendTick = 0;
                this.dr["OrderType"] = "委買價";
                this.dr["_SendType"] = 3;
            }
            else if (this.rbnAsk.Checked)
            {
                this.Info.SendKind = Order.YOrder.LimitEnum.限價;
                this.Info.xx指定價格 = "Ask";
                this.Info.SendTick = 0;
                this.dr["OrderType"] = "委賣價";
                this.dr["_SendType"] = 4;
            }
            else
            {
                this.Info.SendKind = Order.YOrder.LimitEnum.限價;
                this.Info.xx指定價格 = this.tbxPrice.Text.Trim();
                this.Info.SendTick = 0;
                this.dr["OrderType"] = this.Info.xx指定價格;
                this.dr["_SendType"] = 2;
                this.dr["_txtPrice"] = this.Info.xx指定價格;
            }
            // The emptiness flags are recomputed because the strict path above may have just
            // filled the boxes through maxTimePeriod. An empty bound becomes MinValue or MaxValue,
            // shows N/A and sets Status "-1".
            if (this.rbnTimeStart.Checked)
            {
                this.Info.isStartByTime = true;
                startEmpty = this.txtTimeMinHH.Text == string.Empty || this.txtTimeMinmm.Text == string.Empty || this.txtTimeMinss.Text == string.Empty;
                endEmpty = this.txtTimeMaxHH.Text == string.Empty || this.txtTimeMaxmm.Text == string.Empty || this.txtTimeMaxss.Text == string.Empty;
                if (startEmpty && endEmpty)
                {
                    this.Info.StartTime = DateTime.MinValue;
                    this.Info.EndTime = DateTime.MaxValue;
                    this.dr["StartTime"] = "N/A";
                    this.dr["EndTime"] = "N/A";
                    this.dr["_StartType"] = 0;
                    this.dr["Status"] = "-1";
                    this.dr["_ST"] = "";
                    this.dr["_ET"] = "";
                }
                else if (startEmpty)
                {
                    this.Info.StartTime = DateTime.MinValue;
                    this.dr["StartTime"] = "N/A";
                    this.dr["_StartType"] = 0;
                    this.dr["Status"] = "-1";
                    this.dr["_ST"] = "";
                }
                else if (endEmpty)
                {
                    this.Info.EndTime = DateTime.MaxValue;
                    this.dr["EndTime"] = "N/A";
                    this.dr["_StartType"] = 0;
                    this.dr["Status"] = "-1";
                    this.dr["_ET"] = "";
                }
                else
                {
                    // Both times parse onto today's date, and a positive day offset moves the end
                    // forward.
                    this.Info.StartTime = Convert.ToDateTime(this.txtTimeMinHH.Text + ":" + this.txtTimeMinmm.Text + ":" + this.txtTimeMinss.Text);
                    this.Info.EndTime = Convert.ToDateTime(this.txtTimeMaxHH.Text + ":" + this.txtTimeMaxmm.Text + ":" + this.txtTimeMaxss.Text);
                    int days;
                    if (int.TryParse(this.txtDateMaxDD.Text, out days) && days > 0)
                    {
                        this.Info.EndTime = this.Info.EndTime.AddDays(days);
                    }
                    // An end before the start prompts whether it crosses midnight. Yes sets the
                    // offset box to "01" and adds a day, so start 21:00 with end 05:00 ends at
                    // 05:00 the next day. No resets the offset to "00" and fails.
                    if (this.Info.StartTime > this.Info.EndTime)
                    {
                        if (MessageBox.Show(this.frm, "結束時間是否為跨日?", "請確認時間", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            this.txtDateMaxDD.Text = "00";
                            lib.ShowErrorBox(new object[] { "結束時間早於啟動時間" });
                            return false;
                        }
                        this.txtDateMaxDD.Text = "01";
                        this.Info.EndTime = this.Info.EndTime.AddDays(1.0);
                    }
                    else if (days > 0 && this.Info.StartTime < Convert.ToDateTime(this.txtTimeMaxHH.Text + ":" + this.txtTimeMaxmm.Text + ":" + this.txtTimeMaxss.Text) && MessageBox.Show(this.frm, "結束時間是否為跨日?", "請確認時間", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Reached when the offset is positive, the end would also fit after the
                        // start on the same day, and the user answered No. Example: start 09:00,
                        // end 13:00, offset 1 first gives 13:00 the next day; No moves it back to
                        // 13:00 today and rechecks the order.
                        this.txtDateMaxDD.Text = "00";
                        this.Info.EndTime = Convert.ToDateTime(this.txtTimeMaxHH.Text + ":" + this.txtTimeMaxmm.Text + ":" + this.txtTimeMaxss.Text);
                        if (this.Info.StartTime > this.Info.EndTime)
                        {
                            lib.ShowErrorBox(new object[] { "結束時間早於啟動時間" });
                            return false;
                        }
                    }
                    // _ST and _ET keep full dates so SetData can rebuild the day offset, while
                    // StartTime and EndTime keep only the clock text.
                    this.dr["StartTime"] = this.Info.StartTime.ToString("HH:mm:ss");
                    this.dr["EndTime"] = this.Info.EndTime.ToString("HH:mm:ss");
                    this.dr["_StartType"] = 0;
                    this.dr["_ST"] = this.Info.StartTime.ToString("yyyy/MM/dd HH:mm:ss");
                    this.dr["_ET"] = this.Info.EndTime.ToString("yyyy/MM/dd HH:mm:ss");
                }
            }
            else if (this.rbnTouchStart.Checked)
            {
                // A price start needs a nonzero touch price and nonzero run seconds. A zero fails
                // even in lenient mode, while empty boxes in lenient mode only mark Status "-1".
                this.Info.isStartByTime = false;
                if (this.tbxTouchPrice.Text == string.Empty || this.tbxRunSec.Text == string.Empty)
                {
                    this.dr["StartTime"] = "N/A";
                    this.dr["EndTime"] = "N/A";
                    this.dr["_StartType"] = 1;
                    this.dr["Status"] = "-1";
                }
                else
                {
                    this.Info.StartPrice = lib.ConvertSafe<double>(this.tbxTouchPrice.Text);
                    this.Info.RunSec = lib.ConvertSafe<int>(this.tbxRunSec.Text);
                    if (this.Info.StartPrice == 0.0 || this.Info.RunSec == 0)
                    {
                        lib.ShowErrorBox(new object[] { string.Format("執行時間設定有誤(觸價={0})(執行秒數={1})", this.Info.StartPrice, this.Info.RunSec) });
                        return false;
                    }
                    this.dr["StartTime"] = "觸" + this.Info.StartPrice.ToString();
                    this.dr["EndTime"] = "執" + this.Info.RunSec + "秒";
                    this.dr["_StartType"] = 1;
                    this.dr["_TouchPrice"] = this.tbxTouchPrice.Text;
                    this.dr["_RunSec"] = this.tbxRunSec.Text;
                }
            }
            // IntervalLot is reset so that only lot-step mode leaves it nonzero. _OrderType
            // encodes the mode for SetData: 0 count, 1 lot step, 2 interval, 3 total-volume rate.
            this.Info.IntervalLot = 0;
            if (this.rbnInterval.Checked)
            {
                this.Info.Type = CDType.byTime;
                this.Info.IsViaTime = true;
                if (this.txtInterval.Text == string.Empty)
                {
                    if (ischeck)
                    {
                        lib.ShowErrorBox(new object[] { "間隔秒數設定有誤" });
                        return false;
                    }
                    this.dr["Status"] = "-1";
                }
                else
                {
                    this.Info.IntervalSecond = lib.ConvertSafe<int>(this.txtInterval.Text);
                    if (this.Info.IntervalSecond == 0)
                    {
                        lib.ShowErrorBox(new object[] { "間隔秒數設定有誤" });
                        return false;
                    }
                    this.dr["_txtInterval"] = this.txtInterval.Text;
                }
                this.dr["_OrderType"] = 2;
            }
            else if (this.rbnLot.Checked)
            {
                this.Info.Type = CDType.byLot;
                this.Info.IsViaTime = true;
                if (this.txtLot.Text == string.Empty)
                {
                    if (ischeck)
                    {
                        lib.ShowErrorBox(new object[] { "間隔口數設定有誤" });
                        return false;
                    }
                    this.dr["Status"] = "-1";
                }
                else
                {
                    this.Info.IntervalLot = lib.ConvertSafe<int>(this.txtLot.Text);
                    if (this.Info.IntervalLot <= 0)
                    {
                        lib.ShowErrorBox(new object[] { "間隔口數設定有誤" });
                        return false;
                    }
                    this.dr["_txtLot"] = this.txtLot.Text;
                }
                this.dr["_OrderType"] = 1;
            }
            else if (this.rbnRate.Checked)
            {
                this.Info.Type = CDType.byVol;
                this.Info.IsViaTime = false;
                if (this.tbxRate.Text == string.Empty)
                {
                    if (ischeck)
                    {
                        lib.ShowErrorBox(new object[] { "以總成交量設定有誤" });
                        return false;
                    }
                    this.dr["Status"] = "-1";
                }
                else
                {
                    this.Info.Rate = lib.ConvertSafe<decimal>(this.tbxRate.Text);
                    // A Rate of 0, or an Info.Lot of 0, is rejected in both modes.
                    if (this.Info.Rate == 0m || this.Info.Lot == 0)
                    {
                        lib.ShowErrorBox(new object[] { "以總成交量設定有誤" });
                        return false;
                    }
                    this.dr["_txtRate"] = this.tbxRate.Text;
                }
                this.dr["_OrderType"] = 3;
            }
            else if (this.rbnCount.Checked)
            {
                this.Info.Type = CDType.byCount;
                if (this.itbCount.Text == string.Empty)
                {
                    if (ischeck)
                    {
                        lib.ShowErrorBox(new object[] { "以總筆數設定有誤" });
                        return false;
                    }
                    this.dr["Status"] = "-1";
                }
                else
                {
                    this.Info.IntervalCount = lib.ConvertSafe<int>(this.itbCount.Text);
                    // The count may exceed LastLot only while the row's status is not "1". With
                    // status "1" and LastLot 5, a count of 6 fails.
                    if (this.Info.IntervalCount > this.Info.LastLot && this.dr["status"].ToString() == "1")
                    {
                        lib.ShowErrorBox(new object[] { string.Format("筆數設定有誤(剩餘口數={0})(總筆數={1})", this.Info.LastLot, this.Info.IntervalCount) });
                        return false;
                    }
                    this.dr["_txtCount"] = this.itbCount.Text;
                }
                this.dr["_OrderType"] = 0;
            }
            // Remark copies the legalInfoSetting text from s.frm. CaleMemo(false) then refreshes
            // Info.memo, the Memo column and the trial button caption.
            this.dr["Remark"] = this.s.frm.legalInfoSetting.Text;
            this.Info.CaleMemo(false);
            this.dr["Memo"] = this.Info.memo;
            this.btnCalc.Text = "試算(" + this.Info.memo + ")";
            // Info is added, or replaces the entry, under its SN, so after a successful return
            // CDInfoItem points at this control's instance. dic_is觸發 gets a null entry only when
            // the key is missing, so an existing value is kept.
            if (!CDWizardList.CDInfoItem.ContainsKey(this.Info.SN))
            {
                CDWizardList.CDInfoItem.Add(this.Info.SN, this.Info);
            }
            else
            {
                CDWizardList.CDInfoItem[this.Info.SN] = this.Info;
            }
            if (!CDWizardList.dic_is觸發.ContainsKey(this.Info.SN))
            {
                CDWizardList.dic_is觸發.Add(this.Info.SN, null);
            }
            return true;
        }

        /// <summary>
        /// Replays the stored row into the controls, the reverse of GetData. Account is split on
        /// '-' into account and sales id, so it needs at least one '-'. A _limitSendPrice other
        /// than "0" or "1" leaves the checkbox unchanged. Unmapped _SendType and _OrderType values
        /// fall back to typed price and total-volume rate. Setting radios fires their
        /// CheckedChanged handlers, which show, hide or reset tbxTick and tbxPrice.
        /// </summary>
        private void SetData()
        {
            Logger.TraceLogFlush("[CD單][設定資料]");
            this.lb_sn.Text = this.dr["SNID"].ToString();
            this.accoutCommoditySelect1.UcGroupAccount.Group = this.dr["Group"].ToString();
            string[] accountParts = this.dr["Account"].ToString().Split(new char[] { '-' });
            this.accoutCommoditySelect1.UcGroupAccount.Account = accountParts[0];
            this.accoutCommoditySelect1.UcGroupAccount.SalesID = accountParts[1];
            this.accoutCommoditySelect1.Packet.Symbol = this.dr["Symbol"].ToString();
            this.tbxTotalLot.Text = this.dr["TotalLot"].ToString();
            this.tbxLimitPrice.Text = this.dr["_limitPrice"].ToString();
            if (this.dr["_limitPriceType"].ToString() == "0")
            {
                this.rbnUp.Checked = true;
            }
            else
            {
                this.rbnDown.Checked = true;
            }
            if (this.dr["_limitSendPrice"].ToString() == "0")
            {
                this.chkSendbyPrcLimit.Checked = true;
            }
            else if (this.dr["_limitSendPrice"].ToString() == "1")
            {
                this.chkSendbyPrcLimit.Checked = false;
            }
            if (this.dr["BS"].ToString() == "B")
            {
                this.rbnBuy.Checked = true;
            }
            else
            {
                this.rbnSell.Checked = true;
            }
            this.comOpenClose.SelectedValue = this.dr["openclose"];
            string sendType = this.dr["_SendType"].ToString();
            if (sendType == "0")
            {
                this.rbnMarket.Checked = true;
            }
            else if (sendType == "1")
            {
                this.rbnTick.Checked = true;
                this.tbxTick.Text = this.dr["_txtTick"].ToString();
            }
            else if (sendType == "3")
            {
                this.rbnBid.Checked = true;
            }
            else if (sendType == "4")
            {
                this.rbnAsk.Checked = true;
            }
            else
            {
                this.rbnPrice.Checked = true;
                this.tbxPrice.Text = this.dr["_txtPrice"].ToString();
            }
            if (this.dr["_StartType"].ToString() == "0")
            {
                this.rbnTimeStart.Checked = true;
                DateTime start = default(DateTime);
                if (this.dr["_ST"].ToString() != string.Empty)
                {
                    start = Convert.ToDateTime(this.dr["_ST"].ToString());
                    this.txtTimeMinHH.Text = start.ToString("HH");
                    this.txtTimeMinmm.Text = start.ToString("mm");
                    this.txtTimeMinss.Text = start.ToString("ss");
                }
                DateTime end = default(DateTime);
                if (this.dr["_ET"].ToString() != string.Empty)
                {
                    end = Convert.ToDateTime(this.dr["_ET"].ToString());
                    this.txtTimeMaxHH.Text = end.ToString("HH");
                    this.txtTimeMaxmm.Text = end.ToString("mm");
                    this.txtTimeMaxss.Text = end.ToString("ss");
                }
                if (this.dr["_ST"].ToString() != string.Empty && this.dr["_ET"].ToString() != string.Empty)
                {
                    // The day offset is the whole-day difference between the stored dates, so an
                    // end on the day after the start gives 1. If either date is missing, the
                    // offset box keeps its current text.
                    this.txtDateMaxDD.Text = ((int)(end.Date - start.Date).TotalDays).ToString();
                }
            }
            else
            {
                this.rbnTouchStart.Checked = true;
                // The touch branch also restores tbxTick from _txtTick.
                this.tbxTick.Text = this.dr["_txtTick"].ToString();
                this.tbxTouchPrice.Text = this.dr["_TouchPrice"].ToString();
                this.tbxRunSec.Text = this.dr["_RunSec"].ToString();
            }
            string orderType = this.dr["_OrderType"].ToString();
            if (orderType == "0")
            {
                this.rbnCount.Checked = true;
                this.itbCount.Text = this.dr["_txtCount"].ToString();
            }
            else if (orderType == "1")
            {
                this.rbnLot.Checked = true;
                this.txtLot.Text = this.dr["_txtLot"].ToString();
            }
            else if (orderType == "2")
            {
                this.rbnInterval.Checked = true;
                this.txtInterval.Text = this.dr["_txtInterval"].ToString();
            }
            else
            {
                this.rbnRate.Checked = true;
                this.tbxRate.Text = this.dr["_txtRate"].ToString();
            }
        }

        /// <summary>
        /// Leaving tick mode resets the offset to "0", so switching back starts from zero.
        /// </summary>
        private void rbnTick_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbnTick.Checked)
            {
                this.tbxTick.Visible = true;
                return;
            }
            this.tbxTick.Visible = false;
            this.tbxTick.Text = "0";
        }

        /// <summary>
        /// Leaving typed-price mode clears tbxPrice, so a stale price cannot be saved later.
        /// </summary>
        private void rbnPrice_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbnPrice.Checked)
            {
                this.tbxPrice.Visible = true;
                return;
            }
            this.tbxPrice.Visible = false;
            this.tbxPrice.Text = "";
        }

        /// <summary>
        /// Builds an id from the time of day: HHmmssfff read as a number, written in upper-case
        /// hex, padded to 7 digits and wrapped as CD…A. At 09:15:40.123, 91540123 becomes 574CA9B,
        /// giving CD574CA9BA. The largest value, 235959999, is E1076BF, so the hex part fits in 7
        /// digits. Two calls in the same millisecond, or at the same time on another day, give the
        /// same id.
        /// </summary>
        public static string GenSNID()
        {
            long stamp = Convert.ToInt64(DateTime.Now.ToString("HHmmssfff"));
            return "CD" + stamp.ToString("X").PadLeft(7, '0') + "A";
        }

        /// <summary>
        /// Uses the same hex stamp without the trailing A and appends the decimal index: len 3
        /// gives ids ending 0, 1 and 2. From index 10 the ids are one character longer, and a len
        /// of 0 or less returns an empty list.
        /// </summary>
        public static List<string> GenSNIDGroup(int len)
        {
            long stamp = Convert.ToInt64(DateTime.Now.ToString("HHmmssfff"));
            string prefix = stamp.ToString("X").PadLeft(7, '0');
            List<string> ids = new List<string>();
            for (int i = 0; i < len; i++)
            {
                ids.Add("CD" + prefix + i.ToString());
            }
            return ids;
        }

        /// <summary>
        /// state 0 is idle and any other value means running. The exec caption and colour switch,
        /// the settings groups and the delete button lock while running, and the background turns
        /// MistyRose.
        /// </summary>
        private void ChgState(int state)
        {
            bool idle = state == 0;
            this.btnExec.Text = idle ? "儲存並執行" : "取消";
            this.btnExec.BackColor = idle ? SystemColors.Control : Color.Orange;
            this.groupBox4.Enabled = this.groupBox5.Enabled = this.groupBox2.Enabled = this.groupBox3.Enabled = this.btnDel.Enabled = idle;
            base.BackColor = idle ? SystemColors.Control : Color.MistyRose;
        }

        /// <summary>
        /// Handles CDWizardList.DataRowChange for every open wizard. The second character is the
        /// action, and the id starts at the fourth, so "&lt;c" plus any character plus CD574CA9BA
        /// gives action c for that SNID; other SNIDs return. Actions c, f, i and j set Status to
        /// "1", "0", "-9" and "-8", and other actions leave it. After the lot labels are refreshed,
        /// Doing and Status decide the button state.
        /// </summary>
        private void DR_Changed(string snid)
        {
            try
            {
                // Reading columns of a Deleted row throws, so a row that has already been removed
                // stops here.
                if (this.dr.RowState == DataRowState.Deleted)
                {
                    return;
                }
                // A message shorter than three characters that starts with "<" makes Substring
                // throw. That lands in the catch below.
                if (!snid.StartsWith("<"))
                {
                    return;
                }
                string action = snid.Substring(1, 1);
                snid = snid.Substring(3);
                if (snid != this.dr["SNID"].ToString())
                {
                    return;
                }
                // A row that was loaded but not yet validated is now checked strictly, which can
                // raise error boxes from inside the notification.
                if (!this.Info.isOK)
                {
                    this.Info.isOK = this.GetData(true);
                }
                switch (action)
                {
                    case "c":
                        this.dr["Status"] = "1";
                        break;
                    case "f":
                        this.dr["Status"] = "0";
                        break;
                    case "i":
                        this.dr["Status"] = "-9";
                        break;
                    case "j":
                        this.dr["Status"] = "-8";
                        break;
                }
                this.btnCalc.Text = "試算(" + this.dr["Memo"].ToString() + ")";
                this.UpdateLastLot();
                // ManualCumQty is parsed with int.Parse, so a non-numeric TrdCount lands in the
                // catch below.
                this.frm72052.miniTradePlus1.ManualCumQty = int.Parse(this.dr["TrdCount"].ToString());
                this.frm72052.Change已委託(this.dr["SendedLot"].ToString());
                this.frm72052.Change可委託(this.dr["LastLot"].ToString());
                // A row that still fails validation is stopped: Doing goes false and the control
                // returns to idle.
                if (!this.Info.isOK)
                {
                    this.dr["Doing"] = false;
                    this.ChgState(0);
                    return;
                }
                // A stopped row goes idle unless its Status is "2", which still reaches the
                // completion box below.
                if (!(bool)this.dr["Doing"] && this.dr["Status"].ToString() != "2")
                {
                    this.ChgState(0);
                    return;
                }
                // The shared timer is restarted for any row that is running or whose Status is
                // "2".
                if (!Global.frmMain.Frm7224CD.timer1.Enabled)
                {
                    Global.frmMain.Frm7224CD.timer1.Enabled = true;
                    Global.frmMain.Frm7224CD.timer1.Start();
                }
                string status = this.dr["Status"].ToString();
                if (status == "0")
                {
                    this.ChgState(0);
                }
                else if (status == "1")
                {
                    this.ChgState(1);
                }
                else if (status == "2")
                {
                    this.ChgState(0);
                    lib.ShowErrorBox(new object[] { string.Format("母單：{0} 已完成，目標口數：{1} 口，剩餘 {2} 口待委託，剩餘 {3} 口待撮合。", snid, this.Info.TotalLot, this.Info.LastLot, this.dr["OrdCount"].ToString()) });
                }
            }
            catch (Exception)
            {
                // A null dr gets a fresh row through newRow, which also registers Info under
                // s.frm.ManualOrderListID. The exception is then logged as a delete.
                if (this.dr == null)
                {
                    this.newRow();
                }
                Logger.TraceLog(string.Format("[CD單][DRChange Callback 刪單!]:{0}", snid));
            }
        }

        /// <summary>
        /// Reads Info.SendedLot and Info.LastLot rather than the text box, so the TextChanged hook
        /// only redraws the numbers from the last GetData.
        /// </summary>
        public void UpdateLastLot()
        {
            this.lb_LeftLot.Text = string.Format("已成功委託{0}口，剩餘{1}口", this.Info.SendedLot, this.Info.LastLot);
        }

        /// <summary>
        /// Only sets the box text. The label is redrawn through TextChanged with Info's existing
        /// values, without recomputing them.
        /// </summary>
        public void UpdateTotalLot(string lot)
        {
            this.tbxTotalLot.Text = lot;
        }

        /// <summary>
        /// Computes the net position from Global.OIReport for the selected account, starting at
        /// lot, adding each B row's Lots and subtracting each S row's. The account filter is the
        /// selector's WhereAccount with acno and sales_id renamed to Account and Trader. With CP
        /// 'Y' the symbol is cut at its first '/'; a symbol without '/' makes Remove throw, which
        /// is logged, and the position then equals lot. Example: lot 0 with B 5 and S 2 gives 3.
        /// </summary>
        public void UpdatePositions(int lot)
        {
            try
            {
                if (this.s == null || this.s.Packet == null)
                {
                    return;
                }
                // Info.Packet falls back to s.Packet, so the position can be shown before GetData
                // first runs.
                if (this.Info.Packet == null)
                {
                    this.Info.Packet = this.s.Packet;
                }
                if (this.Info.Packet == null)
                {
                    return;
                }
                DataRow[] rows = null;
                if (this.Info.Packet.CP == 'Y')
                {
                    try
                    {
                        rows = Global.OIReport.Select(this.accoutCommoditySelect1.UcGroupAccount.WhereAccount.Replace("acno", "Account").Replace("sales_id", "Trader") + " AND symbol='" + this.Info.Packet.Symbol.Remove(this.Info.Packet.Symbol.IndexOf('/')) + "' ");
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("CDW2 CP is Y OIReport.Select Error:" + ex.Message + "(" + ex.StackTrace + ")");
                    }
                }
                else
                {
                    try
                    {
                        rows = Global.OIReport.Select(this.accoutCommoditySelect1.UcGroupAccount.WhereAccount.Replace("acno", "Account").Replace("sales_id", "Trader") + " AND symbol='" + this.Info.Packet.Symbol + "' ");
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceLog("CDW2 CP isn't Y OIReport.Select Error:" + ex.Message + "(" + ex.StackTrace + ")");
                    }
                }
                if (rows != null && rows.Length != 0)
                {
                    foreach (DataRow row in rows)
                    {
                        if (row["BS"].ToString() == "B")
                        {
                            lot += lib.ConvertSafe<int>(row["Lots"]);
                        }
                        if (row["BS"].ToString() == "S")
                        {
                            lot -= lib.ConvertSafe<int>(row["Lots"]);
                        }
                    }
                }
                this.TPosition = lot;
                this.lblPosition.Text = this.TPosition.ToString();
                Logger.TraceLog("CDW2 UpdatePosition:" + this.TPosition);
                if (this.TPosition > 0)
                {
                    this.lblPosition.ForeColor = Color.Red;
                }
                else if (this.TPosition < 0)
                {
                    this.lblPosition.ForeColor = Color.Green;
                }
                else
                {
                    this.lblPosition.ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("CDW2 SetOrderCount Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }

        private void tbxTotalLot_TextChanged(object sender, EventArgs e)
        {
            this.UpdateLastLot();
        }

        /// <summary>
        /// The limit direction follows the side: buying selects rbnDown and selling rbnUp, while
        /// both radios stay disabled from the designer. Ask is unavailable when buying, and Bid
        /// when selling.
        /// </summary>
        private void rbnBuySell_CheckedChanged(object sender, EventArgs e)
        {
            this.rbnDown.Checked = this.rbnBuy.Checked;
            this.rbnUp.Checked = this.rbnSell.Checked;
            this.rbnAsk.Enabled = !this.rbnBuy.Checked;
            this.rbnBid.Enabled = !this.rbnSell.Checked;
        }

        /// <summary>
        /// Reveals the manual send group. btnSendEnable itself starts hidden and disabled.
        /// </summary>
        private void btnSendEnable_Click(object sender, EventArgs e)
        {
            this.groupBox6.Visible = true;
        }

        /// <summary>
        /// Sends one manual limit order through Frm7224CD.SendOrder, using a new CDInfo2 that
        /// copies packet, side, account, group, SN and LastLot from Info. Price and lots must be
        /// non-empty and parse as double, or focus moves to the box that failed. NextLot is then
        /// taken from the lot box with int.Parse.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            string priceText = this.tbxPriceManual.Text.Trim();
            if (priceText == string.Empty)
            {
                this.tbxPriceManual.Focus();
                return;
            }
            string lotText = this.tbxLotManual.Text.Trim();
            if (lotText == string.Empty)
            {
                this.tbxLotManual.Focus();
                return;
            }
            double price;
            double lots;
            if (!double.TryParse(priceText, out price))
            {
                this.tbxPriceManual.Focus();
                return;
            }
            if (!double.TryParse(lotText, out lots))
            {
                this.tbxLotManual.Focus();
                return;
            }
            CDInfo2 manual = new CDInfo2();
            manual.SendKind = Order.YOrder.LimitEnum.限價;
            manual.xx指定價格 = priceText;
            manual.Packet = this.Info.Packet;
            manual.BS = this.Info.BS;
            manual.Account = this.Info.Account;
            manual.Saleid = this.Info.Saleid;
            manual.Group = this.Info.Group;
            manual.NextLot = int.Parse(this.tbxLotManual.Text);
            manual.LastLot = this.Info.LastLot;
            manual.SN = this.Info.SN;
            Global.frmMain.Frm7224CD.SendOrder(manual);
        }

        /// <summary>
        /// Clears only the price box; the lot box keeps its value.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.tbxPriceManual.Text = "";
            this.groupBox6.Visible = false;
        }

        /// <summary>
        /// Attached to MouseEnter and, through Textbox_MouseUp, MouseUp of the numeric boxes, so
        /// hovering or clicking selects their whole text for replacement. Senders that are not
        /// TextBox are ignored.
        /// </summary>
        private void Textbox_MouseEnter(object sender, EventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                box.SelectAll();
            }
        }

        private void Textbox_MouseUp(object sender, MouseEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                box.SelectAll();
            }
        }

        /// <summary>
        /// Filters the open/close choices. Foreign symbols keep only values 2 and 3. Domestic
        /// symbols with one of the listed prefixes keep every value while their maturity is no
        /// later than the month after Global.Fut1stYearMonth; other domestic symbols drop value 2.
        /// The yyyyMM strings are fixed-width, so text comparison orders them correctly: with first
        /// month M, a listed contract maturing in M+1 keeps value 2 and one in M+2 loses it.
        /// </summary>
        public void CheckOpenClose()
        {
            if (this.DvOpenClose == null)
            {
                return;
            }
            // Fut1stYearMonth must be a yyyyMM string, or ParseExact throws.
            DateTime nextMonth = DateTime.ParseExact(Global.Fut1stYearMonth + "01", "yyyyMMdd", DateTimeFormatInfo.InvariantInfo).AddMonths(1);
            if (this.s.Packet.IsForeign)
            {
                this.DvOpenClose.RowFilter = "[Type]='OpenClose' AND Value in  ('2','3') ";
                this.comOpenClose.SelectedValue = "3";
            }
            else
            {
                string symbol = this.s.Packet.Symbol;
                bool dayTradeSymbol = symbol.StartsWith("TXF") || symbol.StartsWith("TMF") || symbol.StartsWith("EXF") || symbol.StartsWith("ZEF") || symbol.StartsWith("FXF") || symbol.StartsWith("ZFF") || symbol.StartsWith("MXF") || symbol.StartsWith("MX1") || symbol.StartsWith("MX2") || symbol.StartsWith("MX4") || symbol.StartsWith("MX5");
                string filter;
                if (dayTradeSymbol && this.s.Packet.MaturityYearMonth.CompareTo(nextMonth.ToString("yyyyMM")) <= 0)
                {
                    filter = "[Type]='OpenClose'";
                }
                else
                {
                    filter = "[Type]='OpenClose' AND Value<>'2'";
                }
                if (this.DvOpenClose.RowFilter != filter)
                {
                    this.DvOpenClose.RowFilter = filter;
                    this.comOpenClose.SelectedValue = "3";
                }
            }
            // Relabels the copied combo rows: foreign symbols swap one Display text for the other,
            // and domestic ones swap it back, so a later call for the other kind of symbol
            // restores the label.
            for (int i = 0; i < this.comOpenClose.Items.Count; i++)
            {
                DataRow row = ((DataRowView)this.comOpenClose.Items[i]).Row;
                if (this.s.Packet.IsForeign)
                {
                    if (row["Display"].ToString() == " :自動")
                    {
                        row["Display"] = " 足額";
                    }
                }
                else if (row["Display"].ToString() == " 足額")
                {
                    row["Display"] = " :自動";
                }
            }
        }

        /// <summary>
        /// Counts working orders in Global.OrderTable for this account and symbol whose status is
        /// one of the two listed values. Each adds orig_qty minus trade_qty minus change_qty, all
        /// read as short, to the buy or the sell total. TOrders is buys minus sells, and the label
        /// drops the sign. Example: a buy of 5 with 2 traded plus a sell of 4 gives 3-4 = -1, shown
        /// as 1 in green.
        /// </summary>
        public void SetOrderCount()
        {
            try
            {
                if (this.Info.Packet == null)
                {
                    return;
                }
                DataRow[] rows = Global.OrderTable.Select(this.accoutCommoditySelect1.UcGroupAccount.WhereAccount + " AND sym='" + this.Info.Packet.Symbol + "' AND (status='委託' OR status='部份成交') ");
                int buyQty = 0;
                int sellQty = 0;
                if (rows != null && rows.Length != 0)
                {
                    foreach (DataRow row in rows)
                    {
                        if (row["BS"].ToString() == "B")
                        {
                            buyQty += (short)((short)row["orig_qty"] - (short)row["trade_qty"] - (short)row["change_qty"]);
                        }
                        if (row["BS"].ToString() == "S")
                        {
                            sellQty += (short)((short)row["orig_qty"] - (short)row["trade_qty"] - (short)row["change_qty"]);
                        }
                    }
                }
                this.TOrders = buyQty - sellQty;
                this.lblOrders.Text = this.TOrders.ToString().TrimStart(new char[] { '-' });
                Logger.TraceLog("CDW2 UpdatePosition:B(" + buyQty + ") S(" + sellQty + ") TOrder(" + this.TOrders + ")");
                if (this.TOrders > 0)
                {
                    this.lblOrders.ForeColor = Color.Red;
                }
                else if (this.TOrders < 0)
                {
                    this.lblOrders.ForeColor = Color.Green;
                }
                else
                {
                    this.lblOrders.ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceLog("CDW2 SetOrderCount Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }

        /// <summary>
        /// Reprices the oldest unfilled working order of this SN, sorted by order_date, to the
        /// opposite side of the book. A buy reads 賣 keys and a sell 買 keys. If a limit is set, or
        /// CP is 'Y' with limit text present, a quote beyond it is replaced by the limit: IsOver
        /// with limit 100 and quote 98 uses 100, and not IsOver with quote 103 also uses 100. A
        /// missing order, side or quote only logs and returns.
        /// </summary>
        private void btnReplace2Market_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.Info.Packet == null)
                {
                    return;
                }
                DataRow[] rows = Global.OrderTable.Select(this.accoutCommoditySelect1.UcGroupAccount.WhereAccount + string.Format(" AND IsFill=false AND sym='{0}' AND (status='委託' OR status='部份成交') AND ListID='{1}'", this.Info.Packet.Symbol, this.Info.SN), "order_date ASC");
                string account = this.accoutCommoditySelect1.UcGroupAccount.Account;
                if (rows == null || rows.Length == 0)
                {
                    Logger.TraceLog(string.Format("CDW2 Replace2Market:無委託單 {0} / {1} / {2}", this.Info.SN, this.Info.Packet.Symbol, account));
                    return;
                }
                string quoteSide;
                if (this.Info.BS == Order.YOrder.SideEnum.買)
                {
                    quoteSide = "賣";
                }
                else if (this.Info.BS == Order.YOrder.SideEnum.賣)
                {
                    quoteSide = "買";
                }
                else
                {
                    Logger.TraceLog(string.Format("CDW2 Replace2Market:買賣異常? {0} / {1} / {2}", this.Info.SN, this.Info.Packet.Symbol, account));
                    return;
                }
                string price = "";
                // Levels are tried from 5 down to 1, and the first non-empty quote wins.
                for (int level = 5; level >= 1 && string.IsNullOrEmpty(price); level--)
                {
                    price = lib.GetQuoteByKey(quoteSide + level, this.Info.Packet.Symbol);
                }
                if (string.IsNullOrEmpty(price))
                {
                    Logger.TraceLog(string.Format("CDW2 Replace2Market:價格異常? {0} / {1} / {2}", this.Info.SN, this.Info.Packet.Symbol, account));
                    return;
                }
                Logger.TraceLog(string.Format("CDW2 Replace2Market:按追價成交 {0} / {1} / {2} / {3}", this.Info.SN, this.Info.Packet.Symbol, account, price));
                if (this.Info.PriceLimit != 0.0 || (this.Info.Packet.CP == 'Y' && this.Info.PriceLimitText != string.Empty))
                {
                    double quote = lib.ConvertSafe<double>(price);
                    if ((this.Info.IsOver && this.Info.PriceLimit > quote) || (!this.Info.IsOver && this.Info.PriceLimit < quote))
                    {
                        price = this.Info.PriceLimit.ToString();
                        lib.ShowErrorBox(new object[] { "[追價成交]超過限制價格 (" + this.Info.PriceLimit + ")，使用限制價格改價。" });
                        Logger.TraceLog(string.Format("CDW2 Replace2Market:追價成交，超過限制價格 {0} / {1} / {2} / {3} / PL:{4}，使用限制價格改價。", this.Info.SN, this.Info.Packet.Symbol, account, quote, this.Info.PriceLimit));
                    }
                }
                Logger.TraceLog(string.Format("[追價成交]ChangeOrder {0} / {1} / {2} / {3} / {4} → {5}", this.Info.SN, this.Info.Packet.Symbol, account, rows[0]["order_no"], rows[0]["price"].ToString(), price));
                this.ChangeOrder(rows[0], price);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("CDW2 Replace2Market Error:" + ex.Message + "(" + ex.StackTrace + ")");
            }
        }

        /// <summary>
        /// Builds and sends a YOrder for an existing order row. A row with batch_no 0, or a null
        /// price, gets a plain YOrder. Otherwise the batch is mapped through
        /// s.frm.htChgPriceBatchNo, which takes ++Global.batch_no_seq the first time a batch is
        /// seen, so later changes to it reuse that number.
        /// </summary>
        private void ChangeOrder(DataRow DrOrderOrig, string ChangeNewPrice)
        {
            Order.YOrder order;
            if (ChangeNewPrice == null || (short)DrOrderOrig["batch_no"] == 0)
            {
                order = new Order.YOrder();
            }
            else
            {
                if (this.s.frm.htChgPriceBatchNo[DrOrderOrig["batch_no"]] == null)
                {
                    this.s.frm.htChgPriceBatchNo[DrOrderOrig["batch_no"]] = ++Global.batch_no_seq;
                }
                order = new Order.YOrder(Convert.ToUInt16(this.s.frm.htChgPriceBatchNo[DrOrderOrig["batch_no"]]));
            }
            order.IsForeign = this.Info.Packet.IsForeign;
            if (order.IsForeign)
            {
                order.Exchange = this.Info.Packet.Exchange;
            }
            order.Commodity = this.Info.Packet.Commodity;
            order.MaturityYearMonth = this.Info.Packet.MaturityYearMonth;
            order.ListID = DrOrderOrig["ListID"].ToString();
            // This flag is what goes out when ChangeNewPrice is null; the price branch replaces it
            // with UpdtFlagEnum.改價.
            order.UpdtFlag = Order.YOrder.UpdtFlagEnum.刪單;
            order.Account = DrOrderOrig["acno"].ToString();
            order.SalesID = DrOrderOrig["sales_id"] != DBNull.Value ? DrOrderOrig["sales_id"].ToString() : null;
            order.OrderNo = DrOrderOrig["order_no"].ToString();
            order.SecondaryOrderNo = DrOrderOrig["secondary_orderid"].ToString();
            if (DrOrderOrig["condition"].ToString() == "Q")
            {
                order.TmInForce = Order.YOrder.TmInForceEnum.QUO;
            }
            BRIVATIXOrderLib.GetYOrderFromDtOrder(ref order);
            order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            if (ChangeNewPrice != null)
            {
                double oldPrice = lib.ConvertSafe<double>(DrOrderOrig["price"]);
                double stopPrice = lib.ConvertSafe<double>(DrOrderOrig["stop_price"]);
                order.UpdtFlag = Order.YOrder.UpdtFlagEnum.改價;
                // The offset text maps to OrderKind: 新, 平 and 沖 to their own kinds, and anything
                // else to 自動新平倉.
                switch (DrOrderOrig["offset"].ToString())
                {
                    case "新":
                        order.OrderKind = Order.YOrder.OrderKindEnum.新倉;
                        break;
                    case "平":
                        order.OrderKind = Order.YOrder.OrderKindEnum.平倉;
                        break;
                    case "沖":
                        order.OrderKind = Order.YOrder.OrderKindEnum.當沖;
                        break;
                    default:
                        order.OrderKind = Order.YOrder.OrderKindEnum.自動新平倉;
                        break;
                }
                // The price type follows the stored prices. With no stop price, the order is a
                // plain limit at the new price. A stop with price 0 becomes a stop order at the
                // new price. With both set, it becomes a stop-limit that shifts the limit by the
                // same amount as the stop: stop 100, price 101 and new 105 give shift 5, price 106
                // and stop 105.
                if (stopPrice == 0.0)
                {
                    order.Limit = Order.YOrder.LimitEnum.限價;
                    order.Price = ChangeNewPrice;
                }
                else if (oldPrice == 0.0)
                {
                    order.Limit = Order.YOrder.LimitEnum.停損價;
                    order.Price = "0";
                    order.StopPrice = ChangeNewPrice;
                }
                else
                {
                    double shift = lib.ConvertSafe<double>(ChangeNewPrice) - stopPrice;
                    order.Limit = Order.YOrder.LimitEnum.停損限價;
                    order.Price = (oldPrice + shift).ToString();
                    order.StopPrice = ChangeNewPrice;
                }
                // The quantity is the open remainder: orig 10, change 2 and trade 3 give 5.
                order.OrdQty = (ushort)((short)DrOrderOrig["orig_qty"] - (short)DrOrderOrig["change_qty"] - (short)DrOrderOrig["trade_qty"]);
                order.ClOrdID2 = BRIVATIXOrderLib.GetNetworkId();
            }
            order.SendOrder();
        }

        /// <summary>
        /// The repricing button and its label are usable only while the checkbox is ticked.
        /// </summary>
        private void chkActive追價成交_CheckedChanged(object sender, EventArgs e)
        {
            this.btnReplace2Market.Enabled = this.label21.Enabled = this.chkActive追價成交.Checked;
        }

        /// <summary>
        /// Disposes the designer components and then the base control. The DataRowChange
        /// subscription is removed in CDWizard2_FormClosing, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            bool flag = disposing && this.components != null;
            if (flag)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Defaults the logic builds on: the time-start, lot-step, tick and buy
        /// radios start checked, chkSendbyPrcLimit is checked, and rbnUp is checked with both
        /// direction radios disabled. tbxTick starts at "0" and txtLot at "1", and the day-offset
        /// box is hidden with "0". btnOrder, btnSNList, btnSendEnable and groupBox6 start hidden,
        /// and CDWizard2_Load is attached to Load here.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label7 = new Label();
            this.btnPlusBegin = new Button();
            this.btnPlusEnd = new Button();
            this.btnNow = new Button();
            this.rbnTouchStart = new RadioButton();
            this.rbnTimeStart = new RadioButton();
            this.label12 = new Label();
            this.label6 = new Label();
            this.rbnCount = new RadioButton();
            this.label16 = new Label();
            this.rbnLot = new RadioButton();
            this.label3 = new Label();
            this.btnCalc = new Button();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.rbnSell = new RadioButton();
            this.rbnBuy = new RadioButton();
            this.label9 = new Label();
            this.label8 = new Label();
            this.rbnRate = new RadioButton();
            this.rbnInterval = new RadioButton();
            this.label5 = new Label();
            this.label4 = new Label();
            this.lblFixQty = new Label();
            this.label10 = new Label();
            this.rbnPrice = new RadioButton();
            this.rbnMarket = new RadioButton();
            this.rbnTick = new RadioButton();
            this.groupBox3 = new GroupBox();
            this.chkSendbyPrcLimit = new CheckBox();
            this.tbxLimitPrice = new UserControls.CustomControls.IntegerTextBox();
            this.rbnDown = new RadioButton();
            this.rbnUp = new RadioButton();
            this.groupBox4 = new GroupBox();
            this.tbxRunSec = new UserControls.CustomControls.IntegerTextBox();
            this.tbxTouchPrice = new UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMinss = new UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMaxss = new UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMaxmm = new UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMaxHH = new UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMinmm = new UserControls.CustomControls.IntegerTextBox();
            this.txtTimeMinHH = new UserControls.CustomControls.IntegerTextBox();
            this.label11 = new Label();
            this.label14 = new Label();
            this.label13 = new Label();
            this.txtDateMaxDD = new UserControls.CustomControls.IntegerTextBox();
            this.groupBox2 = new GroupBox();
            this.rbnAsk = new RadioButton();
            this.rbnBid = new RadioButton();
            this.tbxPrice = new UserControls.CustomControls.IntegerTextBox();
            this.tbxTick = new UserControls.CustomControls.IntegerTextBox();
            this.label15 = new Label();
            this.lb_sn = new Label();
            this.btnOrder = new Button();
            this.btnSNList = new Button();
            this.btnExec = new Button();
            this.lb_LeftLot = new Label();
            this.groupBox5 = new GroupBox();
            this.groupBox7 = new GroupBox();
            this.comOpenClose = new ComboBox();
            this.tbxRate = new UserControls.CustomControls.IntegerTextBox();
            this.tbxTotalLot = new UserControls.CustomControls.IntegerTextBox();
            this.txtInterval = new UserControls.CustomControls.IntegerTextBox();
            this.txtLot = new UserControls.CustomControls.IntegerTextBox();
            this.itbCount = new UserControls.CustomControls.IntegerTextBox();
            this.btnDel = new Button();
            this.btnSave = new Button();
            this.btnSendEnable = new Button();
            this.label17 = new Label();
            this.groupBox6 = new GroupBox();
            this.btnCancel = new Button();
            this.tbxLotManual = new UserControls.CustomControls.IntegerTextBox();
            this.label18 = new Label();
            this.btnSend = new Button();
            this.tbxPriceManual = new UserControls.CustomControls.IntegerTextBox();
            this.lblPosition = new Label();
            this.label19 = new Label();
            this.label20 = new Label();
            this.lblOrders = new Label();
            this.accoutCommoditySelect1 = new UserControls.AccoutCommoditySelect();
            this.groupBox8 = new GroupBox();
            this.chkActive追價成交 = new CheckBox();
            this.label21 = new Label();
            this.btnReplace2Market = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.label1.ForeColor = Color.Blue;
            this.label1.Location = new Point(166, 100);
            this.label1.Name = "label1";
            this.label1.Size = new Size(115, 13);
            this.label1.TabIndex = 293;
            this.label1.Text = "每次??口間隔??秒";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.label7.AutoSize = true;
            this.label7.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label7.Location = new Point(138, 128);
            this.label7.Name = "label7";
            this.label7.Size = new Size(88, 13);
            this.label7.TabIndex = 276;
            this.label7.Text = "秒 平均總口數";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            this.btnPlusBegin.Location = new Point(142, 20);
            this.btnPlusBegin.Name = "btnPlusBegin";
            this.btnPlusBegin.Size = new Size(31, 28);
            this.btnPlusBegin.TabIndex = 269;
            this.btnPlusBegin.TabStop = false;
            this.btnPlusBegin.Text = "+1";
            this.btnPlusBegin.Click += new EventHandler(this.btnPlusBegin_Click);
            this.btnPlusEnd.Location = new Point(302, 20);
            this.btnPlusEnd.Name = "btnPlusEnd";
            this.btnPlusEnd.Size = new Size(31, 28);
            this.btnPlusEnd.TabIndex = 268;
            this.btnPlusEnd.TabStop = false;
            this.btnPlusEnd.Text = "+1";
            this.btnPlusEnd.Click += new EventHandler(this.btnPlusEnd_Click);
            this.btnNow.Location = new Point(24, 20);
            this.btnNow.Name = "btnNow";
            this.btnNow.Size = new Size(23, 28);
            this.btnNow.TabIndex = 267;
            this.btnNow.TabStop = false;
            this.btnNow.Text = "現";
            this.btnNow.Click += new EventHandler(this.btnNow_Click);
            this.rbnTouchStart.AutoSize = true;
            this.rbnTouchStart.Location = new Point(6, 58);
            this.rbnTouchStart.Name = "rbnTouchStart";
            this.rbnTouchStart.Size = new Size(47, 16);
            this.rbnTouchStart.TabIndex = 266;
            this.rbnTouchStart.Text = "觸價";
            this.rbnTouchStart.UseVisualStyleBackColor = true;
            this.rbnTimeStart.AutoSize = true;
            this.rbnTimeStart.Checked = true;
            this.rbnTimeStart.Location = new Point(6, 27);
            this.rbnTimeStart.Name = "rbnTimeStart";
            this.rbnTimeStart.Size = new Size(14, 13);
            this.rbnTimeStart.TabIndex = 265;
            this.rbnTimeStart.TabStop = true;
            this.rbnTimeStart.UseVisualStyleBackColor = true;
            this.label12.AutoSize = true;
            this.label12.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label12.Location = new Point(148, 60);
            this.label12.Name = "label12";
            this.label12.Size = new Size(49, 13);
            this.label12.TabIndex = 264;
            this.label12.Text = "後 執行";
            this.label12.TextAlign = ContentAlignment.MiddleRight;
            this.label6.AutoSize = true;
            this.label6.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label6.Location = new Point(270, 60);
            this.label6.Name = "label6";
            this.label6.Size = new Size(20, 13);
            this.label6.TabIndex = 262;
            this.label6.Text = "秒";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            this.rbnCount.AutoSize = true;
            this.rbnCount.Location = new Point(3, 70);
            this.rbnCount.Name = "rbnCount";
            this.rbnCount.Size = new Size(59, 16);
            this.rbnCount.TabIndex = 296;
            this.rbnCount.Text = "總共下";
            this.rbnCount.UseVisualStyleBackColor = true;
            this.label16.AutoSize = true;
            this.label16.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label16.Location = new Point(138, 72);
            this.label16.Name = "label16";
            this.label16.Size = new Size(20, 13);
            this.label16.TabIndex = 295;
            this.label16.Text = "筆";
            this.label16.TextAlign = ContentAlignment.MiddleRight;
            this.rbnLot.AutoSize = true;
            this.rbnLot.Checked = true;
            this.rbnLot.Location = new Point(3, 97);
            this.rbnLot.Name = "rbnLot";
            this.rbnLot.Size = new Size(59, 16);
            this.rbnLot.TabIndex = 292;
            this.rbnLot.TabStop = true;
            this.rbnLot.Text = "每次下";
            this.rbnLot.UseVisualStyleBackColor = true;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label3.Location = new Point(138, 99);
            this.label3.Name = "label3";
            this.label3.Size = new Size(20, 13);
            this.label3.TabIndex = 291;
            this.label3.Text = "口";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            this.btnCalc.Location = new Point(177, 531);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new Size(180, 64);
            this.btnCalc.TabIndex = 289;
            this.btnCalc.TabStop = false;
            this.btnCalc.Text = "試算";
            this.btnCalc.Click += new EventHandler(this.btnCalc_Click);
            this.label2.AutoSize = true;
            this.label2.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label2.Location = new Point(174, 28);
            this.label2.Name = "label2";
            this.label2.Size = new Size(33, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "終止";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            this.groupBox1.Controls.Add(this.rbnSell);
            this.groupBox1.Controls.Add(this.rbnBuy);
            this.groupBox1.Location = new Point(177, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(172, 43);
            this.groupBox1.TabIndex = 285;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "買賣別";
            this.rbnSell.AutoSize = true;
            this.rbnSell.Font = new Font("新細明體", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.rbnSell.ForeColor = Color.Green;
            this.rbnSell.Location = new Point(97, 14);
            this.rbnSell.Name = "rbnSell";
            this.rbnSell.Size = new Size(46, 23);
            this.rbnSell.TabIndex = 1;
            this.rbnSell.Text = "賣";
            this.rbnSell.UseVisualStyleBackColor = true;
            this.rbnSell.CheckedChanged += new EventHandler(this.rbnBuySell_CheckedChanged);
            this.rbnBuy.AutoSize = true;
            this.rbnBuy.Checked = true;
            this.rbnBuy.Font = new Font("新細明體", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.rbnBuy.ForeColor = Color.Red;
            this.rbnBuy.Location = new Point(26, 14);
            this.rbnBuy.Name = "rbnBuy";
            this.rbnBuy.Size = new Size(46, 23);
            this.rbnBuy.TabIndex = 0;
            this.rbnBuy.TabStop = true;
            this.rbnBuy.Text = "買";
            this.rbnBuy.UseVisualStyleBackColor = true;
            this.rbnBuy.CheckedChanged += new EventHandler(this.rbnBuySell_CheckedChanged);
            this.label9.AutoSize = true;
            this.label9.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label9.Location = new Point(4, 19);
            this.label9.Name = "label9";
            this.label9.Size = new Size(56, 16);
            this.label9.TabIndex = 284;
            this.label9.Text = "總口數";
            this.label9.TextAlign = ContentAlignment.MiddleLeft;
            this.label8.AutoSize = true;
            this.label8.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.label8.ForeColor = Color.Blue;
            this.label8.Location = new Point(235, 128);
            this.label8.Name = "label8";
            this.label8.Size = new Size(101, 13);
            this.label8.TabIndex = 283;
            this.label8.Text = "每間隔??下??口";
            this.label8.TextAlign = ContentAlignment.MiddleLeft;
            this.rbnRate.AutoSize = true;
            this.rbnRate.Location = new Point(3, 158);
            this.rbnRate.Name = "rbnRate";
            this.rbnRate.Size = new Size(122, 16);
            this.rbnRate.TabIndex = 282;
            this.rbnRate.Text = "以目前總成交量 每";
            this.rbnRate.UseVisualStyleBackColor = true;
            this.rbnInterval.AutoSize = true;
            this.rbnInterval.Location = new Point(3, 126);
            this.rbnInterval.Name = "rbnInterval";
            this.rbnInterval.Size = new Size(59, 16);
            this.rbnInterval.TabIndex = 281;
            this.rbnInterval.Text = "以間隔";
            this.rbnInterval.UseVisualStyleBackColor = true;
            this.label5.AutoSize = true;
            this.label5.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label5.Location = new Point(161, 162);
            this.label5.Name = "label5";
            this.label5.Size = new Size(46, 13);
            this.label5.TabIndex = 280;
            this.label5.Text = "% 下單";
            this.label4.AutoSize = true;
            this.label4.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label4.Location = new Point(205, 162);
            this.label4.Name = "label4";
            this.label4.Size = new Size(26, 13);
            this.label4.TabIndex = 279;
            this.label4.Text = "1口";
            this.label4.TextAlign = ContentAlignment.TopRight;
            this.lblFixQty.AutoSize = true;
            this.lblFixQty.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.lblFixQty.ForeColor = Color.Blue;
            this.lblFixQty.Location = new Point(235, 162);
            this.lblFixQty.Name = "lblFixQty";
            this.lblFixQty.Size = new Size(110, 13);
            this.lblFixQty.TabIndex = 277;
            this.lblFixQty.Text = "每增量??口下1口";
            this.lblFixQty.TextAlign = ContentAlignment.MiddleLeft;
            this.label10.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label10.Location = new Point(263, 27);
            this.label10.Name = "label10";
            this.label10.Size = new Size(14, 15);
            this.label10.TabIndex = 249;
            this.label10.Text = "：";
            this.label10.TextAlign = ContentAlignment.BottomCenter;
            this.rbnPrice.Font = new Font("新細明體", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rbnPrice.Location = new Point(178, 13);
            this.rbnPrice.Name = "rbnPrice";
            this.rbnPrice.Size = new Size(86, 29);
            this.rbnPrice.TabIndex = 3;
            this.rbnPrice.Text = "指定委託價";
            this.rbnPrice.UseVisualStyleBackColor = true;
            this.rbnPrice.CheckedChanged += new EventHandler(this.rbnPrice_CheckedChanged);
            this.rbnMarket.Font = new Font("新細明體", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rbnMarket.Location = new Point(5, 14);
            this.rbnMarket.Name = "rbnMarket";
            this.rbnMarket.Size = new Size(50, 25);
            this.rbnMarket.TabIndex = 0;
            this.rbnMarket.Text = "市價";
            this.rbnMarket.UseVisualStyleBackColor = true;
            this.rbnTick.Checked = true;
            this.rbnTick.Font = new Font("新細明體", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rbnTick.Location = new Point(66, 14);
            this.rbnTick.Name = "rbnTick";
            this.rbnTick.Size = new Size(63, 26);
            this.rbnTick.TabIndex = 1;
            this.rbnTick.TabStop = true;
            this.rbnTick.Text = "成交價";
            this.rbnTick.UseVisualStyleBackColor = true;
            this.rbnTick.CheckedChanged += new EventHandler(this.rbnTick_CheckedChanged);
            this.groupBox3.Controls.Add(this.chkSendbyPrcLimit);
            this.groupBox3.Controls.Add(this.tbxLimitPrice);
            this.groupBox3.Controls.Add(this.rbnDown);
            this.groupBox3.Controls.Add(this.rbnUp);
            this.groupBox3.Location = new Point(8, 525);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(162, 70);
            this.groupBox3.TabIndex = 287;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "價格限制";
            this.chkSendbyPrcLimit.AutoSize = true;
            this.chkSendbyPrcLimit.Checked = true;
            this.chkSendbyPrcLimit.CheckState = CheckState.Checked;
            this.chkSendbyPrcLimit.Location = new Point(12, 48);
            this.chkSendbyPrcLimit.Name = "chkSendbyPrcLimit";
            this.chkSendbyPrcLimit.Size = new Size(144, 16);
            this.chkSendbyPrcLimit.TabIndex = 259;
            this.chkSendbyPrcLimit.Text = "超過時以限制價格丟出";
            this.chkSendbyPrcLimit.UseVisualStyleBackColor = true;
            this.tbxLimitPrice.BorderStyle = BorderStyle.FixedSingle;
            this.tbxLimitPrice.CharacterCasing = CharacterCasing.Upper;
            this.tbxLimitPrice.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.tbxLimitPrice.Location = new Point(13, 20);
            this.tbxLimitPrice.MaxLength = 6;
            this.tbxLimitPrice.Name = "tbxLimitPrice";
            this.tbxLimitPrice.Size = new Size(49, 23);
            this.tbxLimitPrice.TabIndex = 0;
            this.tbxLimitPrice.TextAlign = HorizontalAlignment.Right;
            this.tbxLimitPrice.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.tbxLimitPrice.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.rbnDown.AutoSize = true;
            this.rbnDown.Enabled = false;
            this.rbnDown.Location = new Point(74, 28);
            this.rbnDown.Name = "rbnDown";
            this.rbnDown.Size = new Size(47, 16);
            this.rbnDown.TabIndex = 258;
            this.rbnDown.Text = "以下";
            this.rbnDown.UseVisualStyleBackColor = true;
            this.rbnUp.AutoSize = true;
            this.rbnUp.Checked = true;
            this.rbnUp.Enabled = false;
            this.rbnUp.Location = new Point(74, 12);
            this.rbnUp.Name = "rbnUp";
            this.rbnUp.Size = new Size(47, 16);
            this.rbnUp.TabIndex = 257;
            this.rbnUp.TabStop = true;
            this.rbnUp.Text = "以上";
            this.rbnUp.UseVisualStyleBackColor = true;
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
            this.groupBox4.Location = new Point(8, 108);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(350, 87);
            this.groupBox4.TabIndex = 288;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "執行時間";
            this.tbxRunSec.BorderStyle = BorderStyle.FixedSingle;
            this.tbxRunSec.CharacterCasing = CharacterCasing.Upper;
            this.tbxRunSec.Location = new Point(199, 55);
            this.tbxRunSec.Name = "tbxRunSec";
            this.tbxRunSec.Size = new Size(65, 22);
            this.tbxRunSec.TabIndex = 7;
            this.tbxRunSec.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.tbxRunSec.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.tbxTouchPrice.BorderStyle = BorderStyle.FixedSingle;
            this.tbxTouchPrice.CharacterCasing = CharacterCasing.Upper;
            this.tbxTouchPrice.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.tbxTouchPrice.Location = new Point(58, 55);
            this.tbxTouchPrice.MaxLength = 6;
            this.tbxTouchPrice.Name = "tbxTouchPrice";
            this.tbxTouchPrice.Size = new Size(86, 23);
            this.tbxTouchPrice.TabIndex = 6;
            this.tbxTouchPrice.TextAlign = HorizontalAlignment.Right;
            this.tbxTouchPrice.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.tbxTouchPrice.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.txtTimeMinss.BorderStyle = BorderStyle.FixedSingle;
            this.txtTimeMinss.CharacterCasing = CharacterCasing.Upper;
            this.txtTimeMinss.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.txtTimeMinss.Location = new Point(115, 23);
            this.txtTimeMinss.MaxLength = 2;
            this.txtTimeMinss.Name = "txtTimeMinss";
            this.txtTimeMinss.Size = new Size(22, 23);
            this.txtTimeMinss.TabIndex = 2;
            this.txtTimeMinss.TextAlign = HorizontalAlignment.Right;
            this.txtTimeMinss.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMinss.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.txtTimeMaxss.BorderStyle = BorderStyle.FixedSingle;
            this.txtTimeMaxss.CharacterCasing = CharacterCasing.Upper;
            this.txtTimeMaxss.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.txtTimeMaxss.Location = new Point(273, 23);
            this.txtTimeMaxss.MaxLength = 2;
            this.txtTimeMaxss.Name = "txtTimeMaxss";
            this.txtTimeMaxss.Size = new Size(22, 23);
            this.txtTimeMaxss.TabIndex = 5;
            this.txtTimeMaxss.TextAlign = HorizontalAlignment.Right;
            this.txtTimeMaxss.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMaxss.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.txtTimeMaxmm.BorderStyle = BorderStyle.FixedSingle;
            this.txtTimeMaxmm.CharacterCasing = CharacterCasing.Upper;
            this.txtTimeMaxmm.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.txtTimeMaxmm.Location = new Point(241, 23);
            this.txtTimeMaxmm.MaxLength = 2;
            this.txtTimeMaxmm.Name = "txtTimeMaxmm";
            this.txtTimeMaxmm.Size = new Size(22, 23);
            this.txtTimeMaxmm.TabIndex = 4;
            this.txtTimeMaxmm.TextAlign = HorizontalAlignment.Right;
            this.txtTimeMaxmm.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMaxmm.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.txtTimeMaxHH.BorderStyle = BorderStyle.FixedSingle;
            this.txtTimeMaxHH.CharacterCasing = CharacterCasing.Upper;
            this.txtTimeMaxHH.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.txtTimeMaxHH.Location = new Point(209, 23);
            this.txtTimeMaxHH.MaxLength = 2;
            this.txtTimeMaxHH.Name = "txtTimeMaxHH";
            this.txtTimeMaxHH.Size = new Size(22, 23);
            this.txtTimeMaxHH.TabIndex = 3;
            this.txtTimeMaxHH.TextAlign = HorizontalAlignment.Right;
            this.txtTimeMaxHH.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMaxHH.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.txtTimeMinmm.BorderStyle = BorderStyle.FixedSingle;
            this.txtTimeMinmm.CharacterCasing = CharacterCasing.Upper;
            this.txtTimeMinmm.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.txtTimeMinmm.Location = new Point(83, 23);
            this.txtTimeMinmm.MaxLength = 2;
            this.txtTimeMinmm.Name = "txtTimeMinmm";
            this.txtTimeMinmm.Size = new Size(22, 23);
            this.txtTimeMinmm.TabIndex = 1;
            this.txtTimeMinmm.TextAlign = HorizontalAlignment.Right;
            this.txtTimeMinmm.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMinmm.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.txtTimeMinHH.BorderStyle = BorderStyle.FixedSingle;
            this.txtTimeMinHH.CharacterCasing = CharacterCasing.Upper;
            this.txtTimeMinHH.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.txtTimeMinHH.Location = new Point(51, 23);
            this.txtTimeMinHH.MaxLength = 2;
            this.txtTimeMinHH.Name = "txtTimeMinHH";
            this.txtTimeMinHH.Size = new Size(22, 23);
            this.txtTimeMinHH.TabIndex = 0;
            this.txtTimeMinHH.TextAlign = HorizontalAlignment.Right;
            this.txtTimeMinHH.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.txtTimeMinHH.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.label11.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label11.Location = new Point(73, 26);
            this.label11.Name = "label11";
            this.label11.Size = new Size(10, 16);
            this.label11.TabIndex = 1;
            this.label11.Text = "：";
            this.label11.TextAlign = ContentAlignment.BottomCenter;
            this.label14.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label14.Location = new Point(105, 26);
            this.label14.Name = "label14";
            this.label14.Size = new Size(10, 16);
            this.label14.TabIndex = 250;
            this.label14.Text = "：";
            this.label14.TextAlign = ContentAlignment.BottomCenter;
            this.label13.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label13.Location = new Point(231, 27);
            this.label13.Name = "label13";
            this.label13.Size = new Size(14, 15);
            this.label13.TabIndex = 4;
            this.label13.Text = "：";
            this.label13.TextAlign = ContentAlignment.BottomCenter;
            this.txtDateMaxDD.BorderStyle = BorderStyle.FixedSingle;
            this.txtDateMaxDD.CharacterCasing = CharacterCasing.Upper;
            this.txtDateMaxDD.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.txtDateMaxDD.Location = new Point(209, 33);
            this.txtDateMaxDD.MaxLength = 2;
            this.txtDateMaxDD.Name = "txtDateMaxDD";
            this.txtDateMaxDD.Size = new Size(22, 23);
            this.txtDateMaxDD.TabIndex = 271;
            this.txtDateMaxDD.Text = "0";
            this.txtDateMaxDD.TextAlign = HorizontalAlignment.Right;
            this.txtDateMaxDD.Visible = false;
            this.groupBox2.Controls.Add(this.rbnAsk);
            this.groupBox2.Controls.Add(this.rbnBid);
            this.groupBox2.Controls.Add(this.tbxPrice);
            this.groupBox2.Controls.Add(this.rbnPrice);
            this.groupBox2.Controls.Add(this.tbxTick);
            this.groupBox2.Controls.Add(this.rbnMarket);
            this.groupBox2.Controls.Add(this.rbnTick);
            this.groupBox2.Location = new Point(8, 391);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(350, 66);
            this.groupBox2.TabIndex = 286;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "送單方式";
            this.rbnAsk.Font = new Font("新細明體", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rbnAsk.Location = new Point(133, 38);
            this.rbnAsk.Name = "rbnAsk";
            this.rbnAsk.Size = new Size(63, 25);
            this.rbnAsk.TabIndex = 6;
            this.rbnAsk.Text = "委賣價";
            this.rbnAsk.UseVisualStyleBackColor = true;
            this.rbnBid.Font = new Font("新細明體", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rbnBid.Location = new Point(66, 38);
            this.rbnBid.Name = "rbnBid";
            this.rbnBid.Size = new Size(63, 25);
            this.rbnBid.TabIndex = 5;
            this.rbnBid.Text = "委買價";
            this.rbnBid.UseVisualStyleBackColor = true;
            this.tbxPrice.BorderStyle = BorderStyle.FixedSingle;
            this.tbxPrice.CharacterCasing = CharacterCasing.Upper;
            this.tbxPrice.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.tbxPrice.Location = new Point(267, 16);
            this.tbxPrice.MaxLength = 0;
            this.tbxPrice.Name = "tbxPrice";
            this.tbxPrice.Size = new Size(74, 23);
            this.tbxPrice.TabIndex = 4;
            this.tbxPrice.TextAlign = HorizontalAlignment.Right;
            this.tbxPrice.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.tbxPrice.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.tbxTick.BorderStyle = BorderStyle.FixedSingle;
            this.tbxTick.CharacterCasing = CharacterCasing.Upper;
            this.tbxTick.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.tbxTick.Location = new Point(130, 15);
            this.tbxTick.MaxLength = 2;
            this.tbxTick.Name = "tbxTick";
            this.tbxTick.Size = new Size(32, 23);
            this.tbxTick.TabIndex = 2;
            this.tbxTick.Text = "0";
            this.tbxTick.TextAlign = HorizontalAlignment.Right;
            this.tbxTick.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.tbxTick.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.label15.AutoSize = true;
            this.label15.Font = new Font("新細明體", 12f);
            this.label15.Location = new Point(11, 48);
            this.label15.Name = "label15";
            this.label15.Size = new Size(72, 16);
            this.label15.TabIndex = 297;
            this.label15.Text = "母單單號";
            this.label15.TextAlign = ContentAlignment.MiddleLeft;
            this.lb_sn.AutoSize = true;
            this.lb_sn.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.lb_sn.ForeColor = Color.Blue;
            this.lb_sn.Location = new Point(84, 51);
            this.lb_sn.Name = "lb_sn";
            this.lb_sn.Size = new Size(82, 13);
            this.lb_sn.TabIndex = 298;
            this.lb_sn.Text = "CD17131100";
            this.lb_sn.TextAlign = ContentAlignment.MiddleLeft;
            this.btnOrder.Location = new Point(134, 64);
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Size = new Size(27, 28);
            this.btnOrder.TabIndex = 299;
            this.btnOrder.TabStop = false;
            this.btnOrder.Text = "委託成交清單";
            this.btnOrder.Visible = false;
            this.btnOrder.Click += new EventHandler(this.btnOrder_Click);
            this.btnSNList.Location = new Point(104, 64);
            this.btnSNList.Name = "btnSNList";
            this.btnSNList.Size = new Size(27, 28);
            this.btnSNList.TabIndex = 300;
            this.btnSNList.TabStop = false;
            this.btnSNList.Text = "母單清單";
            this.btnSNList.Visible = false;
            this.btnSNList.Click += new EventHandler(this.btnSNList_Click);
            this.btnExec.Location = new Point(281, 79);
            this.btnExec.Name = "btnExec";
            this.btnExec.Size = new Size(75, 28);
            this.btnExec.TabIndex = 302;
            this.btnExec.TabStop = false;
            this.btnExec.Text = "儲存並執行";
            this.btnExec.Click += new EventHandler(this.btnExec_Click);
            this.lb_LeftLot.AutoSize = true;
            this.lb_LeftLot.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.lb_LeftLot.ForeColor = Color.Blue;
            this.lb_LeftLot.Location = new Point(0, 41);
            this.lb_LeftLot.Name = "lb_LeftLot";
            this.lb_LeftLot.Size = new Size(171, 13);
            this.lb_LeftLot.TabIndex = 307;
            this.lb_LeftLot.Text = "已成功委託??口，剩餘??口";
            this.lb_LeftLot.TextAlign = ContentAlignment.MiddleLeft;
            this.groupBox5.Controls.Add(this.groupBox7);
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
            this.groupBox5.Location = new Point(8, 199);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(351, 187);
            this.groupBox5.TabIndex = 308;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "下單方式";
            this.groupBox7.Controls.Add(this.comOpenClose);
            this.groupBox7.Location = new Point(178, 54);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new Size(171, 43);
            this.groupBox7.TabIndex = 309;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "新平倉";
            this.comOpenClose.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comOpenClose.Location = new Point(20, 14);
            this.comOpenClose.Name = "comOpenClose";
            this.comOpenClose.Size = new Size(56, 20);
            this.comOpenClose.TabIndex = 308;
            this.tbxRate.BorderStyle = BorderStyle.FixedSingle;
            this.tbxRate.CharacterCasing = CharacterCasing.Upper;
            this.tbxRate.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.tbxRate.Location = new Point(126, 155);
            this.tbxRate.MaxLength = 2;
            this.tbxRate.Name = "tbxRate";
            this.tbxRate.Size = new Size(32, 23);
            this.tbxRate.TabIndex = 273;
            this.tbxRate.TextAlign = HorizontalAlignment.Right;
            this.tbxRate.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.tbxRate.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.tbxTotalLot.BorderStyle = BorderStyle.FixedSingle;
            this.tbxTotalLot.CharacterCasing = CharacterCasing.Upper;
            this.tbxTotalLot.Font = new Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.tbxTotalLot.Location = new Point(60, 11);
            this.tbxTotalLot.MaxLength = 4;
            this.tbxTotalLot.Name = "tbxTotalLot";
            this.tbxTotalLot.Size = new Size(76, 27);
            this.tbxTotalLot.TabIndex = 271;
            this.tbxTotalLot.TextAlign = HorizontalAlignment.Right;
            this.tbxTotalLot.TextChanged += new EventHandler(this.tbxTotalLot_TextChanged);
            this.tbxTotalLot.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.tbxTotalLot.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.txtInterval.BorderStyle = BorderStyle.FixedSingle;
            this.txtInterval.CharacterCasing = CharacterCasing.Upper;
            this.txtInterval.Location = new Point(65, 122);
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new Size(65, 22);
            this.txtInterval.TabIndex = 272;
            this.txtInterval.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.txtInterval.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.txtLot.BorderStyle = BorderStyle.FixedSingle;
            this.txtLot.CharacterCasing = CharacterCasing.Upper;
            this.txtLot.Location = new Point(65, 93);
            this.txtLot.Name = "txtLot";
            this.txtLot.Size = new Size(65, 22);
            this.txtLot.TabIndex = 290;
            this.txtLot.Text = "1";
            this.txtLot.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.txtLot.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.itbCount.BorderStyle = BorderStyle.FixedSingle;
            this.itbCount.CharacterCasing = CharacterCasing.Upper;
            this.itbCount.Location = new Point(65, 66);
            this.itbCount.Name = "itbCount";
            this.itbCount.Size = new Size(65, 22);
            this.itbCount.TabIndex = 294;
            this.itbCount.MouseEnter += new EventHandler(this.Textbox_MouseEnter);
            this.itbCount.MouseUp += new MouseEventHandler(this.Textbox_MouseUp);
            this.btnDel.Location = new Point(13, 71);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new Size(54, 28);
            this.btnDel.TabIndex = 309;
            this.btnDel.TabStop = false;
            this.btnDel.Text = "刪除";
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            this.btnSave.Location = new Point(221, 79);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(54, 28);
            this.btnSave.TabIndex = 310;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "儲存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnSendEnable.Enabled = false;
            this.btnSendEnable.Location = new Point(164, 64);
            this.btnSendEnable.Name = "btnSendEnable";
            this.btnSendEnable.Size = new Size(27, 28);
            this.btnSendEnable.TabIndex = 311;
            this.btnSendEnable.TabStop = false;
            this.btnSendEnable.Text = "開啟手動送單";
            this.btnSendEnable.Visible = false;
            this.btnSendEnable.Click += new EventHandler(this.btnSendEnable_Click);
            this.label17.AutoSize = true;
            this.label17.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label17.Location = new Point(6, 22);
            this.label17.Name = "label17";
            this.label17.Size = new Size(20, 13);
            this.label17.TabIndex = 312;
            this.label17.Text = "價";
            this.label17.TextAlign = ContentAlignment.TopRight;
            this.groupBox6.BackColor = Color.FromArgb(255, 128, 0);
            this.groupBox6.Controls.Add(this.btnCancel);
            this.groupBox6.Controls.Add(this.tbxLotManual);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.btnSend);
            this.groupBox6.Controls.Add(this.tbxPriceManual);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Location = new Point(299, 516);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(52, 45);
            this.groupBox6.TabIndex = 314;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "手動送單";
            this.groupBox6.Visible = false;
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.Location = new Point(170, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(46, 25);
            this.btnCancel.TabIndex = 317;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.tbxLotManual.BorderStyle = BorderStyle.FixedSingle;
            this.tbxLotManual.CharacterCasing = CharacterCasing.Upper;
            this.tbxLotManual.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.tbxLotManual.Location = new Point(83, 16);
            this.tbxLotManual.MaxLength = 0;
            this.tbxLotManual.Name = "tbxLotManual";
            this.tbxLotManual.Size = new Size(31, 23);
            this.tbxLotManual.TabIndex = 316;
            this.tbxLotManual.Text = "1";
            this.tbxLotManual.TextAlign = HorizontalAlignment.Right;
            this.label18.AutoSize = true;
            this.label18.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.label18.Location = new Point(66, 22);
            this.label18.Name = "label18";
            this.label18.Size = new Size(20, 13);
            this.label18.TabIndex = 315;
            this.label18.Text = "口";
            this.label18.TextAlign = ContentAlignment.TopRight;
            this.btnSend.BackColor = SystemColors.Control;
            this.btnSend.Location = new Point(122, 15);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(46, 25);
            this.btnSend.TabIndex = 314;
            this.btnSend.TabStop = false;
            this.btnSend.Text = "送單";
            this.btnSend.UseVisualStyleBackColor = false;
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            this.tbxPriceManual.BorderStyle = BorderStyle.FixedSingle;
            this.tbxPriceManual.CharacterCasing = CharacterCasing.Upper;
            this.tbxPriceManual.Font = new Font("新細明體", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 136);
            this.tbxPriceManual.Location = new Point(25, 16);
            this.tbxPriceManual.MaxLength = 0;
            this.tbxPriceManual.Name = "tbxPriceManual";
            this.tbxPriceManual.Size = new Size(36, 23);
            this.tbxPriceManual.TabIndex = 313;
            this.tbxPriceManual.TextAlign = HorizontalAlignment.Right;
            this.lblPosition.AutoSize = true;
            this.lblPosition.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.lblPosition.ForeColor = Color.Black;
            this.lblPosition.Location = new Point(338, 61);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new Size(14, 13);
            this.lblPosition.TabIndex = 315;
            this.lblPosition.Text = "0";
            this.lblPosition.TextAlign = ContentAlignment.MiddleLeft;
            this.label19.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.label19.ForeColor = Color.Black;
            this.label19.Location = new Point(285, 43);
            this.label19.Name = "label19";
            this.label19.Size = new Size(72, 14);
            this.label19.TabIndex = 316;
            this.label19.Text = "部位";
            this.label19.TextAlign = ContentAlignment.MiddleRight;
            this.label20.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.label20.ForeColor = Color.Black;
            this.label20.ImageAlign = ContentAlignment.MiddleRight;
            this.label20.Location = new Point(197, 43);
            this.label20.Name = "label20";
            this.label20.Size = new Size(85, 14);
            this.label20.TabIndex = 317;
            this.label20.Text = "委託總口數";
            this.label20.TextAlign = ContentAlignment.MiddleRight;
            this.lblOrders.AutoSize = true;
            this.lblOrders.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.lblOrders.ForeColor = Color.Black;
            this.lblOrders.Location = new Point(264, 61);
            this.lblOrders.Name = "lblOrders";
            this.lblOrders.Size = new Size(14, 13);
            this.lblOrders.TabIndex = 318;
            this.lblOrders.Text = "0";
            this.lblOrders.TextAlign = ContentAlignment.MiddleLeft;
            this.accoutCommoditySelect1.Dock = DockStyle.Top;
            this.accoutCommoditySelect1.Location = new Point(8, 0);
            this.accoutCommoditySelect1.Name = "accoutCommoditySelect1";
            this.accoutCommoditySelect1.Size = new Size(354, 50);
            this.accoutCommoditySelect1.TabIndex = 278;
            this.groupBox8.Controls.Add(this.chkActive追價成交);
            this.groupBox8.Controls.Add(this.btnReplace2Market);
            this.groupBox8.Controls.Add(this.label21);
            this.groupBox8.Location = new Point(10, 464);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new Size(350, 55);
            this.groupBox8.TabIndex = 319;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "擴充功能";
            this.chkActive追價成交.AutoSize = true;
            this.chkActive追價成交.Location = new Point(65, -1);
            this.chkActive追價成交.Name = "chkActive追價成交";
            this.chkActive追價成交.Size = new Size(96, 16);
            this.chkActive追價成交.TabIndex = 312;
            this.chkActive追價成交.Text = "啟用追價成交";
            this.chkActive追價成交.UseVisualStyleBackColor = true;
            this.chkActive追價成交.CheckedChanged += new EventHandler(this.chkActive追價成交_CheckedChanged);
            this.label21.AutoSize = true;
            this.label21.Font = new Font("新細明體", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 136);
            this.label21.ForeColor = Color.Blue;
            this.label21.Location = new Point(82, 24);
            this.label21.Name = "label21";
            this.label21.Size = new Size(269, 13);
            this.label21.TabIndex = 311;
            this.label21.Text = "將時間最久的一筆委託改委買(賣)價第五檔";
            this.label21.TextAlign = ContentAlignment.MiddleLeft;
            this.btnReplace2Market.Location = new Point(6, 17);
            this.btnReplace2Market.Name = "btnReplace2Market";
            this.btnReplace2Market.Size = new Size(75, 28);
            this.btnReplace2Market.TabIndex = 310;
            this.btnReplace2Market.TabStop = false;
            this.btnReplace2Market.Text = "追價成交";
            this.btnReplace2Market.Click += new EventHandler(this.btnReplace2Market_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = SystemColors.Control;
            base.Controls.Add(this.groupBox8);
            base.Controls.Add(this.lblOrders);
            base.Controls.Add(this.label20);
            base.Controls.Add(this.label19);
            base.Controls.Add(this.lblPosition);
            base.Controls.Add(this.btnCalc);
            base.Controls.Add(this.groupBox6);
            base.Controls.Add(this.btnSendEnable);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.btnDel);
            base.Controls.Add(this.groupBox5);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.btnExec);
            base.Controls.Add(this.btnSNList);
            base.Controls.Add(this.btnOrder);
            base.Controls.Add(this.lb_sn);
            base.Controls.Add(this.label15);
            base.Controls.Add(this.accoutCommoditySelect1);
            base.Controls.Add(this.groupBox4);
            base.Controls.Add(this.groupBox2);
            base.Margin = new Padding(0);
            base.Name = "CDWizard2";
            base.Padding = new Padding(8, 0, 8, 0);
            base.Size = new Size(370, 605);
            base.Load += new EventHandler(this.CDWizard2_Load);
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
            this.groupBox7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The WizardSetting from the constructor. Its frm supplies and receives the ManualOrder
        /// fields and htChgPriceBatchNo, and its Packet holds the symbol.
        /// </summary>
        private WizardSetting s;

        /// <summary>
        /// CD state rebuilt by GetData. The same instance sits in CDWizardList's static
        /// dictionaries under its SN.
        /// </summary>
        public CDInfo2 Info;

        /// <summary>
        /// The host form passed to the constructor. Its closing drives cleanup, and its position
        /// places frm72052.
        /// </summary>
        public Form frm;

        /// <summary>
        /// Set to true only when Load finds an existing row.
        /// </summary>
        public bool isEdit;

        /// <summary>
        /// Grandparent of s.frm. It holds the trade panel, the market buttons and the order window
        /// whose visibility Load, Save and Exec control.
        /// </summary>
        public BRIVATIX72052 frm72052;

        /// <summary>
        /// Filtered view over a private copy of the combo table, bound to comOpenClose.
        /// CheckOpenClose changes its RowFilter.
        /// </summary>
        private DataView DvOpenClose;

        /// <summary>
        /// This CD's row in CDWizardList.cdList, found by SNID in Load or created by newRow, and
        /// null until one of them runs.
        /// </summary>
        private DataRow dr;

        /// <summary>
        /// Net position from UpdatePositions, positive when B lots outweigh S lots. btnExec_Click
        /// uses it in its warnings.
        /// </summary>
        private int TPosition;

        /// <summary>
        /// Working buy quantity minus working sell quantity, from SetOrderCount.
        /// </summary>
        private int TOrders;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;

        private Label label1;

        private Label label7;

        private Button btnPlusBegin;

        private Button btnPlusEnd;

        private Button btnNow;

        private RadioButton rbnTouchStart;

        private RadioButton rbnTimeStart;

        private Label label12;

        private Label label6;

        private RadioButton rbnCount;

        private Label label16;

        private RadioButton rbnLot;

        private Label label3;

        /// <summary>
        /// GetData reads symbol, group, account, sales id and broker from this selector.
        /// </summary>
        public UserControls.AccoutCommoditySelect accoutCommoditySelect1;

        private UserControls.CustomControls.IntegerTextBox tbxPrice;

        private UserControls.CustomControls.IntegerTextBox tbxTick;

        private UserControls.CustomControls.IntegerTextBox tbxLimitPrice;

        private UserControls.CustomControls.IntegerTextBox tbxRunSec;

        private UserControls.CustomControls.IntegerTextBox tbxTouchPrice;

        private UserControls.CustomControls.IntegerTextBox txtTimeMinss;

        private UserControls.CustomControls.IntegerTextBox txtTimeMaxss;

        private UserControls.CustomControls.IntegerTextBox txtTimeMaxmm;

        private UserControls.CustomControls.IntegerTextBox txtTimeMaxHH;

        private UserControls.CustomControls.IntegerTextBox txtTimeMinmm;

        private UserControls.CustomControls.IntegerTextBox txtTimeMinHH;

        private UserControls.CustomControls.IntegerTextBox itbCount;

        private UserControls.CustomControls.IntegerTextBox txtLot;

        private Button btnCalc;

        private UserControls.CustomControls.IntegerTextBox txtInterval;

        private UserControls.CustomControls.IntegerTextBox tbxRate;

        private Label label2;

        private GroupBox groupBox1;

        private RadioButton rbnSell;

        private RadioButton rbnBuy;

        private Label label9;

        private Label label8;

        private RadioButton rbnRate;

        private RadioButton rbnInterval;

        private Label label5;

        private Label label4;

        private Label lblFixQty;

        private Label label10;

        private RadioButton rbnPrice;

        private RadioButton rbnMarket;

        private RadioButton rbnTick;

        private GroupBox groupBox3;

        private RadioButton rbnDown;

        private RadioButton rbnUp;

        private GroupBox groupBox4;

        private Label label11;

        private Label label14;

        private Label label13;

        private UserControls.CustomControls.IntegerTextBox tbxTotalLot;

        private GroupBox groupBox2;

        private Label label15;

        private Label lb_sn;

        private Button btnOrder;

        public Button btnSNList;

        private Button btnExec;

        private Label lb_LeftLot;

        private GroupBox groupBox5;

        private Button btnDel;

        public Button btnSave;

        public Button btnSendEnable;

        private Label label17;

        private UserControls.CustomControls.IntegerTextBox tbxPriceManual;

        private GroupBox groupBox6;

        private Button btnSend;

        private Label label18;

        private UserControls.CustomControls.IntegerTextBox tbxLotManual;

        private Button btnCancel;

        private CheckBox chkSendbyPrcLimit;

        /// <summary>
        /// Hidden day offset for the end time. The time helpers and GetData write it as "00" or
        /// "01", and SetData rebuilds it from _ST and _ET.
        /// </summary>
        private UserControls.CustomControls.IntegerTextBox txtDateMaxDD;

        private GroupBox groupBox7;

        /// <summary>
        /// Its SelectedValue goes into Info.OpenClose and the openclose column, and btnSave_Click
        /// copies it into frm72052's combo.
        /// </summary>
        public ComboBox comOpenClose;

        private Label lblPosition;

        private Label label19;

        private Label label20;

        private Label lblOrders;

        private GroupBox groupBox8;

        private Label label21;

        private Button btnReplace2Market;

        private CheckBox chkActive追價成交;

        private RadioButton rbnBid;

        private RadioButton rbnAsk;

        private RegistrySymbolHelper symbolHelperA = new RegistrySymbolHelper();
    }
}
