/*
 * Opens, tracks and positions the tool windows that sit around this trading form. Each button
 * handler builds a plain Form that hosts one wizard control, stores it in the wizardForm
 * dictionary (or shortcutForm for the order list) under a fixed key, and reuses that window while
 * its handle still exists. Most wizards receive miniTradePlus1's wizardSetting or
 * syncharonizeSetting, and the RunClick-style handlers read those flags back to show or hide
 * dgBidAsk columns before asking the mini-trade control to resize. The closed handlers drop a
 * window's entry and call the layout methods, which place the remaining windows relative to this
 * form's current bounds. SetHotKey refreshes the batch hot key entries from the current instrument
 * and account and rebuilds the hot key window if it is open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.UserControls.OrderBar.MiniTradePlus;
using BRIVATIX.Lib;
using System.Collections.Generic;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX
{
	public partial class BRIVATIX72052 : TBrivatixForm, IHotKey
	{
        /// <summary>
        /// Every wizard button follows the same pattern: a host Form is created only when the key
        /// is absent or its handle no longer exists, and an existing window is just shown again.
        /// Focus then goes back to numberScroll1, so the main form keeps keyboard input after the
        /// window opens.
        /// </summary>
        private void btnSettingWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.SettingWizard.ToString();
            // A window that was closed has lost its handle, so it is rebuilt here instead of being
            // shown again. A window that was created but never shown would also be rebuilt.
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                SettingWizard fm = new SettingWizard(miniTradePlus1.wizardSetting);
                // The handler is attached only when the control is built, so reopening an existing
                // window does not add a second subscription.
                fm.RunClick += new EventHandler(Setting_Wizard_RunClick);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            wizardForm[key].KeyPreview = true;
            numberScroll1.Focus();
        }
        /// <summary>
        /// The SetRun flag drives both setting columns together. MiniTradePlus_Resize is called
        /// with null sender and args after any change to column visibility.
        /// </summary>
        private void Setting_Wizard_RunClick(object sender, System.EventArgs e)
        {
             if (miniTradePlus1.wizardSetting.SetRun)
            {
                    miniTradePlus1.dgBidAsk.Cols["BidSetting"].Visible = true;
                    miniTradePlus1.dgBidAsk.Cols["AskSetting"].Visible = true;
            }
            else
            {
                miniTradePlus1.dgBidAsk.Cols["BidSetting"].Visible = false;
                miniTradePlus1.dgBidAsk.Cols["AskSetting"].Visible = false;
            }
             miniTradePlus1.MiniTradePlus_Resize(null, null);
        }
        public void btnCDWizard_Click(object sender, System.EventArgs e)
        {
            // CDWizard2 is given the group, account and sales id as they are at creation time,
            // plus its own host form. A later account change reaches it only after the window has
            // been closed and rebuilt.
            string key = Wizards.CDWizard2.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                CDWizard2 fm = new CDWizard2(
                    miniTradePlus1.wizardSetting,
                    UcGroupAccount.Group,
                    UcGroupAccount.Account,
                    UcGroupAccount.SalesID,
                    wizardForm[key]);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            wizardForm[key].KeyPreview = true;
            numberScroll1.Focus();
        }
        public void btnTimerWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.TimerWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                // The timer wizard is stored under its own key, but the control it hosts is the
                // CDWizard type, built from the shared setting.
                CDWizard fm = new CDWizard(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            wizardForm[key].KeyPreview = true;
            numberScroll1.Focus();
        }
        private void btnOCOWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.OCOWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                OCOWizard fm = new OCOWizard(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        public void btnOrderList_Click(object sender, System.EventArgs e)
        {
            // The order list opens only when an account and a sales id are both selected.
            // Otherwise the click does nothing.
            if (UcGroupAccount.Account == string.Empty || UcGroupAccount.SalesID == string.Empty)
                return;
            if (!shortcutForm.ContainsKey(ShortcutWindow.BRIVATIX7301CD.ToString()) || !shortcutForm[ShortcutWindow.BRIVATIX7301CD.ToString()].IsHandleCreated)
            {
                shortcutForm[ShortcutWindow.BRIVATIX7301CD.ToString()] = new BRIVATIX7301CD(miniTradePlus1.ManualOrderListID, UcGroupAccount.Group, UcGroupAccount.Account, UcGroupAccount.SalesID);
                // Owner is set to this form, so in WinForms the order list is minimised and closed
                // together with this form.
                shortcutForm[ShortcutWindow.BRIVATIX7301CD.ToString()].Owner = this;
                shortcutForm[ShortcutWindow.BRIVATIX7301CD.ToString()].Show();
                // TopLevel and TopMost are copied from this form after Show, so the order list
                // matches this form's stacking. ShortcutFormSetting gets a fresh Guid string each
                // time the window is built.
                shortcutForm[ShortcutWindow.BRIVATIX7301CD.ToString()].TopLevel = this.TopLevel;
                shortcutForm[ShortcutWindow.BRIVATIX7301CD.ToString()].TopMost = this.TopMost;
                ShortcutFormSetting(ShortcutWindow.BRIVATIX7301CD.ToString(), Guid.NewGuid().ToString());
            }
            // Focus runs on every click, so a second click brings the existing order list forward
            // instead of opening another one.
            shortcutForm[ShortcutWindow.BRIVATIX7301CD.ToString()].Focus();
        }
        private void btnCloudWizard_Click(object sender, System.EventArgs e)
        {
            // The cloud wizard refuses to start until Global.IsPushLoadComplete is true, and tells
            // the user with a message box.
            if (!Global.IsPushLoadComplete)
            {
                MessageBox.Show("委託成交資料尚未接收完成，無法啟動");
                return;
            }
            if (UcGroupAccount.Account == string.Empty || UcGroupAccount.SalesID == string.Empty)
                return;

            // key starts as the plain cloud wizard and is replaced on the dealer path, so the Show
            // at the end opens whichever variant was chosen.
            string key = Wizards.CloudWizard.ToString();
            //找出該帳號是否是期貨自營下單人
            string where = "lib";
            string func = "自營雲端單";
            string source = Global.Trader.Id;
            // The server check runs on every click. Because each variant has its own key, both
            // windows can end up in wizardForm at the same time.
            if (ByServer.IsExist(where, func, source))
            {
                // is自營雲端單 is only ever set to true here, and this method never resets it.
                is自營雲端單 = true;
                key = Wizards.CloudWizard_FuturesDealer.ToString();
                if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
                {
                    wizardForm[key] = new System.Windows.Forms.Form();
                    CloudWizard_FuturesDealer fm = new CloudWizard_FuturesDealer(miniTradePlus1.wizardSetting);
                    // Both cloud variants fill their host with Dock Fill and receive the host form
                    // through fm.host.
                    fm.Dock = DockStyle.Fill;
                    wizardForm[key].Controls.Add(fm);
                    fm.host = wizardForm[key];
                    FormSetting(key);
                }
            }
            else
            {
                if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
                {
                    wizardForm[key] = new System.Windows.Forms.Form();
                    CloudWizard fm = new CloudWizard(miniTradePlus1.wizardSetting);
                    fm.Dock = DockStyle.Fill;
                    wizardForm[key].Controls.Add(fm);
                    fm.host = wizardForm[key];
                    FormSetting(key);
                }
            }          
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnTouchWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.TouchWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                TouchWizard fm = new TouchWizard(miniTradePlus1.wizardSetting);
                // The touch wizard raises three events, each wired to a handler below. They are
                // wired only when the control is built.
                fm.RunClick += new EventHandler(Touch_Wizard_RunClick);
                fm.RunAuto += new EventHandler(Touch_Wizard_RunAuto);
                fm.AutoQtyChange += new EventHandler(Touch_Wizard_AutoQtyChange);
                wizardForm[key].Controls.Add(fm);
                fm.host = wizardForm[key];
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        /// <summary>
        /// TouchRun and RealTouchRun work independently, and each one controls its own pair of
        /// columns. Example: TouchRun true with Touch_Move false shows BidTouch and AskTouch but
        /// does not request an auto stop price.
        /// </summary>
        private void Touch_Wizard_RunClick(object sender, System.EventArgs e)
        {
            if (miniTradePlus1.wizardSetting.TouchRun)
            {
                miniTradePlus1.dgBidAsk.Cols["BidTouch"].Visible = true;
                miniTradePlus1.dgBidAsk.Cols["AskTouch"].Visible = true;
                if (miniTradePlus1.wizardSetting.Touch_Move)
                {
                    // An auto stop price is requested only when touch is running, moving is on and
                    // the auto mode is exactly "A".
                    if (miniTradePlus1.wizardSetting.Touch_AutoMode == "A")
                    {
                        miniTradePlus1.GetAutoStopPrice();
                    }
                }
            }
            else
            {
                miniTradePlus1.dgBidAsk.Cols["BidTouch"].Visible = false;
                miniTradePlus1.dgBidAsk.Cols["AskTouch"].Visible = false;
                // Turning touch off clears the touch prices as well as hiding the columns.
                miniTradePlus1.ClearTouchPrice();
            }
            if (miniTradePlus1.wizardSetting.RealTouchRun)
            {
                miniTradePlus1.dgBidAsk.Cols["BidRealTouch"].Visible = true;
                miniTradePlus1.dgBidAsk.Cols["AskRealTouch"].Visible = true;
            }
            else
            {
                miniTradePlus1.dgBidAsk.Cols["BidRealTouch"].Visible = false;
                miniTradePlus1.dgBidAsk.Cols["AskRealTouch"].Visible = false;
            }
            miniTradePlus1.MiniTradePlus_Resize(null, null);
        }
        /// <summary>
        /// Public entry point that clears the touch prices without changing any column visibility.
        /// </summary>
        public void Touch_Wizard_Clear()
        {
            miniTradePlus1.ClearTouchPrice();
        }
        private void Touch_Wizard_RunAuto(object sender, System.EventArgs e)
        {
            // The auto-run and quantity-change events act only while touch is running with
            // Touch_Move on, and are ignored otherwise.
            if (miniTradePlus1.wizardSetting.TouchRun && miniTradePlus1.wizardSetting.Touch_Move)
            {
                miniTradePlus1.SetMoveStopOrderTarget();
            }
        }
        private void Touch_Wizard_AutoQtyChange(object sender, System.EventArgs e)
        {
            if (miniTradePlus1.wizardSetting.TouchRun && miniTradePlus1.wizardSetting.Touch_Move)
            {
                miniTradePlus1.RecalculateAutoStopOrder();
            }
        }
        private void btnSynchronizeWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.SynchronizeWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                // The synchronize, market and continue-market wizards receive syncharonizeSetting
                // rather than wizardSetting.
                SynchronizeWizard fm = new SynchronizeWizard(miniTradePlus1.syncharonizeSetting);
                fm.RunClick += new EventHandler(Synchronize_Wizard_RunClick);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void Synchronize_Wizard_RunClick(object sender, System.EventArgs e)
        {
        }

        private void btnHotKeyWizard_Click(object sender, EventArgs e)
        {
            string key = Wizards.HotKeyWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                // The panel starts 2 pixels wide and grows by each hot key control's width. Its
                // height is the height of the last control added.
                FlowLayoutPanel flowLayoutPanel = new FlowLayoutPanel();
                flowLayoutPanel.Margin = new Padding(0);
                flowLayoutPanel.Width = 2;
                // One BatchHotKey is built for each entry in BHotKeyList as it stands at creation
                // time. SetHotKey rebuilds the window when the entries change.
                for (int i = 0; i < BHotKeyList.Count; i++)
                {
                    BatchHotKey fm = new BatchHotKey(BHotKeyList[i]);
                    fm.Margin = new Padding(0);
                    flowLayoutPanel.Controls.Add(fm);
                    flowLayoutPanel.Width += fm.Width;
                    flowLayoutPanel.Height = fm.Height;
                }
                // When the screen is taller than twice the panel, the panel is reshaped into two
                // rows. Example: two 300x200 controls give a width of 602 and a height of 200; on
                // a 1080-pixel screen the result is a height of 402 and a width of 301.
                if (Screen.PrimaryScreen.Bounds.Height > flowLayoutPanel.Height * 2)
                {
                    flowLayoutPanel.Height = flowLayoutPanel.Height * 2 + 2;
                    flowLayoutPanel.Width = flowLayoutPanel.Width / 2;
                }
                wizardForm[key].Controls.Add(flowLayoutPanel);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        public void SetHotKey()
        {
            // No hot keys are built until an account is selected in the account combo.
            if (this.UcGroupAccount.combo_Actno.SelectedValue == null)
            {
                return;
            }
            BatchHotKeyInfo bInfo;
            // Exactly two entries, index 0 and index 1, are filled. An entry is appended whenever
            // the list is shorter, and entries beyond index 1 are left untouched.
            for (int i = 0; i < 2; i++)
            {
                if (i > BHotKeyList.Count - 1)
                {
                    bInfo = new BatchHotKeyInfo();
                    BHotKeyList.Add(bInfo);
                }
                else
                {
                    bInfo = BHotKeyList[i];
                }
                bInfo.Symbol = this.Packet.Symbol;
                bInfo.CP = this.Packet.CP;
                bInfo.Exchange = this.Packet.Exchange;
                bInfo.MaturityYearMonth = this.Packet.MaturityYearMonth;
                bInfo.Commodity = this.Packet.Commodity;
                // The strike price is stored as a string.
                bInfo.StrikePrice = this.Packet.StrikePrice.ToString();
                bInfo.IsForeign = this.Packet.IsForeign;
                bInfo.Group = this.UcGroupAccount.combo_Group.Text;
                bInfo.Account = this.UcGroupAccount.combo_Actno.SelectedValue.ToString();
                // Sales id and branch are read from the DataRowView at SelectedIndex, so the combo
                // must be bound to rows that have the sales_id and branch columns.
                bInfo.SalesID = ((DataRowView)this.UcGroupAccount.combo_Actno.Items[this.UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
                bInfo.Broker=((DataRowView)this.UcGroupAccount.combo_Actno.Items[this.UcGroupAccount.combo_Actno.SelectedIndex])["branch"].ToString();
            }
            // If the hot key window is open, it is closed and built again through the click
            // handler. A closed form has no handle, so the handler recreates the panel from the
            // updated entries.
            if (wizardForm.ContainsKey(Wizards.HotKeyWizard.ToString()))
            {
                if (wizardForm[Wizards.HotKeyWizard.ToString()].IsHandleCreated)
                {
                    wizardForm[Wizards.HotKeyWizard.ToString()].Close();
                    this.btnHotKeyWizard_Click(null, null);
                }
            }
        }
        private void btnBeQuoteWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.BeQuoteWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                BeQuoteWizard fm = new BeQuoteWizard(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnQuoteWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.QuoteWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                QuoteWizard fm = new QuoteWizard(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnOrderLimitWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.OrderLimitWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                OrderLimitWizard fm = new OrderLimitWizard(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnStopProfitWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.StopProfitWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                StopProfitWizard fm = new StopProfitWizard(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                fm.host = wizardForm[key];
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnMarketWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.MarketWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                MarketWizard fm = new MarketWizard(miniTradePlus1.syncharonizeSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnContinueMarketWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.ContinueMarketWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                ContinueMarketWizard fm = new ContinueMarketWizard(miniTradePlus1.syncharonizeSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnLegalInfo_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.LegalInfo.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                // isManualOrder selects the variant. LegalInfoWizard2 gets its host form and is
                // initialised from the setting and packet. LegalInfoWizard also receives the own
                // bid/ask table and the OI report view.
                if (isManualOrder)
                {
                    LegalInfoWizard2 fm = new LegalInfoWizard2(wizardForm[key]);
                    fm.Init(miniTradePlus1.legalInfoSetting, miniTradePlus1.Packet);
                    fm.Dock = DockStyle.Fill;
                    wizardForm[key].Controls.Add(fm);
                }
                else
                {
                    LegalInfoWizard fm = new LegalInfoWizard();
                    fm.Init(miniTradePlus1.legalInfoSetting,miniTradePlus1.Packet, miniTradePlus1.DtOwnBidAsk, miniTradePlus1.DvOIReport);
                    fm.Dock = DockStyle.Fill;
                    wizardForm[key].Controls.Add(fm);
                }
                // The saved size is applied only when H is positive, so a window with no stored
                // height keeps its default size.
                if (miniTradePlus1.legalInfoSetting.H > 0)
                {
                    wizardForm[key].Height = miniTradePlus1.legalInfoSetting.H;
                    wizardForm[key].Width = miniTradePlus1.legalInfoSetting.W;
                }
                FormSetting(key);
                // These values are set after FormSetting(key), so they override any border style,
                // position or TopMost that it assigns. The window opens flush to the right of this
                // form.
                wizardForm[key].FormBorderStyle = FormBorderStyle.SizableToolWindow;
                wizardForm[key].Top = this.Top;
                wizardForm[key].Left = this.Left + this.Width;
                // Tag holds this form's location minus the window's location as {dx, dy}. Example:
                // this form at (100,50) and 400 wide puts the window at (500,50), giving {-400,
                // 0}.
                wizardForm[key].Tag = new int[] { this.Location.X - wizardForm[key].Location.X, this.Location.Y - wizardForm[key].Location.Y };
                wizardForm[key].TopMost = this.TopMost;
                wizardForm[key].FormBorderStyle = FormBorderStyle.SizableToolWindow;
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnCenterOrderWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.CenterOrderWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                // CenterOrderWizard is given this form itself rather than a setting object.
                CenterOrderWizard fm = new CenterOrderWizard(this);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnClearance_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.ClearanceWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                BRIVATIX.UserControls.OrderBar.MiniTradePlus.ClearanceWizard fm = new BRIVATIX.UserControls.OrderBar.MiniTradePlus.ClearanceWizard(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnOrderSideWizard_Click(object sender, System.EventArgs e)
        {
        }
        private void btnMPriceStopLoss_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.MPriceStopLoss.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                try
                {
                    // The day's high and low are written into the setting before the wizard is
                    // built. HighestPrice is used unless it is 0, in which case TopmostPrice is
                    // used. Example: HighestPrice 0 and TopmostPrice 18500 give 18500. The low
                    // works the same way with LowestPrice and ButtommostPrice.
                    if (miniTradePlus1.rowQuote != null)
                    {
                        miniTradePlus1.wizardSetting.MPSL_當日最高價 = (double)miniTradePlus1.rowQuote["HighestPrice"] != 0 ? (double)miniTradePlus1.rowQuote["HighestPrice"] : (double)miniTradePlus1.rowQuote["TopmostPrice"];
                        miniTradePlus1.wizardSetting.MPSL_當日最低價 = (double)miniTradePlus1.rowQuote["LowestPrice"] != 0 ? (double)miniTradePlus1.rowQuote["LowestPrice"] : (double)miniTradePlus1.rowQuote["ButtommostPrice"];
                    }
                }
                catch { }
                MPriceStopLoss fm = new MPriceStopLoss(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnTimeLimitWizard_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.TimeLimitWizard.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();
                TimeLimitWizard fm = new TimeLimitWizard(miniTradePlus1.wizardSetting);
                wizardForm[key].Controls.Add(fm);
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void btnOnlyClick_Click(object sender, System.EventArgs e)
        {
            string key = Wizards.OnlyClick.ToString();
            if (!wizardForm.ContainsKey(key) || !wizardForm[key].IsHandleCreated)
            {
                wizardForm[key] = new System.Windows.Forms.Form();

                // The account, the account location, the sales id and the instrument fields are
                // copied into the control once, at creation. The control is also stored in
                // wizardSetting.OnlyClick, so the setting holds a reference to the live control.
                ClickClick fm = new ClickClick(this, miniTradePlus1.wizardSetting);
                fm.accnt = this.UcGroupAccount.Account;
                fm.whereaccnt = this.UcGroupAccount.WhereAccount;
                fm.sales_id = this.UcGroupAccount.SalesID;
                fm.symbol = this.Packet.Symbol;
                fm.MaturityYearMonth = this.Packet.MaturityYearMonth;
                fm.Commodity = this.Packet.Commodity;
                fm.parentFrm = wizardForm[key];
                wizardForm[key].Controls.Add(fm);
                miniTradePlus1.wizardSetting.OnlyClick = fm;
                FormSetting(key);
            }
            wizardForm[key].Show();
            numberScroll1.Focus();
        }
        private void WizardFormClosed(object sender, FormClosedEventArgs e)
        {
            // The first hosted control is disabled before the entry is removed. Removal is by the
            // form's Name, so only an entry whose key equals that Name is dropped; the remaining
            // windows are then laid out again.
            Form fm = (Form)sender;
            if (fm.Controls.Count > 0)
                fm.Controls[0].Enabled = false;
            wizardForm.Remove(fm.Name);
            WizardLocationControl();
        }
        private void ShortcutFormClosed(object sender, FormClosedEventArgs e)
        {
            Form fm = (Form)sender;
            if (fm.Controls.Count > 0)
                fm.Controls[0].Enabled = false;
            shortcutForm.Remove(fm.Name);
            ShortcutFormLocationControl();
        }
        /// <summary>
        /// Default and CenterOrderWizard windows stack leftward from this form, and addWidth
        /// accumulates their widths in the collection's enumeration order. Example: with this form
        /// at X 800 and default windows 200 and 150 wide, they land at Left 600 and Left 450.
        /// </summary>
        private void WizardLocationControl()
        {
            int addWidth = 0;
            foreach (KeyValuePair<string, System.Windows.Forms.Form> kv in wizardForm)
            {
                if (kv.Value == null)
                    continue;
                switch (kv.Key)
                {
                    case "CenterOrderWizard":
                        kv.Value.Left = this.Location.X - kv.Value.Width - addWidth;
                        // CenterOrderWizard also shifts down to one third of this form's height
                        // minus 15 pixels.
                        kv.Value.Top = this.Location.Y + this.Height / 3 - 15;
                        addWidth = addWidth + kv.Value.Width;
                        break;
                    case "OnlyClick":
                        // OnlyClick resizes this form to its own width and overlays it 2 pixels
                        // below this form's top. The changed Width affects any right-side or
                        // width-matched windows that are positioned later in the same loop.
                        this.Width = kv.Value.Width;
                        kv.Value.Left = this.Location.X;
                        kv.Value.Top = this.Location.Y + 2;
                        break;
                    case "LegalInfo":
                        kv.Value.Top = this.Top;
                        kv.Value.Left = this.Left + this.Width;
                        break;
                    case "CloudWizard":
                    case "CloudWizard_FuturesDealer":
                    case "FormSetting":
                        kv.Value.Top = this.Top;
                        kv.Value.Left = this.Left + this.Width;
                        break;
                    case "CanOrdCnt":
                        // CanOrdCnt sits just below this form, inset 3 pixels on each side.
                        // OIDayTradeCnt sits 31 pixels above it, inset 7 pixels on each side, with
                        // a fixed height of 28.
                        kv.Value.Top = this.Bottom + 1;
                        kv.Value.Left = this.Left + 3;
                        kv.Value.Width = this.Width - 6;
                        break;
                    case "OIDayTradeCnt":
                        kv.Value.Top = this.Top - 31;
                        kv.Value.Left = this.Left + 7;
                        kv.Value.Width = this.Width - 14;
                        kv.Value.Height = 28;
                        break;

                    default:
                        kv.Value.Left = this.Location.X - kv.Value.Width - addWidth;
                        kv.Value.Top = this.Location.Y;
                        addWidth = addWidth + kv.Value.Width;
                        break;
                }
            }
        }
        /// <summary>
        /// Shortcut windows keep the offset stored in their int[] Tag, so each one moves with this
        /// form. Example: offset {-400, 0} with this form at (100,50) gives (500,50). A window
        /// whose Tag is not an int[] is left where it is.
        /// </summary>
        private void ShortcutFormLocationControl()
        {
            foreach (KeyValuePair<string, System.Windows.Forms.Form> kv in shortcutForm)
            {
                if (kv.Value == null)
                    continue;
                int[] location = kv.Value.Tag as int[];
                if (location != null)
                {
                    kv.Value.Left = this.Location.X - location[0];
                    kv.Value.Top = this.Location.Y - location[1];
                }
            }
        }
        public void DeleteOrderWizardLocationControl()
        {
            // Only the form registered as DeleteOrderWizard.frm72052 moves that shared window.
            // Other instances return immediately.
            if (this != BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.frm72052)
            {
                return;
            }
            if (BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.DOWirzard != null && BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.DOWirzard.IsHandleCreated)
            {
                // The height fits the last grid row's bottom plus 40. With an empty grid, the
                // current height is kept.
                if (BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.GetDOWizard().dgBidAsk.Rows.Count > 0)
                    BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.DOWirzard.Height = BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.GetDOWizard().dgBidAsk.Rows[BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.GetDOWizard().dgBidAsk.Rows.Count - 1].Bottom + 40;
                BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.DOWirzard.Top = Location.Y + BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.ShiftTop + 10;
                // When bs is "B", the window goes to the left of this form; otherwise it goes to
                // the right. Top is offset by ShiftTop plus 10.
                BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.DOWirzard.Left = (BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.bs == "B" ? this.Location.X - BRIVATIX.UserControls.OrderBar.MiniTradePlus.DeleteOrderWizard.DOWirzard.Width : this.Location.X + this.Width);
            }
        }
        /// <summary>
        /// Lays out the other forms of the group around this one, which stays fixed; list order
        /// maps right to left. The first loop makes location_Y minus the total width of the forms
        /// listed before this one. Example: [A 300 wide, this with Right 1000, C 200 wide] places A
        /// at Left 1000 and C at Left 400.
        /// </summary>
        private void GroupLocationControl()
        {
            if (this.groupForm.Count == 0)
                return;
            int location_X = 0, location_Y = 0;
            foreach (BRIVATIX72052 fm in groupForm)
            {
                if (fm == this)
                {
                    location_X = fm.Right;
                    break;
                }
                location_Y -= fm.Width;
            }
            // If this form is not in the group, location_X stays 0, and layout falls back to the
            // first form's right edge with no offset.
            if (location_X == 0 && groupForm.Count > 0)
            {
                location_X = groupForm[0].Right;
                location_Y = 0;
            }
            foreach (BRIVATIX72052 fm in groupForm)
            {
                if (fm == this)
                {
                    location_Y += fm.Width;
                    continue;
                }
                if (fm == null || fm.IsDisposed)
                    continue;
                // LocationChanged is detached while the form is moved and then reattached, so the
                // moves made here do not raise that handler. The form's own wizards then follow
                // through its WizardLocationControl.
                fm.LocationChanged -= new EventHandler(fm.BRIVATIX72052_LocationChanged);
                fm.Left = location_X - location_Y - fm.Width;
                fm.Top = this.Location.Y;
                location_Y += fm.Width;
                fm.LocationChanged += new EventHandler(fm.BRIVATIX72052_LocationChanged);
                fm.WizardLocationControl();
            }
        }
		private void WizardFormKeyDown(object sender, KeyEventArgs e)
		{
			// Key presses that reach this handler are passed to the shared TBrivatixForm_KeyDown
			// with this form as the sender, so they are handled as if pressed on the main form.
			BRIVATIX.TBrivatixForm.TBrivatixForm_KeyDown(this,e);
		}
    }
}
