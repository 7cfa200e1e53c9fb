/*
 * Runs a two-leg spread trading form for instruments A and B. On load it restores saved settings
 * and fetches a spread-settings table from the routing web service. It fills each leg's reference
 * value, lots and rate from the table row that matches the chosen symbol pair, then builds an
 * empty price-ladder table. Quote, trade and order callbacks drop events whose symbol is neither
 * PacketA's nor PacketB's. Trades refresh the held amount and set ratios, then run sop.LogicB and
 * RecalculateOrder; order changes and A quotes end in UpdatePrice. The handlers share
 * spreadSetting, sop, rowQuote1 and the two packets, reading them as fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using BRIVATIX.Lib;
using Newtonsoft.Json;
using BRIVATIX.UserControls.CustomControls;
namespace BRIVATIX
{
    public partial class BRIVATIX72050 : TBrivatixForm
    {

        #region 成員變數

        /// <summary>
        /// Each value is a distinct power of two, so flags can be OR-ed into one int; for example
        /// BitBuyPrc | BitHighPrc is 10.
        /// </summary>
        public const int BitMarkPrc = 1;
        public const int BitBuyPrc = 2;
        public const int BitSellPrc = 4;
        public const int BitHighPrc = 8;
        public const int BitLowPrc = 16;

        private static int totalCount;
        private int myCount;

        #endregion 成員變數

        #region 屬性

        /// <summary>
        /// The callbacks compare each incoming row's Sym with these packets' Symbol and ignore rows
        /// that match neither.
        /// </summary>
        public TMessagePacket PacketA;
        public TMessagePacket PacketB;

        /// <summary>
        /// Ladder table built in Load with Price as its primary key and a descending default sort.
        /// </summary>
        private DataTable DtOwnBidAsk;
        /// <summary>
        /// A_Quote_ItemChanged reads price, bid, ask, volume and CumVolume from this row rather
        /// than from the event object.
        /// </summary>
        private DataRow rowQuote1;
        private DataRow rowQuote2;
        private Order.YOrder.SideEnum side1;
        private Order.YOrder.SideEnum side2;
        private SpreadSetting spreadSetting;
        private DataTable SpreadSet;
        private DateTime xx最後交易時間;
        private string log = "";
        string bs;
        ushort sz;

        private string orderPrice1 = "";
        private string orderPrice2 = "";
        private DateTime 最後下單時間 = DateTime.Now;
        DataRow drCurOrder = null;

        #endregion 屬性

        #region Class-Level Declarations \

        private SpreadOrderPart sop;
        private DataView DvBestOrderA;
        private DataView DvBestOrderB;
        private int RowDragOver;
        private int ColDragOver;
        private int totalSell;
        private int totalBuy;
        private bool is執行中;
        private BRIVATIX72052 frmA;
        private BRIVATIX72052 frmB;
        /// <summary>
        /// Disposed with a null-conditional call in Dispose, so it may still be null when the form
        /// closes.
        /// </summary>
        private System.Timers.Timer CheckTimer;
        private bool isSetting = true;
        public BRIVATIX72050()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns early in the designer, so no settings or web-service calls run there.
        /// </summary>
        private void BRIVATIX72051_Load(object sender, EventArgs e)
        {
            if (DesignMode)
            { return; }
            buyMrkSell.BackColor = ColorSetting.Instance.ColorSF;
            btnMrkBuy.BackColor = ColorSetting.Instance.ColorBF;
            if (Name == "")
            {
                // A GUID suffix gives each unnamed instance a distinct name.
                Name = "BRIVATIX72051." + Guid.NewGuid().ToString();
            }
            int x = 375;
            LoadFormSetting();
            // Set after LoadFormSetting, so 375 replaces any width that call may apply.
            Width = x; ;
            //params
            ucGroupAccount1.SetAccount(GetSettingItem<string>("GroupA"), GetSettingItem<string>("AccountA"), GetSettingItem<string>("SalesIDA"));
            ucGroupAccount2.SetAccount(GetSettingItem<string>("GroupB"), GetSettingItem<string>("AccountB"), GetSettingItem<string>("SalesIDB"));
            //取DB value 顯示
            var oldUrl = Global.wsRouting.ws.Url;
            // The URL read just before is written back after the call, so a URL change made during
            // the call does not remain. The date argument is formatted as yyyy/MM/dd.
            DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }
                                                                    , new string[] { "Initial", "SP", "", "SSet", DateTime.Now.ToString("yyyy/MM/dd") });
            Global.wsRouting.ws.Url = oldUrl;
            // Must be assigned before DB2UI runs, because DB2UI selects rows from this table.
            SpreadSet = ds.Tables[0];

            commodityList1.SelectedSymbol = CommodxHelper.NotExistAutoChangeCommodx(GetSettingItem<string>("SymbolA", ""));
            commodityList2.SelectedSymbol = CommodxHelper.NotExistAutoChangeCommodx(GetSettingItem<string>("SymbolB", ""));
            // DB2UI clears both legs' fields and refills them only when the symbol pair and its
            // strategy row are found.
            DB2UI(commodityList1.SelectedSymbol, commodityList2.SelectedSymbol);
            // Saved settings fill the leg only when DB2UI left its reference value empty.
            if (tbxReferenceValueA.Text == "")
            {
                tbxReferenceValueA.Text = GetSettingItem<string>("基準價A");
                tbxLotA.Text = GetSettingItem<string>("SendLotA");
                tbxRateA.Text = GetSettingItem<string>("RateA");
            }
            if (tbxReferenceValueB.Text == "")
            {
                tbxReferenceValueB.Text = GetSettingItem<string>("基準價B");
                tbxLotB.Text = GetSettingItem<string>("SendLotB");
                tbxRateB.Text = GetSettingItem<string>("RateB");
            }
            CheckDefaultValue(itb可容忍最大偏離金額, GetSettingItem<string>("可容忍最大偏離金額"));
            CheckDefaultValue(itb可容忍續掛金額委託量, GetSettingItem<string>("可容忍續掛金額委託量"));
            CheckDefaultValue(itbA要成交B追1量, GetSettingItem<string>("A要成交B追1量"));
            CheckDefaultValue(itbA續掛委1量, GetSettingItem<string>("A續掛委1量"));
            CheckDefaultValue(itb可容認續掛金額差, GetSettingItem<string>("可容認續掛金額差"));
            CheckDefaultValue(itbA改追委1量, GetSettingItem<string>("A改追委1量"));
            CheckDefaultValue(itbB市價轉掛價追量, GetSettingItem<string>("B市價轉掛價追量"));
            CheckDefaultValue(itbB市價轉掛價掛量, GetSettingItem<string>("B市價轉掛價掛量"));
            CheckDefaultValue(itb停利金額, GetSettingItem<string>("停利金額"));
            CheckDefaultValue(tbxTick, GetSettingItem<string>("Tick"));
            // Assigning SelectedIndex raises each combo's SelectedIndexChanged handler.
            cbxAvgTick.SelectedIndex = 1;
            cbxABidAsk.SelectedIndex = 0;
            cbxBBidAsk.SelectedIndex = 0;
            ucGroupAccount1.AccountColumnName = "acno";
            ucGroupAccount1.SalesIdColumnName = "sales_id";
            // Calls the handler directly with null arguments to apply the restored account
            // selection.
            ucGroupAccount1.combo_Actno_SelectionChangeCommitted(null, null);
            ucGroupAccount2.AccountColumnName = "acno";
            ucGroupAccount2.SalesIdColumnName = "sales_id";
            ucGroupAccount2.combo_Actno_SelectionChangeCommitted(null, null);
             
            // Removes any minus sign, so "-2" becomes "2", because the send-lot control's range is
            // 1 to 1000.
            tbxSendLot.txtQty.Text = tbxLotA.Text.Replace("-","");
            btnSellMarket.BackColor = ColorSetting.Instance.ColorSF;
            btnBuyMarket.BackColor = ColorSetting.Instance.ColorBF;
            // The size and list columns are strings, the count columns are ushort, and Price is
            // decimal.
            DtOwnBidAsk = new DataTable("OwnBidAsk");
            DtOwnBidAsk.Columns.Add("BidList", typeof(string));
            DtOwnBidAsk.Columns.Add("BidStopLimit", typeof(ushort));
            DtOwnBidAsk.Columns.Add("BidStop", typeof(ushort));
            DtOwnBidAsk.Columns.Add("OwnBid", typeof(ushort));
            DtOwnBidAsk.Columns.Add("BidSz", typeof(string));
            DtOwnBidAsk.Columns.Add("BidPartialSz", typeof(ushort));
            DtOwnBidAsk.Columns.Add("PriceMark", typeof(ushort));
            DtOwnBidAsk.Columns.Add("Price", typeof(decimal));
            DtOwnBidAsk.Columns.Add("AskPartialSz", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskSz", typeof(string));
            DtOwnBidAsk.Columns.Add("OwnAsk", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskStop", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskStopLimit", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskList", typeof(string));
            // Column 7 is Price, so each price has exactly one ladder row; adding a duplicate
            // price throws a ConstraintException.
            DtOwnBidAsk.PrimaryKey = new System.Data.DataColumn[]
            {
                DtOwnBidAsk.Columns[7]
            };
            // The highest price appears first in the default view.
            DtOwnBidAsk.DefaultView.Sort = "Price desc";
            ShowBest();
        }
        /// <summary>
        /// Only an empty string counts as missing, and it leaves the control's current text
        /// unchanged.
        /// </summary>
        private void CheckDefaultValue(BRIVATIX.UserControls.CustomControls.IntegerTextBox tb, string value)
        {
            if (value != "")
            {
                tb.Text = value;
            }
        }
        /// <summary>
        /// Symbol pairs are tested by substring in order, and the first match wins. The A fields
        /// take the row's B-suffixed columns and the B fields take the A-suffixed ones. The B lots
        /// pass through Convert.ToInt32, so "02" becomes "2" and a non-integer string throws. When
        /// no pair matches, all six fields stay empty.
        /// </summary>
        private void DB2UI(string ASym, string BSym)
        {
            tbxReferenceValueA.Text = ""; tbxLotA.Text = ""; tbxRateA.Text = "";
            tbxReferenceValueB.Text = ""; tbxLotB.Text = ""; tbxRateB.Text = "";
            // Tested before the STW check, because any symbol containing "STWN" also contains
            // "STW" and would otherwise read the STW-TX row.
            if (ASym.IndexOf("STWN") > -1 && BSym.IndexOf("TXF") > -1)
            {
                DataRow[] drs = SpreadSet.Select("策略別='STWN-TX'");
                if (drs.Length == 0) { return; }
                tbxReferenceValueA.Text = drs[0]["Money基準值B"].ToString();
                tbxLotA.Text = drs[0]["Money口數B"].ToString();
                tbxRateA.Text = drs[0]["Money匯率B"].ToString();
                tbxReferenceValueB.Text = drs[0]["Money基準值A"].ToString();
                tbxLotB.Text = Convert.ToInt32(drs[0]["Money口數A"].ToString()).ToString();
                tbxRateB.Text = drs[0]["Money匯率A"].ToString();
                return;
            }
            if (ASym.IndexOf("STW") > -1 || ASym.IndexOf("HMTW") > -1)
            {
                if (BSym.IndexOf("TXF") > -1)
                {
                    DataRow[] drs = SpreadSet.Select("策略別='STW-TX'");
                    if (drs.Length == 0) { return; }
                    tbxReferenceValueA.Text = drs[0]["Money基準值B"].ToString();
                    tbxLotA.Text = drs[0]["Money口數B"].ToString();
                    tbxRateA.Text = drs[0]["Money匯率B"].ToString();
                    tbxReferenceValueB.Text = drs[0]["Money基準值A"].ToString();
                    tbxLotB.Text = Convert.ToInt32(drs[0]["Money口數A"].ToString()).ToString();
                    tbxRateB.Text = drs[0]["Money匯率A"].ToString();
                    return;
                }
            }
            // The EXF and FXF pairs read their own suffixed columns from the same STW-TX row and
            // fix both rates at 1.
            if (ASym.IndexOf("EXF") > -1 && BSym.IndexOf("TXF") > -1)
            {
                DataRow[] drs = SpreadSet.Select("策略別='STW-TX'");
                if (drs.Length == 0) { return; }
                tbxReferenceValueA.Text = drs[0]["Money基準值BTE"].ToString();
                tbxLotA.Text = drs[0]["Money口數BTE"].ToString();
                tbxRateA.Text = "1";
                tbxReferenceValueB.Text = drs[0]["Money基準值ATE"].ToString();
                tbxLotB.Text = Convert.ToInt32(drs[0]["Money口數ATE"].ToString()).ToString();
                tbxRateB.Text = "1";
                return;
            }
            if (ASym.IndexOf("FXF") > -1 && BSym.IndexOf("TXF") > -1)
            {
                DataRow[] drs = SpreadSet.Select("策略別='STW-TX'");
                if (drs.Length == 0) { return; }
                tbxReferenceValueA.Text = drs[0]["Money基準值BTF"].ToString();
                tbxLotA.Text = drs[0]["Money口數BTF"].ToString();
                tbxRateA.Text = "1";
                tbxReferenceValueB.Text = drs[0]["Money基準值ATF"].ToString();
                tbxLotB.Text = Convert.ToInt32(drs[0]["Money口數ATF"].ToString()).ToString();
                tbxRateB.Text = "1";
                return;
            }
            // Reached for an EXF A-leg with an FXF B-leg, because the two checks above need TXF on
            // the B side.
            if (BSym.IndexOf("FXF") > -1 && ASym.IndexOf("EXF") > -1)
            {
                DataRow[] drs = SpreadSet.Select("策略別='STW-TX'");
                if (drs.Length == 0) { return; }
                tbxReferenceValueA.Text = drs[0]["Money基準值BEF"].ToString();
                tbxLotA.Text = drs[0]["Money口數BEF"].ToString();
                tbxRateA.Text = "1";
                tbxReferenceValueB.Text = drs[0]["Money基準值AEF"].ToString();
                tbxLotB.Text = Convert.ToInt32(drs[0]["Money口數AEF"].ToString()).ToString();
                tbxRateB.Text = "1";
                return;
            }
        }
        #endregion

        #region Quote, Trade, order

        /// <summary>
        /// The symbol filter runs outside the try block. The held-amount labels update first,
        /// because that method catches its own errors. Errors from LogicB onward are traced, and
        /// the ratio labels then keep their old values.
        /// </summary>
        private void Trade_ItemChanged(DataRow DrTrade)
        {
            if (DrTrade["Sym"].ToString() != PacketA.Symbol && DrTrade["Sym"].ToString() != PacketB.Symbol)
            {
                return;
            }
            mm計數在倉金額套數();
            try
            {
                sop.LogicB(DrTrade);
                RecalculateOrder();
                lalRatioS_A.Text = spreadSetting.Sell成交比.A腳成交數.ToString();
                lalRatioS_B.Text = spreadSetting.Sell成交比.B腳已下單數.ToString();
                lalRatioB_A.Text = spreadSetting.Buy成交比.A腳成交數.ToString();
                lalRatioB_B.Text = spreadSetting.Buy成交比.B腳已下單數.ToString();
            }
            catch (Exception exc)
            {
                Logger.TraceLog(exc.ToString());
            }

        }
        /// <summary>
        /// Held amount is (avgA − baseA) × TickValue1 + (avgB − baseB) × TickValue2, rounded to a
        /// whole number. For example, A at 100.5 against base 100 with TickValue1 200 gives 100,
        /// and B at 50 against base 51 with TickValue2 50 gives −50, so the label shows 50. Sets
        /// are Lots / SendLot to one decimal, so 3 lots over 2 gives 1.5. Only the first row of
        /// each view is used. If either view is empty, the labels are left unchanged. Any
        /// exception, including a SendLot of zero, is swallowed.
        /// </summary>
        private void mm計數在倉金額套數()
        {
            try
            {
                if (infoOIProfit1.dvOI.Count > 0 && infoOIProfit2.dvOI.Count > 0)
                {
                    if (Convert.ToDecimal(infoOIProfit1.dvOI[0]["AVGPrice"]) > 0 && Convert.ToDecimal(infoOIProfit2.dvOI[0]["AVGPrice"]) > 0)
                    {
                        label18.Text = "在倉金額：" + Math.Round((Convert.ToDecimal(infoOIProfit1.dvOI[0]["AVGPrice"]) - spreadSetting.xx基準價A) * spreadSetting.TickValue1 + (Convert.ToDecimal(infoOIProfit2.dvOI[0]["AVGPrice"]) - spreadSetting.xx基準價B) * spreadSetting.TickValue2, 0);
                        var openFlagA = Math.Round((Convert.ToDecimal(infoOIProfit1.dvOI[0]["Lots"]) / spreadSetting.SendLotA), 1);
                        var openFlagB = Math.Round((Convert.ToDecimal(infoOIProfit2.dvOI[0]["Lots"]) / spreadSetting.SendLotB), 1);
                        var pre = "";
                        label14.Text = "套數：" + pre + openFlagA + ":" + openFlagB;
                    }
                    else
                    {
                        label18.Text = "在倉金額：--";
                        label14.Text = "套數：--";
                    }
                }
            }
            catch
            {


            }
        }
        /// <summary>
        /// Rows whose price is DBNull are ignored. Otherwise the sending flag is cleared before
        /// UpdatePrice recomputes.
        /// </summary>
        private void Order_ItemChanged(object iptDataRow)
        {
            if (PacketA == null) { return; }
            if (PacketA.Symbol == null) { return; }

            try
            {
                if (iptDataRow == null) { return; }
                var drOrder = iptDataRow as DataRow;
                if (drOrder["Sym"].ToString() != PacketA.Symbol && drOrder["Sym"].ToString() != PacketB.Symbol) {
                    return; 
                }
                if (drOrder["price"] == DBNull.Value)
                {
                    return;
                }
                drOrder["is送單中"] = false;
                UpdatePrice();
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX7205 Order_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }

        }
        /// <summary>
        /// Same effect as Order_ItemChanged, but without its null and price checks.
        /// </summary>
        private void FailOrder_ItemChanged(object iptDataRow)
        {
            var drOrder = iptDataRow as DataRow;
            if (drOrder["Sym"].ToString() != PacketA.Symbol && drOrder["Sym"].ToString() != PacketB.Symbol)
            {
                return;
            }
            drOrder["is送單中"] = false;
            UpdatePrice();
        }

        /// <summary>
        /// Rejects a move of more than 50 ticks and keeps the last price. For example, last 100,
        /// current 106 and tick 0.1 give 60 ticks, so 100 is returned; a move of exactly 50 ticks
        /// is accepted. When the prices differ and tick is zero, the division throws.
        /// </summary>
        private decimal mm價格檢查(decimal lastPrice, decimal curPrice, decimal tick)
        {
            if (lastPrice == curPrice)
            {
                return curPrice;
            }
            if (Math.Abs((lastPrice - curPrice) / tick) > 50)
            {
                return lastPrice;
            }
            return curPrice;
        }

        /// <summary>
        /// The event object supplies only the symbol. When the form is disposed, the run flag is
        /// off or the symbol differs, B_Quote_ItemChanged is removed from that symbol's entry in
        /// dictGotQuote_7205 and nothing else happens.
        /// </summary>
        private void A_Quote_ItemChanged(object objItem)
        {
            try
            {
                var ques = (YesClntSymL1)objItem;
                if (IsDisposed|| !spreadSetting.IsRun || ques.Sym.Sym != PacketA.Symbol)
                {
                    if (ThreadCallBack.dictGotQuote_7205.ContainsKey(ques.Sym.Sym))
                    {
                        ThreadCallBack.dictGotQuote_7205[ques.Sym.Sym] -= new Global.EventHandlerArg1(B_Quote_ItemChanged);
                    }
                    return;
                }
                if (spreadSetting.isA開盤)
                {
                    // After the open, every price passes the jump filter against sop's previous
                    // value. A zero or negative quote falls back to ReferencePrice.
                    sop.A_Price = mm價格檢查(sop.A_Price, Convert.ToDecimal(rowQuote1["Price"]) > 0 ? Convert.ToDecimal(rowQuote1["Price"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]), spreadSetting.TickA);
                    sop.A_Size = Convert.ToInt32(rowQuote1["Volume"]);
                    // 賣買價 takes the quoted ask and bid. 最新價n1 places them one tick around the last
                    // price, so price 100 with tick 1 gives ask 101 and bid 99.
                    switch (spreadSetting.xxA買賣價)
                    {
                        case SpreadSetting.mm買賣價.賣買價:
                            sop.A_Ask1_Price = mm價格檢查(sop.A_Ask1_Price, Convert.ToDecimal(rowQuote1["AskPrice"]) > 0 ? Convert.ToDecimal(rowQuote1["AskPrice"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]), spreadSetting.TickA);
                            sop.A_Bid1_Price = mm價格檢查(sop.A_Bid1_Price, Convert.ToDecimal(rowQuote1["BidPrice"]) > 0 ? Convert.ToDecimal(rowQuote1["BidPrice"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]), spreadSetting.TickA);
                            break;
                        case SpreadSetting.mm買賣價.最新價n1:
                            sop.A_Ask1_Price = sop.A_Price + spreadSetting.TickA * 1;
                            sop.A_Bid1_Price = sop.A_Price - spreadSetting.TickA * 1;
                            break;
                    }
                }
                else
                {
                    // Until CumVolume is above zero, no price is set. The first traded quote marks
                    // the A leg as open, turns its label gold and seeds the prices without the
                    // jump filter, giving that filter its baseline. The (int) cast throws unless
                    // the column holds a boxed int, and the catch below logs that case.
                    if ((int)rowQuote1["CumVolume"] > 0)
                    {
                        spreadSetting.isA開盤 = true;
                        lblA.BackColor = Color.Gold;
                        sop.A_Price = Convert.ToDecimal(rowQuote1["Price"]) > 0 ? Convert.ToDecimal(rowQuote1["Price"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]);
                        sop.A_Size = Convert.ToInt32(rowQuote1["Volume"]);
                        switch (spreadSetting.xxA買賣價)
                        {
                            case SpreadSetting.mm買賣價.賣買價:
                                sop.A_Ask1_Price = Convert.ToDecimal(rowQuote1["AskPrice"]) > 0 ? Convert.ToDecimal(rowQuote1["AskPrice"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]);
                                sop.A_Bid1_Price = Convert.ToDecimal(rowQuote1["BidPrice"]) > 0 ? Convert.ToDecimal(rowQuote1["BidPrice"]) : Convert.ToDecimal(rowQuote1["ReferencePrice"]);
                                break;
                            case SpreadSetting.mm買賣價.最新價n1:
                                sop.A_Ask1_Price = sop.A_Price + spreadSetting.TickA * 1;
                                sop.A_Bid1_Price = sop.A_Price - spreadSetting.TickA * 1;
                                break;
                        }
                    }
                }
                // Runs on every accepted quote, including those that arrive before the open.
                UpdatePrice();
            }
            catch (Exception ex)
            {
                Global.swLog.WriteLine("BRIVATIX72051 Quote_ItemChanged: " + ex.Message + ex.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }
        #endregion
    }
}
