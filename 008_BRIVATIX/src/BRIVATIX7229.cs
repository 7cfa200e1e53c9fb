using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// [7229] 簡易造市: market making on the contracts of the chosen commodities, one
    /// BRIVATIX7229CommodityControl per commodity. The controls decide the quotes; this form
    /// keeps the common limits and stop checks, sends their quote orders and cancels for the
    /// chosen account, feeds them market prices and fills, and drives them with a timer.
    /// </summary>
    public partial class BRIVATIX7229 : TBrivatixForm
    {
        /// <summary>Set by a control when a row was stopped; the timer then plays the error sound once.</summary>
        public static bool s_nRequireToPlayErrorSound = false;
        /// <summary>While set, stopping rows sends no cancel (the cancel was already sent).</summary>
        public static bool m_sSkipCancelOrderCommand = false;
        /// <summary>DDE topic (the Excel workbook) the controls link core prices to.</summary>
        public static string s_strDDEFilePath = "";

        /// <summary>
        /// Upper-cased, trimmed and distinct codes from the commodity box, in the order typed;
        /// m_strCommodityNames holds the display names at the same indexes.
        /// </summary>
        public string[] m_strCommoditys = new string[0];
        public string[] m_strCommodityNames = new string[0];
        /// <summary>
        /// Symbols already registered for level-1 quotes. It is never cleared, so a rebuild
        /// registers only new symbols, and dropping a commodity does not unregister its symbols.
        /// </summary>
        private List<string> subscribed = new List<string>();

        public BRIVATIX7229()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
        }

        /// <summary>今日淨總成交上限(含委託): the limit of open position plus working quotes over all contracts.</summary>
        public int TotalLimit
        {
            // The Validating handler keeps the saved value a non-negative integer.
            get { return lib.ConvertSafe<int>(m_tbTotalLimit.Text); }
        }

        #region 設定與記錄
        public void writeLog(string strTag, string strLogMessage)
        {
            Logger.TraceLog("[7229造市]" + strTag, strLogMessage);
        }

        public string getSettings(string strKey, string strDefValue)
        {
            // A key never saved yields the caller's default.
            if (!CheckSettingItemExist(strKey)) return strDefValue;
            return GetSettingItem<string>(strKey);
        }

        public void setSettings(string strKey, string strValue)
        {
            SetSettingItem("string", strKey, strValue, "false");
        }
        #endregion

        private void BRIVATIX7229_Load(object sender, EventArgs e)
        {
            LoadFormSetting();
            m_tbCommoditys.Text = getSettings("Commoditys", "");
            m_tbTotalLimit.Text = getSettings("TotalLimit", "0");
            // Flags are saved with bool.ToString(), which gives "True" or "False", so only "True"
            // turns a check on.
            m_cbStopCheck1.Checked = getSettings("StopCheck1", "True") == "True";
            m_cbStopCheck2.Checked = getSettings("StopCheck2", "True") == "True";
            m_cbStopCheck3.Checked = getSettings("StopCheck3", "True") == "True";
            m_udDiffLimit1.Value = lib.ConvertSafe<decimal>(getSettings("DiffLimit1", "10"));
            m_udDiffLimit2.Value = lib.ConvertSafe<decimal>(getSettings("DiffLimit2", "10"));
            m_tbDDEFilePath.Text = getSettings("DDEFilePath", "");
            // FormClosing removes this handler again; the controls built next receive fills
            // through it.
            OIReport.GotTrade_7205 += new Global.EventHandlerArg2(this.Trade_ItemChanged);
            BuildCommodityControls();
            timer1.Start();
        }

        /// <summary>One control per commodity of the list, with quotes subscribed for its contracts.</summary>
        private void BuildCommodityControls()
        {
            // Old controls are set inactive before they leave the panel, as Cancel All does for
            // running ones.
            foreach (Control ctrl in flowLayoutPanel1.Controls)
            {
                if (ctrl is BRIVATIX7229CommodityControl) ((BRIVATIX7229CommodityControl)ctrl).setActive(false);
            }
            flowLayoutPanel1.Controls.Clear();

            List<string> coms = new List<string>();
            foreach (string s in m_tbCommoditys.Text.Split(','))
            {
                // Empty pieces and repeats are skipped, so "tx, TX ,," gives the single code "TX".
                if (s.Trim() != "" && !coms.Contains(s.Trim().ToUpper())) coms.Add(s.Trim().ToUpper());
            }
            m_strCommoditys = coms.ToArray();
            m_strCommodityNames = new string[m_strCommoditys.Length];
            for (int i = 0; i < m_strCommoditys.Length; i++)
            {
                DataRow dr = Global.DtCommodityDistinct.Rows.Find(m_strCommoditys[i]);
                // A code missing from DtCommodityDistinct shows the code itself as its name.
                m_strCommodityNames[i] = dr != null ? dr["Display"].ToString() : m_strCommoditys[i];
            }

            List<YesClntSym> symbols = new List<YesClntSym>();
            foreach (string com in m_strCommoditys)
            {
                BRIVATIX7229CommodityControl ctrl = new BRIVATIX7229CommodityControl(this, com);
                ctrl.onNewOrder += new BRIVATIX7229CommodityControl.BRIVATIX7229CommodityControl_newOrder(this.NewQuote);
                ctrl.onCancelOrder += new BRIVATIX7229CommodityControl.BRIVATIX7229CommodityControl_cancelOrder(this.CancelQuote);
                ctrl.onStopPricing += new BRIVATIX7229CommodityControl.BRIVATIX7229CommodityControl_stopPricing(this.StopPricing);
                flowLayoutPanel1.Controls.Add(ctrl);
                foreach (BRIVATIX7229CommodityControl.TContractInfo c in ctrl.m_pContractInfoList)
                {
                    // A symbol shared by several controls, or kept across a rebuild, is registered
                    // once.
                    if (!subscribed.Contains(c.Symbol))
                    {
                        subscribed.Add(c.Symbol);
                        symbols.Add(new YesClntSym(1, c.Symbol));
                    }
                }
            }
            if (symbols.Count > 0) Global.clsPushServer.RegSymL1(10, symbols.ToArray());
        }

        private void m_btnApply_Click(object sender, EventArgs e)
        {
            setSettings("Commoditys", m_tbCommoditys.Text.Trim());
            BuildCommodityControls();
        }

        /// <summary>Feeds market prices to every contract and lets each control do its round.</summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            foreach (Control ctrl in flowLayoutPanel1.Controls)
            {
                BRIVATIX7229CommodityControl cc = ctrl as BRIVATIX7229CommodityControl;
                if (cc == null) continue;
                foreach (BRIVATIX7229CommodityControl.TContractInfo c in cc.m_pContractInfoList)
                {
                    // Prices are refreshed before onTimer, so each control's round sees this
                    // tick's quotes.
                    c.dMarketPrice = lib.ConvertSafe<double>(lib.GetQuotePrice("成交價", c.Symbol));
                    c.dMarketBid = lib.ConvertSafe<double>(lib.GetQuotePrice("買1", c.Symbol));
                    c.dMarketAsk = lib.ConvertSafe<double>(lib.GetQuotePrice("賣1", c.Symbol));
                }
                cc.onTimer();
            }
            // Several rows may stop during one tick, but the flag is cleared here, so the sound
            // plays once per tick.
            if (s_nRequireToPlayErrorSound)
            {
                s_nRequireToPlayErrorSound = false;
                new Sound().PlaySoundFile("Fail.wav");
            }
        }

        /// <summary>A fill of the account on a contract moves its position and tells its control.</summary>
        private void Trade_ItemChanged(DataRow DrTrade)
        {
            // BeginInvoke needs a window handle. Fills of accounts other than the chosen one are
            // ignored.
            if (IsDisposed || !IsHandleCreated) return;
            if (DrTrade["acno"].ToString() != UcGroupAccount.Account) return;
            BeginInvoke((MethodInvoker)delegate
            {
                string sym = DrTrade["Sym"].ToString();
                int qty = lib.ConvertSafe<int>(DrTrade["trade_qty"]);
                // Only "B" adds to the position. Any other side, including a table without a "bs"
                // column, subtracts.
                string bs = DrTrade.Table.Columns.Contains("bs") ? DrTrade["bs"].ToString() : "";
                // trade_price is used when the table has it; otherwise price is used.
                double price = lib.ConvertSafe<double>(DrTrade.Table.Columns.Contains("trade_price") ? DrTrade["trade_price"] : DrTrade["price"]);
                foreach (Control ctrl in flowLayoutPanel1.Controls)
                {
                    BRIVATIX7229CommodityControl cc = ctrl as BRIVATIX7229CommodityControl;
                    if (cc == null) continue;
                    foreach (BRIVATIX7229CommodityControl.TContractInfo c in cc.m_pContractInfoList)
                    {
                        // Every contract with this symbol, in every control, takes the fill.
                        if (c.Symbol != sym) continue;
                        c.iOI += bs == "B" ? qty : -qty;
                        c.onTraded(price, bs);
                    }
                }
            });
        }

        #region 委託
        /// <summary>Sends a two-sided quote (bid and ask, qty each) for the account; returns its network id.</summary>
        private string NewQuote(string strSymbol, double dBid, double dAsk, int iQty)
        {
            // With no account chosen, nothing is sent and the control gets "" instead of an id.
            if (UcGroupAccount.Account == "")
            {
                writeLog("ORDER", "未選擇帳號，不送出" + strSymbol);
                return "";
            }
            TMessagePacket p = new TMessagePacket();
            p.Symbol = strSymbol;

            YOrder order = new YOrder();
            order.UpdtFlag = YOrder.UpdtFlagEnum.新增;
            // CP 'F' makes a futures quote with strike "0". Any other CP makes an options quote
            // with the packet's strike.
            order.TradeKind = p.CP == 'F' ? YOrder.TradeKindEnum.期貨報價 : YOrder.TradeKindEnum.選擇權報價;
            order.TmInForce = YOrder.TmInForceEnum.QUO;
            order.OrderKind = YOrder.OrderKindEnum.自動新平倉;
            order.Limit = YOrder.LimitEnum.限價;
            order.Symbol = order.Symbol2 = p.Symbol;
            order.Commodity = p.Commodity;
            order.MaturityYearMonth = order.MaturityYearMonth2 = p.MaturityYearMonth;
            order.StrikePrice = order.StrikePrice2 = p.CP == 'F' ? "0" : p.StrikePrice.ToString();
            order.CP = order.CP2 = p.CP;
            order.Side = YOrder.SideEnum.買;
            order.Price = dBid.ToString();
            order.Side2 = YOrder.SideEnum.賣;
            order.Price2 = dAsk.ToString();
            order.Limit2 = order.Limit;
            // The cast needs 0–65535. For example, 70000 would be sent as 4464.
            order.OrdQty = order.OrdQty2 = (ushort)iQty;
            order.Account = UcGroupAccount.Account;
            order.SalesID = UcGroupAccount.SalesID;
            order.Broker = UcGroupAccount.Broker;
            // The id is set before OrderNewRecord so the record carries it. WriteNetworkId runs
            // after the send.
            order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
            BRIVATIXOrderLib.OrderNewRecord(ref order);
            order.SendOrder();
            BRIVATIXOrderLib.WriteNetworkId();
            writeLog("ORDER", "報價 " + strSymbol + " " + dBid + "/" + dAsk + " x" + iQty + " ID:" + order.ClOrdID);
            return order.ClOrdID;
        }

        /// <summary>Cancels the account's working quotes on the symbol.</summary>
        private void CancelQuote(string strSymbol)
        {
            if (UcGroupAccount.Account == "") return;
            // Single quotes are doubled for the DataTable filter syntax. Only working quotes
            // (comm_type P or Q, status 委託, 部份成交 or 減量) are cancelled.
            DataRow[] rows = Global.OrderTable.Select("Sym='" + strSymbol.Replace("'", "''") + "' AND acno='" + UcGroupAccount.Account.Replace("'", "''")
                + "' AND (comm_type='P' OR comm_type='Q') AND (status='委託' OR status='部份成交' OR status='減量')");
            foreach (DataRow dr in rows)
            {
                YOrder order = new YOrder();
                order.UpdtFlag = YOrder.UpdtFlagEnum.刪單;
                order.Account = dr["acno"].ToString();
                order.SalesID = dr["sales_id"] != DBNull.Value ? dr["sales_id"].ToString() : null;
                order.OrderNo = dr["order_no"].ToString();
                order.SecondaryOrderNo = dr["secondary_orderid"].ToString();
                BRIVATIXOrderLib.GetYOrderFromDtOrder(ref order);
                // Each cancel takes its own network id. WriteNetworkId runs once after the loop,
                // and only if a cancel was sent.
                order.ClOrdID = BRIVATIXOrderLib.GetNetworkId();
                order.SendOrder();
                writeLog("ORDER", "取消報價 " + strSymbol + " " + order.OrderNo);
            }
            if (rows.Length > 0) BRIVATIXOrderLib.WriteNetworkId();
        }

        /// <summary>A control asks to stop all pricing: every group is stopped and its quotes cancelled.</summary>
        private void StopPricing()
        {
            m_btnCancelAll.PerformClick();
        }
        #endregion

        #region 畫面事件
        private void m_btnCancelAll_Click(object sender, EventArgs e)
        {
            writeLog("FORM", "全部取消");
            foreach (Control ctrl in flowLayoutPanel1.Controls)
            {
                if (ctrl is BRIVATIX7229CommodityControl) ((BRIVATIX7229CommodityControl)ctrl).setActive(false);
            }
        }

        private void m_tbTotalLimit_Validating(object sender, CancelEventArgs e)
        {
            int value;
            // Text that is not an integer, or a negative value, puts back the saved limit and
            // keeps the focus in the box.
            if (!int.TryParse(m_tbTotalLimit.Text.Trim(), out value) || value < 0)
            {
                m_tbTotalLimit.Text = getSettings("TotalLimit", "0");
                e.Cancel = true;
                return;
            }
            setSettings("TotalLimit", value.ToString());
        }

        private void m_cbStopCheck_CheckedChanged(object sender, EventArgs e)
        {
            // One handler serves all three boxes, so all three are saved on any change.
            setSettings("StopCheck1", m_cbStopCheck1.Checked.ToString());
            setSettings("StopCheck2", m_cbStopCheck2.Checked.ToString());
            setSettings("StopCheck3", m_cbStopCheck3.Checked.ToString());
        }

        private void m_udDiffLimit_ValueChanged(object sender, EventArgs e)
        {
            setSettings("DiffLimit1", m_udDiffLimit1.Value.ToString());
            setSettings("DiffLimit2", m_udDiffLimit2.Value.ToString());
        }

        private void m_cbDDE_CheckedChanged(object sender, EventArgs e)
        {
            if (m_cbDDE.Checked)
            {
                // Unchecking the box here raises this handler again, and that pass disconnects DDE
                // on every control.
                if (m_tbDDEFilePath.Text.Trim() == "")
                {
                    MessageBox.Show("請輸入DDE來源(Excel檔名)", "DDE連動核心價格", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_cbDDE.Checked = false;
                    return;
                }
                // Static, so every control reads the same DDE topic.
                s_strDDEFilePath = m_tbDDEFilePath.Text.Trim();
                setSettings("DDEFilePath", s_strDDEFilePath);
            }
            else
            {
                foreach (Control ctrl in flowLayoutPanel1.Controls)
                {
                    if (ctrl is BRIVATIX7229CommodityControl) ((BRIVATIX7229CommodityControl)ctrl).disconnectDDE();
                }
            }
        }

        private void BRIVATIX7229_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer and the fill handler stop first, so no tick or fill reaches the controls
            // while they are being stopped.
            timer1.Stop();
            OIReport.GotTrade_7205 -= new Global.EventHandlerArg2(this.Trade_ItemChanged);
            m_btnCancelAll_Click(m_btnCancelAll, EventArgs.Empty);
            foreach (Control ctrl in flowLayoutPanel1.Controls)
            {
                if (ctrl is BRIVATIX7229CommodityControl) ((BRIVATIX7229CommodityControl)ctrl).disconnectDDE();
            }
        }
        #endregion
    }
}
