using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BRIVATIX
{
    public partial class BRIVATIX72052 : TBrivatixForm, IHotKey
    {
        public BRIVATIX72052()
        {
            InitializeComponent();
            Packet = new TMessagePacket();
        }

        #region 商品

        /// <summary>
        /// Shows the product in this window: the quote subscription follows it, the account and the
        /// quantity that the packet carries (function code "7205|sym|qty|group|account|sales", a
        /// saved window) are applied, the ladder and the info bars change to it, and the
        /// open/close kinds are checked for it. The HideDetail, SetRun and TouchRun arguments of
        /// the function code are applied last.
        /// </summary>
        public void SetSymbol(TMessagePacket packet)
        {
            if (packet == null || string.IsNullOrEmpty(packet.Symbol))
                return;

            lib.FillPacketBySymbol(packet);

            if (Packet != null && Packet.Symbol != packet.Symbol)
                symbolHelperA.UnregistrySymbol();
            symbolHelperA.RegistrySymbol(packet, true, true, false);

            if (!string.IsNullOrEmpty(packet.Account))
                UcGroupAccount.SetAccount(packet.Group, packet.Account, packet.Sales);
            packet.Group = UcGroupAccount.Group;
            packet.Account = UcGroupAccount.Account;
            packet.Sales = UcGroupAccount.SalesID;
            packet.Broker = UcGroupAccount.Broker;

            if (!string.IsNullOrEmpty(packet.MiniTradeQuantity))
                numberScroll1.txtQty.Text = packet.MiniTradeQuantity;

            Packet = packet;
            lblSymbol.Text = packet.中文名稱 != "" ? packet.中文名稱 : packet.Symbol;
            Text = "[72052]" + packet.Symbol;

            miniTradePlus1.SetSymbol(packet);
            infoOIProfit1.PacketChange(packet);
            infoAvgPrice1.PacketChange(packet);
            infoTotalProfitOneSymbol1.PacketChange(packet);

            CheckOpenClose();
            SetHotKey();

            string arg;
            if (packet.Argument.TryGetValue("HideDetail", out arg))
                hideDetail = lib.ConvertSafe<bool>(arg);
            if (packet.Argument.TryGetValue("SetRun", out arg) && lib.ConvertSafe<bool>(arg))
            {
                miniTradePlus1.wizardSetting.SetRun = true;
                Setting_Wizard_RunClick(null, null);
            }
            if (packet.Argument.TryGetValue("TouchRun", out arg) && lib.ConvertSafe<bool>(arg))
            {
                miniTradePlus1.wizardSetting.TouchRun = true;
                Touch_Wizard_RunClick(null, null);
            }
        }

        /// <summary>
        /// Puts back the open/close kind saved when the window closed (OpenCloseValue).
        /// </summary>
        public void GetOpenCloseSetting()
        {
            string value = GetSettingItem<string>("OpenCloseValue", "");
            if (value != "")
                comOpenClose.SelectedValue = value;
        }

        /// <summary>
        /// Foreign products offer only '2' and '3'. Domestic index futures up to the month after
        /// Global.Fut1stYearMonth offer every kind; other domestic products exclude day trade ('2').
        /// The selection goes back to "3" whenever the list changes.
        /// </summary>
        public void CheckOpenClose()
        {
            if (this.DvOpenClose == null || Packet == null || string.IsNullOrEmpty(Packet.Symbol))
                return;
            string filter;
            if (Packet.IsForeign)
            {
                filter = "[Type]='OpenClose' AND Value in  ('2','3') ";
            }
            else
            {
                DateTime nextMonth = DateTime.ParseExact(Global.Fut1stYearMonth + "01", "yyyyMMdd", DateTimeFormatInfo.InvariantInfo).AddMonths(1);
                string symbol = Packet.Symbol;
                bool dayTradeSymbol = symbol.StartsWith("TXF") || symbol.StartsWith("TMF") || symbol.StartsWith("EXF") || symbol.StartsWith("ZEF") || symbol.StartsWith("FXF") || symbol.StartsWith("ZFF") || symbol.StartsWith("MXF") || symbol.StartsWith("MX1") || symbol.StartsWith("MX2") || symbol.StartsWith("MX4") || symbol.StartsWith("MX5");
                if (dayTradeSymbol && Packet.MaturityYearMonth.CompareTo(nextMonth.ToString("yyyyMM")) <= 0)
                    filter = "[Type]='OpenClose'";
                else
                    filter = "[Type]='OpenClose' AND Value<>'2'";
            }
            if (this.DvOpenClose.RowFilter != filter)
            {
                this.DvOpenClose.RowFilter = filter;
                this.comOpenClose.SelectedValue = "3";
            }
        }

        /// <summary>
        /// A position change of the symbol (7311 tells the MiniTrade windows of the TX, MTX and TMF
        /// positions) goes to the ladder.
        /// </summary>
        public void OIReport_ItemChanged(string symbol)
        {
            this.miniTradePlus1.OIReport_ItemChanged(symbol);
        }

        #endregion

        #region 設定

        /// <summary>
        /// The options TitleBarButton_SettingChange reads (quick-quantity keys, quantity limit,
        /// market buttons, separate buy/sell quantities, fills and volume columns, live profit,
        /// centring, default lot), then the quantities and detail flag SaveCustomerSetting kept.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            string[] qtyKeys = { "口數按鍵1", "口數按鍵2", "口數按鍵3", "口數按鍵4", "口數按鍵5", "口數按鍵6", "口數按鍵7", "口數按鍵8", "口數按鍵9", "口數按鍵l０" };
            string[] qtyDefaults = { "1", "2", "3", "5", "10", "0", "0", "0", "0", "0" };
            for (int i = 0; i < qtyKeys.Length; i++)
                InitSettingItem("Int", qtyKeys[i], qtyDefaults[i], "true", setDefault);
            InitSettingItem("Int", "口數限制", "0", "true", setDefault);
            InitSettingItem("Bool", "顯示市價按鈕", "否", "true", setDefault);
            InitSettingItem("Bool", "買賣口數獨立", "否", "true", setDefault);
            InitSettingItem("Bool", "顯示買成賣成", "否", "true", setDefault);
            InitSettingItem("Bool", "顯示累積成交量", "否", "true", setDefault);
            InitSettingItem("Bool", "顯示即時損益", "是", "true", setDefault);
            InitSettingItem("Bool", "成交價永遠置中", "否", "true", setDefault);
            InitSettingItem("Int", "預設口數(0為無)", "0", "true", setDefault);

            numberScroll1.txtQty.Text = GetSettingItem<string>("MiniTradeQuantity1", numberScroll1.txtQty.Text);
            numberScroll2.txtQty.Text = GetSettingItem<string>("MiniTradeQuantity2", numberScroll2.txtQty.Text);
            hideDetail = GetSettingItem<bool>("HideDetail", hideDetail);
        }

        public override void TitleBarButton_Default()
        {
            SettingInit(true);
            TitleBarButton_SettingChange();
        }

        /// <summary>
        /// Stays on top as saved in the window's TopMost option; the wizard and quote windows
        /// follow.
        /// </summary>
        public void SetTopMost()
        {
            TopMost = GetSettingItem<bool>("TopMost", TopMost);
            foreach (KeyValuePair<string, Form> kv in wizardForm)
                if (kv.Value != null && !kv.Value.IsDisposed) kv.Value.TopMost = TopMost;
            foreach (KeyValuePair<string, Form> kv in shortcutForm)
                if (kv.Value != null && !kv.Value.IsDisposed) kv.Value.TopMost = TopMost;
        }

        #endregion

        #region 功能按鈕

        /// <summary>
        /// Shows or hides one function button. "[true]" always shows it; otherwise the option named
        /// settingKey decides (shown until turned off). A button of the add-ins, quote-window or
        /// group set goes into that drop-down list of the content window; any other stays on the
        /// bar, and its width counts towards totalButtonWidth.
        /// </summary>
        private void Check72052Width(Control button, string settingKey)
        {
            Check72052Width(button, settingKey, false, false, false);
        }

        private void Check72052Width(Control button, string settingKey, bool isAddins, bool isShortcut, bool isGroup)
        {
            bool isShow = settingKey == "[true]" || GetSettingItem<bool>(settingKey, true);
            FlowLayoutPanel list = null;
            if (contentForm != null)
            {
                if (isAddins) list = (FlowLayoutPanel)contentForm.Controls["flpAddins"];
                else if (isShortcut) list = (FlowLayoutPanel)contentForm.Controls["flpShortcut"];
                else if (isGroup) list = (FlowLayoutPanel)contentForm.Controls["flpGroup"];
            }
            if (list != null)
            {
                list.Controls.Add(button);
                button.Visible = isShow;
                return;
            }
            button.Visible = isShow;
            if (isShow)
                totalButtonWidth += button.Width;
        }

        /// <summary>
        /// Builds the borderless drop-down window with the three lists (add-ins, quote windows,
        /// group) that Check72052Width fills; each list starts with its close button.
        /// </summary>
        private void MakeContentForm()
        {
            contentForm = new Form();
            contentForm.FormBorderStyle = FormBorderStyle.None;
            contentForm.ShowInTaskbar = false;
            contentForm.StartPosition = FormStartPosition.Manual;
            contentForm.Owner = this;
            contentForm.TopMost = true;
            contentForm.AutoSize = true;
            contentForm.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            contentForm.Deactivate += delegate { contentFormHide(); };

            string[] names = { "flpAddins", "flpShortcut", "flpGroup" };
            EventHandler[] closes = { btnAddinsClose_Click, btnShortcutClose_Click, btnGrpsetClose_Click };
            for (int i = 0; i < names.Length; i++)
            {
                FlowLayoutPanel list = new FlowLayoutPanel();
                list.Name = names[i];
                list.FlowDirection = FlowDirection.TopDown;
                list.AutoSize = true;
                list.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                list.Margin = new Padding(0);
                list.Visible = false;
                Button close = new Button();
                close.Text = "關閉";
                close.Size = new Size(90, 22);
                close.Margin = new Padding(0);
                close.Click += closes[i];
                list.Controls.Add(close);
                contentForm.Controls.Add(list);
            }
        }

        private void ShowContent(string listName, Control button)
        {
            if (contentForm == null || contentForm.IsDisposed)
                return;
            foreach (Control list in contentForm.Controls)
                list.Visible = list.Name == listName;
            Point p = button.PointToScreen(new Point(0, button.Height));
            contentForm.Location = p;
            contentForm.Show();
        }

        private void btnAddins_Click(object sender, EventArgs e)
        {
            ShowContent("flpAddins", btnAddins);
        }

        private void btnShortcut_Click(object sender, EventArgs e)
        {
            ShowContent("flpShortcut", btnShortcut);
        }

        private void btnGrpset_Click(object sender, EventArgs e)
        {
            ShowContent("flpGroup", btnGrpset);
        }

        #endregion

        #region 子視窗

        /// <summary>
        /// Readies the wizard window stored under key: it is named after the key (WizardFormClosed
        /// removes it by Name), owned by this window, sized to its wizard, closes and passes keys
        /// like the other wizard windows, and is placed beside this window.
        /// </summary>
        public void FormSetting(string key)
        {
            Form fm = wizardForm[key];
            fm.Name = key;
            if (fm.Text == "") fm.Text = key;
            fm.Owner = this;
            fm.ShowInTaskbar = false;
            fm.StartPosition = FormStartPosition.Manual;
            fm.TopMost = this.TopMost;
            if (!(fm is BRIVATIX.FormSetting))
            {
                fm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                if (fm.Controls.Count > 0 && fm.Controls[0].Dock != DockStyle.Fill)
                    fm.ClientSize = fm.Controls[0].Size;
            }
            fm.FormClosed += new FormClosedEventHandler(WizardFormClosed);
            fm.KeyDown += new KeyEventHandler(WizardFormKeyDown);
            WizardLocationControl();
        }

        /// <summary>
        /// Readies the quote window stored under key: named after the key (ShortcutFormClosed
        /// removes it by Name), owned by this window, and moved with this window at the offset it
        /// keeps in Tag, which follows wherever the user puts it.
        /// </summary>
        public void ShortcutFormSetting(string key, string guid)
        {
            Form fm = shortcutForm[key];
            fm.Name = key;
            if (fm.Owner == null) fm.Owner = this;
            fm.FormClosed += new FormClosedEventHandler(ShortcutFormClosed);
            fm.Tag = new int[] { this.Location.X - fm.Left, this.Location.Y - fm.Top };
            fm.Move += delegate { fm.Tag = new int[] { this.Location.X - fm.Left, this.Location.Y - fm.Top }; };
            Logger.TraceLog("ShortcutFormSetting " + key + " " + guid + " " + this.Name);
        }

        /// <summary>
        /// The wizard, quote, delete-order and group windows move with this window.
        /// </summary>
        public void BRIVATIX72052_LocationChanged(object sender, EventArgs e)
        {
            WizardLocationControl();
            ShortcutFormLocationControl();
            DeleteOrderWizardLocationControl();
            GroupLocationControl();
        }

        /// <summary>
        /// 複製視窗: a new window with this window's options, place and size (without its group and
        /// quote windows; MainFrm.Copy72052 drops those).
        /// </summary>
        public override void btn右上小框按鈕2_Click()
        {
            SaveCustomerSetting();
            SetSettingItem("Int", "Left", (Left + 20).ToString(), "false");
            SetSettingItem("Int", "Top", (Top + 20).ToString(), "false");
            SetSettingItem("Int", "Width", Width.ToString(), "false");
            SetSettingItem("Int", "Height", Height.ToString(), "false");
            SetSettingItem("string", "TopMost", TopMost.ToString(), "false");
            Global.frmMain.Copy72052(this.SettingItem);
        }

        /// <summary>
        /// 群組: a copy of this window joins this window's group, on its right (left click) or on
        /// its left (right click). A window outside a group starts one as its leftmost member. The
        /// positions are renumbered, every member shares the new list, and the row is laid out
        /// again from its leftmost window.
        /// </summary>
        public void btn右上小框按鈕3_Click(bool isLeft)
        {
            if (string.IsNullOrEmpty(groupID))
                groupID = "0" + Guid.NewGuid().ToString("N");
            if (!groupForm.Contains(this))
                groupForm = new List<BRIVATIX72052> { this };

            SaveCustomerSetting();
            SetSettingItem("string", "TopMost", TopMost.ToString(), "false");
            BRIVATIX72052 frm = Global.frmMain.Copy72052(this.SettingItem);

            List<BRIVATIX72052> list = new List<BRIVATIX72052>(groupForm);
            int index = list.IndexOf(this);
            list.Insert(isLeft ? index : index + 1, frm);
            string key = groupID.Substring(1);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].groupID = i + key;
                list[i].groupForm = list;
                list[i].btnGrpset.Text = "群組";
            }
            Logger.TraceLog("[Group Symbol]Make Group, ID:" + groupID + ",CNT:" + list.Count);
            list[0].GroupLocationControl();
        }

        /// <summary>
        /// Activates the order window under the mouse, so keys typed next go to it.
        /// </summary>
        public static class FormHelper
        {
            public static void ActivateWindow()
            {
                Point p = Cursor.Position;
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm is BRIVATIX72052 && frm.Visible && frm.Bounds.Contains(p))
                    {
                        if (Form.ActiveForm != frm)
                            frm.Activate();
                        return;
                    }
                }
            }
        }

        #endregion
    }
}
