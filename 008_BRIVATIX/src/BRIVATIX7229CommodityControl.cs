/*
 * Shows one commodity group's contracts as rows of a quote grid and turns each row's core price
 * into a two-sided quote that is sent for that contract when the row is due. Each row's Tag holds
 * a TContractInfo with its live state (market prices, net traded lots, timing fields, DDE link,
 * order ids), while the grid cells hold the editable parameters. The core price comes either from
 * manual entry, where row 0 is typed and later rows add MonthGap ticks to it, or from a per-row
 * DDE link. Each onTimer call refreshes the grid, keeps DDE links alive, checks price,
 * per-contract, group and overall limits, and raises onNewOrder for a due row. Ticking the Active
 * column starts a row and clearing it raises onCancelOrder, while parameters, Span and OI are
 * saved as comma-separated per-row lists under keys prefixed with the group code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NDde.Client;

namespace BRIVATIX
{
    public partial class BRIVATIX7229CommodityControl : UserControl
    {
        /// <summary>
        /// Owning form. It supplies the logger, the settings store, the group name lists, the DDE
        /// availability box, the overall limit, the market-check options and the flow panel holding
        /// every group control, which onTimer walks for the overall limit.
        /// </summary>
        BRIVATIX7229 m_pParent;
        /// <summary>
        /// One entry per grid row, in row order, filled by the constructor. The same objects sit in
        /// each row's Tag, and that Tag is what the rest of this class reads.
        /// </summary>
        public List<TContractInfo> m_pContractInfoList = new List<TContractInfo>();
        /// <summary>
        /// Group code. It prefixes every settings key and log tag, so two controls built with the
        /// same code would read and write the same stored parameters.
        /// </summary>
        string m_strCommodity;
        /// <summary>
        /// Set by setActive after it has already raised one cancel per active row. While it is set,
        /// the Active handler that runs as each box is cleared does not raise a second cancel.
        /// setActive resets it to false at its end.
        /// </summary>
        bool m_nSkipCancelOrderCommand;
        /// <summary>
        /// Cell value captured when an edit begins.
        /// </summary>
        object m_pEditOldValue;

        /// <summary>
        /// Group limit on net lots plus pending quotes, checked in onTimer. It holds the last value
        /// that parsed, so a bad entry in the text box falls back to it.
        /// </summary>
        int m_iTotalLimit = 500;

        #region 核心邏輯物件
        /// <summary>
        /// Runtime state for one contract row. The grid cells hold the editable quote parameters.
        /// This object holds what arrives from outside (market prices, net traded lots, DDE price
        /// and errors) and the timing fields onTimer uses to decide when to quote.
        /// </summary>
        public class TContractInfo
        {
            /// <summary>
            /// The row must already belong to the grid. The owning control is reached as the grid's
            /// parent (the group box) and then its parent, and the cast fails if that chain changes
            /// in the designer.
            /// </summary>
            public TContractInfo(string strSymbol, DataGridViewRow pRow)
            {
                m_strSymbol = strSymbol;
                m_pRow = pRow;
                m_pCommodityControl = (BRIVATIX7229CommodityControl)m_pRow.DataGridView.Parent.Parent;
            }

            /// <summary>
            /// Prefixes the tag with the contract symbol. The owner then adds the group code,
            /// giving tags of the form group_symbol_TRADE.
            /// </summary>
            private void writeLog(string strTag, string strLogMessage)
            {
                m_pCommodityControl.writeLog(m_strSymbol + "_" + strTag, strLogMessage);
            }

            #region Private Member Values
            /// <summary>
            /// 合約名稱
            /// </summary>
            private string m_strSymbol;
            public string Symbol { get { return m_strSymbol; } }
            /// <summary>
            /// 群組名稱
            /// </summary>
            public string strCommodity;
            /// <summary>
            /// 年月
            /// </summary>
            public string strSettlementYearMonth;

            private DataGridViewRow m_pRow;
            public DataGridViewRow Row { get { return m_pRow; } }
            /// <summary>
            /// Owning control, reached through the row's grid. onTraded uses it for logging and to
            /// find the auto-offset controls by name.
            /// </summary>
            BRIVATIX7229CommodityControl m_pCommodityControl;
            #endregion

            #region Public Member Values
            /// <summary>
            /// 群組第一個合約物件
            /// </summary>
            public TContractInfo pFirstContract;
            /// <summary>
            /// 成交價格
            /// </summary>
            public double dPrice;
            /// <summary>
            /// 市場價格
            /// </summary>
            public double dMarketPrice;
            /// <summary>
            /// 市場買方價格
            /// </summary>
            public double dMarketBid;
            /// <summary>
            /// 市場賣方價格
            /// </summary>
            public double dMarketAsk;
            /// <summary>
            /// 今日淨成交口數
            /// </summary>
            public int iOI;
            /// <summary>
            /// 區域
            /// </summary>
            public int regional = 1;
            /// <summary>
            /// 下次自動送單時間
            /// </summary>
            public DateTime tNextPrice = DateTime.Now; // 允許開啟即自動送單
            /// <summary>
            /// 上次自動送單時間
            /// </summary>
            public DateTime tLastPrice = DateTime.MinValue;

            /// <summary>
            /// DDE錯誤
            /// </summary>
            public string strDDEError = "";
            /// <summary>
            /// DDE價格
            /// </summary>
            public double dDDEPrice;
            /// <summary>
            /// 是否重新連結DDE
            /// </summary>
            public bool nReActive;
            /// <summary>
            /// 下次重新連結時間
            /// </summary>
            public DateTime tNextReActive;
            /// <summary>
            /// 下次發送DDE請求的時間
            /// </summary>
            public DateTime tNextDDERequest = DateTime.Now;
            /// <summary>
            /// DDE發送請求失敗次數
            /// </summary>
            public int iDDERequestFailTimes;

            /// <summary>
            /// 累計自動下單時間
            /// </summary>
            public TimeSpan pTimeSpan;
            /// <summary>
            /// 今日開始自動下單時刻，MinValue表示不計
            /// </summary>
            public DateTime tActive;

            /// <summary>
            /// DDEClient物件
            /// </summary>
            public DdeClient client;
            /// <summary>
            /// DDE連結鍵值
            /// </summary>
            public string m_strReference = "";

            /// <summary>
            /// 紀錄本次群組中此合約的下單交易序號
            /// </summary>
            public string strNetworkId;
            /// <summary>
            /// Older order ids. Each new order shifts strNetworkId into strNetworkId2. For two
            /// particular trader ids the chain continues down to strNetworkId6, so up to six ids
            /// are kept; for other ids only the previous one is kept.
            /// </summary>
            public string strNetworkId2;
            public string strNetworkId3;
            public string strNetworkId4;
            public string strNetworkId5;
            public string strNetworkId6;
            #endregion

            /// <summary>
            /// Called with a fill price and a side code. For an active row with auto offset on,
            /// Offset is moved by the auto-offset value against the side that traded, and Bid/Ask
            /// are rebuilt. Every active row is then made due at once. An inactive row is only
            /// logged with the Active values it compared.
            /// </summary>
            public void onTraded(double dPrice, string strSide)
            {
                writeLog("TRADE", "onTraded price=" + dPrice + ", side=" + strSide);

                // Stored before the Active check, so the last fill price is kept even for a
                // stopped row. Activating a row clears it to 0 again.
                this.dPrice = dPrice;

                // Compares the cell value by reference with the column's TrueValue object, the
                // same object this class writes when a row is started.
                if (m_pRow.Cells["Active"].Value == ((DataGridViewCheckBoxCell)m_pRow.Cells["Active"]).TrueValue)
                {
                    // The auto-offset controls are looked up by name through the group box and
                    // then the panel. If the group box, panel or check box is not found, or auto
                    // offset is off, the offset step is skipped, while the timing reset below
                    // still runs.
                    Control[] ctrls = m_pCommodityControl.Controls.Find("groupBox1", false);
                    if (ctrls.Length == 1)
                    {
                        ctrls = ((GroupBox)ctrls[0]).Controls.Find("panel1", false);
                        if (ctrls.Length == 1)
                        {
                            Panel panel1 = (Panel)ctrls[0];
                            ctrls = panel1.Controls.Find("m_cbAutoOffset", false);
                            if (ctrls.Length == 1 && ((CheckBox)ctrls[0]).Checked)
                            {
                                int iOffset = 0;
                                ctrls = panel1.Controls.Find("m_tbAutoOffsetValue", false);
                                if (ctrls.Length == 1)
                                {
                                    // int.Parse throws on non-numeric text. The Leave handler
                                    // restores the saved value when an entry does not parse, and
                                    // the box is disabled while auto offset is on.
                                    iOffset = int.Parse(((TextBox)ctrls[0]).Text);
                                }
                                ctrls = panel1.Controls.Find("m_rbHuman", false);
                                if (ctrls.Length == 1)
                                {
                                    bool isHumanMode = ((RadioButton)ctrls[0]).Checked;
                                }

                                // Invoke runs the cell updates on the thread that owns the grid
                                // and waits for them, so this block works whichever thread calls
                                // onTraded. The cells are read back as int and double, so Offset,
                                // Diff, Bid, Ask, Price and PriceGap must hold those types here.
                                m_pRow.DataGridView.Invoke(new MethodInvoker(() =>
                                    {
                                        int iOldOffset = (int)m_pRow.Cells["Offset"].Value;
                                        // A fill at or below the Bid, or a side of "B", lowers
                                        // Offset. Otherwise a fill at or above the Ask, or a side
                                        // of "S", raises it. Example: Offset 0, auto value 5 and a
                                        // buy at the Bid give Offset -5, which moves both quotes
                                        // down 5 ticks. A fill strictly between Bid and Ask with
                                        // any other side code leaves Offset unchanged.
                                        if (dPrice <= (double)m_pRow.Cells["Bid"].Value || strSide == "B")
                                        {
                                            m_pRow.Cells["Offset"].Value = ((int)m_pRow.Cells["Offset"].Value - iOffset);
                                        }
                                        else if(dPrice >= (double)m_pRow.Cells["Ask"].Value || strSide == "S")
                                        {
                                            m_pRow.Cells["Offset"].Value = ((int)m_pRow.Cells["Offset"].Value + iOffset);
                                        }
                                        writeLog("TRADE", "買賣偏移" + iOffset + " " + iOldOffset + " --> " + (int)m_pRow.Cells["Offset"].Value);

                                        // A core price of 0 means no quote is set, so Bid and Ask
                                        // are left as they are.
                                        double dCorePrice = (double)m_pRow.Cells["Price"].Value;
                                        if (dCorePrice != 0)
                                        {
                                            double tickPrice = Formula.getTickPrice(m_strSymbol, dCorePrice);
                                            if (tickPrice != (double)m_pRow.Cells["PriceGap"].Value)
                                            {
                                                double dOldPriceGap = (double)m_pRow.Cells["PriceGap"].Value;
                                                m_pRow.Cells["PriceGap"].Value = tickPrice;
                                                writeLog("TRADE", "調整跳動價" + dOldPriceGap + " --> " + (double)m_pRow.Cells["PriceGap"].Value);
                                            }
                                            // Bid = core - tick*(Diff - Offset) and Ask = core +
                                            // tick*(Diff + Offset). Diff sets the half-width in
                                            // ticks and Offset shifts both sides together.
                                            // Example: core 100, tick 0.5, Diff 2 and Offset -5
                                            // give Bid 100 - 0.5*7 = 96.5 and Ask 100 + 0.5*(-3) =
                                            // 98.5.
                                            m_pRow.Cells["Bid"].Value = dCorePrice - tickPrice * ((int)m_pRow.Cells["Diff"].Value - (int)m_pRow.Cells["Offset"].Value);
                                            m_pRow.Cells["Ask"].Value = dCorePrice + tickPrice * ((int)m_pRow.Cells["Diff"].Value + (int)m_pRow.Cells["Offset"].Value);
                                            writeLog("TRADE", "調整買賣價" + (double)m_pRow.Cells["Bid"].Value + ", " + (double)m_pRow.Cells["Ask"].Value);
                                        }
                                    }));
                            }
                        }
                    }
                    // Pulls a future due time back to now; the MaxValue set after the last send
                    // counts as future. Clearing tLastPrice also lifts the 1-second spacing check
                    // in onTimer, so the next call requotes at once.
                    if (DateTime.Now < tNextPrice)
                    {
                        tNextPrice = DateTime.Now;
                    }
                    tLastPrice = DateTime.MinValue;
                    writeLog("TRADE", "下次自動送單時間" + tNextPrice.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                }
                else
                    writeLog("TRADE", "Active.Value=" + m_pRow.Cells["Active"].Value + ", TrueValue=" + ((DataGridViewCheckBoxCell)m_pRow.Cells["Active"]).TrueValue);
            }
        }
        #endregion

        /// <summary>
        /// Builds one row for every contract whose commodity code starts with strCommodity and
        /// whose CP is not 'Y', and restores each row's parameters from settings. The order of
        /// steps matters. InitializeComponent creates the grid. The parent must be stored before
        /// any getSettings or writeLog call. The minimum-quantity box must be loaded before the
        /// rows are built, because it sets the floor for each row's Qty.
        /// </summary>
        public BRIVATIX7229CommodityControl(BRIVATIX7229 pParent, string strCommodity)
        {
            InitializeComponent();
            // CellBeginEdit is wired here rather than in the designer. It records the value that
            // parameter validation restores when an edit is rejected.
            this.dataGridView1.CellBeginEdit += dataGridView1_CellBeginEdit;

            // Sorting is turned off because rows are addressed by index. Row 0 is the reference
            // month, and the saved lists map entries to rows by position.
            foreach (DataGridViewColumn c in this.dataGridView1.Columns)
                c.SortMode = DataGridViewColumnSortMode.NotSortable;

            m_pParent = pParent;
            m_strCommodity = strCommodity;
            // The group name is taken from the parent's name list at the same index as the code in
            // its code list. A code missing from that list gives index -1, and the indexer throws.
            groupBox1.Text = m_strCommodity + " - " + pParent.m_strCommodityNames[new List<string>(pParent.m_strCommoditys).IndexOf(strCommodity)];

            #region 行事曆 顏色調整
            try
            {
                // BgColor stores the header colour as ARGB. Its default is the designer colour, so
                // a first run keeps it. A parse failure is swallowed before any assignment, so the
                // designer colour stays.
                this.colorDialog1.AllowFullOpen = false;
                Color currentColor = this.dataGridView1.ColumnHeadersDefaultCellStyle.BackColor;
                Color historyColor = Color.FromArgb(int.Parse(getSettings("BgColor", Convert.ToString(this.dataGridView1.ColumnHeadersDefaultCellStyle.BackColor.ToArgb()))));
                this.dataGridView1.ColumnHeadersDefaultCellStyle.BackColor = historyColor;
                this.colorDialog1.Color = historyColor;
                if (currentColor.ToArgb() != historyColor.ToArgb())
                {
                    // ColorDialog.CustomColors takes colours as B*65536 + G*256 + R. Example: R=1,
                    // G=2, B=3 gives (3*256+2)*256+1 = 197121. When the designer colour and the
                    // saved colour differ, both are offered.
                    this.colorDialog1.CustomColors = new int[]{((((currentColor.B * 256) + (int)currentColor.G) * 256 + (int)currentColor.R)),
                                                               ((((historyColor.B * 256) + (int)historyColor.G) * 256 + (int)historyColor.R))};
                }
                else
                    this.colorDialog1.CustomColors = new int[] { (((currentColor.B * 256) + (int)currentColor.G) * 256 + (int)currentColor.R) };
            }
            catch (Exception pException)
            {
            }
            #endregion

            #region 讀取保存設定值
            // The box starts with its designer text, which is also passed as the default when no
            // value is stored.
            this.m_tbTotalLimit.Text = getSettings(this.m_tbTotalLimit.Name, this.m_tbTotalLimit.Text);
            writeLog("FORM", "載入群組部位上限值" + this.m_tbTotalLimit.Name + "=" + this.m_tbTotalLimit.Text);
            try
            {
                // If the saved text does not parse, the box is reset to the field's initial 500
                // and the error is logged.
                m_iTotalLimit = int.Parse(this.m_tbTotalLimit.Text);
            }
            catch (Exception pException)
            {
                this.m_tbTotalLimit.Text = Convert.ToString(m_iTotalLimit);
                writeLog("FORM", "設定群組部位上限值錯誤，載入原設定" + this.m_tbTotalLimit.Text + ", " + pException.Message);
            }

            // The default here is 25, not the designer's 5. The loaded value is the floor applied
            // to every row's Qty a few lines on.
            this.m_tbMiniQty.Text = getSettings(this.m_tbMiniQty.Name, "25");
            writeLog("FORM", "載入最小下單口數值" + this.m_tbMiniQty.Name + "=" + this.m_tbMiniQty.Text);

            this.m_tbAutoOffsetValue.Text = getSettings(this.m_tbAutoOffsetValue.Name, "5");
            writeLog("FORM", "載入自動偏移值" + this.m_tbAutoOffsetValue.Name + "=" + this.m_tbAutoOffsetValue.Text);

            // bool.Parse accepts only True/False text in any case. The saved value comes from
            // Checked.ToString() in the CheckedChanged handler. When the loaded value differs from
            // the designer value, setting Checked runs that handler, which saves it again and
            // disables the value box if it is on.
            this.m_cbAutoOffset.Checked = bool.Parse(getSettings(this.m_cbAutoOffset.Name, this.m_cbAutoOffset.Checked.ToString()));
            writeLog("FORM", "載入自動偏移開關" + this.m_cbAutoOffset.Name + "=" + this.m_cbAutoOffset.Checked.ToString());
            #endregion

            #region 表格初始內容
            // Each key holds one comma-separated entry per row, in row order. A missing key gives
            // a single empty entry. Example: Qty saved as "10,20" with three rows gives row 0 Qty
            // 10, row 1 Qty 20, and the fallback for row 2.
            string[] strDDE = getSettings("DDE", "").Split(',');
            string[] strLimit = getSettings("Limit", "").Split(',');
            string[] strQty = getSettings("Qty", "").Split(',');
            string[] strDiff = getSettings("Diff", "").Split(',');
            string[] strOffset = getSettings("Offset", "").Split(',');
            string[] strMonthGap = getSettings("MonthGap", "").Split(',');
            string[] strSpan = getSettings("Span", "").Split(',');
            string[] strOI = getSettings("OI", "").Split(',');
            // Date is the trading day written by onTimer. Span and OI are restored only when it
            // matches today's trading day.
            string strDate = getSettings("Date", "");
            // The day rolls over at 08:00, not at midnight. Subtracting 8 hours makes 07:30 on the
            // 5th count as the 4th.
            if (strDate != DateTime.Now.AddHours(-8).ToString("yyyyMMdd"))
            {
                strSpan = null;
                strOI = null;
            }

            int iTotalHeight = 0;
            // Holds the first contract built. Every later contract points to it through
            // pFirstContract, and the first one keeps null.
            BRIVATIX7229CommodityControl.TContractInfo pSamsungContract = null;
            this.dataGridView1.Rows.Clear();

            // Single quotes in the code are doubled so the filter expression stays valid. LIKE
            // 'X%' matches codes that start with X, and the rows keep the table's current order.
            DataView pView = new DataView(Global.DsCommodity.Tables[0], "[commodity] LIKE '" + m_strCommodity.Replace("'", "''") + "%' and CP <> 'Y' ", "", DataViewRowState.CurrentRows);

            for (int i = 0; i < pView.Count; i++)
            {
                string strSymbol = pView[i]["commodx"].ToString();
                // The row is added before TContractInfo is created, because that constructor
                // reaches the owning control through the row's grid.
                int nRowIndex = this.dataGridView1.Rows.Add();
                DataGridViewRow pRow = this.dataGridView1.Rows[nRowIndex];

                TContractInfo pContract = new TContractInfo(strSymbol, pRow);
                writeLog("FORM", "建構合約物件:" + nRowIndex + ", " + strSymbol);
                if (pSamsungContract == null)
                {
                    pSamsungContract = pContract;
                }
                else
                {
                    pContract.pFirstContract = pSamsungContract;
                }

                // commodity_type is optional in the table. Without it, regional keeps its default
                // of 1.
                if (pView.Table.Columns.IndexOf("commodity_type") > -1)
                {
                    pContract.regional = lib.ConvertSafe<int>(pView[i]["commodity_type"]);
                }

                pContract.strCommodity = strCommodity;
                pContract.strSettlementYearMonth = pView[i]["Month"] as string;
                this.m_pContractInfoList.Add(pContract);

                pRow.Tag = pContract;
                pRow.Cells["ContractName"].Value = pContract.strSettlementYearMonth + "(" + pContract.Symbol + ")";

                // The Price cell's Tag holds this row's DDE reference, or null when there is none.
                // Its Value holds the core price as a double here. In DDE mode the Value becomes
                // the reference string while the row is stopped.
                if (nRowIndex < strDDE.Length && strDDE[nRowIndex].Trim().Length > 0)
                    pRow.Cells["Price"].Tag = strDDE[nRowIndex].Trim();
                else
                    pRow.Cells["Price"].Tag = null;
                pRow.Cells["Price"].Value = 0D;
                // Only row 0 takes a typed core price. Later rows get theirs from row 0 plus
                // MonthGap ticks, so their Price cell is read-only.
                if (i > 0)
                {
                    pRow.Cells["Price"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                    pRow.Cells["Price"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                    pRow.Cells["Price"].ReadOnly = true;
                }
                pRow.Cells["Bid"].Value = 0D;
                pRow.Cells["Ask"].Value = 0D;

                // A placeholder tick, kept until a core price produces the real one through
                // Formula.getTickPrice.
                pRow.Cells["PriceGap"].Value = 0.0001D;

                pRow.Cells["OI"].Value = pContract.iOI;

                int iTmp;
                if (nRowIndex >= strLimit.Length || !int.TryParse(strLimit[nRowIndex], out iTmp))
                    iTmp = 0;
                pRow.Cells["Limit"].Value = iTmp;

                if (nRowIndex >= strQty.Length || !int.TryParse(strQty[nRowIndex], out iTmp))
                    iTmp = 0;
                // A Qty below the minimum is raised to it, including a missing entry that was read
                // as 0. Example: a saved 3 with minimum 25 gives 25.
                if (iTmp < int.Parse(m_tbMiniQty.Text)) iTmp = int.Parse(m_tbMiniQty.Text);
                pRow.Cells["Qty"].Value = iTmp;

                // A Diff of 0, or a missing one, becomes 1, which matches the edit rule that Diff
                // must be above 0. With Diff 0 and Offset 0, Bid and Ask would both equal the core
                // price.
                if (nRowIndex >= strDiff.Length || !int.TryParse(strDiff[nRowIndex], out iTmp))
                    iTmp = 1;
                else if (iTmp == 0)
                    iTmp = 1;
                pRow.Cells["Diff"].Value = iTmp;

                if (nRowIndex >= strOffset.Length || !int.TryParse(strOffset[nRowIndex], out iTmp))
                    iTmp = 0;
                pRow.Cells["Offset"].Value = iTmp;

                if (nRowIndex >= strMonthGap.Length || !int.TryParse(strMonthGap[nRowIndex], out iTmp))
                    iTmp = 0;
                pRow.Cells["MonthGap"].Value = iTmp;
                // Row 0 is the reference month, so its month gap is locked.
                if (i == 0)
                {
                    pRow.Cells["MonthGap"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                    pRow.Cells["MonthGap"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                    pRow.Cells["MonthGap"].ReadOnly = true;
                }

                // Every row starts stopped. The value is the column's FalseValue object, so later
                // reference comparisons with FalseValue match.
                pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                // The three market columns are greyed because they only display feed values that
                // onTimer copies in.
                pRow.Cells["MarketBid"].Style.BackColor = Color.FromKnownColor(KnownColor.ControlDark);
                pRow.Cells["MarketBid"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.ControlDark);
                pRow.Cells["MarketAsk"].Style.BackColor = Color.FromKnownColor(KnownColor.ControlDark);
                pRow.Cells["MarketAsk"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.ControlDark);
                pRow.Cells["MarketPrice"].Style.BackColor = Color.FromKnownColor(KnownColor.ControlDark);
                pRow.Cells["MarketPrice"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.ControlDark);

                long lSpanTicks;
                // Span is restored as a tick count. A missing or unparsable entry starts from
                // zero.
                if (strSpan != null && nRowIndex < strSpan.Length && long.TryParse(strSpan[nRowIndex], out lSpanTicks))
                {
                    pContract.pTimeSpan = new TimeSpan(lSpanTicks);
                }
                else
                {
                    pContract.pTimeSpan = new TimeSpan();
                }

                // Restored net lots. Rows beyond the saved list, or any row on a new trading day,
                // start at 0.
                if (strOI != null && nRowIndex < strOI.Length)
                {
                    pContract.iOI = int.Parse(strOI[nRowIndex]);
                }
                else
                {
                    pContract.iOI = 0;
                }

                iTotalHeight += pRow.Height;
            }
            #endregion

            // The height fits the panel plus the grid's preferred height plus 5 pixels, so the
            // grid is sized to its rows.
            this.Height = panel1.Height + dataGridView1.PreferredSize.Height + 5;
        }

        /// <summary>
        /// Adds the group code to the tag before passing the line to the parent's log.
        /// </summary>
        private void writeLog(string strTag, string strLogMessage)
        {
            m_pParent.writeLog(m_strCommodity + "_" + strTag, strLogMessage);
        }

        /// <summary>
        /// Reads from the parent's store under the key group_key, so each group keeps its own
        /// values.
        /// </summary>
        private string getSettings(string strKey, string strDefValue)
        {
            return m_pParent.getSettings(m_strCommodity + "_" + strKey, strDefValue);
        }

        /// <summary>
        /// Writes under the same group_key form that getSettings reads.
        /// </summary>
        private void setSettings(string strKey, string strValue)
        {
            m_pParent.setSettings(m_strCommodity + "_" + strKey, strValue);
        }

        /// <summary>
        /// Accepts only integer text. A valid entry is normalised (" 0500" becomes "500"), saved,
        /// and used by the group check on the next onTimer call. An invalid entry shows an error,
        /// restores the last good limit and returns focus to the box.
        /// </summary>
        private void m_tbTotalLimit_Leave(object sender, EventArgs e)
        {
            try
            {
                m_iTotalLimit = int.Parse(this.m_tbTotalLimit.Text);
                this.m_tbTotalLimit.Text = Convert.ToString(m_iTotalLimit);
                setSettings(this.m_tbTotalLimit.Name, this.m_tbTotalLimit.Text);
                writeLog("FORM", "設定群組部位上限值" + this.m_tbTotalLimit.Name + "=" + this.m_tbTotalLimit.Text);
            }
            catch (Exception pException)
            {
                MessageBox.Show("請輸入合法數值，" + pException.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.m_tbTotalLimit.Text = Convert.ToString(m_iTotalLimit);
                writeLog("FORM", "設定群組部位上限值錯誤，載入原設定" + this.m_tbTotalLimit.Text + ", " + pException.Message);
                this.m_tbTotalLimit.Focus();
                this.m_tbTotalLimit.SelectAll();
            }
        }

        /// <summary>
        /// A valid minimum is normalised ("07" becomes "7") and saved. It then raises every row's
        /// Qty that is below it; rows at or above it keep their value. Active rows are included,
        /// and onTimer reads Qty when it sends. A negative minimum is saved but raises nothing.
        /// </summary>
        private void m_tbMiniQty_Leave(object sender, EventArgs e)
        {
            try
            {
                int iTotalQty = int.Parse(this.m_tbMiniQty.Text);
                this.m_tbMiniQty.Text = Convert.ToString(iTotalQty);
                setSettings(this.m_tbMiniQty.Name, this.m_tbMiniQty.Text);
                writeLog("FORM", "設定最小下單口數值" + this.m_tbMiniQty.Name + "=" + this.m_tbMiniQty.Text);

                foreach (DataGridViewRow pRow in this.dataGridView1.Rows)
                {
                    if (iTotalQty >= 0 && (int)pRow.Cells["Qty"].Value < iTotalQty)
                    {
                        writeLog("FORM", "調整最小下單口數值為" + ((TContractInfo)pRow.Tag).Symbol + ", " + (int)pRow.Cells["Qty"].Value + " --> " + iTotalQty);
                        pRow.Cells["Qty"].Value = iTotalQty;
                    }
                }
            }
            catch (Exception pException)
            {
                MessageBox.Show("請輸入合法數值，" + pException.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On error the text goes back to the saved value, which may differ from what was
                // shown before the edit.
                this.m_tbMiniQty.Text = getSettings(this.m_tbMiniQty.Name, "25");
                writeLog("FORM", "設定最小下單口數值錯誤，載入原設定" + this.m_tbMiniQty.Text + ", " + pException.Message);
                this.m_tbMiniQty.Focus();
                this.m_tbMiniQty.SelectAll();
            }
        }

        /// <summary>
        /// Only checks that the text parses as an integer before saving it. onTraded parses this
        /// text again each time it applies an auto offset.
        /// </summary>
        private void m_tbAutoOffsetValue_Leave(object sender, EventArgs e)
        {
            try
            {
                int iAutoOffsetValue = int.Parse(this.m_tbAutoOffsetValue.Text);
                this.m_tbAutoOffsetValue.Text = Convert.ToString(iAutoOffsetValue);
                setSettings(this.m_tbAutoOffsetValue.Name, this.m_tbAutoOffsetValue.Text);
                writeLog("FORM", "設定自動偏移值" + this.m_tbAutoOffsetValue.Name + "=" + this.m_tbAutoOffsetValue.Text);
            }
            catch (Exception pException)
            {
                MessageBox.Show("請輸入合法數值，" + pException.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On error the text goes back to the saved value, with 5 as the default.
                this.m_tbAutoOffsetValue.Text = getSettings(this.m_tbAutoOffsetValue.Name, "5");
                writeLog("FORM", "設定自動偏移值錯誤，載入原設定" + this.m_tbAutoOffsetValue.Text + ", " + pException.Message);
                this.m_tbAutoOffsetValue.Focus();
                this.m_tbAutoOffsetValue.SelectAll();
            }
        }

        /// <summary>
        /// Saves the state and disables the value box while auto offset is on, so the value
        /// onTraded reads cannot be edited while it is in use.
        /// </summary>
        private void m_cbAutoOffset_CheckedChanged(object sender, EventArgs e)
        {
            setSettings(this.m_cbAutoOffset.Name, this.m_cbAutoOffset.Checked.ToString());
            writeLog("FORM", "設定自動偏移開關" + this.m_cbAutoOffset.Name + "=" + this.m_cbAutoOffset.Checked.ToString());
            this.m_tbAutoOffsetValue.Enabled = !this.m_cbAutoOffset.Checked;
        }

        private void m_pDDEinteractiveCb_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs after an edit is committed. A Price edit either stores a DDE reference (DDE mode)
        /// or sets the core price and rebuilds quotes (manual mode). A parameter edit is validated,
        /// may rebuild the edited row's quote in manual mode, and is saved as a whole column.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string strColName = dataGridView1.Columns[e.ColumnIndex].Name;

            switch (strColName)
            {
                #region 更新核心價格
                case "Price":
                    // In DDE mode the Price cell holds text, which is the reference for this row's
                    // link rather than a price.
                    if (m_rbDDE.Checked)
                    {
                        DataGridViewRow pRow = dataGridView1.Rows[e.RowIndex];
                        TContractInfo pContractInfo = (TContractInfo)pRow.Tag;

                        // The old feed price is dropped, so a changed reference cannot quote on a
                        // value from the previous link.
                        pContractInfo.dDDEPrice = 0;

                        if (!string.IsNullOrEmpty((string)pRow.Cells["Price"].Value))
                            pRow.Cells["Price"].Value = ((string)pRow.Cells["Price"].Value).ToUpper();

                        // The Tag is what activation connects with and what the constructor
                        // reloads. Blank text is stored as null, so the row counts as having no
                        // reference.
                        pRow.Cells["Price"].Tag = pRow.Cells["Price"].Value;
                        if (pRow.Cells["Price"].Tag != null && ((string)pRow.Cells["Price"].Tag).Trim().Length == 0)
                        {
                            pRow.Cells["Price"].Tag = null;
                        }

                        if (string.IsNullOrEmpty((string)pRow.Cells["Price"].Tag))
                        {
                            writeLog("FORM", "清空DDE設定值" + pContractInfo.Symbol);
                        }
                        else
                        {
                            writeLog("FORM", "設定DDE設定值" + pContractInfo.Symbol + ", " + (string)pRow.Cells["Price"].Tag);
                        }

                        // Saves every row's reference, with an empty entry for rows without one.
                        // Example: references A, none and C give "A,,C", which the constructor
                        // splits back by row position.
                        string strValue = "";
                        for (int i = 0; i < dataGridView1.Rows.Count; i++)
                        {
                            pRow = dataGridView1.Rows[i];
                            if (i > 0)
                                strValue += ",";
                            if (!string.IsNullOrEmpty((string)pRow.Cells["Price"].Tag))
                                strValue += (string)pRow.Cells["Price"].Tag;
                        }
                        setSettings("DDE", strValue);
                    }
                    else
                    {
                        DataGridViewRow pRow = dataGridView1.Rows[e.RowIndex];
                        TContractInfo pContractInfo = (TContractInfo)pRow.Tag;

                        try
                        {
                            // A cleared cell counts as 0. Text that does not parse goes to the
                            // catch, which shows an error and sets the cell to 0.
                            double dValue = pRow.Cells[e.ColumnIndex].Value == null ? 0D : double.Parse(pRow.Cells[e.ColumnIndex].Value.ToString());
                            writeLog("FORM", "修改核心價格" + pContractInfo.Symbol + ", " + dValue);
                            pRow.Cells[e.ColumnIndex].Value = dValue;
                            pRow.Cells[e.ColumnIndex].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            pRow.Cells[e.ColumnIndex].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            // A non-zero price gets a tick from Formula.getTickPrice and Bid/Ask
                            // from the Diff/Offset formula. A price of 0 means no price and zeroes
                            // the tick, Bid and Ask.
                            if (dValue != 0D)
                            {
                                #region 調整跳動價
                                double tickPrice = Formula.getTickPrice(pContractInfo.Symbol, dValue);
                                if (tickPrice != (double)pRow.Cells["PriceGap"].Value)
                                {
                                    double dOldPriceGap = (double)pRow.Cells["PriceGap"].Value;
                                    pRow.Cells["PriceGap"].Value = tickPrice;
                                    writeLog("FORM", "調整跳動價" + pContractInfo.Symbol + ", " + dOldPriceGap + " --> " + (double)pRow.Cells["PriceGap"].Value);
                                }
                                #endregion

                                #region 調整買賣價
                                pRow.Cells["Bid"].Value = dValue - tickPrice * ((int)pRow.Cells["Diff"].Value - (int)pRow.Cells["Offset"].Value);
                                pRow.Cells["Bid"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Bid"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Ask"].Value = dValue + tickPrice * ((int)pRow.Cells["Diff"].Value + (int)pRow.Cells["Offset"].Value);
                                pRow.Cells["Ask"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Ask"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);

                                writeLog("FORM", "調整買賣價" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Bid"].Value + ", " + (double)pRow.Cells["Ask"].Value);
                                #endregion

                                #region 調整後續合約核心價格及買賣價
                                // Changing row 0's price reprices every later row as row 0's price
                                // plus row 0's tick times that row's MonthGap. Example: row 0 at
                                // 100 with tick 0.5 and a MonthGap of 3 gives 101.5. The later
                                // row's own tick is then looked up for its own price.
                                if (e.RowIndex == 0)
                                {
                                    for (int i = 1; i < dataGridView1.Rows.Count; i++)
                                    {
                                        pRow = dataGridView1.Rows[i];
                                        pContractInfo = (TContractInfo)pRow.Tag;
                                        double dValue2 = dValue + tickPrice * (int)pRow.Cells["MonthGap"].Value;
                                        writeLog("FORM", "調整核心價格" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Price"].Value + " --> " + dValue2);
                                        pRow.Cells["Price"].Value = dValue2;
                                        pRow.Cells["Price"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Price"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);

                                        #region 調整跳動價
                                        double tickPrice2 = Formula.getTickPrice(pContractInfo.Symbol, dValue2);
                                        if (tickPrice2 != (double)pRow.Cells["PriceGap"].Value)
                                        {
                                            double dOldPriceGap = (double)pRow.Cells["PriceGap"].Value;
                                            pRow.Cells["PriceGap"].Value = tickPrice2;
                                            writeLog("FORM", "調整跳動價" + pContractInfo.Symbol + ", " + dOldPriceGap + " --> " + (double)pRow.Cells["PriceGap"].Value);
                                        }
                                        #endregion

                                        #region 調整買賣價
                                        pRow.Cells["Bid"].Value = dValue2 - tickPrice2 * ((int)pRow.Cells["Diff"].Value - (int)pRow.Cells["Offset"].Value);
                                        pRow.Cells["Bid"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Bid"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Ask"].Value = dValue2 + tickPrice2 * ((int)pRow.Cells["Diff"].Value + (int)pRow.Cells["Offset"].Value);
                                        pRow.Cells["Ask"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Ask"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);

                                        writeLog("FORM", "調整買賣價" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Bid"].Value + ", " + (double)pRow.Cells["Ask"].Value);
                                        #endregion

                                        // An active later row has its due time pulled to now, so
                                        // onTimer requotes it at the new price. Row 0 is not
                                        // rescheduled here; activation locks its Price, so it is
                                        // edited only while stopped.
                                        if (pRow.Cells["Active"].Value == ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).TrueValue)
                                        {
                                            if (DateTime.Now < pContractInfo.tNextPrice)
                                            {
                                                pContractInfo.tNextPrice = DateTime.Now;
                                            }
                                            writeLog("FORM", "下次自動送單時間" + pContractInfo.Symbol + ", " + pContractInfo.tNextPrice.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                                        }
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                #region 無核心價格時，跳動價及買賣價一起歸0
                                double tickPrice = 0D;
                                if (tickPrice != (double)pRow.Cells["PriceGap"].Value)
                                {
                                    double dOldPriceGap = (double)pRow.Cells["PriceGap"].Value;
                                    pRow.Cells["PriceGap"].Value = tickPrice;
                                    writeLog("FORM", "調整跳動價" + pContractInfo.Symbol + ", " + dOldPriceGap + " --> " + (double)pRow.Cells["PriceGap"].Value);
                                }

                                pRow.Cells["Bid"].Value = 0D;
                                pRow.Cells["Bid"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Bid"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Ask"].Value = 0D;
                                pRow.Cells["Ask"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Ask"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);

                                writeLog("FORM", "調整買賣價" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Bid"].Value + ", " + (double)pRow.Cells["Ask"].Value);

                                // Clearing row 0 clears the whole group. Each later row's price,
                                // tick, Bid and Ask go to 0, and any active row is stopped, which
                                // runs the Active handler and its cancel.
                                if (e.RowIndex == 0)
                                {
                                    for (int i = 1; i < dataGridView1.Rows.Count; i++)
                                    {
                                        pRow = dataGridView1.Rows[i];
                                        pContractInfo = (TContractInfo)pRow.Tag;
                                        double dValue2 = 0D;
                                        writeLog("FORM", "調整核心價格" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Price"].Value + " --> " + dValue2);
                                        pRow.Cells["Price"].Value = 0D;
                                        pRow.Cells["Price"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Price"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        double tickPrice2 = 0D;
                                        if (tickPrice2 != (double)pRow.Cells["PriceGap"].Value)
                                        {
                                            double dOldPriceGap = (double)pRow.Cells["PriceGap"].Value;
                                            pRow.Cells["PriceGap"].Value = tickPrice2;
                                            writeLog("FORM", "調整跳動價" + pContractInfo.Symbol + ", " + dOldPriceGap + " --> " + (double)pRow.Cells["PriceGap"].Value);
                                        }
                                        pRow.Cells["Bid"].Value = 0D;
                                        pRow.Cells["Bid"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Bid"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Ask"].Value = 0D;
                                        pRow.Cells["Ask"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Ask"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);

                                        writeLog("FORM", "調整買賣價" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Bid"].Value + ", " + (double)pRow.Cells["Ask"].Value);
                                        if (pRow.Cells["Active"].Value == ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).TrueValue)
                                        {
                                            pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                        catch (Exception pException)
                        {
                            writeLog("FORM", "輸入值錯誤" + strColName + ", " + pContractInfo.Symbol + ", " + pException.Message);
                            MessageBox.Show("請輸入合法數值，" + pException.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Logs and shows the parse error, then sets the cell to 0.
                            pRow.Cells[e.ColumnIndex].Value = 0D;
                        }
                    }
                    break;
                #endregion

                #region 更新報價及下單參數
                // Limit, Qty and Diff must be non-negative, and Diff must be above 0. Offset and
                // MonthGap may be negative.
                case "Limit":
                case "Qty":
                case "Diff":
                case "Offset":
                case "MonthGap":
                    #region 報價表參數設定
                    {
                        DataGridViewRow pRow = dataGridView1.Rows[e.RowIndex];
                        TContractInfo pContractInfo = (TContractInfo)pRow.Tag;

                        try
                        {
                            int iValue = pRow.Cells[e.ColumnIndex].Value == null ? 0 : int.Parse(pRow.Cells[e.ColumnIndex].Value.ToString());
                            if (strColName == "Limit" || strColName == "Qty" || strColName == "Diff")
                            {
                                // A negative Limit, Qty or Diff, or a Diff of 0, puts back the
                                // value saved by CellBeginEdit before throwing. A Qty below the
                                // minimum is replaced by the minimum instead. Example: with
                                // minimum 25, typing 10 gives 25 and an error box.
                                if (iValue < 0 || (strColName == "Diff" && iValue == 0))
                                    pRow.Cells[e.ColumnIndex].Value = m_pEditOldValue;
                                if (iValue < 0)
                                    throw new Exception("請輸入正值");
                                if (strColName == "Diff" && iValue == 0)
                                    throw new Exception("輸入值須大於0");
                                if (strColName == "Qty")
                                {
                                    int iTotalQty = int.Parse(this.m_tbMiniQty.Text);
                                    if (iTotalQty >= 0 && iValue < iTotalQty)
                                    {
                                        pRow.Cells[e.ColumnIndex].Value = iTotalQty;
                                        throw new Exception("輸入值須大於最小下單口數");
                                    }
                                }
                            }

                            writeLog("FORM", "修改欄位值" + strColName + ", " + pContractInfo.Symbol + ", " + iValue);
                            pRow.Cells[e.ColumnIndex].Value = iValue;
                        }
                        catch (Exception pException)
                        {
                            writeLog("FORM", "輸入值錯誤" + strColName + ", " + pContractInfo.Symbol + ", " + pException.Message);
                            MessageBox.Show("請輸入合法數值，" + pException.Message, "輸入錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Returning here skips the quote rebuild and the save, so the stored
                            // column is not updated for a rejected edit.
                            return;
                        }

                        #region 人工輸入核心價格時，連動第一口核心價格，並據此計算下來的核心價格亦連動調整。
                        // Rebuilds only the edited row's quote. Its core price is row 0's price,
                        // plus row 0's tick times this row's MonthGap for later rows, so a
                        // MonthGap edit reprices the row. Example: row 0 at 100, tick 0.5 and
                        // MonthGap -2 give 99.
                        if (this.m_rbHuman.Checked)
                        {
                            //取最上月以下核心價格
                            double dCorePrice = (double)this.dataGridView1.Rows[0].Cells["Price"].Value;
                            // Row 0's tick is refreshed as well, because it is the step used for
                            // every later row's month gap.
                            double dTickPrice = Formula.getTickPrice(((TContractInfo)this.dataGridView1.Rows[0].Tag).Symbol, dCorePrice);
                            if (dTickPrice != (double)this.dataGridView1.Rows[0].Cells["PriceGap"].Value)
                            {
                                double dOldPriceGap = (double)dataGridView1.Rows[0].Cells["PriceGap"].Value;
                                dataGridView1.Rows[0].Cells["PriceGap"].Value = dTickPrice;
                                writeLog("FORM", "調整跳動價" + ((TContractInfo)this.dataGridView1.Rows[0].Tag).Symbol + ", " + dOldPriceGap + " --> " + (double)this.dataGridView1.Rows[0].Cells["PriceGap"].Value);
                            }

                            if (e.RowIndex > 0)
                            {
                                dCorePrice += dTickPrice * (int)pRow.Cells["MonthGap"].Value;
                                writeLog("FORM", "調整核心價格" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Price"].Value + " --> " + dCorePrice);
                                pRow.Cells["Price"].Value = dCorePrice;
                                dTickPrice = Formula.getTickPrice(pContractInfo.Symbol, dCorePrice);
                                if (dTickPrice != (double)pRow.Cells["PriceGap"].Value)
                                {
                                    double dOldPriceGap = (double)pRow.Cells["PriceGap"].Value;
                                    pRow.Cells["PriceGap"].Value = dTickPrice;
                                    writeLog("FORM", "調整跳動價" + pContractInfo.Symbol + ", " + dOldPriceGap + " --> " + (double)pRow.Cells["PriceGap"].Value);
                                }
                            }

                            // With no core price, the edited row's quote is zeroed.
                            if (dCorePrice != 0D)
                            {
                                pRow.Cells["Bid"].Value = dCorePrice - dTickPrice * ((int)pRow.Cells["Diff"].Value - (int)pRow.Cells["Offset"].Value);
                                pRow.Cells["Ask"].Value = dCorePrice + dTickPrice * ((int)pRow.Cells["Diff"].Value + (int)pRow.Cells["Offset"].Value);
                            }
                            else
                            {
                                pRow.Cells["Bid"].Value = 0D;
                                pRow.Cells["Ask"].Value = 0D;
                            }

                            writeLog("FORM", "調整買賣價" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Bid"].Value + ", " + (double)pRow.Cells["Ask"].Value);
                        }
                        #endregion

                        // The whole column is saved as a comma-separated list in row order, which
                        // is the format the constructor reads back.
                        string strSetting = "";
                        for (int i = 0; i < dataGridView1.Rows.Count; i++)
                        {
                            pRow = dataGridView1.Rows[i];
                            if (i > 0)
                                strSetting += ",";
                            strSetting += Convert.ToString(pRow.Cells[strColName].Value);
                        }
                        setSettings(strColName, strSetting);
                    }
                    #endregion
                    break;
                #endregion
                default:
                    break;
            }
        }

        /// <summary>
        /// Reacts only to the Active column. Clearing it stops the row: timing is added up, the due
        /// time goes to MaxValue, a cancel is raised unless suppressed, and the parameter cells are
        /// unlocked. Setting it starts the row: error marks are cleared and parameters locked. In
        /// DDE mode the link is made or reused; in manual mode the row is simply made due.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            string strColName = dataGridView1.Columns[e.ColumnIndex].Name;

            switch (strColName)
            {
                case "Active":
                    DataGridViewRow pRow = dataGridView1.Rows[e.RowIndex];
                    TContractInfo pContractInfo = (TContractInfo)pRow.Tag;
                    // Compares the cell value by reference with the column's FalseValue object.
                    if (pRow.Cells[e.ColumnIndex].Value == ((DataGridViewCheckBoxCell)pRow.Cells[e.ColumnIndex]).FalseValue)
                    {
                        // 取消造市佈單
                        writeLog("FORM", "取消造市佈單" + pContractInfo.strNetworkId + ", " + pContractInfo.Symbol);
                        pContractInfo.nReActive = false;
                        // tActive holds a start time while timing runs. Its elapsed part is added
                        // to the day's total, and MinValue then marks timing as stopped.
                        if (pContractInfo.tActive != DateTime.MinValue)
                        {
                            pContractInfo.pTimeSpan = pContractInfo.pTimeSpan.Add(DateTime.Now - pContractInfo.tActive);
                            writeLog("FORM", "累計造市佈單時間" + pContractInfo.Symbol + ", " + string.Format("{0:00}:{1:00}:{2:00}", pContractInfo.pTimeSpan.Hours, pContractInfo.pTimeSpan.Minutes, pContractInfo.pTimeSpan.Seconds));
                            pContractInfo.tActive = DateTime.MinValue;
                        }
                        // MaxValue keeps onTimer's due check from sending for this row. The code
                        // here pulls it back only for active rows, so the row waits for
                        // reactivation.
                        pContractInfo.tNextPrice = DateTime.MaxValue;
                        // Skipped when the owner has set the static flag, or when setActive has
                        // already raised the cancels itself.
                        if (onCancelOrder != null && !m_nSkipCancelOrderCommand && !BRIVATIX7229.m_sSkipCancelOrderCommand)
                        {
                            onCancelOrder(pContractInfo.Symbol);
                        }
                        // Stopping reopens Limit, Qty, Diff and Offset for editing. They stay
                        // locked while the row runs.
                        pRow.Cells["Limit"].Style.BackColor = Color.FromArgb(255, 255, 192);
                        pRow.Cells["Limit"].Style.SelectionBackColor = Color.FromArgb(255, 255, 192);
                        pRow.Cells["Limit"].ReadOnly = false;
                        pRow.Cells["Qty"].Style.BackColor = Color.FromArgb(255, 255, 192);
                        pRow.Cells["Qty"].Style.SelectionBackColor = Color.FromArgb(255, 255, 192);
                        pRow.Cells["Qty"].ReadOnly = false;
                        pRow.Cells["Diff"].Style.BackColor = Color.FromArgb(255, 255, 192);
                        pRow.Cells["Diff"].Style.SelectionBackColor = Color.FromArgb(255, 255, 192);
                        pRow.Cells["Diff"].ReadOnly = false;
                        pRow.Cells["Offset"].Style.BackColor = Color.FromArgb(255, 255, 192);
                        pRow.Cells["Offset"].Style.SelectionBackColor = Color.FromArgb(255, 255, 192);
                        pRow.Cells["Offset"].ReadOnly = false;
                        // In DDE mode the Price cell shows the reference text again so it can be
                        // edited, and Bid and Ask are zeroed.
                        if (this.m_rbDDE.Checked)
                        {
                            pRow.Cells["Price"].Style.BackColor = Color.FromArgb(255, 255, 192);
                            pRow.Cells["Price"].Style.SelectionBackColor = Color.FromArgb(255, 255, 192);
                            pRow.Cells["Price"].ReadOnly = false;
                            pRow.Cells["Price"].Value = (string)pRow.Cells["Price"].Tag;
                            pRow.Cells["Bid"].Value = 0D;
                            pRow.Cells["Ask"].Value = 0D;
                        }
                        else
                        {
                            // In manual mode row 0 unlocks its typed Price and later rows unlock
                            // their MonthGap, which matches the input that drives each row.
                            if (e.RowIndex == 0)
                            {
                                pRow.Cells["Price"].Style.BackColor = Color.FromArgb(255, 255, 192);
                                pRow.Cells["Price"].Style.SelectionBackColor = Color.FromArgb(255, 255, 192);
                                pRow.Cells["Price"].ReadOnly = false;
                            }
                            else
                            {
                                pRow.Cells["MonthGap"].Style.BackColor = Color.FromArgb(255, 255, 192);
                                pRow.Cells["MonthGap"].Style.SelectionBackColor = Color.FromArgb(255, 255, 192);
                                pRow.Cells["MonthGap"].ReadOnly = false;
                            }
                        }
                    }
                    else
                    {
                        // 啟動造市佈單
                        writeLog("FORM", "啟動造市佈單" + pContractInfo.Symbol);
                        
                        #region 清除所有可能的狀態
                        // tLastPrice at MinValue lets the first send skip the 1-second spacing.
                        // dPrice, the last fill, starts at 0 for this run. Both total-limit boxes
                        // lose any red mark left by an earlier limit stop.
                        pContractInfo.tLastPrice = DateTime.MinValue;
                        pContractInfo.dPrice = 0.0;
                        m_pParent.m_tbTotalLimit.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        this.m_tbTotalLimit.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["OrdNo"].Value = "";
                        pRow.Cells["OrdNo"].ToolTipText = null;
                        pRow.Cells["OrdNo"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["Price"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["Price"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["OI"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["OI"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["Limit"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["Limit"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["Qty"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        pRow.Cells["Qty"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                        #endregion
                        #region 鎖住報價表參數可設定
                        pRow.Cells["Limit"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                        pRow.Cells["Limit"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                        pRow.Cells["Limit"].ReadOnly = true;
                        pRow.Cells["Qty"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                        pRow.Cells["Qty"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                        pRow.Cells["Qty"].ReadOnly = true;
                        pRow.Cells["Diff"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                        pRow.Cells["Diff"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                        pRow.Cells["Diff"].ReadOnly = true;
                        pRow.Cells["Offset"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                        pRow.Cells["Offset"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                        pRow.Cells["Offset"].ReadOnly = true;
                        #endregion
                        #region 鎖住核心價格參數可設定
                        // In DDE mode the row quotes only after a price arrives from the link, so
                        // Bid and Ask start at 0.
                        if (this.m_rbDDE.Checked)
                        {
                            pRow.Cells["Bid"].Value = 0D;
                            pRow.Cells["Bid"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            pRow.Cells["Bid"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            pRow.Cells["Ask"].Value = 0D;
                            pRow.Cells["Ask"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            pRow.Cells["Ask"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);

                            // A row with a reference locks its Price and shows 0 as a double until
                            // onTimer copies the feed price in.
                            if (pRow.Cells["Price"].Tag != null)
                            {
                                pRow.Cells["Price"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                                pRow.Cells["Price"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                                pRow.Cells["Price"].ReadOnly = true;
                                pRow.Cells["Price"].Value = 0D;
                                string strReference = (string)pRow.Cells["Price"].Tag;
                                // The link is rebuilt only when there is no client or the
                                // reference has changed. Reactivating with the same reference
                                // keeps the existing link and its last price.
                                if (pContractInfo.client == null || strReference != pContractInfo.m_strReference)
                                {
                                    pContractInfo.dDDEPrice = 0D;

                                    // A connected client is kept and only its old advise loop is
                                    // stopped, so the new reference is served on the same link. A
                                    // client that is not connected is dropped, and a new one is
                                    // made below.
                                    if (pContractInfo.client != null && pContractInfo.client.IsConnected)
                                    {
                                        try
                                        {
                                            pContractInfo.client.StopAdvise(pContractInfo.m_strReference, 1000); // 取消訊息報告
                                            writeLog("DDE", "取消完成" + pContractInfo.m_strReference + ", " + pContractInfo.Symbol);
                                        }
                                        catch (Exception pException)
                                        {
                                            writeLog("DDE", "取消失敗" + pContractInfo.m_strReference + ", " + pContractInfo.Symbol + ", " + pException.Message);
                                        }
                                        pContractInfo.m_strReference = "";
                                        writeLog("DEBUG", "Set " + pContractInfo.Symbol + " Reference='" + pContractInfo.m_strReference + "'");
                                    }
                                    else
                                    {
                                        pContractInfo.client = null;
                                    }

                                    try
                                    {
                                        #region DDE模組初始連結
                                        if (pContractInfo.client == null)
                                        {
                                            // The two arguments are the DDE service and topic. The
                                            // Advise handler cleans each update, stores the parsed
                                            // price and clears the error. On text that does not
                                            // parse, it stores 0 and the message, and onTimer acts
                                            // on that error.
                                            pContractInfo.client = new DdeClient("Excel", BRIVATIX7229.s_strDDEFilePath);
                                            pContractInfo.client.Advise += new EventHandler<DdeAdviseEventArgs>(
                                                            delegate(object sender2, DdeAdviseEventArgs e2)
                                                            {
                                                                // Nulls, line breaks and tabs are stripped and the
                                                                // text trimmed before parsing.
                                                                string strAdvisePrice = e2.Text.Replace("\0", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
                                                                writeLog("DDE", "收到欄位更新" + e2.Item + ", \"" + strAdvisePrice + "\"");
                                                                try
                                                                {
                                                                    pContractInfo.strDDEError = null;
                                                                    pContractInfo.dDDEPrice = double.Parse(strAdvisePrice);
                                                                    writeLog("DDE", "更新價格" + pContractInfo.Symbol + ", " + pContractInfo.dDDEPrice);
                                                                }
                                                                catch (Exception pException)
                                                                {
                                                                    pContractInfo.dDDEPrice = 0;
                                                                    pContractInfo.strDDEError = pException.Message;
                                                                    writeLog("DDE", "更新價格錯誤" + pContractInfo.Symbol + ", " + strAdvisePrice + ", " + pContractInfo.strDDEError);
                                                                }
                                                            }
                                                            );
                                            try
                                            {
                                                pContractInfo.client.Connect(); // 啟動
                                                writeLog("FORM", "DDE連線成功" + strReference + ", " + pContractInfo.Symbol);
                                            }
                                            catch (Exception pException)
                                            {
                                                // A failed connect marks the row for a retry by
                                                // onTimer after 1 second. The outer catch then
                                                // records the error and drops the client.
                                                pContractInfo.tNextReActive = DateTime.Now.AddSeconds(1);
                                                pContractInfo.nReActive = true;

                                                throw new Exception("DDE連線失敗" + pException.Message);
                                            }
                                        }

                                        try
                                        {
                                            // Registers for updates of this item with a 1000 ms
                                            // timeout. m_strReference is updated only after this
                                            // succeeds; a failure also schedules a retry in 1
                                            // second.
                                            pContractInfo.client.StartAdvise(strReference, 1, true, 1000); // 註冊該欄位訊息
                                            writeLog("FORM", "DDE註冊成功" + strReference + ", " + pContractInfo.Symbol);
                                            pContractInfo.m_strReference = strReference;
                                            writeLog("DEBUG", "Set " + pContractInfo.Symbol + " Reference='" + pContractInfo.m_strReference + "'");
                                        }
                                        catch (Exception pException)
                                        {
                                            pContractInfo.tNextReActive = DateTime.Now.AddSeconds(1);
                                            pContractInfo.nReActive = true;

                                            throw new Exception("DDE註冊失敗" + pException.Message);
                                        }
                                        #endregion

                                        #region 取得合約現有價格
                                        // Reads the current value once, since advise only reports
                                        // later changes. Empty text is named in the error message.
                                        string strPrice = pContractInfo.client.Request(strReference, 1000).Replace("\0", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
                                        try
                                        {
                                            pContractInfo.dDDEPrice = double.Parse(strPrice);
                                        }
                                        catch (Exception pException)
                                        {
                                            throw new Exception((string.IsNullOrEmpty(strPrice) ? "內容為空字串" : ("\"" + strPrice + "\"")) + pException.Message);
                                        }
                                        writeLog("FORM", "現有價格" + pContractInfo.Symbol + ", " + pContractInfo.dDDEPrice);
                                        #endregion
                                    }
                                    catch (Exception pException)
                                    {
                                        // Any failure leaves dDDEPrice at 0 and strDDEError set
                                        // while the row stays ticked. onTimer then retries if
                                        // nReActive was set, or stops the row and shows the error.
                                        pContractInfo.dDDEPrice = 0;
                                        pContractInfo.strDDEError = pException.Message;
                                        writeLog("FORM", "DDE錯誤" + strReference + ", " + pContractInfo.Symbol + ", " + pException.Message);
                                        pContractInfo.client = null;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Without a reference, the message goes to OrdNo and the error
                                // sound is requested. strDDEError makes the next onTimer call stop
                                // the row, because nReActive was cleared when the row last
                                // stopped.
                                writeLog("FORM", "連結DDE鍵值未設置");
                                pContractInfo.dDDEPrice = 0;
                                pContractInfo.strDDEError = "DDE KEY not set";
                                pRow.Cells["OrdNo"].Value = "DDE KEY not set";
                                pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                BRIVATIX7229.s_nRequireToPlayErrorSound = true;
                                return;
                            }
                        }
                        else
                        {
                            pRow.Cells["Bid"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            pRow.Cells["Bid"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            pRow.Cells["Ask"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            pRow.Cells["Ask"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                            // Manual mode locks the input that drives this row's price, which is
                            // row 0's Price or MonthGap for later rows, while the row runs.
                            if (e.RowIndex == 0)
                            {
                                pRow.Cells["Price"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                                pRow.Cells["Price"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                                pRow.Cells["Price"].ReadOnly = true;
                            }
                            else
                            {
                                pRow.Cells["MonthGap"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                                pRow.Cells["MonthGap"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                                pRow.Cells["MonthGap"].ReadOnly = true;
                            }
                            // Makes the row due now. tLastPrice was cleared above, so the next
                            // onTimer call can send.
                            if (DateTime.Now < pContractInfo.tNextPrice)
                            {
                                pContractInfo.tNextPrice = DateTime.Now;
                            }
                            writeLog("FORM", "下次自動送單時間" + pContractInfo.tNextPrice.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                        }
                        #endregion
                    }
                    // Moves the selection from the Active cell to the contract name cell.
                    if (pRow.Cells[e.ColumnIndex].Selected) pRow.Cells["ContractName"].Selected = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs before each cell edit, so m_pEditOldValue belongs to the cell that CellEndEdit
        /// validates next.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            m_pEditOldValue = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        }

        /// <summary>
        /// Commits as soon as the cell turns dirty, so a check box click reaches CellValueChanged
        /// immediately instead of when the cell is left.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.dataGridView1.IsCurrentCellDirty)
            {
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Draws column headers (row index -1) by hand: background and grid border first, then the
        /// header text split at '_' into lines centred in equal bands. Market columns use
        /// ControlDarkDark. Example: "Bid_(A)" in a 45-pixel header gives two bands of (45-6)/2 =
        /// 19 pixels, centred 14.5 and 33.5 pixels below the top.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                // Shifted up and left by one pixel, so the drawn border lies on the neighbouring
                // grid lines.
                Rectangle borderBounds = new Rectangle(e.CellBounds.X - 1, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height);
                using (Brush brushGridLine = new SolidBrush(dataGridView1.GridColor))
                using (Pen penGridLine = new Pen(brushGridLine))
                using (Brush brushBackground = dataGridView1.Columns[e.ColumnIndex].Selected ? (dataGridView1.Columns[e.ColumnIndex].Name.StartsWith("Market") ? new SolidBrush(System.Drawing.Color.FromKnownColor(KnownColor.ControlDarkDark)) : new SolidBrush(dataGridView1.ColumnHeadersDefaultCellStyle.SelectionBackColor)) : (dataGridView1.Columns[e.ColumnIndex].Name.StartsWith("Market") ? new SolidBrush(System.Drawing.Color.FromKnownColor(KnownColor.ControlDarkDark)) : new SolidBrush(dataGridView1.ColumnHeadersDefaultCellStyle.BackColor)))
                using (Brush brushText = dataGridView1.Columns[e.ColumnIndex].Selected ? new SolidBrush(dataGridView1.ColumnHeadersDefaultCellStyle.SelectionForeColor) : new SolidBrush(dataGridView1.ColumnHeadersDefaultCellStyle.ForeColor))
                {
                    e.Graphics.FillRectangle(brushBackground, borderBounds); // 方格背景
                    e.Graphics.DrawRectangle(penGridLine, borderBounds); // 方格邊框

                    string[] strTexts = dataGridView1.Columns[e.ColumnIndex].HeaderText.Split('_');
                    int iLineHeight = (e.CellBounds.Height - 6) / strTexts.Length;
                    for (int i = 0; i < strTexts.Length; i++)
                    {
                        SizeF pStringSize = e.Graphics.MeasureString(strTexts[i], e.CellStyle.Font);
                        e.Graphics.DrawString(strTexts[i], e.CellStyle.Font, brushText, e.CellBounds.X + (e.CellBounds.Width - pStringSize.Width) / 2.0F, e.CellBounds.Y + 5 + iLineHeight * (i + 0.5F) - pStringSize.Height / 2.0F, StringFormat.GenericDefault);
                    }
                    // Setting Handled stops the default header painting from drawing over this.
                    e.Handled = true;
                }
            }
        }

        #region 設定報價表狀態
        /// <summary>
        /// Each call refreshes every row from its TContractInfo, runs the DDE upkeep and the send
        /// checks for active rows, and saves the day's Span and OI lists with the trading date. A
        /// failed check stops only the current row, except the group and overall limits, which
        /// click cancel-all buttons.
        /// </summary>
        public void onTimer()
        {
            string strSpan = "";
            string strOI = "";
            #region 刷新畫面內容
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                DataGridViewRow pRow = dataGridView1.Rows[i];
                TContractInfo pContractInfo = (TContractInfo)pRow.Tag;

                // Market cells are written only while visible; a hidden column keeps its old
                // value.
                if (pRow.Cells["MarketBid"].Visible) pRow.Cells["MarketBid"].Value = pContractInfo.dMarketBid;
                if (pRow.Cells["MarketAsk"].Visible) pRow.Cells["MarketAsk"].Value = pContractInfo.dMarketAsk;
                if (pRow.Cells["MarketPrice"].Visible) pRow.Cells["MarketPrice"].Value = pContractInfo.dMarketPrice;

                pRow.Cells["OI"].Value = pContractInfo.iOI;

                // strSpan and strOI get one comma-separated entry per row for the save at the end.
                // OI is written for every row. A stopped row adds its Span entry only when its
                // TradeTimer cell is visible; otherwise an empty entry is saved, which reloads as
                // zero.
                if (i > 0)
                {
                    strSpan += ",";
                    strOI += ",";
                }
                strOI += Convert.ToString(pContractInfo.iOI);

                if (pRow.Cells["Active"].Value == ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).TrueValue)
                {
                    #region 顯示送單倒數秒數
                    // Countdown in whole seconds plus one. Example: 2.3 s left shows 3. An overdue
                    // 0.4 s shows 0 + 1 = 1, since TimeSpan.Seconds truncates toward zero.
                    if (pRow.Cells["TradeTimer"].Visible && pContractInfo.tNextPrice != DateTime.MaxValue)
                        pRow.Cells["TradeTimer"].Value = (pContractInfo.tNextPrice - DateTime.Now).Seconds + 1;
                    #endregion

                    #region 累計時間
                    // Active time is the saved total, plus the running stretch since tActive when
                    // timing is on. The saved tick count includes the running part, so a restart
                    // keeps it.
                    if (pContractInfo.tActive == DateTime.MinValue)
                    {
                        strSpan += Convert.ToString(pContractInfo.pTimeSpan.Ticks);
                        TimeSpan pTimeSpanTmp = pContractInfo.pTimeSpan;
                        pRow.Cells["Span"].Value = string.Format("{0:00}:{1:00}:{2:00}", pTimeSpanTmp.Hours, pTimeSpanTmp.Minutes, pTimeSpanTmp.Seconds);
                    }
                    else
                    {
                        strSpan += Convert.ToString((pContractInfo.pTimeSpan + (DateTime.Now - pContractInfo.tActive)).Ticks);
                        TimeSpan pTmp = pContractInfo.pTimeSpan + (DateTime.Now - pContractInfo.tActive);
                        pRow.Cells["Span"].Value = string.Format("{0:00}:{1:00}:{2:00}", pTmp.Hours, pTmp.Minutes, pTmp.Seconds);
                    }
                    #endregion
                    #region DDE連結
                    if (this.m_rbDDE.Checked)
                    {
                        // A recorded DDE error either triggers a retry, when nReActive is set and
                        // its time has passed, or stops the row and shows the error when no retry
                        // is pending.
                        if (!string.IsNullOrEmpty(pContractInfo.strDDEError))
                        {
                            if (pContractInfo.nReActive)
                            {
                                // The retry waits until tNextReActive. nReActive is cleared first,
                                // so a failed retry is tried again only if that failure sets it
                                // again.
                                if (DateTime.Now > pContractInfo.tNextReActive)
                                {
                                    writeLog("TIMER", "DDE連結重試中…，" + pContractInfo.Symbol + ", " + pContractInfo.strDDEError);
                                    pContractInfo.nReActive = false;
                                    pRow.Cells["OrdNo"].Value = "DDE連結重試中…";
                                    pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                    pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                    pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                    pContractInfo.strDDEError = null;
                                    string strReference = (string)pRow.Cells["Price"].Tag;
                                    try
                                    {
                                        #region DDE模組初始連結
                                        // A new client is made with the same handler as at
                                        // activation. A failed connect or advise reschedules the
                                        // retry after 5 seconds. On success the price, tick and
                                        // quote are applied here at once rather than in the change
                                        // check.
                                        pContractInfo.client = new DdeClient("Excel", BRIVATIX7229.s_strDDEFilePath);
                                        pContractInfo.client.Advise += new EventHandler<DdeAdviseEventArgs>(
                                                        delegate(object sender2, DdeAdviseEventArgs e2)
                                                        {
                                                            string strAdvisePrice = e2.Text.Replace("\0", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
                                                            writeLog("DDE", "收到欄位更新" + e2.Item + ", \"" + strAdvisePrice + "\"");
                                                            try
                                                            {
                                                                pContractInfo.strDDEError = null;
                                                                pContractInfo.dDDEPrice = double.Parse(strAdvisePrice);
                                                                writeLog("DDE", "更新價格" + pContractInfo.Symbol + ", " + pContractInfo.dDDEPrice);
                                                            }
                                                            catch (Exception pException)
                                                            {
                                                                pContractInfo.dDDEPrice = 0;
                                                                pContractInfo.strDDEError = pException.Message;
                                                                writeLog("DDE", "更新價格錯誤" + pContractInfo.Symbol + ", " + (string.IsNullOrEmpty(strAdvisePrice) ? "內容為空字串" : ("\"" + strAdvisePrice + "\"")) + ", " + pContractInfo.strDDEError);
                                                            }
                                                        }
                                                        );
                                        try
                                        {
                                            pContractInfo.client.Connect(); // 啟動
                                            writeLog("TIMER", "DDE連線成功" + strReference + ", " + pContractInfo.Symbol);
                                        }
                                        catch (Exception pException)
                                        {
                                            pContractInfo.tNextReActive = DateTime.Now.AddSeconds(5);
                                            pContractInfo.nReActive = true;

                                            throw new Exception("DDE連線失敗" + pException.Message);
                                        }

                                        try
                                        {
                                            pContractInfo.client.StartAdvise(strReference, 1, true, 1000); // 註冊該欄位訊息
                                            writeLog("TIMER", "DDE註冊成功" + strReference + ", " + pContractInfo.Symbol);
                                            pContractInfo.m_strReference = strReference;
                                            writeLog("DEBUG", "Set " + pContractInfo.Symbol + " Reference='" + pContractInfo.m_strReference + "'");
                                        }
                                        catch (Exception pException)
                                        {
                                            pContractInfo.tNextReActive = DateTime.Now.AddSeconds(5);
                                            pContractInfo.nReActive = true;

                                            throw new Exception("DDE註冊失敗" + pException.Message);
                                        }
                                        #endregion

                                        #region 取得合約現有價格
                                        // Reads the current value once after the new advise. Empty
                                        // text is named in the error.
                                        string strPrice = pContractInfo.client.Request(strReference, 1000).Replace("\0", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
                                        try
                                        {
                                            pContractInfo.dDDEPrice = double.Parse(strPrice);
                                        }
                                        catch (Exception pException)
                                        {
                                            throw new Exception((string.IsNullOrEmpty(strPrice) ? "內容為空字串，" : ("\"" + strPrice + "\"，")) + pException.Message);
                                        }
                                        writeLog("TIMER", "現有價格" + pContractInfo.Symbol + ", " + pContractInfo.dDDEPrice);
                                        pRow.Cells["Price"].Value = pContractInfo.dDDEPrice;
                                        #endregion

                                        #region 調整跳動價
                                        double tickPrice = Formula.getTickPrice(pContractInfo.Symbol, pContractInfo.dDDEPrice);
                                        if (tickPrice != (double)pRow.Cells["PriceGap"].Value)
                                        {
                                            double dOldPriceGap = (double)pRow.Cells["PriceGap"].Value;
                                            pRow.Cells["PriceGap"].Value = tickPrice;
                                            writeLog("TIMER", "調整跳動價" + pContractInfo.Symbol + ", " + dOldPriceGap + " --> " + (double)pRow.Cells["PriceGap"].Value);
                                        }
                                        #endregion

                                        #region 調整買賣價
                                        pRow.Cells["Bid"].Value = pContractInfo.dDDEPrice - tickPrice * ((int)pRow.Cells["Diff"].Value - (int)pRow.Cells["Offset"].Value);
                                        pRow.Cells["Bid"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Bid"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Ask"].Value = pContractInfo.dDDEPrice + tickPrice * ((int)pRow.Cells["Diff"].Value + (int)pRow.Cells["Offset"].Value);
                                        pRow.Cells["Ask"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        pRow.Cells["Ask"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                        writeLog("TIMER", "調整買賣價" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Bid"].Value + ", " + (double)pRow.Cells["Ask"].Value);
                                        #endregion
                                        if (DateTime.Now < pContractInfo.tNextPrice)
                                        {
                                            pContractInfo.tNextPrice = DateTime.Now;
                                        }
                                        writeLog("TIMER", "下次自動送單時間" + pContractInfo.Symbol + ", " + pContractInfo.tNextPrice.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                                    }
                                    catch (Exception pException)
                                    {
                                        // A connect or advise failure has set nReActive for
                                        // another try in 5 seconds. A failure in reading or
                                        // parsing the price has not, so the next call stops the
                                        // row. The failed client is disposed and dropped in both
                                        // cases.
                                        pContractInfo.dDDEPrice = 0;
                                        pContractInfo.strDDEError = pException.Message;
                                        writeLog("TIMER", "DDE錯誤" + strReference + ", " + pContractInfo.Symbol + ", " + pException.Message);
                                        if (pContractInfo.client != null)
                                        {
                                            try { pContractInfo.client.Dispose(); }
                                            catch (Exception) { }
                                        }
                                        pContractInfo.client = null;
                                    }
                                }
                            }
                            else
                            {
                                // With no retry pending, the row is stopped, which runs the Active
                                // handler's cancel, and the error text moves to OrdNo. Clearing
                                // strDDEError keeps it from being handled twice.
                                writeLog("TIMER", "DDE設值失敗，" + pContractInfo.Symbol + ", " + pContractInfo.strDDEError);
                                pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                                pRow.Cells["Price"].Style.ForeColor = Color.Red;
                                pRow.Cells["Price"].Style.SelectionForeColor = Color.Red;
                                pRow.Cells["OrdNo"].Value = pContractInfo.strDDEError;
                                pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                pContractInfo.strDDEError = null;
                                BRIVATIX7229.s_nRequireToPlayErrorSound = true;
                            }
                        }
                        else
                        {
                            // Normal DDE flow. A non-zero feed price that differs from the shown
                            // core price becomes the new core price, the tick and quote are
                            // rebuilt, and the row is made due. A feed price of 0 is ignored, so
                            // the last core price stays.
                            if (pContractInfo.dDDEPrice != 0 && (double)pRow.Cells["Price"].Value != pContractInfo.dDDEPrice)
                            {
                                #region 調整核心價格
                                writeLog("TIMER", "調整核心價格" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Price"].Value + " --> " + pContractInfo.dDDEPrice);
                                pRow.Cells["Price"].Value = pContractInfo.dDDEPrice;
                                #endregion

                                #region 調整跳動價
                                double tickPrice = Formula.getTickPrice(pContractInfo.Symbol, pContractInfo.dDDEPrice);
                                if (tickPrice != (double)pRow.Cells["PriceGap"].Value)
                                {
                                    double dOldPriceGap = (double)pRow.Cells["PriceGap"].Value;
                                    pRow.Cells["PriceGap"].Value = tickPrice;
                                    writeLog("TIMER", "調整跳動價" + pContractInfo.Symbol + ", " + dOldPriceGap + " --> " + (double)pRow.Cells["PriceGap"].Value);
                                }
                                #endregion

                                #region 調整買賣價
                                pRow.Cells["Bid"].Value = pContractInfo.dDDEPrice - tickPrice * ((int)pRow.Cells["Diff"].Value - (int)pRow.Cells["Offset"].Value);
                                pRow.Cells["Bid"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Bid"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Ask"].Value = pContractInfo.dDDEPrice + tickPrice * ((int)pRow.Cells["Diff"].Value + (int)pRow.Cells["Offset"].Value);
                                pRow.Cells["Ask"].Style.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                pRow.Cells["Ask"].Style.SelectionForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                writeLog("TIMER", "調整買賣價" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Bid"].Value + ", " + (double)pRow.Cells["Ask"].Value);
                                #endregion

                                #region 調整下次自動送單時間
                                if (DateTime.Now < pContractInfo.tNextPrice)
                                {
                                    pContractInfo.tNextPrice = DateTime.Now;
                                }
                                writeLog("TIMER", "下次自動送單時間" + pContractInfo.Symbol + ", " + pContractInfo.tNextPrice.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                                #endregion
                            }
                        }
                    }
                    #endregion
                    #region 檢查下單邏輯
                    // Sends only when the row is due and at least 1000 ms after the last send.
                    // Example: last send at 10:00:00.200 and due again at 10:00:00.500 means the
                    // send waits until 10:00:01.200, since the due time stays in the past
                    // meanwhile.
                    if (pContractInfo.tNextPrice <= DateTime.Now && pContractInfo.tLastPrice.AddMilliseconds(1000) <= DateTime.Now)
                    {
                        #region 先停止時間邏輯
                        // The due time goes to MaxValue before checking, so one due time yields at
                        // most one send or one stop. Only a fill, a new core price or reactivation
                        // makes the row due again.
                        pContractInfo.tNextPrice = DateTime.MaxValue;
                        #endregion
                        try
                        {
                            #region 是否核心價格為0
                            // Without a core price, the row is stopped instead of quoting at 0.
                            if ((double)pRow.Cells["Price"].Value == 0)
                            {
                                writeLog("TIMER", "核心價格為0，" + pContractInfo.Symbol);
                                pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                                pRow.Cells["Price"].Style.ForeColor = Color.Red;
                                pRow.Cells["Price"].Style.SelectionForeColor = Color.Red;
                                pRow.Cells["OrdNo"].Value = "核心價格為0";
                                pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                BRIVATIX7229.s_nRequireToPlayErrorSound = true;
                            }
                            #endregion
                            #region 單一合約今日淨成交限制
                            else if (Math.Abs(pContractInfo.iOI) + (int)pRow.Cells["Qty"].Value * 2 > (int)pRow.Cells["Limit"].Value)
                            {
                                // Per-contract limit: |net lots| plus twice Qty, counting both
                                // sides of the new quote, must not exceed Limit. Example: OI -30
                                // and Qty 10 give 30 + 20 = 50, which passes a Limit of 50 and
                                // stops the row at 49.
                                writeLog("TIMER", "單一合約今日淨成交上限(含委託)限制" + pContractInfo.Symbol + ", " + (Math.Abs(pContractInfo.iOI) + (int)pRow.Cells["Qty"].Value * 2) + " > " + (int)pRow.Cells["Limit"].Value);
                                pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                                pRow.Cells["Qty"].Style.ForeColor = Color.Red;
                                pRow.Cells["Qty"].Style.SelectionForeColor = Color.Red;
                                pRow.Cells["OrdNo"].Value = "單一合約今日淨成交上限(含委託)限制";
                                pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                BRIVATIX7229.s_nRequireToPlayErrorSound = true;
                            }
                            #endregion
                            #region 群組今日淨成交限制
                            else
                            {
                                // Group limit: |net lots| of every row, plus twice Qty for each
                                // active row, including this one. Example: rows with OI 40
                                // (active, Qty 10) and -20 (stopped) give 40 + 20 + 20 = 80.
                                int iTotal = 0;
                                foreach (DataGridViewRow row in dataGridView1.Rows)
                                {
                                    TContractInfo testContractInfo = (TContractInfo)row.Tag;
                                    iTotal += Math.Abs(testContractInfo.iOI);
                                    if (row.Cells["Active"].Value == ((DataGridViewCheckBoxCell)row.Cells["Active"]).TrueValue)
                                    {
                                        iTotal += (int)row.Cells["Qty"].Value * 2;
                                    }
                                }

                                // Over the group limit the row is marked red and the group's
                                // cancel-all button is clicked, which stops every row in this
                                // group, not just this one.
                                if (iTotal > m_iTotalLimit)
                                {
                                    writeLog("TIMER", "群組" + this.m_strCommodity + "今日淨成交上限(含委託)限制" + pContractInfo.Symbol + ", " + (iTotal) + " > " + m_iTotalLimit);
                                    // Writes each row's share of the total to the log, so the
                                    // breach can be traced afterwards.
                                    writeLog("TIMER", "*************************DEBUG**************************");
                                    foreach (DataGridViewRow row in dataGridView1.Rows)
                                    {
                                        TContractInfo testContractInfo = (TContractInfo)row.Tag;
                                        bool isActive = row.Cells["Active"].Value == ((DataGridViewCheckBoxCell)row.Cells["Active"]).TrueValue;
                                        writeLog("TIMER", string.Format("{0}, |OI|={1}, Status={2}, Qty*2={3}, Total={4}", testContractInfo.Symbol, Math.Abs(testContractInfo.iOI), (isActive ? "Active" : "Stop"), ((int)row.Cells["Qty"].Value * 2), (Math.Abs(testContractInfo.iOI)) + (isActive ? (int)row.Cells["Qty"].Value * 2 : 0)));
                                    }
                                    writeLog("TIMER", "*************************DEBUG**************************");
                                    pRow.Cells["OI"].Style.ForeColor = Color.Red;
                                    pRow.Cells["OI"].Style.SelectionForeColor = Color.Red;
                                    pRow.Cells["Limit"].Style.ForeColor = Color.Red;
                                    pRow.Cells["Limit"].Style.SelectionForeColor = Color.Red;
                                    pRow.Cells["Qty"].Style.ForeColor = Color.Red;
                                    pRow.Cells["Qty"].Style.SelectionForeColor = Color.Red;
                                    pRow.Cells["OrdNo"].Value = "群組今日淨成交上限(含委託)限制";
                                    pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                    pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                    pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                    BRIVATIX7229.s_nRequireToPlayErrorSound = true;

                                    // 避免極端大量市場委託時，造市商來不及下撤
                                    m_btnCancelAll.PerformClick();
                                }
                                #endregion
                                #region 今日淨總成交限制
                                else
                                {
                                    iTotal = 0;
                                    // Overall limit: the same sum taken over every group control
                                    // on the parent's flow panel and compared with the parent's
                                    // TotalLimit. A breach clicks the parent's cancel-all button.
                                    foreach (Control ctrl in m_pParent.flowLayoutPanel1.Controls)
                                    {
                                        if (ctrl is BRIVATIX7229CommodityControl)
                                        {
                                            foreach (DataGridViewRow row in ((BRIVATIX7229CommodityControl)ctrl).dataGridView1.Rows)
                                            {
                                                TContractInfo testContractInfo = (TContractInfo)row.Tag;
                                                iTotal += Math.Abs(testContractInfo.iOI);
                                                if (row.Cells["Active"].Value == ((DataGridViewCheckBoxCell)row.Cells["Active"]).TrueValue)
                                                {
                                                    iTotal += (int)row.Cells["Qty"].Value * 2;
                                                }
                                            }
                                        }
                                    }

                                    if (iTotal > m_pParent.TotalLimit)
                                    {
                                        writeLog("TIMER", "今日淨總成交上限(含委託)限制" + pContractInfo.Symbol + ", " + (iTotal) + " > " + m_pParent.TotalLimit);
                                        writeLog("TIMER", "*************************DEBUG**************************");
                                        foreach (Control ctrl in m_pParent.flowLayoutPanel1.Controls)
                                        {
                                            if (ctrl is BRIVATIX7229CommodityControl)
                                            {
                                                foreach (DataGridViewRow row in ((BRIVATIX7229CommodityControl)ctrl).dataGridView1.Rows)
                                                {
                                                    TContractInfo testContractInfo = (TContractInfo)row.Tag;
                                                    bool isActive = row.Cells["Active"].Value == ((DataGridViewCheckBoxCell)row.Cells["Active"]).TrueValue;
                                                    writeLog("TIMER", string.Format("{0}, |OI|={1}, Status={2}, Qty*2={3}, Total={4}", testContractInfo.Symbol, Math.Abs(testContractInfo.iOI), (isActive ? "Active" : "Stop"), ((int)row.Cells["Qty"].Value * 2), (Math.Abs(testContractInfo.iOI)) + (isActive ? (int)row.Cells["Qty"].Value * 2 : 0)));
                                                }
                                            }
                                        }
                                        writeLog("TIMER", "*************************DEBUG**************************");
                                        m_pParent.m_tbTotalLimit.ForeColor = Color.Red;
                                        pRow.Cells["OI"].Style.ForeColor = Color.Red;
                                        pRow.Cells["OI"].Style.SelectionForeColor = Color.Red;
                                        pRow.Cells["Limit"].Style.ForeColor = Color.Red;
                                        pRow.Cells["Limit"].Style.SelectionForeColor = Color.Red;
                                        pRow.Cells["Qty"].Style.ForeColor = Color.Red;
                                        pRow.Cells["Qty"].Style.SelectionForeColor = Color.Red;
                                        pRow.Cells["OrdNo"].Value = "今日淨總成交上限(含委託)限制";
                                        pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                        pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                        pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                        BRIVATIX7229.s_nRequireToPlayErrorSound = true;

                                        // 避免極端大量市場委託時，造市商來不及下撤
                                        m_pParent.m_btnCancelAll.PerformClick();
                                    }
                                    #endregion
                                    else
                                    {
                                        // 更新跳動價差
                                        double dValue = (double)pRow.Cells["Price"].Value;
                                        // The tick is recomputed from the current core price.
                                        // dValue is the core shifted by Offset ticks, which is the
                                        // midpoint of Bid and Ask since both use the same Diff.
                                        // Example: core 100, tick 0.5 and Offset 2 give 101.
                                        double dGapValue = Formula.getTickPrice(pContractInfo.Symbol, dValue);
                                        pRow.Cells["PriceGap"].Value = dGapValue;
                                        dValue += dGapValue * (int)pRow.Cells["Offset"].Value;

                                        #region 造市市場差距檢查
                                        // Check 1, when enabled on the parent: the distance
                                        // between the market mid and that midpoint must not exceed
                                        // DiffLimit1 ticks. Example: market 99/101 gives mid 100;
                                        // with midpoint 100.5, tick 0.5 and limit 2, 0.5 <= 1
                                        // passes.
                                        if (m_pParent.m_cbStopCheck1.Checked && Math.Abs(((pContractInfo.dMarketAsk + pContractInfo.dMarketBid) / 2) - dValue) > (int)m_pParent.m_udDiffLimit1.Value * dGapValue)
                                        {
                                            writeLog("TIMER", "核心價格與市場買賣圴價差距超出限制" + pContractInfo.Symbol + ", " + Math.Abs(((pContractInfo.dMarketAsk + pContractInfo.dMarketBid) / 2) - dValue) + " > " + (int)m_pParent.m_udDiffLimit1.Value * dGapValue);
                                            pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                                            pRow.Cells["Price"].Style.ForeColor = Color.Red;
                                            pRow.Cells["Price"].Style.SelectionForeColor = Color.Red;
                                            pRow.Cells["Bid"].Style.ForeColor = Color.Red;
                                            pRow.Cells["Bid"].Style.SelectionForeColor = Color.Red;
                                            pRow.Cells["Ask"].Style.ForeColor = Color.Red;
                                            pRow.Cells["Ask"].Style.SelectionForeColor = Color.Red;
                                            pRow.Cells["OrdNo"].Value = "核心價格與市場買賣圴價差距超出限制";
                                            pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                            pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                            pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                            BRIVATIX7229.s_nRequireToPlayErrorSound = true;
                                        }
                                        else if (m_pParent.m_cbStopCheck2.Checked && Math.Abs(pContractInfo.dMarketPrice - dValue) > (int)m_pParent.m_udDiffLimit2.Value * dGapValue)
                                        {
                                            // Check 2, when enabled: the midpoint must lie within
                                            // DiffLimit2 ticks of the last traded price.
                                            writeLog("TIMER", "核心價格與Last Price差距超出限制" + pContractInfo.Symbol + ", " + Math.Abs(pContractInfo.dMarketPrice - dValue) + " > " + (int)m_pParent.m_udDiffLimit2.Value * dGapValue + ", LastPrice=" + pContractInfo.dMarketPrice);
                                            pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                                            pRow.Cells["Price"].Style.ForeColor = Color.Red;
                                            pRow.Cells["Price"].Style.SelectionForeColor = Color.Red;
                                            pRow.Cells["OrdNo"].Value = "核心價格與Last Price差距超出限制";
                                            pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                            pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                            pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                            BRIVATIX7229.s_nRequireToPlayErrorSound = true;
                                        }
                                        #endregion
                                        else
                                        {
                                            #region 附屬功能邏輯 - 單合約/群組 造市市場差距下撤
                                            // Check 3, when enabled: a quote that would cross the
                                            // market stops the row, meaning a Bid at or above the
                                            // market Ask or an Ask at or below the market Bid. A
                                            // market side of 0 is skipped. The compared cells are
                                            // the grid values refreshed above only where visible.
                                            if (m_pParent.m_cbStopCheck3.Checked &&
                                                ((double)pRow.Cells["MarketAsk"].Value != 0 && (double)pRow.Cells["Bid"].Value >= (double)pRow.Cells["MarketAsk"].Value ||
                                                (double)pRow.Cells["MarketBid"].Value != 0 && (double)pRow.Cells["Ask"].Value <= (double)pRow.Cells["MarketBid"].Value))
                                            {
                                                writeLog("TIMER", "買價大於等於市場賣價或賣價小於等於市場買價" + pContractInfo.Symbol + ", " + (double)pRow.Cells["Bid"].Value + " >= " + (double)pRow.Cells["MarketAsk"].Value + "或" + (double)pRow.Cells["Ask"].Value + " <= " + (double)pRow.Cells["MarketBid"].Value);
                                                pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                                                pRow.Cells["Bid"].Style.ForeColor = Color.Red;
                                                pRow.Cells["Bid"].Style.SelectionForeColor = Color.Red;
                                                pRow.Cells["Ask"].Style.ForeColor = Color.Red;
                                                pRow.Cells["Ask"].Style.SelectionForeColor = Color.Red;
                                                pRow.Cells["OrdNo"].Value = "買價大於等於市場賣價或賣價小於等於市場買價";
                                                pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                                                pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                                                pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                                                BRIVATIX7229.s_nRequireToPlayErrorSound = true;
                                            }
                                            #endregion
                                            #region 送單
                                            else if (onNewOrder != null)
                                            {
                                                // For these two trader ids the order-id history
                                                // keeps six entries; for other ids only the previous
                                                // id is kept.
                                                if (Global.Trader.Id.ToUpper() == "10000001" || Global.Trader.Id.ToUpper() == "10002")
                                                {
                                                    pContractInfo.strNetworkId6 = pContractInfo.strNetworkId5;
                                                    pContractInfo.strNetworkId5 = pContractInfo.strNetworkId4;
                                                    pContractInfo.strNetworkId4 = pContractInfo.strNetworkId3;
                                                    pContractInfo.strNetworkId3 = pContractInfo.strNetworkId2;
                                                }
                                                pContractInfo.strNetworkId2 = pContractInfo.strNetworkId;
                                                // The handler receives the grid's Bid, Ask and Qty
                                                // and returns the new order's id, and tLastPrice
                                                // starts the 1-second spacing. With no handler
                                                // attached, nothing is sent and the row waits with
                                                // its due time at MaxValue.
                                                pContractInfo.strNetworkId = onNewOrder(pContractInfo.Symbol, (double)pRow.Cells["Bid"].Value, (double)pRow.Cells["Ask"].Value, (int)pRow.Cells["Qty"].Value);
                                                writeLog("TIMER", "新單委託" + pContractInfo.Symbol + ", ID:" + pContractInfo.strNetworkId);
                                                pRow.Cells["OrdNo"].Value = "新單委託進行中…" + pContractInfo.strNetworkId;
                                                pRow.Cells["TradeTimer"].Value = "--";
                                                pContractInfo.tLastPrice = DateTime.Now;
                                            }
                                            #endregion
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception pOuterException)
                        {
                            // Any exception in the checks or the send, such as an unexpected cell
                            // type in a cast, stops the row and shows the message in OrdNo.
                            writeLog("TIMER", "檢查下單邏輯條件發生錯誤," + pContractInfo.Symbol +", " + pOuterException.Message);
                            pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                            pRow.Cells["Price"].Style.ForeColor = Color.Red;
                            pRow.Cells["Price"].Style.SelectionForeColor = Color.Red;
                            pRow.Cells["OrdNo"].Value = pOuterException.Message;
                            pRow.Cells["OrdNo"].ToolTipText = (string)pRow.Cells["OrdNo"].Value;
                            pRow.Cells["OrdNo"].Style.ForeColor = Color.Red;
                            pRow.Cells["OrdNo"].Style.SelectionForeColor = Color.Red;
                            BRIVATIX7229.s_nRequireToPlayErrorSound = true;
                        }
                    }
                    #endregion
                }
                else
                {
                    // A stopped row shows its saved total and "--" only when the TradeTimer column
                    // is visible.
                    if (pRow.Cells["TradeTimer"].Visible)
                    {
                        strSpan += Convert.ToString(pContractInfo.pTimeSpan.Ticks);
                        TimeSpan pTimeSpanTmp = pContractInfo.pTimeSpan;
                        pRow.Cells["Span"].Value = string.Format("{0:00}:{1:00}:{2:00}", pTimeSpanTmp.Hours, pTimeSpanTmp.Minutes, pTimeSpanTmp.Seconds);
                        pRow.Cells["TradeTimer"].Value = "--";
                    }
                }
            }
            #endregion

            #region 自我更新每日計算
            // Trading-day key with the 08:00 rollover. When it differs from the saved Date, spans
            // and net lots are zeroed and this call's lists are discarded, so empty lists are
            // saved and the next call saves fresh values.
            string strNewDate = DateTime.Now.AddHours(-8).ToString("yyyyMMdd");
            if (strNewDate != getSettings("Date", ""))
            {
                foreach (DataGridViewRow pRow in dataGridView1.Rows)
                {
                    TContractInfo pContractInfo = (TContractInfo)pRow.Tag;
                    pContractInfo.pTimeSpan = new TimeSpan();
                    pContractInfo.iOI = 0;
                }
                strSpan = "";
                strOI = "";
            }
            #endregion

            // Saved on every call. Date is written last, so the rollover check above fires once
            // per trading day.
            setSettings("Span", strSpan);
            setSettings("OI", strOI);
            setSettings("Date", strNewDate);
        }
        #endregion

        private void m_btnActiveAll_Click(object sender, EventArgs e)
        {
            writeLog("FORM", "點擊[全部啟動]按鈕");
            setActive(true);
        }

        /// <summary>
        /// onTimer also clicks this button when the group limit is exceeded.
        /// </summary>
        private void m_btnCancelAll_Click(object sender, EventArgs e)
        {
            writeLog("FORM", "點擊[全部取消]按鈕");
            setActive(false);
        }

        /// <summary>
        /// Starts or stops every row. When stopping, it first raises one cancel per active row
        /// itself, unless the static skip flag is set, and then sets m_nSkipCancelOrderCommand so
        /// that clearing each box does not cancel again. Only rows whose value differs are written,
        /// so unchanged rows run no handler.
        /// </summary>
        public void setActive(bool nActive)
        {
            writeLog("FORM", "觸發" + (nActive ? "全部啟動" : "全部取消") + m_strCommodity);
            if (!nActive && !BRIVATIX7229.m_sSkipCancelOrderCommand)
            {
                foreach (DataGridViewRow pRow in dataGridView1.Rows)
                {
                    if (pRow.Cells["Active"].Value == ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).TrueValue)
                    {
                        TContractInfo pContractInfo = (TContractInfo)pRow.Tag;

                        if (onCancelOrder != null)
                        {
                            onCancelOrder(pContractInfo.Symbol);
                        }
                    }
                }
                m_nSkipCancelOrderCommand = true;
            }
            foreach (DataGridViewRow pRow in dataGridView1.Rows)
            {
                object pValue = nActive ? ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).TrueValue : ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;
                // Compares by reference with the TrueValue/FalseValue objects.
                if (pRow.Cells["Active"].Value != pValue)
                {
                    pRow.Cells["Active"].Value = pValue;
                }
            }
            // Reset after the loop, so later single-row stops raise their cancel again.
            m_nSkipCancelOrderCommand = false;
        }

        /// <summary>
        /// Runs on both the check and the uncheck of the DDE button, since the two radio buttons
        /// share the panel. DDE mode needs the parent's DDE box ticked. Otherwise the choice
        /// reverts to manual with this handler detached, so the reverting uncheck does not run the
        /// switch below.
        /// </summary>
        private void m_rbDDE_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rbDDE.Checked && !m_pParent.m_cbDDE.Checked)
            {
                MessageBox.Show("請先完成連接DDE來源", "DDE連動核心價格", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // 避免觸發[人工輸入核心價格]時，反向觸發[DDE連動核心價格]
                m_rbDDE.CheckedChanged -= m_rbDDE_CheckedChanged;
                m_rbHuman.Checked = true;
                // 避免觸發[人工輸入核心價格]時，反向觸發[DDE連動核心價格]
                m_rbDDE.CheckedChanged += m_rbDDE_CheckedChanged;
            }
            else
            {
                writeLog("FORM", "DDE開關切換為" + m_rbDDE.Checked.ToString());
                this.m_pDDEinteractiveCb.Enabled = m_rbDDE.Checked;
                // Either switch stops every row, clears order text and resets Bid/Ask. MonthGap is
                // shown only in manual mode, and OrdNo gains or loses that width so the total
                // width stays the same. Example: with MonthGap at 75 pixels, going to DDE widens
                // OrdNo by 75.
                dataGridView1.Columns["MonthGap"].Visible = m_rbHuman.Checked;
                if (dataGridView1.Columns["MonthGap"].Visible)
                    dataGridView1.Columns["OrdNo"].Width -= dataGridView1.Columns["MonthGap"].Width;
                else
                    dataGridView1.Columns["OrdNo"].Width += dataGridView1.Columns["MonthGap"].Width;

                foreach (DataGridViewRow pRow in dataGridView1.Rows)
                {
                    TContractInfo pContractInfo = (TContractInfo)pRow.Tag;
                    // Stopping each row runs the Active handler with the new mode already in
                    // effect, including its cancel request.
                    pRow.Cells["Active"].Value = ((DataGridViewCheckBoxCell)pRow.Cells["Active"]).FalseValue;

                    pRow.Cells["OrdNo"].Value = "";

                    if (m_rbDDE.Checked)
                    {
                        #region DDE連動核心價格=ON
                        // In DDE mode every row shows its own reference text; row 0's Price was
                        // already editable. In manual mode later rows are locked again, and all
                        // prices go back to 0 as doubles.
                        if (pRow.Index > 0)
                        {
                            pRow.Cells["Price"].Style.BackColor = Color.FromArgb(255, 255, 192);
                            pRow.Cells["Price"].Style.SelectionBackColor = Color.FromArgb(255, 255, 192);
                            pRow.Cells["Price"].ReadOnly = false;
                        }

                        // 以現有連接欄對應值顯示
                        pRow.Cells["Price"].Value = (string)pRow.Cells["Price"].Tag;
                        #endregion
                    }
                    else
                    {
                        #region 人工輸入核心價格=ON
                        if (pRow.Index > 0)
                        {
                            pRow.Cells["Price"].Style.BackColor = Color.FromKnownColor(KnownColor.Control);
                            pRow.Cells["Price"].Style.SelectionBackColor = Color.FromKnownColor(KnownColor.Control);
                            pRow.Cells["Price"].ReadOnly = true;
                        }

                        pRow.Cells["Price"].Value = 0D;
                        #endregion
                    }

                    pRow.Cells["Bid"].Value = 0D;
                    pRow.Cells["Ask"].Value = 0D;
                }
            }
        }

        /// <summary>
        /// Ends the DDE link of every row that has a reference. A connected client has its advise
        /// loop stopped and is disconnected, and every such row drops its client so the next
        /// activation builds a new one. Rows without a reference keep any client they hold.
        /// </summary>
        public void disconnectDDE()
        {
            foreach (DataGridViewRow pRow in dataGridView1.Rows)
            {
                TContractInfo pContractInfo = (TContractInfo)pRow.Tag;
                if (pRow.Cells["Price"].Tag != null)
                {
                    string strReference = (string)pRow.Cells["Price"].Tag;
                    if (pContractInfo.client != null && pContractInfo.client.IsConnected)
                    {
                        try
                        {
                            pContractInfo.client.StopAdvise(strReference, 1000); // 取消訊息報告
                            writeLog("DDE", "取消完成" + strReference + ", " + pContractInfo.Symbol);
                            pContractInfo.client.Disconnect();
                            writeLog("DDE", "連線已中斷" + strReference);
                        }
                        catch (Exception pException)
                        {
                            writeLog("DDE", "取消失敗" + strReference + ", " + pContractInfo.Symbol + ", " + pException.Message);
                        }
                    }
                    pContractInfo.client = null;
                }
            }
        }

        #region 附加功能

        #region DragDrop
        private void dataGridView1_DragEnter(object sender, DragEventArgs e)
        {
            // Text drags are accepted only in DDE mode, as a copy.
            if (m_rbDDE.Checked && e.Data.GetDataPresent(DataFormats.Text, false))
                e.Effect = DragDropEffects.Copy;
        }

        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped text is only shown in a message box.
            MessageBox.Show((string)e.Data.GetData(DataFormats.Text));
        }
        #endregion

        #region 右鍵事件
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click on a column header opens the colour menu at the pointer.
            if (e.RowIndex == -1 && e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Show(Control.MousePosition);
            }
        }

        private void ToolStripMenuItem_setBgColor_Click(object sender, EventArgs e)
        {
            // Applies the picked header colour and saves it as ARGB under BgColor, which the
            // constructor reads back. It also adds the colour to the front of the dialog's custom
            // colours, in B*65536 + G*256 + R form, if it is not already there.
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.dataGridView1.ColumnHeadersDefaultCellStyle.BackColor = colorDialog1.Color;
                setSettings("BgColor", Convert.ToString(this.dataGridView1.ColumnHeadersDefaultCellStyle.BackColor.ToArgb()));
                int newColor = (((colorDialog1.Color.B * 256) + (int)colorDialog1.Color.G) * 256 + (int)colorDialog1.Color.R);
                List<int> selColors = new List<int>(this.colorDialog1.CustomColors);
                if (!selColors.Contains(newColor))
                {
                    selColors.Insert(0, newColor);
                }
                this.colorDialog1.CustomColors = selColors.ToArray();
            }
        }
        #endregion
        #endregion

        #region 事件宣告區
        /// <summary>
        /// Raised with a contract symbol to cancel that contract's orders; the Active handler and
        /// setActive raise it.
        /// </summary>
        public delegate void BRIVATIX7229CommodityControl_cancelOrder(string strSymbol);
        public event BRIVATIX7229CommodityControl_cancelOrder onCancelOrder;


        /// <summary>
        /// Raised by onTimer to send a two-sided quote for a symbol. The returned string is stored
        /// as the contract's latest order id.
        /// </summary>
        public delegate string BRIVATIX7229CommodityControl_newOrder(string strSymbol, double dBid, double dAsk, int iQty);
        public event BRIVATIX7229CommodityControl_newOrder onNewOrder;

        public delegate void BRIVATIX7229CommodityControl_stopPricing();
        public event BRIVATIX7229CommodityControl_stopPricing onStopPricing;
        #endregion
    }
}
