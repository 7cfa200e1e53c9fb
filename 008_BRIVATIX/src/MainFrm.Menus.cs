/*
 * Opens, reuses, clones and feeds the child screens of the main form. Many menu handlers share one
 * sequence. They may first mark the screen code in Global.TraderStatisticsInfo, then stop if
 * CheckOpenedFormsCount reports that FFormsTab is full, and then either focus the live instance
 * held in a field or build a new form, give it FFormsTab and make this form its owner. ShowForm
 * turns a typed code or a saved '|'-separated spec into one of those handlers and afterwards
 * returns the field the handler set, so the handler must run first; the input box and ReloadForm
 * both go through it. OpenForm routes an incoming TMessagePacket by FormID, then to a matching
 * open tab, then to a default screen. LoadFormShow replays the saved layout table in three steps,
 * split by form-name prefix.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BRIVATIX.Initial;


namespace BRIVATIX
{
    /// <summary>
    /// 主畫面
    /// </summary>
    public partial class MainFrm : Form
    {
        #region 行情報價--------------------------------------------------
        /// <summary>
        /// 量價表
        /// </summary>
        private void menuItem7101_Click(object sender, System.EventArgs e)
        {
            // The tab-limit check comes first, so when the limit is reached nothing happens at
            // all, not even focusing a 7101 window that is already open.
            if (!CheckOpenedFormsCount())
            {
                return;
            }
            // A disposed instance counts as absent: after the user closes the window the field
            // still refers to the dead object, and IsDisposed makes the handler build a fresh form
            // instead of calling Focus on a disposed one.
            if (Frm7101 == null || Frm7101.IsDisposed)
            {
                // Unlike most screens here, 7101 is not handed FFormsTab through SetFormsTab
                // before it is shown.
                Frm7101 = new BRIVATIX7101();
                Frm7101.Show();
                Frm7101.TopLevel = true;
                // An owned form stays in front of this main form and is minimized and closed
                // together with it.
                Frm7101.Owner = this;
            }
            else
            {
                Frm7101.Focus();
            }
        }

        /// <summary>
        /// 精簡行情報價表
        /// </summary>
        private void menuItem7103_Click(object sender, System.EventArgs e)
        {
            // This handler skips CheckOpenedFormsCount, so 7103 opens even when the tab limit has
            // been reached; LoadFormShow step 2 also builds one directly.
            if (Frm7103 == null || Frm7103.IsDisposed)
            {
                Frm7103 = new BRIVATIX7103();
                Frm7103.Show();
                Frm7103.TopLevel = true;
                Frm7103.Owner = this;
            }
            else
            {
                Frm7103.Focus();
            }
        }
        #endregion

        #region 下單------------------------------------------------------
        /// <summary>
        /// 新台幣下單
        /// </summary>
        private void menuItem7201_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7201"] = "1";


            // The usage flag above is written before this check, so an open that is refused is
            // still recorded as used.
            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7201 == null || Frm7201.IsDisposed)
            {
                Frm7201 = new BRIVATIX7201();
                // FFormsTab is passed before Show, so the form has it by the time it first
                // appears.
                Frm7201.SetFormsTab(FFormsTab);
                Frm7201.Show();
                Frm7201.TopLevel = true;
                Frm7201.Owner = this;
            }
            else
            {
                Frm7201.Focus();
            }
        }

        /// <summary>
        /// 複製7201畫面
        /// </summary>
        public void Copy7201(DataTable SettingItem)
        {
            // Each call builds an independent 7201 window and never touches Frm7201, so copies are
            // neither focused by the menu handler nor returned by ShowForm for "7201".
            BRIVATIX7201 Frm = new BRIVATIX7201();
            // SettingItem must not be null; DataTable.Copy duplicates structure and rows, so later
            // edits in either window leave the other's table unchanged.
            Frm.SettingItem = SettingItem.Copy();
            // The GUID suffix gives every copy a distinct Name such as BRIVATIX7201.<guid>, so a
            // copy never matches the exact "BRIVATIX7201" case in OpenForm's tab scan.
            Frm.Name = "BRIVATIX7201." + Guid.NewGuid().ToString();
            Frm.SetFormsTab(FFormsTab);
            Frm.Show();
            Frm.TopLevel = true;
            Frm.Owner = this;
        }
        #endregion

        #region 系統功能----------------------------------------------
        /// <summary>
        /// 帳務試算
        /// </summary>
        private void menuItem7801_Click(object sender, System.EventArgs e)
        {
            // Opened as an MDI child instead of an owned window, with no SetFormsTab and no
            // tab-limit check; WinForms accepts MdiParent only when this form is an MDI container.
            if (Frm7801 == null || Frm7801.IsDisposed)
            {
                Frm7801 = new BRIVATIX7801();
                Frm7801.MdiParent = this;
                Frm7801.Show();
            }
            else
            {
                Frm7801.Focus();
            }
        }

        private void menuItem7802_Click(object sender, System.EventArgs e)
        {
            // A new modal instance every time: ShowDialog(this) blocks this handler until the
            // dialog closes, and no field keeps the instance for reuse.
            BRIVATIX7802 Frm = new BRIVATIX7802();
            Frm.ShowDialog(this);
        }

        private void menuItem7803_Click(object sender, System.EventArgs e)
        {
            // DoEvents processes the pending window messages first, and then Close starts this
            // form's closing sequence.
            Application.DoEvents();
            Close();
        }

        /// <summary>
        /// Line通知
        /// </summary>
        private void menuItemLineNotify_Click(object sender, System.EventArgs e)
        {
            // The notification settings window is reused as a single instance, but without the
            // tab-limit check or a usage flag.
            if (FrmLineNotifySet == null || FrmLineNotifySet.IsDisposed)
            {
                FrmLineNotifySet = new LineNotifySet();
                FrmLineNotifySet.SetFormsTab(FFormsTab);
                FrmLineNotifySet.Show();
                FrmLineNotifySet.TopLevel = true;
                FrmLineNotifySet.Owner = this;
            }
            else
            {
                FrmLineNotifySet.Focus();
            }
        }
        #endregion
        #region 歷史查詢----------------------------------------------
        /// <summary>
        /// 新台幣在途單
        /// </summary>
        private void menuItem7306_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7306"] = "1";


            // Same order as 7201: flag, then the limit check, then create-or-focus.
            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7306 == null || Frm7306.IsDisposed)
            {
                Frm7306 = new BRIVATIX7306();
                Frm7306.SetFormsTab(FFormsTab);
                Frm7306.Show();
                Frm7306.TopLevel = true;
                Frm7306.Owner = this;
            }
            else
            {
                Frm7306.Focus();
            }
        }


        /// <summary>
        /// 自訂快速下單
        /// </summary>
        private void menuItem7202_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7202"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            // ShowForm "7202" and OpenForm's domestic fallback both come here and then read
            // Frm7202, so this assignment is what they receive.
            if (Frm7202 == null || Frm7202.IsDisposed)
            {
                Frm7202 = new BRIVATIX7202();
                Frm7202.SetFormsTab(FFormsTab);
                Frm7202.Show();
                Frm7202.TopLevel = true;
                Frm7202.Owner = this;
            }
            else
            {
                Frm7202.Focus();
            }
        }

        /// <summary>
        /// 自訂查詢下單
        /// </summary>
        private void menuItem7203_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7203"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7203 == null || Frm7203.IsDisposed)
            {
                Frm7203 = new BRIVATIX7203();
                Frm7203.SetFormsTab(FFormsTab);
                Frm7203.Show();
                Frm7203.TopLevel = true;
                Frm7203.Owner = this;
            }
            else
            {
                Frm7203.Focus();
            }
        }

        /// <summary>
        /// 快速報價下單
        /// </summary>
        private void menuItem7205_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7205"] = "1";



            // There is no reuse check and no tab limit: each call builds a new quick-order window
            // and overwrites Frm7205, so the field always points to the newest copy while earlier
            // copies stay open.
            Frm7205 = new BRIVATIX72052();

            // ShowForm passes its spec, for example "BRIVATIX7205|SYM|2|G1|AC1", as sender, and
            // that spec becomes the form Name; a menu click passes the menu item, so the default
            // Name stays.
            if (sender is string)
                Frm7205.Name = sender.ToString();
            Frm7205.SetFormsTab(FFormsTab);
            Frm7205.Show();
            Frm7205.TopLevel = true;
            Frm7205.Owner = this;
        }

        /// <summary>
        /// 快速報價下單複製
        /// </summary>
        public BRIVATIX72052 Copy7205(TMessagePacket Packet, DataTable SettingItem)
        {
            // Like the menu handler, this always builds a new window and repoints Frm7205 to it;
            // the method returns that same object.
            Frm7205 = new BRIVATIX72052();
            // A null SettingItem is allowed here and simply leaves the property unassigned.
            if (SettingItem != null)
                Frm7205.SettingItem = SettingItem.Copy();
            Frm7205.SetFormsTab(FFormsTab);
            Frm7205.Show();
            Frm7205.TopLevel = true;
            Frm7205.Owner = this;
            // The packet goes through lib.FillPacketBySymbol first, so SetSymbol receives the
            // completed packet.
            lib.FillPacketBySymbol(Packet);
            Frm7205.SetSymbol(Packet);
            return Frm7205;
        }

        /// <summary>
        /// 當日總成交量
        /// </summary>
        private void menuItem7206_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7206"] = "1";


            // This single-instance screen is not checked against the tab limit.
            if (Frm7206 == null || Frm7206.IsDisposed)
            {
                Frm7206 = new BRIVATIX7206();
                Frm7206.SetFormsTab(FFormsTab);
                Frm7206.Show();
                Frm7206.TopLevel = true;
                Frm7206.Owner = this;
            }
            else
            {
                Frm7206.Focus();
            }
        }

        public void timerUpdateDB_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The Elapsed event of a System.Timers timer runs on a thread-pool thread, so
            // UpdateMDB is marshalled to the UI thread; Invoke needs a window handle, hence this
            // guard, and it blocks the timer thread until UpdateMDB returns.
            if (this.IsHandleCreated)
            {
                this.Invoke(new MethodInvoker(this.UpdateMDB));
            }
        }

        /// <summary>
        /// 未平倉餘額
        /// </summary>
        public void Open7301(string FormName)
        {
            // Each call builds a new window and repoints Frm7301; FormName becomes the form Name
            // unchanged, so every instance keeps the name it was opened with.
            if (!CheckOpenedFormsCount())
                return;
            Frm7301 = new BRIVATIX7301();
            Frm7301.Name = FormName;
            Frm7301.SetFormsTab(FFormsTab);
            Frm7301.Show();
            Frm7301.TopLevel = true;
            Frm7301.Owner = this;
        }

        /// <summary>
        /// 月成交彙總資訊
        /// </summary>
        private void menuItem7302_Click(object sender, System.EventArgs e)
        {
            // The menu passes the plain name BRIVATIX7302; ShowForm's "7302" case also comes here
            // and returns Frm7302 afterwards.
            Open7302("BRIVATIX7302");
        }

        public void Open7302(string FormName)
        {
            if (!CheckOpenedFormsCount())
            {
                return;
            }

            // No reuse: every call adds another 7302 window, and the field only tracks the newest
            // one.
            Frm7302 = new BRIVATIX7302();
            Frm7302.Name = FormName;
            Frm7302.SetFormsTab(FFormsTab);
            Frm7302.Show();
            Frm7302.TopLevel = true;
            Frm7302.Owner = this;
        }
        #endregion

        #region 風險管理------------------------------------------------------------
        /// <summary>
        /// 保證金查詢
        /// </summary>
        public void menuItem7309_Click(object sender, System.EventArgs e)
        {
            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7309 == null || Frm7309.IsDisposed)
            {
                Frm7309 = new BRIVATIX7309();
                Frm7309.SetFormsTab(FFormsTab);
                Frm7309.Show();
                Frm7309.TopLevel = true;
                Frm7309.Owner = this;
            }
            else
            {
                Frm7309.Focus();
            }
        }
        /// <summary>
        /// 國內資金管理
        /// </summary>
        public void menuItem7401_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7401"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            // The tab-limit check above covers only the menu path, because Open7401 itself does
            // not check.
            Open7401("");
        }

        public void Open7401(string FormName)
        {
            // Each call builds a new window that replaces the Frm7401 reference, and unlike most
            // screens it is not given FFormsTab.
            Frm7401 = new BRIVATIX7401();
            Frm7401.Name = FormName;
            Frm7401.Show();
            Frm7401.TopLevel = true;
            Frm7401.Owner = this;
        }

        /// <summary>
        /// 各商品未平倉部位及未沖銷金額
        /// </summary>
        private void menuItem7402_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7402"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7402 == null || Frm7402.IsDisposed)
            {
                Frm7402 = new BRIVATIX7402();
                Frm7402.SetFormsTab(FFormsTab);
                Frm7402.Show();
                Frm7402.TopLevel = true;
                Frm7402.Owner = this;
            }
            else
            {
                Frm7402.Focus();
            }
        }

        /// <summary>
        /// 持倉金額查詢
        /// </summary>
        private void menuItem7408_Click(object sender, System.EventArgs e)
        {
            // Single instance, with neither the tab-limit check nor a usage flag.
            if (Frm7408 == null || Frm7408.IsDisposed)
            {
                Frm7408 = new BRIVATIX7408();
                Frm7408.SetFormsTab(FFormsTab);
                Frm7408.Show();
                Frm7408.TopLevel = true;
                Frm7408.Owner = this;
            }
            else
            {
                Frm7408.Focus();
            }
        }

        /// <summary>
        /// 商品內外盤成交比例
        /// </summary>
        private void menuItem7409_Click(object sender, System.EventArgs e)
        {
            // Same create-or-focus sequence as 7408, also outside the tab limit.
            if (Frm7409 == null || Frm7409.IsDisposed)
            {
                Frm7409 = new BRIVATIX7409();
                Frm7409.SetFormsTab(FFormsTab);
                Frm7409.Show();
                Frm7409.TopLevel = true;
                Frm7409.Owner = this;
            }
            else
            {
                Frm7409.Focus();
            }
        }

        /// <summary>
        /// 保證金到期
        /// </summary>
        private void menuItem7403_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7403"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7403 == null || Frm7403.IsDisposed)
            {
                Frm7403 = new BRIVATIX7403();
                // Like 7801 this is an MDI child, but it still receives FFormsTab and counts
                // against the tab limit.
                Frm7403.MdiParent = this;
                Frm7403.SetFormsTab(FFormsTab);
                Frm7403.Show();
            }
            else
            {
                Frm7403.Focus();
            }
        }
        #endregion

        #region 機器人------------------------------------------------------
        /// <summary>
        /// 成交回報下單機
        /// </summary>
        private void menuItem7303_Click(object sender, System.EventArgs e)
        {
            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7303 == null || Frm7303.IsDisposed)
            {
                Frm7303 = new BRIVATIX7303();
                Frm7303.SetFormsTab(FFormsTab);
                Frm7303.Show();
                Frm7303.TopLevel = true;
                Frm7303.Owner = this;
            }
            else
            {
                Frm7303.Focus();
            }
        }

        /// <summary>
        /// 複製7303畫面
        /// </summary>
        public void Copy7303(DataTable SettingItem)
        {
            // An independent clone named BRIVATIX7303.<guid>. When ReloadForm strips the prefix,
            // the name becomes "7303.<guid>", and ShowForm's "7303." branch turns that back into a
            // new 7303 window with the same Name.
            BRIVATIX7303 Frm = new BRIVATIX7303();
            Frm.SettingItem = SettingItem.Copy();
            Frm.Name = "BRIVATIX7303." + Guid.NewGuid().ToString();
            Frm.SetFormsTab(FFormsTab);
            Frm.Show();
            Frm.TopLevel = true;
            Frm.Owner = this;
        }

        private void menuItem7303_2_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 權益數機器人
        /// </summary>
        private void menuItem7303_9_Click(object sender, System.EventArgs e)
        {
            if (!CheckOpenedFormsCount())
            {
                return;
            }
            // One instance is kept in Frm7303_9 and focused on later clicks, after the tab-limit
            // check.
            if (Frm7303_9 == null || Frm7303_9.IsDisposed)
            {
                Frm7303_9 = new BRIVATIX7303_9();
                Frm7303_9.SetFormsTab(FFormsTab);
                Frm7303_9.Show();
                Frm7303_9.TopLevel = true;
                Frm7303_9.Owner = this;
            }
            else
            {
                Frm7303_9.Focus();
            }
        }
        #endregion

        #region 多商品--------------------------------------------------------
        /// <summary>
        /// 外盤即時下單
        /// </summary>
        private void menuItem74041_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["74041"] = "1";


            // This always assigns a new window without the tab limit, so ShowForm and OpenForm can
            // use Frm74041 straight after this call without a null check.
            Frm74041 = new BRIVATIX74041();
            Frm74041.Show();
            Frm74041.TopLevel = true;
            Frm74041.Owner = this;
        }

        /// <summary>
        /// 外盤在途
        /// </summary>
        private void menuItem74042_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["74042"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm74042 == null || Frm74042.IsDisposed)
            {
                Frm74042 = new BRIVATIX74042();
                Frm74042.SetFormsTab(FFormsTab);
                Frm74042.Show();
                Frm74042.TopLevel = true;
                Frm74042.Owner = this;
            }
            else
            {
                Frm74042.Focus();
            }
        }

        /// <summary>
        /// 國內商品報價表
        /// </summary>
        private void menuItem7405_Click(object sender, System.EventArgs e)
        {
            if (!CheckOpenedFormsCount())
            {
                return;
            }

            // A new window on every call that passes the limit, named from sender when ShowForm
            // supplies the spec.
            Frm7405 = new BRIVATIX7405();
            if (sender is string)
                Frm7405.Name = sender.ToString();
            Frm7405.SetFormsTab(FFormsTab);
            Frm7405.Show();
            Frm7405.TopLevel = true;
            Frm7405.Owner = this;
        }

        /// <summary>
        /// 外盤報價表
        /// </summary>
        public void menuItem74051_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["74051"] = "1";


            // There is no reuse and no tab limit; ShowForm's 74051 branch calls SetSymbol on the
            // window assigned here.
            Frm74051 = new BRIVATIX74051();
            Frm74051.Show();
            Frm74051.TopLevel = true;
            Frm74051.Owner = this;
        }

        /// <summary>
        /// 外盤當日成交量
        /// </summary>
        private void menuItem74052_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["74052"] = "1";



            // A new window each time; ShowForm's 74052 branch then sets the target symbol on it
            // and draws the diagram.
            Frm74052 = new BRIVATIX74052();
            Frm74052.Show();
            Frm74052.TopLevel = true;
            Frm74052.Owner = this;
        }
        #endregion

        #region 報價--------------------------------------------------------
        /// <summary>
        /// 走勢圖
        /// </summary>
        private void menuItem7303_1_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7303_1"] = "1";


            // The chart screen reuses one instance and skips the tab-limit check.
            if (Frm7303_1 == null || Frm7303_1.IsDisposed)
            {
                Frm7303_1 = new BRIVATIX7303_1();
                Frm7303_1.SetFormsTab(FFormsTab);
                Frm7303_1.Show();
                Frm7303_1.TopLevel = true;
                Frm7303_1.Owner = this;
            }
            else
            {
                Frm7303_1.Focus();
            }
        }
        #endregion

        #region 策略功能------------------------------------------

        /// <summary>
        /// 權益數劃線
        /// </summary>
        private void menuItem7406_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7406"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7406 == null || Frm7406.IsDisposed)
            {
                Frm7406 = new BRIVATIX7406();
                Frm7406.SetFormsTab(FFormsTab);
                Frm7406.Show();
                Frm7406.TopLevel = true;
                Frm7406.Owner = this;
            }
            else
            {
                Frm7406.Focus();
            }
        }

        /// <summary>
        /// 外匯報價圖
        /// </summary>
        private void menuItem7703_Click(object sender, System.EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7703"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7703 == null || Frm7703.IsDisposed)
            {
                // The full namespace is spelled out because the namespace and the class share the
                // name BRIVATIX7703.
                Frm7703 = new BRIVATIX.BRIVATIX7703.BRIVATIX7703();
                Frm7703.SetFormsTab(FFormsTab);
                Frm7703.Show();
                Frm7703.TopLevel = true;
                Frm7703.Owner = this;

            }
            else
            {
                Frm7703.Focus();
            }
        }

        private void menuItem7221_Click(object sender, EventArgs e)
        {
            //---統計資訊
            Global.TraderStatisticsInfo["7221"] = "1";


            if (!CheckOpenedFormsCount())
            {
                return;
            }
            if (Frm7221 == null || Frm7221.IsDisposed)
            {
                // OpenForm's "7221" case comes through here and then forwards the packet only if
                // Frm7221 exists and is not disposed.
                Frm7221 = new BRIVATIX7221();
                Frm7221.SetFormsTab(FFormsTab);
                Frm7221.Show();
                Frm7221.TopLevel = true;
                Frm7221.Owner = this;
            }
            else
            {
                Frm7221.Focus();
            }
        }

        /// <summary>
        /// 檢查是否超過能開啟分頁數量
        /// </summary>
        private bool CheckOpenedFormsCount()
        {
            // The limit is measured as pages in FFormsTab. Example with a limit of 10: at 10
            // pages, 10 >= 10 refuses the open; at 9 pages it goes ahead.
            if (FFormsTab.TabPages.Count >= Global.MAX_TABPAGE_COUNT)
            {
                // The refusal is reported to the user here, so callers just return without a
                // message of their own.
                lib.ShowErrorBox(Global.FORMS_COUNT_OVER_NOTIFY_STRING);
                return false;
            }
            return true;
        }
        #endregion

        private void FFormInputComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key; every other key keeps its normal effect in the combo box.
            if (e.KeyChar == '\r')
            {
                string S = FFormInputComboBox.Text;
                // Only names for which ShowForm returns a form go into the history. Names that are
                // opened but give null, such as ChartForm, "7303." clones or the reflection route,
                // are not remembered.
                if (ShowForm(S) != null)
                {
                    // IndexOf compares the exact text, so the history holds each entry once.
                    if (FFormInputComboBox.Items.IndexOf(S) < 0)
                        FFormInputComboBox.Items.Add(S);
                }
            }
        }

        /// <summary>
        /// 顯示指定畫面
        /// </summary>
        /// <param name="FormName"></param>
        internal TBrivatixForm ShowForm(string FormName)
        {
            // Without this guard a null name would fall to the default branch, where StartsWith on
            // null throws.
            if (FormName == null)
                return null;
            // FormName is either a plain screen code or a '|'-separated spec whose first field
            // picks the screen. The specs come from the input box, ReloadForm, or saved names with
            // the BRIVATIX prefix stripped.
            switch (FormName)
            {
                #region 周邊
                case "ChartForm":
                    // ChartForm is opened but gives null, so the input box does not add it to its
                    // history.
                    menuItem7407_Click(null, null);
                    return null;
                #endregion

                #region 下單
                case "7201":
                    // Each case runs the handler and then returns its field; if the handler
                    // stopped at the tab limit, the field keeps its earlier value, which may be
                    // null or an older form.
                    menuItem7201_Click(null, null);
                    return Frm7201;
                case "7202":
                    menuItem7202_Click(null, null);
                    return Frm7202;
                case "7203":
                    menuItem7203_Click(null, null);
                    return Frm7203;
                case "7206":
                    menuItem7206_Click(null, null);
                    return Frm7206;
                case "7207":
                    menuItem7207_Click(null, null);
                    return Frm7207;
                case "7208":
                    menuItem7208_Click(null, null);
                    return Frm7208;
                case "7209":
                    menuItem7209_Click(null, null);
                    return Frm7209;
                case "7213":
                    menuItem7213_Click(null, null);
                    return Frm7213;
                case "7221":
                    menuItem7221_Click(null, null);
                    return Frm7221;
                case "7222":
                    menuItem7222_Click(null, null);
                    return Frm7221;
                #endregion

                #region 歷史查詢
                case "7301":
                    menuItem7301_Click(null, null);
                    return Frm7301;
                case "7301_1":
                    // Both "7301_1" and "7301MONEY" lead to the same handler and return the same
                    // Frm7301MONEY field.
                    menuItem7301_1_Click(null, null);
                    return Frm7301MONEY;
                case "7301MONEY":
                    menuItem7301_1_Click(null, null);
                    return Frm7301MONEY;
                case "7302":
                    menuItem7302_Click(null, null);
                    return Frm7302;
                #endregion

                #region 機器人
                case "7303":
                    menuItem7303_Click(null, null);
                    return Frm7303;
                case "7303_1":
                    menuItem7303_1_Click(null, null);
                    return Frm7303_1;
                case "7303_5":
                    // While the menu item is hidden, a typed or reloaded "7303_5" cannot open the
                    // screen and null is returned.
                    if (!menuItem7303_5.Visible)
                        return null;
                    menuItem7303_5_Click(null, null);
                    return Frm7303_5;
                #endregion
                case "7306":
                    menuItem7306_Click(null, null);
                    return Frm7306;
                case "7309":
                    menuItem7309_Click(null, null);
                    return Frm7309;
                #region 策略
                case "7402":
                    menuItem7402_Click(null, null);
                    return Frm7402;
                case "74042":
                    menuItem74042_Click(null, null);
                    return Frm74042;
                case "7406":
                    menuItem7406_Click(null, null);
                    return Frm7406;
                #endregion
                #region 商品報表
                case "7703":
                    menuItem7703_Click(null, null);
                    return Frm7703;
                #endregion

                #region 系統功能
                case "7801":
                    menuItem7801_Click(null, null);
                    return Frm7801;
                #endregion 系統功能

                #region 向導
                case "CDWizardList":
                    menuItem7231_Click(null, null);
                    return Frm7224CD;
                case "CDWizardList3":
                    menuItem7232_Click(null, null);
                    return Frm7224CD3;
                #endregion

                #region 多商品
                default:
                    if (FormName.StartsWith("7205|"))
                    {
                        // The full spec with the BRIVATIX prefix becomes the form Name. That lets
                        // each quick-order copy keep its own symbol in the saved layout and be
                        // reopened from it.
                        menuItem7205_Click(@"BRIVATIX" + FormName, null);
                        Logger.TraceLogFlush("ShowForm 7205 FormName " + FormName);
                        // Example: "7205|SYM|2|G1|AC1|S1" splits into six fields, giving symbol
                        // SYM, quantity 2, group G1, account AC1 and sales S1; "7205|SYM" sets
                        // only the symbol.
                        string[] ss = FormName.Split('|');
                        if (ss.Length > 1)
                        {
                            // The symbol must be a key of the first domestic commodity table or of
                            // the foreign table when that table is loaded; && binds tighter than
                            // ||, so the null test guards only the foreign lookup. An unknown
                            // symbol leaves the new window without one.
                            if (Global.DsCommodity.Tables[0].Rows.Find(ss[1]) != null || Global.DtForeignCommodity != null && Global.DtForeignCommodity.Rows.Find(ss[1]) != null)
                            {
                                TMessagePacket Packet = new TMessagePacket();
                                Packet.Symbol = ss[1];
                                // Quantity, group and account are set together only when at least
                                // five fields exist; a four-field spec sets none of them.
                                if (ss.Length > 4)
                                {
                                    Packet.MiniTradeQuantity = ss[2];
                                    Packet.Group = ss[3];
                                    Packet.Account = ss[4];
                                }
                                if (ss.Length > 5)
                                {
                                    Packet.Sales = ss[5];
                                }
                                lib.FillPacketBySymbol(Packet);
                                Frm7205.SetSymbol(Packet);
                                // This reads the open/close setting after the symbol has been
                                // applied.
                                Frm7205.GetOpenCloseSetting();
                            }
                        }
                        // This runs whether or not a symbol was applied, and the new window is
                        // returned either way.
                        OpenLastForm(Frm7205);

                        return Frm7205;
                    }
                    else if (true && FormName.StartsWith(@"74041|"))
                    {
                        menuItem74041_Click(null, null);
                        // Example: "74041|SYM|5|2" has four fields, so 5 and 2 are passed through
                        // ConvertSafe<int>. "74041|SYM|5" has only three fields, so it takes the
                        // else branch and uses 10 and 1 when SYM is a domestic commodity.
                        string[] ss = FormName.Split('|');
                        if (ss.Length > 3)
                        {
                            Frm74041.SetSymbol(ss[1], ss[2].ConvertSafe<int>(), ss[3].ConvertSafe<int>());
                        }
                        else if (ss.Length > 1 && Global.DsCommodity.Tables[0].Rows.Find(ss[1]) != null)
                        {
                            // The fallback checks only the domestic table, so a foreign symbol
                            // given without explicit numbers opens the window without a symbol.
                            Frm74041.SetSymbol(ss[1], 10, 1);
                        }
                        OpenLastForm(Frm74041);
                        return Frm74041;
                    }
                    else if (true && FormName.StartsWith(@"74051|"))
                    {
                        menuItem74051_Click(null, null);
                        string[] ss = FormName.Split('|');
                        if (ss.Length > 3)
                        {
                            // This uses the same field rules as the 74041 branch: four fields give
                            // explicit numbers, and fewer give 10 and 1 for a domestic symbol.
                            Frm74051.SetSymbol(ss[1], ss[2].ConvertSafe<int>(), ss[3].ConvertSafe<int>());
                        }
                        else if (ss.Length > 1 && Global.DsCommodity.Tables[0].Rows.Find(ss[1]) != null)
                        {
                            Frm74051.SetSymbol(ss[1], 10, 1);
                        }
                        OpenLastForm(Frm74051);
                        return Frm74051;
                    }
                    else if (FormName.StartsWith(@"7405|"))
                    {
                        // As with 7205, the spec becomes the Name through sender; then the symbol
                        // alone is pushed in as a received packet, with no commodity-table lookup.
                        menuItem7405_Click(@"BRIVATIX" + FormName, null);
                        string[] ss = FormName.Split('|');
                        if (ss.Length > 1)
                        {
                            TMessagePacket Packet = new TMessagePacket();
                            Packet.Symbol = ss[1];
                            Frm7405.OnRecvMessage(Packet);
                        }
                        OpenLastForm(Frm7405);
                        return Frm7405;
                    }
                    else if (FormName.StartsWith(@"72052|"))
                    {
                        // When Global.isMini開啟用獨立Thread is set, this branch does nothing and
                        // ShowForm falls through to return null.
                        if (!Global.isMini開啟用獨立Thread)
                        {
                            menuItem72052_Click(null, null);
                            string[] ss = FormName.Split('|');
                            if (ss.Length > 1)
                            {
                                if (Global.DsCommodity.Tables[0].Rows.Find(ss[1]) != null || Global.DtForeignCommodity != null && Global.DtForeignCommodity.Rows.Find(ss[1]) != null)
                                {
                                    TMessagePacket Packet = new TMessagePacket();
                                    Packet.Symbol = ss[1];
                                    if (ss.Length > 4)
                                    {
                                        Packet.MiniTradeQuantity = ss[2];
                                        Packet.Group = ss[3];
                                        Packet.Account = ss[4];
                                    }
                                    if (ss.Length > 5)
                                    {
                                        Packet.Sales = ss[5];
                                    }

                                    // Indexes 6 to 8 are passed as the HideDetail, SetRun and
                                    // TouchRun arguments. For example, "72052|SYM|1|G|A|S|1|0|1"
                                    // has nine fields and sets all three.
                                    if (ss.Length > 6)
                                    {
                                        Packet.Argument.Add("HideDetail", ss[6]);
                                    }
                                    if (ss.Length > 7)
                                    {
                                        Packet.Argument.Add("SetRun", ss[7]);
                                    }
                                    if (ss.Length > 8)
                                    {
                                        Packet.Argument.Add("TouchRun", ss[8]);
                                    }

                                    lib.FillPacketBySymbol(Packet);

                                    Frm72052.SetSymbol(Packet);
                                    Frm72052.GetOpenCloseSetting();
                                }
                            }
                            OpenLastForm(Frm72052);
                            return Frm72052;
                        }
                    }
                    else if (FormName.StartsWith(@"74052|"))
                    {
                        menuItem74052_Click(null, null);
                        string[] ss = FormName.Split('|');
                        if (ss.Length > 1)
                        {
                            // Only a domestic symbol is accepted; the symbol is stored in
                            // lalTarget.Tag before ShowDiagram runs.
                            if (Global.DsCommodity.Tables[0].Rows.Find(ss[1]) != null)
                            {
                                Frm74052.lalTarget.Tag = ss[1];
                                Frm74052.ShowDiagram();
                            }
                        }
                        OpenLastForm(Frm74052);
                        return Frm74052;
                    }
                    else if (FormName.StartsWith("7303."))
                    {
                        // This skips the tab limit and does not assign any field, so the branch
                        // falls through to return null.
                        BRIVATIX.BRIVATIX7303 frmOrderClone = new BRIVATIX.BRIVATIX7303();
                        frmOrderClone.Name = "BRIVATIX" + FormName;
                        frmOrderClone.SetFormsTab(FFormsTab);
                        frmOrderClone.Show();
                        frmOrderClone.TopLevel = true;
                        frmOrderClone.Owner = this;
                        OpenLastForm(frmOrderClone);
                    }
                    else
                    {
                        // Split always gives at least one element, so S[0] is the whole name when
                        // there is no '.'. For example, an unmatched "7401" becomes a call to
                        // Open7401("BRIVATIX7401").
                        var S = FormName.Split('.');
                        if (S.Length > 0)
                        {
                            try
                            {
                                // Any other name of the form X.suffix is routed by reflection to a
                                // public method "Open" + X taking the full BRIVATIX name, for
                                // example "7301.abc" calls Open7301("BRIVATIX7301.abc"). The method
                                // must be public, or GetMethod will not find it.
                                MethodInfo Method = GetType().GetMethod("Open" + S[0]);
                                if (Method != null)
                                {
                                    // The empty catch swallows any error from the lookup or from
                                    // the invoked method, and this route always ends with null.
                                    Method.Invoke(this, new object[] { "BRIVATIX" + FormName });
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    break;
                    #endregion

            }
            return null;
        }

        /// <summary>
        /// 重開指定畫面
        /// </summary>
        /// <param name="formName"></param>
        public void ReloadForm(params string[] formName)
        {
            // The loop runs from the last tab down. If closing a form removes its tab, the indices
            // still to visit are below it and stay valid, and tabs that ShowForm adds at the end
            // are not visited again.
            for (int i = FFormsTab.TabPages.Count - 1; i >= 0; i--)
            {
                // The direct cast expects every page to be a TTabPage; a page of another type
                // throws InvalidCastException here instead of giving null.
                var tfrm = (TTabPage)FFormsTab.TabPages[i];
                if (tfrm != null)
                {
                    // Several names may be passed, but the break below means each tab is reopened
                    // at most once.
                    for (int j = 0; j < formName.Length; j++)
                    {
                        // Names are compared with the form Name, which carries the BRIVATIX prefix.
                        // The prefix is stripped before calling ShowForm, which expects the bare
                        // code or spec.
                        if (formName[j] == tfrm.FForm.Name)
                        {
                            //先關閉
                            tfrm.FForm.Close(); 
                            //打開新畫面
                            ShowForm(formName[j].Replace(@"BRIVATIX", ""));
                            //離開
                            break;
                        }
                    }
                }
            }
        }

        private void FFormInputComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an entry from the history list reopens it through the same path as typing it
            // and pressing Enter.
            ShowForm(FFormInputComboBox.Text);
        }

        #region 查詢報價回傳的結果，開啓報價表或成交回報
        /// <summary>
        /// 查詢報價回傳的結果，開啓報價表或成交回報
        /// </summary>
        /// <param name="Packet"></param>
        public void OpenForm(TMessagePacket Packet)
        {
            // The first route that applies wins: an explicit FormID, then the first suitable open
            // tab scanning from the last index, then a default screen chosen from the packet's
            // fields.
            switch (Packet.FormID)
            {
                case "7221":
                    menuItem7221_Click(null, null);
                    if (Frm7221 != null && !Frm7221.IsDisposed)
                        Frm7221.OnRecvMessage(Packet);
                    return;
                case "74041":
                    menuItem74041_Click(null, null);
                    // No null check is needed because menuItem74041_Click always assigns a new
                    // form; the other FormID cases check because their handlers can stop at the
                    // tab limit.
                    Frm74041.OnRecvMessage(Packet);
                    return;
                case "74042":
                    menuItem74042_Click(null, null);
                    if (Frm74042 != null && !Frm74042.IsDisposed)
                        Frm74042.OnRecvMessage(Packet);
                    return;
                case "7405":
                    menuItem7405_Click(null, null);
                    if (Frm7405 != null && !Frm7405.IsDisposed)
                        Frm7405.OnRecvMessage(Packet);
                    return;
                case "7703":
                    menuItem7703_Click(null, null);
                    if (Frm7703 != null && !Frm7703.IsDisposed)
                        Frm7703.OnRecvMessage(Packet);
                    return;
            }

            TTabPage TP;

            // The first matching tab found from the end receives the packet, and the method ends
            // there.
            for (int i = FFormsTab.TabPages.Count - 1; i >= 0; i--)
            {
                if ((TP = ((TTabPage)FFormsTab.TabPages[i])) != null)
                {
                    if (Packet.IsForeign)
                    {
                        switch (TP.FForm.Name)
                        {
                            case "BRIVATIX7206":
                                // A foreign packet reaches 7206 only when its symbol is longer
                                // than three characters and starts with ES or STW. "STWA1" matches
                                // on three letters and "ES12" on two, while "ESA" is too short;
                                // the length test also keeps both Substring calls in range.
                                if (Packet.Symbol.Length > 3 && (Packet.Symbol.Substring(0, 2) == "ES"
                                            || Packet.Symbol.Substring(0, 3) == "STW"))
                                {
                                    TP.FForm.OnRecvMessage(Packet);
                                    return;
                                }
                                break;
                            case "BRIVATIX7208":
                                // 7208 accepts every foreign packet, whatever its symbol.
                                TP.FForm.OnRecvMessage(Packet);
                                return;
                        }
                    }
                    else
                    {
                        // A '/' in the symbol sends the packet to 7209 at the first non-null tab,
                        // before any tab name is compared. The same test is repeated after the
                        // loop for the case where no tabs are open.
                        if (Packet.Symbol.IndexOf('/') > -1)
                        {
                            menuItem7209_Click(null, null);
                            if (Frm7209 != null && !Frm7209.IsDisposed)
                                Frm7209.OnRecvMessage(Packet);
                            return;
                        }
                        switch (TP.FForm.Name)
                        {
                            case "BRIVATIX7209": // 價差單
                                // An open 7209 tab takes a non-spread packet only when CP is 'F';
                                // otherwise the scan moves on to the next tab.
                                if (Packet.CP == 'F')
                                {
                                    TP.FForm.OnRecvMessage(Packet);
                                    return;
                                }
                                break;
                            case "BRIVATIX7201": // 快速下單
                                TP.FForm.OnRecvMessage(Packet);
                                return;
                            case "BRIVATIX7202": // 選單下單
                                TP.FForm.OnRecvMessage(Packet);
                                return;
                            case "BRIVATIX7203":
                                TP.FForm.OnRecvMessage(Packet);
                                return;
                            case "BRIVATIX7204":
                                TP.FForm.OnRecvMessage(Packet);
                                return;
                            case "BRIVATIX7206":
                                TP.FForm.OnRecvMessage(Packet);
                                return;
                        }
                    }
                }
            }

            if (Packet.IsForeign)
            {
                // No tab matched, so a foreign packet opens or reuses 7208.
                menuItem7208_Click(null, null);
                if (Frm7208 != null && !Frm7208.IsDisposed)
                    Frm7208.OnRecvMessage(Packet);
                return;
            }

            if (Packet.Symbol.IndexOf('/') > -1)
            {
                menuItem7209_Click(null, null);
                if (Frm7209 != null && !Frm7209.IsDisposed)
                    Frm7209.OnRecvMessage(Packet);
                return;
            }

            // The domestic fallback picks 7202 when the group key table has rows and 7201
            // otherwise.
            if (Global.DsGroupKey.Tables[0].Rows.Count > 0)
            {
                menuItem7202_Click(null, null);
                if (Frm7202 != null && !Frm7202.IsDisposed)
                    Frm7202.OnRecvMessage(Packet);
                return;
            }
            else
            {
                menuItem7201_Click(null, null);
                if (Frm7201 != null && !Frm7201.IsDisposed)
                    Frm7201.OnRecvMessage(Packet);
            }
        }
        #endregion

        /// <summary>
        /// 載入開啓畫面 Step 0先開行情登入畫面 1:Quote完成載入其它畫面 2:Trade完成載入其它畫面
        /// </summary>
        internal void LoadFormShow(byte Step)
        {
            // The layout table is built only once; if it is missing and cannot be created, the
            // method returns without hiding stxfrm.
            if (Global.FLastFormShowDataTable == null && !CreateLastFormShowDateTable()) return;

            // total counts every row, including hidden rows and rows that belong to other steps,
            // so the status shows each loaded form against the whole table.
            int total = Global.FLastFormShowDataTable.Rows.Count;
            foreach (DataRow Row in Global.FLastFormShowDataTable.Rows)
            {
                string FormName = Row["FormName"].ToString().Trim();
                if (Convert.ToBoolean(Row["IsShow"]))
                {
                    // Each row is opened in exactly one step. Step 0 takes only the row whose name
                    // equals this main form's Name. Step 1 takes every other row except those
                    // starting with BRIVATIX73 or BRIVATIX7205. Step 2 takes only those two groups.
                    // A new prefix that needs trade data must be added to both the step 1 and the
                    // step 2 conditions.
                    if (Step == 0 && FormName == Name
                        || (Step == 1 && !FormName.StartsWith("BRIVATIX73") && !FormName.StartsWith("BRIVATIX7205"))
                        || (Step == 2 && (FormName.StartsWith("BRIVATIX73") || FormName.StartsWith("BRIVATIX7205"))))
                    {
                        // The counter is post-incremented, so the status shows its value before
                        // this form is counted; the same counter carries on across all three
                        // steps.
                        Global.frmMain.stxfrm.SetStatus(string.Format("載入畫面 {0} / {1}", Global.載入視窗個數++.ToString(), total.ToString()));
                        // FontStyle 1 is Bold and 0 is Regular; the setting is read again before
                        // every form, so each form opens with the current value.
                        Global.PersonalSetting.MiniTradeFontBidAskBold = (FontStyle)(Global.MainFrmSettig.GetSettingItem("MiniTrade委買賣加粗",false) ? 1 : 0);
                        // Position and size must fit in Int16 or Convert throws OverflowException;
                        // a DBNull window state becomes FormWindowState.Normal, which is 0.
                        OpenLastForm(FormName, Convert.ToInt16(Row["LeftPos"]), Convert.ToInt16(Row["TopPos"]), Convert.ToInt16(Row["WSize"]), Convert.ToInt16(Row["HSize"]), (Row["WindowsState"] != DBNull.Value) ? Convert.ToInt16(Row["WindowsState"]) : Convert.ToInt16(FormWindowState.Normal));
                    }
                }
            }
            // Only after the trade step, and only when MiniTradeColumn is 0, a new 7103 window is
            // built without checking for an existing one.
            if (Step == 2 && Global.PersonalSetting.MiniTradeColumn == 0)
            {
                //第二步親最後
                Global.frmMain.Frm7103 = new BRIVATIX7103();
                Global.frmMain.Frm7103.Show();
                Global.frmMain.Frm7103.TopLevel = true;
                Global.frmMain.Frm7103.Owner = Global.frmMain;
            }
            if (Step == 1 && Global.DsQuoteInterval != null)
            {
                // This optional assembly is looked up in the current working directory, and its
                // form is shown only when the file exists during step 1 with the quote interval
                // data set loaded.
                var sFile = Path.Combine(Environment.CurrentDirectory, "0160566.dll");

                try
                {
                    if (System.IO.File.Exists(sFile))
                    {
                        Assembly SampleAssembly = Assembly.LoadFile(sFile);
                        // CreateInstance looks the type up by its full name, and the result is
                        // cast to Form; the catch below handles only FileNotFoundException.
                        Form Temp = (Form)SampleAssembly.CreateInstance("_160566._160566");
                        Temp.Show();
                    }
                }
                catch (FileNotFoundException)
                {

                }
            }

            // Each step ends by hiding stxfrm, the window whose status line reported the loading
            // progress.
            Global.frmMain.stxfrm.Hide();
        }

    }
}
