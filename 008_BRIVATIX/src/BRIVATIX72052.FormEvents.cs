/*
 * Event handlers for the BRIVATIX72052 trading form, which hosts a miniTradePlus1 order control, a
 * set of info controls, and pop-up wizard and shortcut forms kept in the wizardForm and
 * shortcutForm dictionaries by name. Resizing re-lays out grouped forms and wizards, then refits
 * the text on the quantity buttons. Closing persists which wizards are running, where open
 * shortcut forms sit, and the synchronize settings through SetSettingItem. Switching account saves
 * settings, tells every account-aware control, and stops any stop-profit or touch wizard that
 * clashes with another form. Picking a symbol swaps the traded product.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using BRIVATIX.Lib;
using BRIVATIX.UserControls.OrderBar.MiniTradePlus;
using BRIVATIX.UserControls.InfoBar;
using BRIVATIX.UserControls.CustomControls;
using BRIVATIX.UserControls.OrderBar;


namespace BRIVATIX
{
    public partial class BRIVATIX72052 : TBrivatixForm, IHotKey
    {
        /// <summary>
        /// Runs after the user finishes resizing. Layout goes first, then each of the ten quantity
        /// buttons has its font refit to its new width.
        /// </summary>
        public void BRIVATIX72052_ResizeEnd(object sender, EventArgs e)
        {
            GroupLocationControl();
            WizardLocationControl();

            // One Graphics from this form is used to measure text for every button.
            Graphics g = this.CreateGraphics();
            btnQty_MeasureString(g, btnQty1);
            btnQty_MeasureString(g, btnQty2);
            btnQty_MeasureString(g, btnQty3);
            btnQty_MeasureString(g, btnQty4);
            btnQty_MeasureString(g, btnQty5);
            btnQty_MeasureString(g, btnQty6);
            btnQty_MeasureString(g, btnQty7);
            btnQty_MeasureString(g, btnQty8);
            btnQty_MeasureString(g, btnQty9);
            btnQty_MeasureString(g, btnQty10);
        }

        /// <summary>
        /// Fits the button text to the button's inner width (Width - 8) by changing the font size
        /// in 0.5 steps, kept within 5 to 12 points. Hidden buttons are left alone because both
        /// loops require Visible.
        /// </summary>
        private void btnQty_MeasureString(System.Drawing.Graphics g, Button btn)
        {
            SizeF sf = g.MeasureString(btn.Text, btn.Font);
            // The grow loop stops on the first step where the text reaches the limit, so it can
            // end one step too wide. Example: Width 60 gives a 52 px limit. If the text is 50 px
            // at 9pt and 53 px at 9.5pt, it stops at 9.5.
            while (btn.Visible && sf.Width < (btn.Width - 8) && btn.Font.Size < 12.0f)
            {
                btn.Font = new Font(btn.Font.FontFamily, btn.Font.Size + 0.5f, btn.Font.Style, btn.Font.Unit, 0);
                sf = g.MeasureString(btn.Text, btn.Font);
            }

            // The shrink loop then pulls an overshoot back. In the example, 53 > 52 drops the font
            // to 9pt again. It also shrinks text that was already too wide, stopping at 5pt even
            // if the text still does not fit.
            sf = g.MeasureString(btn.Text, btn.Font);
            while (btn.Visible && sf.Width > (btn.Width - 8) && btn.Font.Size > 5.0f)
            {
                btn.Font = new Font(btn.Font.FontFamily, btn.Font.Size - 0.5f, btn.Font.Style, btn.Font.Unit, 0);
                sf = g.MeasureString(btn.Text, btn.Font);
            }
        }

        /// <summary>
        /// Takes this form out of its group first so the remaining members are laid out again.
        /// Settings are persisted only when isManualOrder is not true.
        /// </summary>
        private void BRIVATIX72052_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (groupForm.Count > 0)
            {
                groupForm.Remove(this);
                GroupLocationControl();
            }

            symbolHelperA.UnregistrySymbol();

            miniTradePlus1.Close();

            // Each block below builds its key as prefix plus enum name. For example, "Show" +
            // Wizards.CenterOrderWizard gives "ShowCenterOrderWizard". A key is written as "true"
            // only when its run flag is set, and this method never writes "false" for these keys.
            if (isManualOrder != true)
            {
                SaveCustomerSetting();
                string r1 = "Bool";
                string r2 = "Show";
                Wizards r3 = Wizards.CenterOrderWizard;

                if (miniTradePlus1.wizardSetting.IsRunCenterOrder == true)
                {
                    SetSettingItem(r1, r2 + r3, "true", "false");
                }


                r1 = "Bool";
                r2 = "Run";
                r3 = Wizards.SettingWizard;

                if (miniTradePlus1.wizardSetting.SetRun == true)
                {
                    SetSettingItem(r1, r2 + r3, "true", "false");
                }


                r1 = "Bool";
                r2 = "Show";
                r3 = Wizards.TouchWizard;
                // The TouchWizard key is shared, so either the TouchRun flag or the RealTouchRun
                // flag is enough to mark it shown.
                if (miniTradePlus1.wizardSetting.TouchRun == true || miniTradePlus1.wizardSetting.RealTouchRun == true)
                {
                    SetSettingItem(r1, r2 + r3, "true", "false");
                }


                r1 = "Bool";
                r2 = "Show";
                r3 = Wizards.StopProfitWizard;
                if (miniTradePlus1.wizardSetting.IsRunStopProfit == true)
                {
                    SetSettingItem(r1, r2 + r3, "true", "false");
                }


                r1 = "Bool";
                r2 = "Show";
                r3 = Wizards.SynchronizeWizard;
                if (miniTradePlus1.syncharonizeSetting.SyncharonizeRun == true)
                {
                    SetSettingItem(r1, r2 + r3, "true", "false");
                }


                r1 = "Bool";
                r2 = "Show";
                r3 = Wizards.ClearanceWizard;
                if (miniTradePlus1.wizardSetting.ClearanceRun == true)
                {
                    SetSettingItem(r1, r2 + r3, "true", "false");
                }


                r1 = "Bool";
                r2 = "Show";
                r3 = Wizards.TimeLimitWizard;
                if (miniTradePlus1.wizardSetting.TimeLimitRun == true)
                {
                    SetSettingItem(r1, r2 + r3, "true", "false");
                }


                // Any wizard form whose handle is still live is also marked shown, even if its run
                // flag above was off.
                foreach (KeyValuePair<string, Form> kvp in wizardForm)
                {
                    if (kvp.Value != null && kvp.Value.IsHandleCreated == true)
                    {
                        SetSettingItem("Bool", "Show" + kvp.Key, "true", "false");
                    }
                }

                foreach (KeyValuePair<string, Form> kvp in shortcutForm)
                {
                    // Shortcut forms without a live handle get an empty String value. Those with a
                    // handle get their position in the later loop.
                    if (kvp.Value != null && kvp.Value.IsHandleCreated != true)//因為記憶體在後面就會DISPOSE掉 這邊就只是知道下次開啟是否要開啟
                    {
                        SetSettingItem("String", "Show" + kvp.Key, "", "false");
                    }
                }

                // Stored as five semicolon-separated fields: direction;kind;tick;group number;lot.
                // The kind is written as the 限價 literal when it equals LimitEnum.限價, and as the 市價
                // literal otherwise.
                if (miniTradePlus1.syncharonizeSetting != null)
                {
                    SetSettingItem("String", "SyncharonizeSetting",
                        miniTradePlus1.syncharonizeSetting.SyncharonizeDirection + ";"
                        + (miniTradePlus1.syncharonizeSetting.SyncharonizeKind == Order.YOrder.LimitEnum.限價 ? "限價" : "市價") + ";"
                        + miniTradePlus1.syncharonizeSetting.SyncharonizeTick + ";"
                        + miniTradePlus1.syncharonizeSetting.SyncharonizeGroupNumber + ";"
                        + miniTradePlus1.syncharonizeSetting.SyncharonizeLot
                            , "false");
                }

                SetSettingItem("string", "OpenClose", comOpenClose.SelectedIndex.ToString(), "false");
                SetSettingItem("string", "OpenCloseValue", comOpenClose.SelectedValue.ToString(), "false");

                //快捷鍵觸發  暫停
                for (int i = 0; i < BHotKeyList.Count; i++)
                {
                    // Every entry is cleared, so no hot key stays active once the form is closing.
                    BHotKeyList[i].IsRun = false;
                }

                foreach (KeyValuePair<string, Form> kvp in shortcutForm)
                {
                    if (kvp.Value != null && kvp.Value.IsHandleCreated == true)
                    {
                        // Saved in the order Top,Left,Height,Width. For example, a form at Top 100
                        // and Left 200, sized 300x400 (height x width), is stored as
                        // "100,200,300,400". Any reader must split the value in the same order.
                        SetSettingItem("string", "Show" + kvp.Key, kvp.Value.Top + "," + kvp.Value.Left + "," + kvp.Value.Height + "," + kvp.Value.Width, "false");
                    }
                }



                // The form is removed from the thread list only in the non-manual path, and only
                // when the per-thread flag is on.
                if (Global.isMini開啟用獨立Thread == true)
                    Global.FormThreadList.Remove(this);
            }
        }

        /// <summary>
        /// Shows or hides every wizard form with a live handle together with this form.
        /// </summary>
        private void BRIVATIX72052_VisibleChanged(object sender, EventArgs e)
        {
            foreach (KeyValuePair<string, Form> kvp in wizardForm)
            {
                if (kvp.Value != null && kvp.Value.IsHandleCreated == true)
                {
                    kvp.Value.Visible = this.Visible;
                }
            }
        }

        /// <summary>
        /// Does nothing until a symbol is set, so account changes made before then are not applied
        /// to the trade control.
        /// </summary>
        private void combo_Actno_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Packet.Symbol == "")
            {
                return;
            }
            // Runs before ChangeAccount, so it sees the state as it was before the switch.
            SaveCustomerSetting();
            miniTradePlus1.ChangeAccount();

            miniTradePlus1.ClearTouchPrice();
            // The auto stop price is recomputed only when TouchRun and Touch_Move are both on and
            // Touch_AutoMode is "A".
            if (miniTradePlus1.wizardSetting.TouchRun == true && miniTradePlus1.wizardSetting.Touch_Move == true && miniTradePlus1.wizardSetting.Touch_AutoMode == "A")
            {
                //當為移動停損、且停損模式為「通價」 切換帳號時 重算通價與商品是否有交易
                miniTradePlus1.GetAutoStopPrice();
            }

            infoAvgPrice1.AccountChange();
            infoOIProfit1.AccountChange();

            infoTotalProfit1.AccountChange();
            infoCloseProfit1.AccountChange();
            infoTotalProfitOneSymbol1.AccountChange();

            //停利 檢查是否含同帳號同商品之停利 (如果有 只能開一台) - 幫使用者點 再開啟 避免不開啟
            if (miniTradePlus1.wizardSetting.IsRunStopProfit)
            {
                try
                {
                    // When the check finds a clash, the wizard's run button is clicked through the
                    // nested guards. The flag is then forced false even if no wizard control was
                    // found. Any exception is logged and not rethrown, so the rest of the account
                    // switch still runs.
                    if (檢查是否有同帳號同商品的72052也開啟停利())
                    {
                        lib.ShowErrorBox("切換帳號偵測到同帳號同商品之停利設定");
                        if (wizardForm.ContainsKey(Wizards.StopProfitWizard.ToString()))
                            if (wizardForm[Wizards.StopProfitWizard.ToString()] != null)
                                if (!wizardForm[Wizards.StopProfitWizard.ToString()].IsDisposed)
                                    if (wizardForm[Wizards.StopProfitWizard.ToString()].Controls.Count > 0)
                                        ((StopProfitWizard)wizardForm[Wizards.StopProfitWizard.ToString()].Controls[0]).btnRun_Click(null, null);

                        miniTradePlus1.wizardSetting.IsRunStopProfit = false;
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("[72052 Ex]切換帳號偵測是否含同帳號同商品之停利設定", ex.Message + " " + ex.StackTrace);
                }
            }

            //虛單觸價
            if (miniTradePlus1.wizardSetting.TouchRun)
            {
                try
                {
                    if (檢查是否有同帳號同商品的72052也開啟虛單觸價())
                    {
                        lib.ShowErrorBox("切換帳號偵測到同帳號同商品之虛單觸價設定");
                        // Virtual touch is stopped through btnRun_Click. The real-touch block
                        // below uses btnRun2_Click on the same TouchWizard. Both clear their flag
                        // and then call Touch_Wizard_RunClick.
                        if (wizardForm.ContainsKey(Wizards.TouchWizard.ToString()))
                            if (wizardForm[Wizards.TouchWizard.ToString()] != null)
                                if (!wizardForm[Wizards.TouchWizard.ToString()].IsDisposed)
                                    if (wizardForm[Wizards.TouchWizard.ToString()].Controls.Count > 0)
                                        ((TouchWizard)wizardForm[Wizards.TouchWizard.ToString()].Controls[0]).btnRun_Click(null, null);

                        miniTradePlus1.wizardSetting.TouchRun = false;
                        Touch_Wizard_RunClick(null, null);
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("[72052 Ex]切換帳號偵測是否含同帳號同商品之虛單觸價設定", ex.Message + " " + ex.StackTrace);
                }

            }

            //實單觸價
            if (miniTradePlus1.wizardSetting.RealTouchRun)
            {
                try
                {
                    if (檢查是否有同帳號同商品的72052也開啟實單觸價())
                    {
                        lib.ShowErrorBox("切換帳號偵測到同帳號同商品之實單觸價設定");
                        if (wizardForm.ContainsKey(Wizards.TouchWizard.ToString()))
                            if (wizardForm[Wizards.TouchWizard.ToString()] != null)
                                if (!wizardForm[Wizards.TouchWizard.ToString()].IsDisposed)
                                    if (wizardForm[Wizards.TouchWizard.ToString()].Controls.Count > 0)
                                        ((TouchWizard)wizardForm[Wizards.TouchWizard.ToString()].Controls[0]).btnRun2_Click(null, null);

                        miniTradePlus1.wizardSetting.RealTouchRun = false;
                        Touch_Wizard_RunClick(null, null);
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("[72052 Ex]切換帳號偵測是否含同帳號同商品之實單觸價設定", ex.Message + " " + ex.StackTrace);
                }
            }

            if (wizardForm.ContainsKey(Wizards.CloudWizard.ToString()))
            {
                if (wizardForm[Wizards.CloudWizard.ToString()].IsHandleCreated)
                {
                    CloudWizard cw = (CloudWizard)wizardForm[Wizards.CloudWizard.ToString()].Controls[0];
                    if (cw != null)
                    {
                        cw.SetCLWForm();
                        // The cloud query runs only for a real event, because calls that pass a
                        // null sender skip it, and only when an account is set. SetCLWForm still
                        // runs in both cases.
                        if (sender != null && this.Account != string.Empty)
                        {
                            cw.CLQuery(this.Account, this.UcGroupAccount.SalesID, this.UcGroupAccount.Broker, this.UcGroupAccount.GetBrokerFull()
                                , "", "", "1");
                        }
                    }
                }
            }

            //市價停損
            if (wizardForm.ContainsKey(Wizards.MPriceStopLoss.ToString()))
            {
                // An open market-price stop-loss wizard has its run flag cleared and is closed.
                // Its button handler is then invoked again so it picks up the new account. The
                // TimeLimitWizard block below works the same way.
                if (wizardForm[Wizards.MPriceStopLoss.ToString()].IsHandleCreated)
                {
                    miniTradePlus1.wizardSetting.MPriceStopLossRun = false;
                    wizardForm[Wizards.MPriceStopLoss.ToString()].Close();
                    this.btnMPriceStopLoss_Click(null, null);
                }
            }

            //定時啟用快捷鍵 - 更新
            if (wizardForm.ContainsKey(Wizards.TimeLimitWizard.ToString()))
            {
                if (wizardForm[Wizards.TimeLimitWizard.ToString()].IsHandleCreated)
                {
                    miniTradePlus1.wizardSetting.TimeLimitRun = false;
                    wizardForm[Wizards.TimeLimitWizard.ToString()].Close();
                    this.btnTimeLimitWizard_Click(null, null);
                }
            }

            //成交買賣成 - 有就 更新   - 無 不開啟
            if (miniTradePlus1.顯示買成賣成)
                miniTradePlus1.LoadTradeCount((string)UcGroupAccount.combo_Actno.SelectedValue, ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString());

            CheckOpenClose();

            // Focus returns to the quantity box, and hot keys are set again after the temporary
            // pause.
            txtQty.Focus();
            SetHotKey();
        }

        /// <summary>
        /// The packet is prefilled with the current symbol, and the dialog writes the chosen symbol
        /// back into it.
        /// </summary>
        private void picSetSymbol_Click(object sender, EventArgs e)
        {
            TMessagePacket packet = new TMessagePacket();
            if (String.IsNullOrEmpty(Packet.Symbol) == false)
            {
                packet.Symbol = Packet.Symbol;
            }
            BRIVATIX_Symbol sym = new BRIVATIX_Symbol(packet) { IsShowCrossFutures = true, IsShowFlex = Global.is啟用客製化商品 };
            sym.ShowDialog(this);

            // An empty or unchanged symbol ends the click without touching lastSymbol or the hot
            // keys.
            if (packet.Symbol == "" || packet.Symbol == Packet.Symbol)
                return;

            lastSymbol = this.Packet.Symbol;
            // The arrow marker is shown only when there was a previous symbol to go back to.
            if (lastSymbol != "") lblReSym.Text = "↑";

            //快捷鍵觸發  暫停
            for (int i = 0; i < BHotKeyList.Count; i++)
            {
                BHotKeyList[i].IsRun = false;
            }

            // mini變更商品
            SetSymbol(packet);
        }

        /// <summary>
        /// The dialog edits SyncharonizePacket in place, and the wizard runs only if a symbol was
        /// chosen.
        /// </summary>
        private void picSetSymbol2_Click(object sender, EventArgs e)
        {
            BRIVATIX_Symbol sym = new BRIVATIX_Symbol(miniTradePlus1.syncharonizeSetting.SyncharonizePacket);
            sym.ShowDialog();
            if (miniTradePlus1.syncharonizeSetting.SyncharonizePacket.Symbol == "")
            {
                return;
            }

            Synchronize_Wizard_RunClick(null, null);

            if (miniTradePlus1.syncharonizeSetting.SyncharonizePacket.Commodity == "FIGT")
            {
                // wizardForm is indexed without a ContainsKey check, so the SynchronizeWizard
                // entry must exist by this point. For FIGT the group quantity is set to "10" and
                // numberScroll1 to "5".
                SynchronizeWizard sw = (SynchronizeWizard)this.wizardForm[Wizards.SynchronizeWizard.ToString()].Controls[0];
                sw.nsGroupNumber.txtQty.Text = "10";
                numberScroll1.txtQty.Text = "5";
            }
        }
    }
}
