/*
 * Drives a window of five option order bars (C1–C5) from one chosen option symbol. On load it
 * restores the window's numbered name, its saved symbol and per-bar settings. It then fills the
 * bars with the chosen strike and the next four strikes further out of the money, as found in the
 * commodity table. The symbol buttons of the bars are taken over by form-level handlers. C1 picks
 * the symbol, C2 and C3 send a buy or sell from every filled bar, and C4 and C5 step a shared pos
 * value that each of those orders carries. On closing, the symbol and each bar's lot, group,
 * account and sales ID are saved under index keys 0–4, and the quantities also go to a per-name
 * store that the next load reads back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    public partial class BRIVATIX7225 : BRIVATIX.TBrivatixForm
    {
        /// <summary>
        /// Shared by every instance of this form and starting at 0. It holds the next free window
        /// number and is only raised, never reset.
        /// </summary>
        static int totalCount = new int();
        /// <summary>
        /// This window's number, taken from the suffix of Name. It makes Name unique, and Name is
        /// the key for the per-window MDB setting.
        /// </summary>
        private int myCount = 0;
        /// <summary>
        /// Closed by cs_ChangeSymbolEven once a new packet has been handed in.
        /// </summary>
        Form f = new Form();        

        /// <summary>
        /// Holds the base symbol that all five bars are derived from. Its Symbol is saved on
        /// closing and read back on load.
        /// </summary>
        TMessagePacket _packet = new TMessagePacket();
        /// <summary>
        /// Passed to every SendOrder from the buy-all and sell-all handlers. It starts at -1 to
        /// match the initial "-1↑" and "-1↓" labels set on C4 and C5 in Load.
        /// </summary>
        int pos = -1;

        public BRIVATIX7225()
        {
            Is顯示右上小框 = false;
            InitializeComponent();            
        }

        private void BRIVATIX7225_Load(object sender, EventArgs e)
        {
            // A restored window arrives with a Name like "BRIVATIX7225.3" and keeps its number. A
            // new one gets the next counter value. Convert.ToInt32 throws if the suffix is not
            // numeric.
            string[] s = this.Name.Split(new char[] { '.' });
            if (s.Length > 1)
            {
                myCount = Convert.ToInt32(s[1]);
                // Keeps the counter above every restored suffix so new names never collide with
                // it. For example, restoring ".3" sets totalCount to 4, and the next new window
                // becomes "BRIVATIX7225.4".
                if (myCount >= totalCount) { totalCount = myCount + 1; }
            }
            else
            {
                myCount = totalCount++;
                this.Name = "BRIVATIX7225." + myCount;
            }

            // Settings are loaded and the items registered before any GetSettingItem call below
            // reads them.
            LoadFormSetting();
            SettingInit(false);
            TitleBarButton_SettingChange();

            // A non-empty saved symbol is expanded into commodity, month, strike and CP fields,
            // which SetAllSymbol needs. With an empty symbol SetAllSymbol returns at once and the
            // bars stay blank.
            _packet.Symbol = GetSettingItem<string>("Symbol");
            if (_packet.Symbol != "")
            {
                lib.FillPacketBySymbol(_packet);
            }

            // Each bar's own symbol-button handler is removed and a form-level one is attached.
            // Clicking C1 opens one picker for the whole group instead of only for that bar.
            this.C1.picSetSymbol.Click -= C1.picSetSymbol_Click;
            this.C1.picSetSymbol.Click += new EventHandler(picSetSymbol_Click);
            
            C2.picSetSymbol.Click -= C2.picSetSymbol_Click;
            // C2 and C3 become text buttons that fire orders on all bars, and C4 and C5 become the
            // pos stepper.
            C2.picSetSymbol.Click += new EventHandler(picSetSymbolAllBuy_Click);
            C2.picSetSymbol.ForeColor = Color.Red;
            C2.picSetSymbol.Image = null;
            C2.picSetSymbol.Width = 40;
            C2.picSetSymbol.Height = 23;
            C2.picSetSymbol.Text = "全買";
            
            C3.picSetSymbol.Click -= C3.picSetSymbol_Click;
            C3.picSetSymbol.Click += new EventHandler(picSetSymbolAllSell_Click);
            C3.picSetSymbol.ForeColor = Color.Green;
            C3.picSetSymbol.Image = null;
            C3.picSetSymbol.Width = 40;
            C3.picSetSymbol.Height = 23;
            C3.picSetSymbol.Text = "全賣";
            
            C4.picSetSymbol.Click -= C4.picSetSymbol_Click;
            C4.picSetSymbol.Click += new EventHandler(picSetSymbolPlus_Click);
            C4.picSetSymbol.ForeColor = Color.Black;
            C4.picSetSymbol.Image = null;
            C4.picSetSymbol.Width = 40;
            C4.picSetSymbol.Height = 23;
            C4.picSetSymbol.Text = "-1↑";

            C5.picSetSymbol.Click -= C5.picSetSymbol_Click;
            C5.picSetSymbol.Click += new EventHandler(picSetSymbolMinus_Click);
            C5.picSetSymbol.ForeColor = Color.Black;
            C5.picSetSymbol.Image = null;
            C5.picSetSymbol.Width = 40;
            C5.picSetSymbol.Height = 23;
            C5.picSetSymbol.Text = "-1↓";

            // Runs before the MDB quantities are applied. A quantity stored there therefore
            // overrides the "LotN" value that SetAllSymbol puts into the same text box.
            SetAllSymbol();

            string mdbSetting = MDBPersonalSetting.GetMDBPersonalSetting(this.Name);
            string[] setRange = null;
            if (mdbSetting != null && mdbSetting != "")
            {
                // The stored value is a comma-separated list of quantities in bar order C1..C5,
                // written by FormClosing. For example, "2,1,1" sets C1 to 2 and C2 and C3 to 1,
                // and leaves C4 and C5 as they are.
                setRange = mdbSetting.Split(new char[] { ',' });
            }

            BRIVATIX.UserControls.OrderBar.MiniTradeBar[] bars = { C1, C2, C3, C4, C5 };
            for (int i = 0; i < bars.Length; i++)
            {
                bars[i].IsShowAccount = true;
                if (setRange != null && setRange.Length > i)
                {
                    bars[i].numberScroll1.txtQty.Text = setRange[i];
                }
            }
        }

        /// <summary>
        /// The dialog receives _packet and may rewrite its fields. If the symbol is empty after the
        /// dialog closes, the bars keep their current contracts.
        /// </summary>
        void picSetSymbol_Click(object sender, EventArgs e)
        {
            new BRIVATIX_Symbol(_packet) { IsShowFlex = false }.ShowDialog();
            if (_packet.Symbol == "")
            {
                return;
            }

            SetAllSymbol();
        }

        /// <summary>
        /// Registers the setting items this form uses. The boolean "由右至左下單" is read by the buy-all
        /// and sell-all handlers. Load passes false for setDefault.
        /// </summary>
        private void SettingInit(bool setDefault)
        {
            this.InitSettingItem("Bool", "由右至左下單", "否", "true", setDefault);

            this.InitSettingItem("Button1", "全同帳號", "執行", "true", setDefault);
        }

        /// <summary>
        /// Sends a buy from every bar that has a non-empty symbol. The index runs 0–4 normally,
        /// which maps to C1..C5. When the reverse setting is on it runs 5–9, which maps to C5..C1,
        /// so only the order of sending changes and not which bars send.
        /// </summary>
        public void picSetSymbolAllBuy_Click(object sender, EventArgs e)
        {
            int startPoint = 0;
            int endPoin = 5;

            if (this.GetSettingItem<bool>("由右至左下單"))
            {
                startPoint = 5;
                endPoin = 10;
            }

            for (int i = startPoint; i < endPoin; i++)
            {
                // An exception from one bar is caught here, so the remaining bars still get their
                // orders.
                try
                {
                    switch (i)
                    {
                        case 0:
                        case 9:
                            if (C1.Packet != null && C1.Packet.Symbol != "")
                                C1.SendOrder(Order.YOrder.SideEnum.買, pos);
                            break;
                        case 1:
                        case 8:
                            if (C2.Packet != null && C2.Packet.Symbol != "")
                                C2.SendOrder(Order.YOrder.SideEnum.買, pos);
                            break;
                        case 2:
                        case 7:
                            if (C3.Packet != null && C3.Packet.Symbol != "")
                                C3.SendOrder(Order.YOrder.SideEnum.買, pos);
                            break;
                        case 3:
                        case 6:
                            if (C4.Packet != null && C4.Packet.Symbol != "")
                                C4.SendOrder(Order.YOrder.SideEnum.買, pos);
                            break;
                        case 4:
                        case 5:
                            if (C5.Packet != null && C5.Packet.Symbol != "")
                                C5.SendOrder(Order.YOrder.SideEnum.買, pos);
                            break;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Works like the buy-all handler with the sell side: the same bar filter, the same order
        /// mapping (C1..C5, or C5..C1 when reversed) and the same shared pos.
        /// </summary>
        public void picSetSymbolAllSell_Click(object sender, EventArgs e)
        {
            int startPoint = 0;
            int endPoin = 5;

            if (this.GetSettingItem<bool>("由右至左下單"))
            {
                startPoint = 5;
                endPoin = 10;
            }

            for (int i = startPoint; i < endPoin; i++)
            {
                try
                {
                    switch (i)
                    {
                        case 0:
                        case 9:
                            if (C1.Packet != null && C1.Packet.Symbol != "")
                                C1.SendOrder(Order.YOrder.SideEnum.賣, pos);
                            break;
                        case 1:
                        case 8:
                            if (C2.Packet != null && C2.Packet.Symbol != "")
                                C2.SendOrder(Order.YOrder.SideEnum.賣, pos);
                            break;
                        case 2:
                        case 7:
                            if (C3.Packet != null && C3.Packet.Symbol != "")
                                C3.SendOrder(Order.YOrder.SideEnum.賣, pos);
                            break;
                        case 3:
                        case 6:
                            if (C4.Packet != null && C4.Packet.Symbol != "")
                                C4.SendOrder(Order.YOrder.SideEnum.賣, pos);
                            break;
                        case 4:
                        case 5:
                            if (C5.Packet != null && C5.Packet.Symbol != "")
                                C5.SendOrder(Order.YOrder.SideEnum.賣, pos);
                            break;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Each click changes pos by one and relabels both stepper buttons. For example, starting
        /// at -1, one click here makes pos 0 and the labels "0↑" and "0↓".
        /// </summary>
        public void picSetSymbolPlus_Click(object sender, EventArgs e)
        {
            pos++;
            C4.picSetSymbol.Text = pos.ToString() + "↑";
            C5.picSetSymbol.Text = pos.ToString() + "↓";
        }

        /// <summary>
        /// Works like the plus handler, stepping the other way. For example, from -1 one click
        /// gives -2, and the labels read "-2↑" and "-2↓".
        /// </summary>
        public void picSetSymbolMinus_Click(object sender, EventArgs e)
        {
            pos--;
            C4.picSetSymbol.Text = pos.ToString() + "↑";
            C5.picSetSymbol.Text = pos.ToString() + "↓";
        }

        /// <summary>
        /// Fills the five bars from _packet. Futures are refused with a message. Any CP other than
        /// 'C' is queried as a put.
        /// </summary>
        private void SetAllSymbol()
        {
            if (_packet.Symbol == "")
                return;

            if (_packet.CP == 'F')
            {
                lib.ShowErrorBox("不支援期貨商品");
                return;
            }

            DataRow[] myData;
            // Calls take strikes at or above the base, sorted ascending. Puts take strikes at or
            // below it, sorted descending. In both cases row 0 is the base strike, or the nearest
            // one in the table, and later rows move further away.
            if (_packet.CP == 'C')
                myData = Global.DsCommodity.Tables[0].Select("[commodity] = '" + _packet.Commodity +
                    "' AND [month] = '" + _packet.MaturityYearMonth + "' AND [strike_price] >= '" +
                    _packet.StrikePrice + "' AND cp='C' ", "strike_price ASC");
            else
                myData = Global.DsCommodity.Tables[0].Select("[commodity] = '" + _packet.Commodity +
                    "' AND [month] = '" + _packet.MaturityYearMonth + "' AND [strike_price] <= '" +
                    _packet.StrikePrice + "' AND cp='P' ", "strike_price DESC");

            if (myData.Length != 0)
            {
                // Caps the number of registered symbols at five, one per bar. With three matching
                // rows, only three are registered.
                int Even = 5;
                if (myData.Length < Even)
                    Even = myData.Length;

                YesClntSym[] yesClntSym = new YesClntSym[Even];
                for (int i = 0; i < Even; i++)
                {
                    // The "commodx" column of each row gives the symbol that is registered with
                    // the push server.
                    yesClntSym[i] = new YesClntSym(1, myData[i]["commodx"].ToString());
                }
                Global.clsPushServer.RegSymL1(10, yesClntSym);
            }

            // s ends up as the first bar's formatted strike and all as the last filled bar's, so
            // together they give the strike range shown in the title.
            string s = "", all = "";

            for (int i = 0; i < 5; i++)
            {
                try
                {
                    // Stops at the first bar with no matching row. Later bars keep whatever symbol
                    // they already had.
                    if (myData.Length <= i)
                        break;

                        // This local packet hides the field. The "this._packet" references below
                        // still read the base symbol, while the bare name is the new contract for
                        // bar i.
                        TMessagePacket _packet = new TMessagePacket();
                        // Rebuilds a full symbol from the base commodity, month and CP together
                        // with this row's strike, then fills the packet from that symbol.
                        _packet.Symbol = lib.MonthEncode(this._packet.Commodity, this._packet.MaturityYearMonth,
                                myData[i]["strike_price"].ToString(), this._packet.CP);

                        lib.FillPacketBySymbol(_packet);

                        all = _packet.StrikePriceFormat;

                        switch (i)
                        {
                            case 0:
                                this.C1.SetSymbol(_packet);

                                // A saved lot for this bar index overrides the bar's quantity only
                                // when it is non-empty.
                                if (this.GetSettingItem<string>("Lot0") != "")
                                    this.C1.numberScroll1.txtQty.Text = this.GetSettingItem<string>("Lot0");

                                this.C1.UcGroupAccount.SetAccount(
                                    this.GetSettingItem<string>("Group0"),
                                    this.GetSettingItem<string>("Account0"),
                                    this.GetSettingItem<string>("SalesID0"));
                                // Called with null arguments after SetAccount, so the bar goes
                                // through its account-committed handling as if the user had picked
                                // the account.
                                this.C1.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

                                // Called directly after the symbol and account change, so the bar
                                // redoes its resize handling without waiting for a real resize.
                                this.C1.BRIVATIX7205_Resize(null, null);
                                s = _packet.StrikePriceFormat;
                                break;
                            case 1:
                                C2.SetSymbol(_packet);

                                if (this.GetSettingItem<string>("Lot1") != "")
                                    C2.numberScroll1.txtQty.Text = this.GetSettingItem<string>("Lot1");

                                C2.UcGroupAccount.SetAccount(
                                    this.GetSettingItem<string>("Group1"),
                                    this.GetSettingItem<string>("Account1"),
                                    this.GetSettingItem<string>("SalesID1"));
                                C2.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

                                C2.BRIVATIX7205_Resize(null, null);
                                break;
                            case 2:
                                C3.SetSymbol(_packet);

                                if (this.GetSettingItem<string>("Lot2") != "")
                                    C3.numberScroll1.txtQty.Text = this.GetSettingItem<string>("Lot2");

                                C3.UcGroupAccount.SetAccount(
                                    this.GetSettingItem<string>("Group2"),
                                    this.GetSettingItem<string>("Account2"),
                                    this.GetSettingItem<string>("SalesID2"));
                                C3.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

                                C3.BRIVATIX7205_Resize(null, null);
                                break;
                            case 3:
                                C4.SetSymbol(_packet);

                                if (this.GetSettingItem<string>("Lot3") != "")
                                    C4.numberScroll1.txtQty.Text = this.GetSettingItem<string>("Lot3");

                                C4.UcGroupAccount.SetAccount(
                                    this.GetSettingItem<string>("Group3"),
                                    this.GetSettingItem<string>("Account3"),
                                    this.GetSettingItem<string>("SalesID3"));
                                C4.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

                                C4.BRIVATIX7205_Resize(null, null);
                                break;
                            case 4:
                                C5.SetSymbol(_packet);

                                if (this.GetSettingItem<string>("Lot4") != "")
                                    C5.numberScroll1.txtQty.Text = this.GetSettingItem<string>("Lot4");

                                C5.UcGroupAccount.SetAccount(
                                    this.GetSettingItem<string>("Group4"),
                                    this.GetSettingItem<string>("Account4"),
                                    this.GetSettingItem<string>("SalesID4"));
                                C5.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

                                C5.BRIVATIX7205_Resize(null, null);
                                break;
                        }
                }
                catch { }
            }

            // Keeps only the text before the first '-', so repeated calls replace the old symbol
            // suffix instead of stacking new ones. For example, with first strike 100 and last 140
            // the title ends "【100→140】" followed by the CP letter.
            string[] Text = this.Text.Split(new char[] { '-' });
            this.Text = Text[0] + "-" + this._packet.Commodity + "-" + this._packet.MaturityYearMonth + "【" + s + "→" + all + "】" + this._packet.CP;
        }

        /// <summary>
        /// Removes every handler of the event called name from c. The event is looked up on the
        /// static type T. The name must match a delegate field holding at least one handler,
        /// because the loop walks the returned array directly.
        /// </summary>
        private static void RemoveEvent<T>(T c, string name)
        {
            foreach (var eh in GetObjectEventList(c, name))
            {
                typeof(T).GetEvent(name).RemoveEventHandler(c, eh);
            }
        }

        /// <summary>
        /// Reads the field whose name matches the event, whether static or instance, public or not.
        /// It returns the handlers in that field's invocation list. It returns null when no such
        /// field exists or the field holds no delegate.
        /// </summary>
        public static Delegate[] GetObjectEventList(object p_Object, string p_EventName)
        {
            System.Reflection.FieldInfo fi = p_Object.GetType().GetField(p_EventName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

            if (fi == null) return null;

            object o = fi.GetValue(p_Object);

            if (o != null && o is Delegate)
            {
                Delegate ed = (Delegate)o;

                return (Delegate[])ed.GetInvocationList();
            }

            return null;
        }       

        /// <summary>
        /// Takes the packet as the new base symbol and closes f. SetAllSymbol is not called here,
        /// so the bars do not change.
        /// </summary>
        void cs_ChangeSymbolEven(TMessagePacket packet)
        {           
            _packet = packet;
            f.Close();
        }

        /// <summary>
        /// Copies C1's group, account and sales ID to C2–C5. It runs each bar's commit handler so
        /// they all update as if chosen by hand, then closes fs.
        /// </summary>
        public override void TitleBarButton_Button1()
        {
            C2.UcGroupAccount.SetAccount(
                this.C1.UcGroupAccount.Group,
                this.C1.UcGroupAccount.Account,
                this.C1.UcGroupAccount.SalesID);
            C2.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            C3.UcGroupAccount.SetAccount(
                this.C1.UcGroupAccount.Group,
                this.C1.UcGroupAccount.Account,
                this.C1.UcGroupAccount.SalesID);
            C3.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            C4.UcGroupAccount.SetAccount(
                this.C1.UcGroupAccount.Group,
                this.C1.UcGroupAccount.Account,
                this.C1.UcGroupAccount.SalesID);
            C4.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            C5.UcGroupAccount.SetAccount(
                this.C1.UcGroupAccount.Group,
                this.C1.UcGroupAccount.Account,
                this.C1.UcGroupAccount.SalesID);
            C5.UcGroupAccount.combo_Actno_SelectionChangeCommitted(null, null);

            this.fs.Close();
        }
       
        private void BRIVATIX7225_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The symbol is saved so that Load can rebuild the whole group from it.
            SetSettingItem("string", "Symbol", _packet.Symbol, "false");

            string mdbSetting = "";
            // Each bar's values are stored under keys with its index 0–4. SetAllSymbol reads them
            // back as "Lot0".."Lot4", "Group0" and so on, in the same bar order. A failure on one
            // bar is caught, so the other bars are still saved.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    switch (i)
                    {
                        case 0:
                            SetSettingItem("string", "Lot" + i, this.C1.numberScroll1.txtQty.Text, "false");
                            SetSettingItem("string", "Group" + i, this.C1.UcGroupAccount.Group, "false");
                            SetSettingItem("string", "Account" + i, this.C1.UcGroupAccount.Account, "false");
                            SetSettingItem("string", "SalesID" + i, this.C1.UcGroupAccount.SalesID, "false");

                            mdbSetting += this.C1.numberScroll1.txtQty.Text + ",";
                            break;
                        case 1:
                            SetSettingItem("string", "Lot" + i, C2.numberScroll1.txtQty.Text, "false");
                            SetSettingItem("string", "Group" + i, C2.UcGroupAccount.Group, "false");
                            SetSettingItem("string", "Account" + i, C2.UcGroupAccount.Account, "false");
                            SetSettingItem("string", "SalesID" + i, C2.UcGroupAccount.SalesID, "false");

                            mdbSetting += C2.numberScroll1.txtQty.Text + ",";
                            break;
                        case 2:
                            SetSettingItem("string", "Lot" + i, C3.numberScroll1.txtQty.Text, "false");
                            SetSettingItem("string", "Group" + i, C3.UcGroupAccount.Group, "false");
                            SetSettingItem("string", "Account" + i, C3.UcGroupAccount.Account, "false");
                            SetSettingItem("string", "SalesID" + i, C3.UcGroupAccount.SalesID, "false");

                            mdbSetting += C3.numberScroll1.txtQty.Text + ",";
                            break;
                        case 3:
                            SetSettingItem("string", "Lot" + i, C4.numberScroll1.txtQty.Text, "false");
                            SetSettingItem("string", "Group" + i, C4.UcGroupAccount.Group, "false");
                            SetSettingItem("string", "Account" + i, C4.UcGroupAccount.Account, "false");
                            SetSettingItem("string", "SalesID" + i, C4.UcGroupAccount.SalesID, "false");

                            mdbSetting += C4.numberScroll1.txtQty.Text + ",";
                            break;
                        case 4:
                            SetSettingItem("string", "Lot" + i, C5.numberScroll1.txtQty.Text, "false");
                            SetSettingItem("string", "Group" + i, C5.UcGroupAccount.Group, "false");
                            SetSettingItem("string", "Account" + i, C5.UcGroupAccount.Account, "false");
                            SetSettingItem("string", "SalesID" + i, C5.UcGroupAccount.SalesID, "false");

                            mdbSetting += C5.numberScroll1.txtQty.Text + ",";
                            break;
                    }
                }
                catch { }
            }

            // The trailing comma is trimmed, and the list is stored under this window's numbered
            // Name. A restored window with the same name reads the quantities back in Load.
            MDBPersonalSetting.SetMDBPersonalSetting(this.Name, mdbSetting.TrimEnd(new char[] { ',' }));
        }

        /// <summary>
        /// Passes the click on to the base form's handler for the top-right button, with a null
        /// argument.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            btn右上小框按鈕1_Click(null);
        }
    }
}
