/*
 * Handles this order window's title-bar buttons and quantity controls, along with a few
 * pass-through members and the market buy and sell buttons. Most title-bar handlers walk the forms
 * owned by Global.frmMain and, when Global.isMini開啟用獨立Thread is set, Global.FormThreadList. For
 * each form whose runtime type name matches this class, they queue a change on that form's own
 * thread with BeginInvoke. Toggle handlers first flip a personal setting and persist it, so each
 * queued delegate reads the new value when it runs. TitleBarButton_SettingChange reapplies this
 * window's own settings to its layout, quantity limits and trade grid. The buy and sell handlers
 * check manual-order limits and then call SendOrder with a market, IOC order.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Lib;
using BRIVATIX.Order;
using BRIVATIX.UserControls.OrderBar.MiniTradePlus;
using DallaTor;

#endregion

namespace BRIVATIX
{
    public partial class BRIVATIX72052 : TBrivatixForm, IHotKey
    {
        #region TitleBar Button Function

        /// <summary>
        /// Copies this window's two quantity texts into each matching window in either list. The
        /// source texts are read from this window inside the delegate, so the values used are the
        /// ones present when each queued delegate runs, not when it was queued.
        /// </summary>
        public override void TitleBarButton_Button2()
        {
            foreach (Form item in Global.frmMain.OwnedForms)
            {
                // Matching compares the runtime type name as a string, so a subclass with another
                // name is skipped even though the cast would succeed.
                var className = item.GetType().Name;
                if (className == "BRIVATIX72052")
                {
                    var frm72052 = (BRIVATIX72052)item;
                    // BeginInvoke queues the assignment on the target form's UI thread and returns
                    // at once. The target form needs a created window handle for this call to
                    // succeed.
                    frm72052.BeginInvoke((MethodInvoker)(() =>
                    {
                        (frm72052).numberScroll1.txtQty.Text = numberScroll1.txtQty.Text;
                        (frm72052).numberScroll2.txtQty.Text = numberScroll2.txtQty.Text;
                    }));
                }
            }

            // The second pass over Global.FormThreadList runs only while this flag is set. A form
            // present in both lists receives the same update twice.
            if (Global.isMini開啟用獨立Thread)
            {
                foreach (Form item in Global.FormThreadList)
                {
                    var className = item.GetType().Name;
                    if (className == "BRIVATIX72052")
                    {
                        var frm72052 = (BRIVATIX72052)item;
                        frm72052.BeginInvoke((MethodInvoker)(() =>
                        {
                            (frm72052).numberScroll1.txtQty.Text = numberScroll1.txtQty.Text;
                            (frm72052).numberScroll2.txtQty.Text = numberScroll2.txtQty.Text;
                        }));
                    }
                }
            }
        }


        /// <summary>
        /// Flips the is使用72052全顯示可委託口數 flag and persists it. Then, in each matching window, it
        /// either shows the CanOrdCntWizard host form kept under the Wizards.CanOrdCnt key or
        /// disposes it.
        /// </summary>
        public override void TitleBarButton_Button3()
        {
            // The flag is written to the settings store and to Global.PersonalSetting before any
            // delegate is queued. Each delegate tests the in-memory value later, so all matched
            // windows follow the new state.
            if (Global.PersonalSetting.is使用72052全顯示可委託口數)
            {
                // The third argument carries the new value as text, the opposite of the current
                // flag.
                Global.MainFrmSettig.SetSettingItem("Bool", "使用72052全顯示可委託口數", "false", "false");
                Global.PersonalSetting.is使用72052全顯示可委託口數 = false;
            }
            else
            {
                Global.MainFrmSettig.SetSettingItem("Bool", "使用72052全顯示可委託口數", "true", "false");
                Global.PersonalSetting.is使用72052全顯示可委託口數 = true;
            }

            foreach (Form item in Global.frmMain.OwnedForms)
            {
                var className = item.GetType().Name;
                if (className == "BRIVATIX72052")
                {
                    var frm72052 = (BRIVATIX72052)item;

                    frm72052.BeginInvoke((MethodInvoker)(() =>
                    {
                        // The dictionary key is the enum member's name, so each wizard kind has a
                        // single slot in wizardForm per window.
                        String Key = Wizards.CanOrdCnt.ToString();
                        if (Global.PersonalSetting.is使用72052全顯示可委託口數)
                        {
                            // A new host form is built when the key is missing or when the stored
                            // form has no handle, for example after it was disposed. The existing
                            // entry is replaced rather than reused.
                            if (!frm72052.wizardForm.ContainsKey(Key) || !frm72052.wizardForm[Key].IsHandleCreated)
                            {
                                frm72052.wizardForm[Key] = new Form();
                                // The wizard control is built from that window's
                                // miniTradePlus1.wizardSetting, so each window's wizard uses its
                                // own trade control's settings.
                                var ctrl = new CanOrdCntWizard(frm72052.miniTradePlus1.wizardSetting);
                                ctrl.Dock = DockStyle.Fill;
                                frm72052.wizardForm[Key].Controls.Add(ctrl);
                                // The control is given a reference to its host form.
                                // FormSetting(Key) is called only after the control has been added
                                // and linked, so it works on the completed form.
                                ctrl.host = frm72052.wizardForm[Key];
                                frm72052.FormSetting(Key);
                            }
                            // Show runs on every toggle-on, so a wizard whose form is still alive
                            // is shown again rather than rebuilt.
                            frm72052.wizardForm[Key].Show();
                        }
                        else
                        {
                            // Turning the option off tears down only a wizard whose handle exists.
                            // An entry whose form has no handle is left in the dictionary and will
                            // be replaced on the next toggle-on.
                            if (frm72052.wizardForm.ContainsKey(Key) && frm72052.wizardForm[Key].IsHandleCreated)
                            {
                                // The form is disposed, then its entry is cleared and removed.
                                // Because ContainsKey is then false, the next toggle-on takes the
                                // creation path.
                                frm72052.wizardForm[Key].Dispose();
                                frm72052.wizardForm[Key] = null;
                                frm72052.wizardForm.Remove(Key);
                            }
                        }
                    }));
                }
            }

            // Repeats the same show-or-dispose delegate for windows in Global.FormThreadList, each
            // on its own thread.
            if (Global.isMini開啟用獨立Thread)
            {
                foreach (Form item in Global.FormThreadList)
                {
                    var className = item.GetType().Name;
                    if (className == "BRIVATIX72052")
                    {
                        var frm72052 = (BRIVATIX72052)item;
                        frm72052.BeginInvoke((MethodInvoker)(() =>
                        {
                            String Key = Wizards.CanOrdCnt.ToString();
                            if (Global.PersonalSetting.is使用72052全顯示可委託口數)
                            {
                                if (!frm72052.wizardForm.ContainsKey(Key) || !frm72052.wizardForm[Key].IsHandleCreated)
                                {
                                    frm72052.wizardForm[Key] = new Form();
                                    var ctrl = new CanOrdCntWizard(frm72052.miniTradePlus1.wizardSetting);
                                    ctrl.Dock = DockStyle.Fill;
                                    frm72052.wizardForm[Key].Controls.Add(ctrl);
                                    ctrl.host = frm72052.wizardForm[Key];
                                    frm72052.FormSetting(Key);
                                }
                                frm72052.wizardForm[Key].Show();
                            }
                            else
                            {
                                if (frm72052.wizardForm.ContainsKey(Key) && frm72052.wizardForm[Key].IsHandleCreated)
                                {
                                    frm72052.wizardForm[Key].Dispose();
                                    frm72052.wizardForm[Key] = null;
                                    frm72052.wizardForm.Remove(Key);
                                }
                            }
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Same toggle pattern as TitleBarButton_Button3, applied to the is使用72052全顯示未平倉當沖口數 flag
        /// and to the OIDayTradeCntWizard form stored under the Wizards.OIDayTradeCnt key.
        /// </summary>
        public override void TitleBarButton_Button4  ()
        {
            // The persisted setting and the in-memory flag change together, so the delegates below
            // see the flipped value.
            if (Global.PersonalSetting.is使用72052全顯示未平倉當沖口數)
            {
                Global.MainFrmSettig.SetSettingItem("Bool", "使用72052全顯示未平倉當沖口數", "false", "false");
                Global.PersonalSetting.is使用72052全顯示未平倉當沖口數 = false;
            }
            else
            {
                Global.MainFrmSettig.SetSettingItem("Bool", "使用72052全顯示未平倉當沖口數", "true", "false");
                Global.PersonalSetting.is使用72052全顯示未平倉當沖口數 = true;
            }

            foreach (Form item in Global.frmMain.OwnedForms)
            {
                var className = item.GetType().Name;
                if (className == "BRIVATIX72052")
                {
                    var frm72052 = (BRIVATIX72052)item;

                    frm72052.BeginInvoke((MethodInvoker)(() =>
                    {
                        // A separate key from the one in TitleBarButton_Button3, so the two wizard
                        // forms are created and disposed independently in the same dictionary.
                        String Key = Wizards.OIDayTradeCnt.ToString();
                        if (Global.PersonalSetting.is使用72052全顯示未平倉當沖口數)
                        {
                            // A new host form is created when the entry is missing or its handle
                            // is gone; otherwise the existing form is only shown.
                            if (!frm72052.wizardForm.ContainsKey(Key) || !frm72052.wizardForm[Key].IsHandleCreated)
                            {
                                frm72052.wizardForm[Key] = new Form();
                                var ctrl = new OIDayTradeCntWizard (frm72052.miniTradePlus1.wizardSetting);
                                ctrl.Dock = DockStyle.Fill;
                                frm72052.wizardForm[Key].Controls.Add(ctrl);
                                ctrl.host = frm72052.wizardForm[Key];
                                frm72052.FormSetting(Key);
                            }
                            frm72052.wizardForm[Key].Show();
                        }
                        else
                        {
                            // Only a live form is disposed and its key removed; turning off twice
                            // in a row does nothing the second time.
                            if (frm72052.wizardForm.ContainsKey(Key) && frm72052.wizardForm[Key].IsHandleCreated)
                            {
                                frm72052.wizardForm[Key].Dispose();
                                frm72052.wizardForm[Key] = null;
                                frm72052.wizardForm.Remove(Key);
                            }
                        }
                    }));
                }
            }

            // Repeats the same logic for windows on separate threads when that mode is on.
            if (Global.isMini開啟用獨立Thread)
            {
                foreach (Form item in Global.FormThreadList)
                {
                    var className = item.GetType().Name;
                    if (className == "BRIVATIX72052")
                    {
                        var frm72052 = (BRIVATIX72052)item;
                        frm72052.BeginInvoke((MethodInvoker)(() =>
                        {
                            String Key = Wizards.OIDayTradeCnt.ToString();
                            if (Global.PersonalSetting.is使用72052全顯示未平倉當沖口數)
                            {
                                if (!frm72052.wizardForm.ContainsKey(Key) || !frm72052.wizardForm[Key].IsHandleCreated)
                                {
                                    frm72052.wizardForm[Key] = new Form();
                                    var ctrl = new OIDayTradeCntWizard (frm72052.miniTradePlus1.wizardSetting);
                                    ctrl.Dock = DockStyle.Fill;
                                    frm72052.wizardForm[Key].Controls.Add(ctrl);
                                    ctrl.host = frm72052.wizardForm[Key];
                                    frm72052.FormSetting(Key);
                                }
                                frm72052.wizardForm[Key].Show();
                            }
                            else
                            {
                                if (frm72052.wizardForm.ContainsKey(Key) && frm72052.wizardForm[Key].IsHandleCreated)
                                {
                                    frm72052.wizardForm[Key].Dispose();
                                    frm72052.wizardForm[Key] = null;
                                    frm72052.wizardForm.Remove(Key);
                                }
                            }
                        }));
                    }
                }
            }
        }


        /// <summary>
        /// Gives each matching window this window's width and then calls its WizardLocationControl.
        /// </summary>
        public override void TitleBarButton_Button5()
        {
            foreach (Form item in Global.frmMain.OwnedForms)
            {
                var className = item.GetType().Name;
                if (className == "BRIVATIX72052")
                {
                    var frm72052 = (BRIVATIX72052)item;

                    frm72052.BeginInvoke((MethodInvoker)(() =>
                    {
                        // Width is assigned before WizardLocationControl is called, so that call
                        // sees the new size. this.Width is read when the delegate runs.
                        frm72052.Width = this.Width;
                        frm72052.WizardLocationControl();
                    }));
                }
            }

            if (Global.isMini開啟用獨立Thread)
            {
                foreach (Form item in Global.FormThreadList)
                {
                    var className = item.GetType().Name;
                    if (className == "BRIVATIX72052")
                    {
                        var frm72052 = (BRIVATIX72052)item;
                        frm72052.BeginInvoke((MethodInvoker)(() =>
                        {
                            frm72052.Width = this.Width;
                            frm72052.WizardLocationControl();
                        }));
                    }
                }
            }
        }


        /// <summary>
        /// Same as TitleBarButton_Button5, but for height: each matching window takes this window's
        /// Height and then runs WizardLocationControl.
        /// </summary>
        public override void TitleBarButton_Button6()
        {
            foreach (Form item in Global.frmMain.OwnedForms)
            {
                var className = item.GetType().Name;
                if (className == "BRIVATIX72052")
                {
                    var frm72052 = (BRIVATIX72052)item;

                    frm72052.BeginInvoke((MethodInvoker)(() =>
                    {
                        // The height is set first so that WizardLocationControl works from the
                        // updated size.
                        frm72052.Height = this.Height;
                        frm72052.WizardLocationControl();
                    }));
                }
            }

            if (Global.isMini開啟用獨立Thread)
            {
                foreach (Form item in Global.FormThreadList)
                {
                    var className = item.GetType().Name;
                    if (className == "BRIVATIX72052")
                    {
                        var frm72052 = (BRIVATIX72052)item;
                        frm72052.BeginInvoke((MethodInvoker)(() =>
                        {
                            frm72052.Height = this.Height;
                            frm72052.WizardLocationControl();
                        }));
                    }
                }
            }
        }


        /// <summary>
        /// Flips and persists is使用72052全顯商品名稱最大化. It then calls each matching window's Resize
        /// handler with null sender and arguments, so that handler runs against the new flag value.
        /// </summary>
        public override void TitleBarButton_Button7()
        {
            if (Global.PersonalSetting.is使用72052全顯商品名稱最大化)
            {
                Global.MainFrmSettig.SetSettingItem("Bool", "使用72052全顯商品名稱最大化", "false", "false");
                Global.PersonalSetting.is使用72052全顯商品名稱最大化 = false;
            }
            else
            {
                Global.MainFrmSettig.SetSettingItem("Bool", "使用72052全顯商品名稱最大化", "true", "false");
                Global.PersonalSetting.is使用72052全顯商品名稱最大化 = true;
            }

            foreach (Form item in Global.frmMain.OwnedForms)
            {
                var className = item.GetType().Name;
                if (className == "BRIVATIX72052")
                {
                    var frm72052 = (BRIVATIX72052)item;

                    frm72052.BeginInvoke((MethodInvoker)(() =>
                    {
                        (frm72052).BRIVATIX72052_Resize(null, null);
                    }));
                }
            }

            if (Global.isMini開啟用獨立Thread)
            {
                foreach (Form item in Global.FormThreadList)
                {
                    var className = item.GetType().Name;
                    if (className == "BRIVATIX72052")
                    {
                        var frm72052 = (BRIVATIX72052)item;
                        frm72052.BeginInvoke((MethodInvoker)(() =>
                        {
                            (frm72052).BRIVATIX72052_Resize(null, null);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies this window's settings in a fixed order: the quantity-button row, the quantity
        /// limit, the market-button row, separate buy and sell quantities, the trade-count columns,
        /// the profit display, and several miniTradePlus1 options. It ends by calling the ResizeEnd
        /// handler.
        /// </summary>
        public override void TitleBarButton_SettingChange()
        {
            // The quantity-button row is shown if any of the ten button settings reads as a
            // positive integer. For example, if only button 3 is set to 5 and the rest are 0, row
            // 3 gets height 30, btnQty3 is visible with column 2 at width 10, and the other nine
            // buttons are hidden with zero-width columns.
            if (GetSettingItem<int>("口數按鍵1") > 0 ||
                GetSettingItem<int>("口數按鍵2") > 0 ||
                GetSettingItem<int>("口數按鍵3") > 0 ||
                GetSettingItem<int>("口數按鍵4") > 0 ||
                GetSettingItem<int>("口數按鍵5") > 0 ||
                GetSettingItem<int>("口數按鍵6") > 0 ||
                GetSettingItem<int>("口數按鍵7") > 0 ||
                GetSettingItem<int>("口數按鍵8") > 0 ||
                GetSettingItem<int>("口數按鍵9") > 0 ||
                GetSettingItem<int>("口數按鍵l０") > 0)
            {
                // Row 3 of tableLayoutPanel1 is 30 high here and 0 in the else branch, so the
                // whole row appears only in this case.
                tableLayoutPanel1.RowStyles[3].Height = 30;

                this.btnQty1.Text = GetSettingItem<string>("口數按鍵1");
                // A button is hidden only when its text is exactly "0". Any other text leaves it
                // visible, and its tableLayoutPanel2 column is set to width 10 or 0 to match.
                // btnQty1_Click later ignores text that does not convert to a positive number.
                if (this.btnQty1.Text == "0")
                {
                    this.btnQty1.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[0].Width = 0F;
                }
                else
                {
                    this.btnQty1.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[0].Width = 10F;
                }

                // Each remaining button follows the same rule with its own setting key, and
                // btnQtyN uses column N-1.
                this.btnQty2.Text = this.GetSettingItem<string>("口數按鍵2");
                if (this.btnQty2.Text == "0")
                {
                    this.btnQty2.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[1].Width = 0F;
                }
                else
                {
                    this.btnQty2.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[1].Width = 10F;
                }

                this.btnQty3.Text = this.GetSettingItem<string>("口數按鍵3");
                if (this.btnQty3.Text == "0")
                {
                    this.btnQty3.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[2].Width = 0F;
                }
                else
                {
                    this.btnQty3.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[2].Width = 10F;
                }

                this.btnQty4.Text = this.GetSettingItem<string>("口數按鍵4");
                if (this.btnQty4.Text == "0")
                {
                    this.btnQty4.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[3].Width = 0F;
                }
                else
                {
                    this.btnQty4.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[3].Width = 10F;
                }

                this.btnQty5.Text = this.GetSettingItem<string>("口數按鍵5");
                if (this.btnQty5.Text == "0")
                {
                    this.btnQty5.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[4].Width = 0F;
                }
                else
                {
                    this.btnQty5.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[4].Width = 10F;
                }

                this.btnQty6.Text = this.GetSettingItem<string>("口數按鍵6");
                if (this.btnQty6.Text == "0")
                {
                    this.btnQty6.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[5].Width = 0F;
                }
                else
                {
                    this.btnQty6.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[5].Width = 10F;
                }

                this.btnQty7.Text = this.GetSettingItem<string>("口數按鍵7");
                if (this.btnQty7.Text == "0")
                {
                    this.btnQty7.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[6].Width = 0F;
                }
                else
                {
                    this.btnQty7.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[6].Width = 10F;
                }

                this.btnQty8.Text = this.GetSettingItem<string>("口數按鍵8");
                if (this.btnQty8.Text == "0")
                {
                    this.btnQty8.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[7].Width = 0F;
                }
                else
                {
                    this.btnQty8.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[7].Width = 10F;
                }

                this.btnQty9.Text = this.GetSettingItem<string>("口數按鍵9");
                if (this.btnQty9.Text == "0")
                {
                    this.btnQty9.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[8].Width = 0F;
                }
                else
                {
                    this.btnQty9.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[8].Width = 10F;
                }

                // The tenth button reads the same key that the condition above tests, and uses
                // column 9.
                this.btnQty10.Text = this.GetSettingItem<string>("口數按鍵l０");
                if (this.btnQty10.Text == "0")
                {
                    this.btnQty10.Visible = false;
                    this.tableLayoutPanel2.ColumnStyles[9].Width = 0F;
                }
                else
                {
                    this.btnQty10.Visible = true;
                    this.tableLayoutPanel2.ColumnStyles[9].Width = 10F;
                }



            }
            else
            {
                // With no positive button setting, only the row height changes. The buttons'
                // Visible state and column widths keep their previous values.
                tableLayoutPanel1.RowStyles[3].Height = 0;

            }

            //口數限制
            if (GetSettingItem<int>("口數限制") > 0)
            {
                // A positive limit becomes both the local max limit and the scroll bar maximum on
                // both quantity scrollers. A limit of 50 sets all four values to 50.
                QtyLimit = GetSettingItem<int>("口數限制");
                this.numberScroll1.localMaxLimit = this.numberScroll1.scrollBarQty.Maximum = QtyLimit;
                numberScroll1.IsUseLocalMaxLimit = true;
                this.numberScroll2.localMaxLimit = this.numberScroll2.scrollBarQty.Maximum = QtyLimit;
                numberScroll2.IsUseLocalMaxLimit = true;
            }
            else
            {
                // With a zero or negative limit, only the local-limit switch is turned off. The
                // scroll bar maximums keep whatever value was last assigned.
                numberScroll1.IsUseLocalMaxLimit = false;
                numberScroll2.IsUseLocalMaxLimit = false;
            }


            //顯示市價按鈕
            if (GetSettingItem<bool>("顯示市價按鈕") == true)
            {
                // The market buttons take their sell and buy colours from ColorSetting each time
                // they are shown. Row 4 of tableLayoutPanel1 is 25 high when shown and 0
                // otherwise.
                btnSellMarket.BackColor = ColorSetting.Instance.ColorSF;
                btnBuyMarket.BackColor = ColorSetting.Instance.ColorBF;
                tableLayoutPanel1.RowStyles[4].Height = 25;
            }
            else
            {
                tableLayoutPanel1.RowStyles[4].Height = 0;
            }

            //口數顯示
            if (GetSettingItem<bool>("買賣口數獨立") == true)
            {
                // In separate buy/sell mode, the second scroller starts with the first one's
                // quantity. The first text box is linked to the second through
                // In_SecondaryTextBox, which btnQty1_MouseDown writes to on a right click.
                this.numberScroll2.txtQty.Text = this.numberScroll1.txtQty.Text;
                this.numberScroll2.Visible = true;
                this.numberScroll1.txtQty.In_SecondaryTextBox = this.numberScroll2.txtQty;
                this.numberScroll1.txtQty.is買賣口數獨立 = true;

                // lblPosition is moved to the right edge of whichever scroller is the last one
                // visible.
                lblPosition.Left = numberScroll2.Right;
            }
            else
            {
                // The secondary text box link is not cleared. Clearing is買賣口數獨立 is what stops
                // btnQty1_MouseDown from using it.
                this.numberScroll2.Visible = false;
                this.numberScroll1.txtQty.is買賣口數獨立 = false;
                lblPosition.Left = numberScroll1.Right ;
            }
            
            //是否顯示買成賣成
            if (GetSettingItem<bool>("顯示買成賣成") == true)
            {
                // Showing the BidTrdCnt and AskTrdCnt columns is followed by a resize and a load
                // of trade counts for the selected account and its sales_id. The 顯示買成賣成 flag is
                // set last.
                this.miniTradePlus1.dgBidAsk.Cols["BidTrdCnt"].Visible = true;
                this.miniTradePlus1.dgBidAsk.Cols["AskTrdCnt"].Visible = true;

                miniTradePlus1.MiniTradePlus_Resize(null, null);
                // Requires an account to be selected. SelectedIndex indexes Items directly, and
                // the item is cast to DataRowView, which must contain a sales_id column.
                miniTradePlus1.LoadTradeCount((string)UcGroupAccount.combo_Actno.SelectedValue, ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString());
                miniTradePlus1.顯示買成賣成 = true;
            }
            else
            {
                this.miniTradePlus1.dgBidAsk.Cols["BidTrdCnt"].Visible = false;
                this.miniTradePlus1.dgBidAsk.Cols["AskTrdCnt"].Visible = false;
                // Hiding the columns still triggers a resize but loads nothing.
                miniTradePlus1.MiniTradePlus_Resize(null, null);
                miniTradePlus1.顯示買成賣成 = false;
            }

            if (GetSettingItem<bool>("顯示累積成交量") == true)
            {
                miniTradePlus1.顯示累積成交量 = true;
            }
            else
            {
                miniTradePlus1.顯示累積成交量 = false;
            }

            if (GetSettingItem<bool>("顯示即時損益") == true)
            {
                // label2 and infoOIProfit1 are shown and hidden together.
                label2.Visible = true;
                infoOIProfit1.Visible = true;
            }
            else
            {
                label2.Visible = false;
                infoOIProfit1.Visible = false;
            }

            miniTradePlus1.成交價永遠置中 = GetSettingItem<bool>("成交價永遠置中");
            // These two values are copied from this window's settings on each call. The
            // auto-scroll option that follows is read from the main settings object with a default
            // of true, and the method ends by running the ResizeEnd handler.
            miniTradePlus1.DefaultLot = GetSettingItem<int>("預設口數(0為無)");

            //價格移出畫面 時自動捲動畫面
            miniTradePlus1.價格移出畫面時自動捲動畫面 = Global.MainFrmSettig.GetSettingItem<bool>("價格移出畫面時自動捲動畫面", true);

            //字體
            BRIVATIX72052_ResizeEnd(null, null);
        }

        #endregion

        #region Proporty

        /// <summary>
        /// The getter returns the current Packet's symbol. The setter builds a fresh TMessagePacket
        /// holding only the symbol, has lib.FillPacketBySymbol fill in the rest, and then passes it
        /// to SetSymbol.
        /// </summary>
        public string Symbol
        {
            get
            {
                return Packet.Symbol;
            }
            set
            {
                TMessagePacket packet = new TMessagePacket();
                {
                    packet.Symbol = value;
                    lib.FillPacketBySymbol(packet);
                }
                this.SetSymbol(packet);
            }
        }

        public string Condition
        {
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string Price
        {
            set
            {
            }
        }

        /// <summary>
        /// The getter trims whitespace from txtQty, while the setter writes the given text
        /// unchanged.
        /// </summary>
        public string Quantity
        {
            get
            {
                return (txtQty.Text.Trim());
            }
            set
            {
                txtQty.Text = value;
            }
        }

        public string BuySell
        {
            set
            {
            }
        }

        #endregion

        public void Bid()
        {
        }
        
        /// <summary>
        /// Calls ToString on the account combo's SelectedValue, so an account must be selected when
        /// this is read.
        /// </summary>
        public string Account
        {
            get
            {
                return (UcGroupAccount.combo_Actno.SelectedValue.ToString());
            }
        }
        /// <summary>
        /// Reads sales_id from the selected DataRowView of the account combo. This is the same
        /// lookup that TitleBarButton_SettingChange uses for LoadTradeCount, with the same need for
        /// a valid SelectedIndex.
        /// </summary>
        public string SalesID
        {
            get
            {
                return ((DataRowView)UcGroupAccount.combo_Actno.Items[UcGroupAccount.combo_Actno.SelectedIndex])["sales_id"].ToString();
            }
        }

        /// <summary>
        /// Passes the symbol straight to miniTradePlus1 with no work of its own.
        /// </summary>
        public void SetVerticalScrollbarToMiddle(string FlowSymbol)
        {
            this.miniTradePlus1.SetVerticalScrollbarToMiddle(FlowSymbol);
        }
        public void mm檢查上午盤是否收盤()
        {
            this.miniTradePlus1.mm檢查上午盤是否收盤();

        }
        /// <summary>
        /// Selects all of miniTradePlus1.txtQty's text, so the next typed digits replace the
        /// quantity.
        /// </summary>
        public void SelectOrderQty()
        {
            miniTradePlus1.txtQty.SelectAll();
        }

        /// <summary>
        /// Keeps four flow layout panels the same colour as panel1 whenever panel1's background
        /// changes.
        /// </summary>
        private void panel1_BackColorChanged(object sender, EventArgs e)
        {
            this.flowLayoutPanel2.BackColor = this.panel1.BackColor; ;
            this.flowLayoutPanel1.BackColor = this.panel1.BackColor;
            this.flowLayoutPanel3.BackColor = this.panel1.BackColor;
            this.flowLayoutPanel4.BackColor = this.panel1.BackColor;
        }


        /// <summary>
        /// Takes the quantity from the clicked button's own text, so the handler works for any
        /// button wired to it. The value is applied only when the converted result is positive; a
        /// button reading 0 or non-numeric text changes nothing.
        /// </summary>
        private void btnQty1_Click(object sender, EventArgs e)
        {
            int tmpQty = lib.ConvertSafe<int>(((Button)sender).Text);
            if (tmpQty > 0)
            {
                txtQty.Text = tmpQty.ToString();
                
            }
        }


        /// <summary>
        /// A right click writes the button's quantity into the linked second text box, but only in
        /// separate buy/sell mode. The first box is set by the Click handler.
        /// </summary>
        private void btnQty1_MouseDown(object sender, MouseEventArgs e)
        {
            if (!txtQty.is買賣口數獨立) return; //買賣口數獨立才執行
            if (e.Button == MouseButtons.Right)
            {
                // Uses the same positive-only rule as btnQty1_Click.
                int tmpQty = lib.ConvertSafe<int>(((Button)sender).Text);
                if (tmpQty > 0)
                {
                    txtQty.In_SecondaryTextBox.Text = tmpQty.ToString();
                }
            }
        }

        /// <summary>
        /// Sends a market IOC buy for the buy-side quantity. In manual-order mode it first refuses
        /// when ManualSide is "2" and then enforces the ManualOrderQty cap.
        /// </summary>
        private void btnBuy_Click(object sender, EventArgs e)
        {
            YOrder.LimitEnum limitKind = YOrder.LimitEnum.市價;
            YOrder.TmInForceEnum tifKind = YOrder.TmInForceEnum.IOC;

            if (isManualOrder)
            {
                //限制只可空單
                if (miniTradePlus1.ManualSide == "2") 
                {
                    MessageBox.Show("限制只可空單");
                    return;
                }

                // Requires row 0 of DtOwnBidAsk to exist. OwnBid is the count still resting on the
                // bid side.
                int ownBidAsk = lib.ConvertSafe<int>(miniTradePlus1.DtOwnBidAsk.Rows[0]["OwnBid"]); //尚在掛單的
                int reqObnBidAsk = txtQty.TextBS<int>(YOrder.SideEnum.買); //此次要掛單的
                // The sum must not exceed the cap. With ManualCumQty 3, OwnBid 2 and
                // ManualOrderQty 5, a request of 1 totals 6 and is rejected, while a request of 0
                // totals 5 and passes because the check is strictly greater-than.
                if (miniTradePlus1.ManualCumQty + ownBidAsk + reqObnBidAsk > miniTradePlus1.ManualOrderQty )
                {
                    MessageBox.Show("超過限制口數 " + miniTradePlus1.ManualOrderQty );
                    return;
                }
            }
            // The quantity is read as int for the check above and as ushort for the order itself.
            // Focus then returns to the first scroller.
            SendOrder(Packet, YOrder.SideEnum.買, "0", txtQty.TextBS<ushort>(YOrder.SideEnum.買), limitKind, tifKind);
            numberScroll1.Focus();
        }

        /// <summary>
        /// Mirror of btnBuy_Click for selling: market IOC with the sell-side quantity. In
        /// manual-order mode it refuses when ManualSide is "1".
        /// </summary>
        private void btnSell_Click(object sender, EventArgs e)
        {
            YOrder.LimitEnum limitKind = YOrder.LimitEnum.市價;
            YOrder.TmInForceEnum tifKind = YOrder.TmInForceEnum.IOC;

            if (isManualOrder)
            {
                //限制只可多單
                if (miniTradePlus1.ManualSide == "1") 
                {
                    MessageBox.Show("限制只可多單");
                    return;
                }

                // Reads OwnAsk, the count resting on the ask side, from the same first row of
                // DtOwnBidAsk.
                int ownBidAsk = lib.ConvertSafe<int>(miniTradePlus1.DtOwnBidAsk.Rows[0]["OwnAsk"]); //尚在掛單的
                int reqObnBidAsk = txtQty.TextBS<int>(YOrder.SideEnum.賣); //此次要掛單的
                // Same strictly greater-than cap as the buy side. With ManualCumQty 1, OwnAsk 0
                // and ManualOrderQty 4, requests of up to 3 pass.
                if (miniTradePlus1.ManualCumQty + ownBidAsk + reqObnBidAsk > miniTradePlus1.ManualOrderQty )
                {
                    MessageBox.Show("超過限制口數 " + miniTradePlus1.ManualOrderQty );
                    return;
                }
            }
            // The order goes out only after both manual checks pass. When isManualOrder is false,
            // no limit is checked at all.
            SendOrder(Packet, YOrder.SideEnum.賣, "0", txtQty.TextBS<ushort>(YOrder.SideEnum.賣), limitKind, tifKind);
            numberScroll1.Focus();
        }
    }
}
