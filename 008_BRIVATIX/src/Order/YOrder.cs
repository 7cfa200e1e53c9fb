/*
 * Represents one order (product, side, price, quantity and the kind of update) together with the
 * reply fields the order path writes back. SendOrder runs a fixed chain of client-side gates: the
 * global lock, position limits for listed accounts, close-only rules, a price sanity check through
 * CheckPrice, and a margin check through ThreadCallBack.MarginCheck. An order that passes goes one
 * of two ways: a memberwise clone is handed to ForeignYOrder.SendOrder, or it is enqueued on a
 * QualeniaComDef queue and a worker event is signalled. SendOrderMSMQ is a separate path that
 * fills the XML template from the conversion methods and sends it through Global.TC. Rejections
 * either set rtnCode and rtnMsg, report through ThreadCallBack.SocketOrder and log through
 * writeLog, or return the message text. Set Account before sending, because its setter derives
 * Broker and IBCode.
 */
using System;
using System.Linq;
using System.Text;
using BRIVATIX;
using System.Data;
using System.Windows.Forms;
using BRIVATIX.WebReference_Normal;
using System.Diagnostics;

namespace BRIVATIX.Order
{
    /// <summary>
    /// Mutable order object. SendOrder changes Limit, OrderKind and, for one account, Broker on
    /// this instance before it queues a copy.
    /// </summary>
    public class YOrder
    {
        /// <summary>
        /// Each value is the byte of a single character, so casting a member to char gives its wire
        /// letter, for example 期貨 is 'A'.
        /// </summary>
        public enum TradeKindEnum : byte
        {
            整股 = (byte)'1', 	 	//1
            盤後定價 = (byte)'2',	//2
            零股 = (byte)'3',     	//3
            期貨 = (byte)'A',     	//6
            單式選擇權 = (byte)'B',	//7
            複式選擇權 = (byte)'C', //8
            期貨報價 = (byte)'P',	//16
            選擇權報價 = (byte)'Q'	//17
        }

        public enum OrderKindEnum : byte
        {
            現股 = (byte)'1',    	//1
            代資 = (byte)'2',   	//2
            代券 = (byte)'3', 		//3
            自資 = (byte)'4', 		//4
            自券 = (byte)'5',       //5
            借券 = (byte)'6',       //6
            金融商品借券 = (byte)'7',  //7
            資沖 = (byte)'8',       //8
            券沖 = (byte)'9',       //9
            /// <summary>
            /// 新倉, 平倉 and 自動新平倉 are the futures open, close and auto open/close kinds. SendOrder
            /// may rewrite between them after the margin check.
            /// </summary>
            新倉 = (byte)'A',       //65	//期貨委託類型 新倉:'A' 平倉:'B' 自動新平倉:'C'
            平倉 = (byte)'B',
            自動新平倉 = (byte)'C',
            當沖 = (byte)'D',
            /// <summary>
            /// Alias of 新倉 with the same byte 'A', so every switch or comparison treats it exactly
            /// as 新倉.
            /// </summary>
            非軋平倉 = 新倉
        }

        public enum SideEnum : byte
        {
            買 = (byte)'B', 	 // 0x42
            賣 = (byte)'S',	     // 0x53
            /// <summary>
            /// Aliases. Buy equals 買 and Sell equals 賣, so a test such as Side == SideEnum.買 also
            /// matches Buy.
            /// </summary>
            Buy = 買,
            Sell = 賣
        }

        public enum TmInForceEnum : byte
        {
            ROD = (byte)'R',   // ROD = 0x52, 
            IOC = (byte)'I',   // IOC = 0x49, 
            FOK = (byte)'F'	   // FOK = 0x46
            , QUO = (byte)'Q'
            , DAY = ROD
        }

        /// <summary>
        /// Price types. PRCF價格旗標 and OTYP價格別 translate them into the codes used by the XML
        /// template.
        /// </summary>
        public enum LimitEnum : byte
        {
            漲停 = (byte)'1', // 0x31
            平盤 = (byte)'2', // 0x32
            跌停 = (byte)'3', // 0x33
            限價 = (byte)'L',	// LMT = 0x4C, 
            市價 = (byte)'M',	// MKT = 0x4D, 
            範圍市價 = (byte)'P',	// 0x50, 
            停損價 = (byte)'S',	// STP = 0x53, 
            停損限價 = (byte)'T',   // STL = 0x54
        }

        
        /// <summary>
        /// Update kinds. GetFUNC下單別 maps them to the FUNC codes 01 to 04. Several SendOrder gates
        /// apply only to 新增.
        /// </summary>
        public enum UpdtFlagEnum : byte
        {
            新增 = (byte)'N',
            減量 = (byte)'R',
            刪單 = (byte)'C',
            改價 = (byte)'P',
        }

        /// <summary>
        /// 傳送時原始委託書號 change.SvrSignature==null的編號
        /// </summary>
        public string OrigClOrdID; // "0000000000000000" 16, not null
        /// <summary>
        ///  只有改價、刪單、減量才要填值
        /// </summary>
        public string ClOrdID;     // "0000000000000000" 16, not null 原始委託書號
        public string ClOrdID2;     // "0000000000000000" 16, not null 原始委託書號
        public DateTime OrdDate;     //委託日期
        public UpdtFlagEnum UpdtFlag;     // 'N':New Order, 'R':Reduce, 'C':Cancel, 'P':Update Price,
        //--------Order Reference--------
        public string Broker;     // 前4碼分行, not null
        public string IBCode;     // IB 代號,6碼左靠，不足補空白(ex:'5830  '), not null
        private string account;    // 帳號, not null
        /// <summary>
        /// Broker and IBCode are overwritten on every assignment to Account. Any manual Broker
        /// value must therefore be set after Account, as SendOrder does for one foreign account.
        /// </summary>
        public string Account
        {
            get { return account; }
            set 
            {
                account = value;
                // Both derived values come from the account string through BRIVATIXOrderLib. They
                // are recomputed even when the same account is assigned again.
                Broker = BRIVATIXOrderLib.AcnoGetBranch(account);
                IBCode = BRIVATIXOrderLib.AcnoGetBranchFull(account);
            }
        }

        public string SalesID;    // 營業員代號, not null
        //--------Product ID-------- 
        // Section 1: Regular Simple Security 單一證券
        //           MaturityYearMonth, CP, StrikePrice must be empty
        // Section 2: Simple Option 單一選擇權
        //           Symbol = "" if you have MaturityYearMonth, CP, StrikePrice
        // Section 3: Regular Composite Security 一般複式證券
        //           only Symbol = ""
        // Section 4: Structured Composite Security 策略複式證券
        //           please fill Symbol,MaturityYearMonth, CP, StrikePrice fields
        // Section 5: Regular Simple & Company Option 國內期選原始證券
        //           for futures, CP = "F"(1st security), CP = "S"(2nd security) 
        //           -- OrderKind è月份(currentOrderKind is null)
        //           for option,  CP = "C","P"           (country:TW)
        // Section 6: Foreign Security 國外證券

        public TradeKindEnum TradeKind;
        // Future:                    "A", Option: "B"/"C"
        public OrderKindEnum OrderKind;
        // 期貨委託類型 新倉:'A' 平倉:'B' 自動新平倉:'C'
        public TmInForceEnum TmInForce;

        /// <summary>
        /// Chooses the foreign branch in SendOrder and "R" in OMKT委託市場別. Foreign orders skip the
        /// margin check and the market-to-range-market conversion.
        /// </summary>
        public bool IsForeign = false;

        #region Section 1: Regular Simple Security 單一證券
        #region Section 6: Foreign Security 國外證券
        public string Exchange;		// 市場別, blank,"FIN":期貨, "OPT":選擇權
        /// <summary>
        /// Defaults to ten spaces to fill the ten-character width noted in the comment.
        /// </summary>
        public string ListID = "          ";   // 需10位元長, 候補書號, if RPT
        public string Commodity;	// 連動商品類型, not null 較正常下單不需要comm
        public string MaturityYearMonth; // 到期年月 (契約月)
        public string StrikePrice;      // 商品履約價(期貨與選擇權Parameters中價差交易表用)
        /// <summary>
        /// Compared against 'C' and 'P' for options in TiscGatewayCheck, and against 'F' for
        /// futures in OMKT委託市場別 and the 8802981 rule in SendOrder.
        /// </summary>
        public char CP;                 // 向上或向下
        #endregion
        public string Symbol;           // 交易股票代碼
        
        public SideEnum Side;           // 買賣旗標 'B':Buy 'S':Sell
        public LimitEnum Limit;			// 期貨/選擇權指令類型'L':LMT, 'M':MKT, 'S':STP, 'T':STL, 
                                        // 期貨/選擇權委託價格 (THREE DECIMALS OF SECURITY PRICE) (STOPPRICE, STOPLIMITPRICE)
        public string Price;
        /// <summary>
        /// Unsigned 16-bit, so quantities range from 0 to 65535. Arithmetic with other ushorts in
        /// SendOrder is done as int.
        /// </summary>
        public ushort OrdQty;

        #endregion
        #region Section 3: Regular Composite Security 一般複式證券
        #region Section 4: Structured Composite Security 策略複式證券
        /// <summary>
        /// When true, CheckPrice skips the price comparison entirely.
        /// </summary>
        public bool IsCrossMonth = false;
        public string MaturityYearMonth2; // 股票期貨的第2標的警語, 月份差/CP
        public string StrikePrice2; // 原始月份都是2, 履約價從2變1
        public char CP2;
        #endregion
        public string Symbol2;
        public SideEnum Side2;
        public LimitEnum Limit2;      // 'L':LMT, 'M':MKT, 'S':STP, 'T':STL
        public string Price2;
        public ushort OrdQty2;
        #endregion
        /// <summary>
        /// SendOrder calls IndexOf on this when cancelling, so it must be non-null for a 刪單 update.
        /// </summary>
        public string OrderNo;           // PP - branch(兩碼字串) + 序號(10碼字串), must be unique
        public string SecondaryOrderNo;  // PP         
        /// <summary>
        /// These four values are only read here by writeLog, which prints them into the margin log
        /// line.
        /// </summary>
        public double takeMargin;
        public double canUseMargin;
        public double fitxQty;
        public double totalQty; 
        public ushort BatchNo;           // not null

        /// <summary>
        /// Reply fields. Client-side rejections in this class set rtnCode to "999", or to "1000"
        /// for a domestic price-check rejection, and put the text in rtnMsg.
        /// </summary>
        public UpdtFlagEnum rtnUpdtFlag;
        public string rtnOrderNo;                    // not null
        public OrderKindEnum rtnOrderKind;           //如要刪單時須與送出時的OrderKind一致 
        public string rtnSignature;
        public ushort rtnBefQty;
        public ushort rtnAftQty;
        public ushort rtnBefQty2;
        public ushort rtnAftQty2;
        public string rtnCode;
        public string rtnMsg;
        /// <summary>
        /// Sixteen placeholders {0} to {15}, filled in order by SendOrderMSMQ. MKTT, CMBF and the
        /// empty BUY2/SYM2 elements are fixed, so only single-leg orders can be expressed.
        /// </summary>
        private string txt = "<?xml version=\"1.0\" encoding=\"big5\" ?><Root><TASK>Order</TASK><NLIN>BRIVATIX</NLIN><USERID>{0}</USERID><FUNC>{1}</FUNC><OMKT>{2}</OMKT><MKTT>0</MKTT><CMBF>1</CMBF><BHNO>{3}</BHNO><ACNO>{4}</ACNO><SUBA>{5}</SUBA><ODNO>{6}</ODNO><BUYS>{7}</BUYS><SYMB>{8}</SYMB><PRCF>{9}</PRCF><OPRC>{10}</OPRC><LPRC>{11}</LPRC><OQTY>{12}</OQTY><OKND>{13}</OKND><OTYP>{14}</OTYP><COND>{15}</COND><BUY2></BUY2><SYM2></SYM2></Root>";
        /// <summary>
        /// Copied from Global.ChanncelType onto the clone that SendOrder queues.
        /// </summary>
        public string ChanncelType;


        /// <summary>
        /// Cached Account table row for (Account, SalesID). While it is null, SendOrder also runs
        /// the price check, so the check only happens before the margin step first caches the row
        /// on this instance.
        /// </summary>
        DataRow rowAccount;

        /// <summary>
        /// When this parses to 0, SendOrderMSMQ sends an empty LPRC.
        /// </summary>
        public string StopPrice = "0";   // 部分商品才有
        /// <summary>
        /// 下單時是否透過Tisc主機檢核
        /// </summary>
        /// <returns></returns>
        private bool TiscGatewayCheck()
        {
            // Elapsed time is written to swLog only when the check passes.
            Stopwatch s = new Stopwatch();
            s.Start();

            bool isOK = false;
            // Web service proxy. Its Url is included in the error message if the call throws.
            Future ws = new Future();
            try
            {
                // Anything other than 買 is sent as a sell.
                string sBS = Side == SideEnum.買 ? "B" : "S";
                // Only option rights 'C' or 'P' are passed. Futures ('F') and other values go as
                // an empty string.
                string sCP = (CP == 'C' || CP == 'P') ? CP.ToString() : "";
                // A strike of "0" is sent as empty, for example for futures.
                string sStrike = (StrikePrice == "0") ? "" : StrikePrice;
                // Substring(0, 3) throws for a Symbol shorter than three characters. That
                // exception lands in the catch below and becomes a rejection.
                string[] ss = ws.BRIVATIX_Gateway_Check("YOUR_GATEWAY_PASSWORD", Account, SalesID, Symbol.Substring(0, 3), MaturityYearMonth, OrdQty.ToString(), Price, sBS, sStrike, sCP);
                // The reply must be exactly two elements: a pass flag and a message.
                if (ss.Length==2)
                {
                     // Parses the first element into isOK through the ref argument. isOK starts as
                     // false.
                     lib.ConvertSafe(ss[0], ref isOK);
                     rtnMsg = ss[1];
                }
                else
                {
                    rtnMsg = "回傳陣列長度錯誤 " + ss.Length;
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves isOK false, so the method reports the failure below.
                rtnMsg = "Gateway Error " + ws.Url + " " + ex.ToString();
            }

            // Every failed path reports code "999" through SocketOrder and writeLog and returns
            // false without logging the timing.
            if (isOK == false)
            {
                rtnCode = "999";
                BRIVATIX.ThreadCallBack.SocketOrder(this);
                YOrder.writeLog(this);
                return false;
            }

            s.Stop();
            Global.swLog.WriteLine("安全檢核花費豪秒 : " + s.ElapsedMilliseconds);
            return true;
        }

        /// <summary>
        /// TC
        /// </summary>
        public void SendOrderMSMQ()
        {
            string orderText = string.Format(txt,
                Global.Trader.Id,
                GetFUNC下單別(),
                OMKT委託市場別(),
                Broker,
                Account,
                SalesID == "0000" ? "" : SalesID,
                OrderNo,
                BUYS買賣別(),
                Symbol,
                PRCF價格旗標(),
                lib.ConvertSafe<double>(Price) == 0 ? "" : Price,
                lib.ConvertSafe<double>(StopPrice) == 0 ? "" : StopPrice,
                OrdQty,
                OKND交易種類(),
                OTYP價格別(),
                COND委託條件()
            );
            // Each send gets a fresh GUID as its first argument. The returned string is traced
            // together with the full XML.
            string str = Global.TC.SendOrderF(Guid.NewGuid().ToString(), orderText);
            Logger.TraceLog("TC " + str + " " + orderText);
        }

        #region 下單轉換

        /// <summary>
        /// New order "01", cancel "02", reduce "03", price change "04". Any unlisted value falls to
        /// "02".
        /// </summary>
        public string GetFUNC下單別()
        {
            switch (UpdtFlag)
            {
                case UpdtFlagEnum.新增:
                    return "01";
                case UpdtFlagEnum.刪單:
                    return "02";
                case UpdtFlagEnum.減量:
                    return "03";
                case UpdtFlagEnum.改價:
                    return "04";
                default:
                    return "02";
            }
        }

        /// <summary>
        /// IsForeign takes precedence, so a foreign futures order with CP 'F' still gets "R".
        /// </summary>
        public string OMKT委託市場別()
        {
            //default "O" 國內
            //  "R" 國外
            //  "F" 期貨
            if (IsForeign) return "R";
            if (CP == 'F') return "F";
            else return "O";
        }

        /// <summary>
        /// Any side other than 買 gives "S".
        /// </summary>
        public string BUYS買賣別()
        {
            if (Side == SideEnum.買)
                return "B";
            else
                return "S";
        }

        /// <summary>
        /// Limit "1", market "2", stop "4", stop-limit "8". 漲停, 平盤, 跌停 and 範圍市價 fall to the default
        /// "1".
        /// </summary>
        public string PRCF價格旗標()
        {
            switch (Limit)
            {
                case LimitEnum.限價:
                    return "1";
                case LimitEnum.市價:
                    return "2";
                case LimitEnum.停損價:
                    return "4";
                case LimitEnum.停損限價:
                    return "8";
                default:
                    return "1";
            }
        }

        /// <summary>
        /// Only 新倉 (and its alias 非軋平倉) "0", 平倉 "1" and 當沖 "2" give a digit. Every stock order kind
        /// and 自動新平倉 send a single space.
        /// </summary>
        public string OKND交易種類()
        {
            switch (OrderKind)
            {
                case OrderKindEnum.新倉:
                    return "0";
                case OrderKindEnum.平倉:
                    return "1"; //這邊理論上不會進來
                case OrderKindEnum.自動新平倉:
                    return " "; //這邊理論上不會進來
                case OrderKindEnum.當沖:
                    return "2";
                default:
                    return " ";
            }
        }

        /// <summary>
        /// Only 市價 gives "M". A range-market order is sent as "L", like every other price type.
        /// </summary>
        public string OTYP價格別()
        {
            switch (Limit)
            {
                case LimitEnum.市價:
                    return "M";
                case LimitEnum.限價:
                case LimitEnum.停損價:
                case LimitEnum.停損限價:
                case LimitEnum.範圍市價:
                default:
                    return "L";
            }
        }

        /// <summary>
        /// IOC gives "I" and FOK gives "F". ROD, DAY and QUO all send "R".
        /// </summary>
        public string COND委託條件()
        {
            switch (TmInForce)
            {
                case TmInForceEnum.IOC:
                    return "I";
                case TmInForceEnum.FOK:
                    return "F";
                default:
                    return "R";
            }
        }
        #endregion

        /// <summary>
        /// The gates run in a fixed order: global lock, listed-account position limits, the 8802981
        /// close-only rule, the foreign broker override, the price check, close-only flags, margin,
        /// then routing. A non-empty return is a rejection message. An empty return comes back
        /// after queueing, and also after the lock and margin rejections, which report through
        /// SocketOrder instead.
        /// </summary>
        public string SendOrder()
        {
            // A locked client rejects every update kind, including cancels, shows an error box and
            // returns an empty string.
            if (Global.isLockOrder)
            {
                rtnCode = "999";
                rtnMsg = "已鎖定無法下單--client";
                BRIVATIX.ThreadCallBack.SocketOrder(this);
                YOrder.writeLog(this);
                lib.ShowErrorBox(rtnMsg, "下單失敗");
                return "";
            }

            // Position limits apply only to these account/sales-ID pairs, and only to new orders.
            if (Account == "8803058" ||
                (Account == "9100006" && SalesID == "1001") ||
                (Account == "9100006" && SalesID == "1002") ||
                (Account == "9100006" && SalesID == "1003") ||
                (Account == "9100006" && SalesID == "1004") ||
                (Account == "9100006" && SalesID == "1006") ||
                (Account == "9100006" && SalesID == "1012") ||
                (Account == "9100006" && SalesID == "1013") ||
                (Account == "9100006" && SalesID == "1016") ||
                (Account == "9100006" && SalesID == "1017"))
            {
                if (this.UpdtFlag == UpdtFlagEnum.新增)
                {
                    // The limit is read by the key Account.SalesID.Commodity. A limit of 0 blocks
                    // the order outright.
                    ushort limitQty = lib.ConvertSafe<ushort>(ByServer.Get("部位限制", Account + "." + SalesID + "." + Commodity));

                    if (limitQty == 0)
                    {
                        MessageBox.Show("系統取消委託\n" + "該商品未設定部位限制不可交易");
                        Logger.TraceLog("系統取消委託 該商品未設定部位限制不可交易");
                        return "該商品未設定部位限制不可交易";
                    }

                    // Selects this account's working orders for the same commodity and the same
                    // side that still have open quantity on either leg and are not flagged 不刪.
                    DataRow[] rows = Global.OrderTable.Select("acno='" + Account + "'"
                        + " AND sales_id='" + SalesID + "'"
                        + " AND comm_id='" + Commodity + "'"
                        + " AND bs = '" + (this.Side == SideEnum.買 ? "B" : "S") + "'" //同方向
                        + " AND ((orig_qty-change_qty-trade_qty) > 0 OR (orig_qty2-change_qty2-trade_qty2) > 0)"
                        + "AND NOT [不刪]", "Sym");

                    ushort tempAllCount = 0, tempDOCount = 0;
                    if (rows.Length > 0)
                    {
                        for (int i = 0; i < rows.Length; i++)
                        {
                            // Rows still being sent, and rows whose network_id contains "#E_", are
                            // left out of the working quantity.
                            if (rows[i]["status"].ToString() == "傳送中")
                                continue;
                            if (rows[i]["network_id"].ToString().IndexOf("#E_") >= 0)
                                continue;
                            // Only these four statuses add their open quantity.
                            if (rows[i]["status"].ToString() == "等待委託"
                                || rows[i]["status"].ToString() == "委託"
                                || rows[i]["status"].ToString() == "部份成交"
                                || rows[i]["status"].ToString() == "減量")
                            {
                                // Open quantity is orig minus traded minus changed. For example,
                                // orig 5, traded 2 and changed 1 adds 2.
                                tempAllCount += lib.ConvertSafe<ushort>((short)rows[i]["orig_qty"] - (short)rows[i]["trade_qty"] - (short)rows[i]["change_qty"]);
                                tempDOCount++;
                            }
                        }
                    }

                    //甲帳號目前成交部位
                    DataView dv = new DataView(Global.OIReport, " (Account='" + Account + "' and Trader='" + SalesID + "') AND [Symbol]='" + Symbol + "' ", "", DataViewRowState.CurrentRows);
                    ushort TQty = 0;
                    SideEnum TSide = SideEnum.買;
                    if (dv.Count > 0)  //有口數
                    {
                        // The lot count is taken as a magnitude. Its direction comes from the BS
                        // column, and anything other than "S" counts as long.
                        TQty = (ushort)Math.Abs(lib.ConvertSafe<int>(dv[0]["Lots"]));
                        if (dv[0]["BS"].ToString() == "S")
                            TSide = SideEnum.賣;
                    }

                    // Same side adds the held position and opposite side subtracts it. With limit
                    // 10, working 3 and held 4: a same-side order of 4 gives 11 and is rejected,
                    // while an opposite-side order of 4 gives 3 and passes. Negative totals are
                    // possible because the sum is computed as int.
                    if (Side == TSide)
                    {
                        if (OrdQty + tempAllCount + TQty > limitQty)
                        {
                            MessageBox.Show("系統取消委託\n" + "貴帳號超過部位限制只可平倉");
                            Logger.TraceLog("系統取消委託 貴帳號超過部位限制只可平倉");
                            return "貴帳號超過部位限制只可平倉";
                        }
                    }
                    else
                    {
                        if (OrdQty + tempAllCount - TQty > limitQty)
                        {
                            MessageBox.Show("系統取消委託\n" + "貴帳號超過部位限制只可平倉");
                            Logger.TraceLog("系統取消委託 貴帳號超過部位限制只可平倉");
                            return "貴帳號超過部位限制只可平倉";
                        }

                    }

                }

            }



            // For this account, a new futures buy is allowed only against an existing short
            // position.
            if (Account == "8802981" &&
                UpdtFlag == UpdtFlagEnum.新增 &&
                Side == SideEnum.買 &&
                CP == 'F')
            {

                DataView dvx = new DataView(Global.OIReport, " (Account='" + Account + "' and Trader='" + SalesID + "') AND [Symbol]='" + Symbol + "' ", "", DataViewRowState.CurrentRows);
                // Rejects when there is no position row, when Lots is 0, or when the position is
                // long.
                if (dvx.Count == 0 ||
                    (dvx.Count > 0 && ((int)dvx[0]["Lots"] == 0)) ||
                    (dvx.Count > 0 && ((int)dvx[0]["Lots"] > 0) && dvx[0]["BS"].ToString() == "B")
                    )
                {
                    MessageBox.Show("系統取消委託\n" + "貴帳號只可平倉多單，不可新倉");
                    Logger.TraceLog("貴帳號只可平倉多單，不可新倉");
                    return "貴帳號只可平倉多單，不可新倉";
                }

            }

            // The Broker override happens after the Account setter has already run. It is logged,
            // and it affects routing below.
            if (IsForeign)
            {
                if (Account == "1352068")
                {
                    //國外期貨Broker為P00
                    this.Broker = "P00";
                    Logger.TraceLog("貴帳號1352068 國外期貨Broker為P00");
                }
            }

            // Runs only when the setting is on and no account row is cached, and only for new
            // orders and price changes. A true result from CheckPrice means the order was
            // rejected.
            if (Global.is下單前檢查價格 == true && rowAccount == null)
            {
                if (this.UpdtFlag == UpdtFlagEnum.新增 || this.UpdtFlag == UpdtFlagEnum.改價)
                {
                    if (CheckPrice() == true)
                    {
                        Logger.TraceLog("系統取消委託");
                        return "系統取消委託";
                    }

                }

            }

            // Foreign orders take this branch unless the Speedy flag is set. With that flag set
            // they fall into the else branch and are routed by the queue logic.
            if (IsForeign && !Global.is國外使用Speedy下單)             //國外商品平倉也可以下
            {
                #region 可下單商品限制

                // Close-only rule. With foreign trading disabled, a new order passes only if it is
                // opposite a non-zero held position. For example, holding 2 lots long allows a new
                // sell but rejects a new buy.
                if (!Global.國外可下單 && UpdtFlag == UpdtFlagEnum.新增)
                {
                    DataView dv = new DataView(
                        Global.OIReport,
                        " (Account='" + this.Account + "' and Trader='" + this.SalesID + "') AND [Symbol]='" + this.Symbol + "' ",
                        "",
                        DataViewRowState.CurrentRows);
                    if (dv.Count == 0
                        || (dv.Count > 0 && ((int)dv[0]["Lots"] == 0))
                        || (dv.Count > 0 && ((int)dv[0]["Lots"] > 0) && dv[0]["BS"].ToString() == (Side == SideEnum.買 ? "B" : "S")))
                    {
                        MessageBox.Show("系統取消委託\n" + "貴帳號只可平倉，不可新單國外商品");
                        return "貴帳號已不可下國外單，系統取消委託";
                    }
                }
                #endregion

                // The foreign sender receives a shallow copy, and its return value becomes
                // SendOrder's return value.
                return ForeignYOrder.SendOrder((YOrder)this.MemberwiseClone());
            }
            else //國內的商品
            {
                #region 可下單商品限制

                // With per-account limits on, the close-only rule comes from the entry keyed by
                // Account+SalesID. An account without an entry is not restricted here.
                if (Global.是否有個別ACCOUNT當日虧損限制)
                {
                    當日虧損限制Info tmpINfo;
                    if (Global.個別ACCOUNT當日虧損限制.TryGetValue(this.Account + this.SalesID, out tmpINfo))
                    {
                        if (!tmpINfo.國內可下單 && UpdtFlag == UpdtFlagEnum.新增)
                        {
                            DataView dv = new DataView(
                                       Global.OIReport,
                                       " (Account='" + this.Account + "' and Trader='" + this.SalesID + "') AND [Symbol]='" + this.Symbol + "' ",
                                       "",
                                       DataViewRowState.CurrentRows);
                            if (dv.Count == 0
                                || (dv.Count > 0 && ((int)dv[0]["Lots"] == 0))
                                || (dv.Count > 0 && ((int)dv[0]["Lots"] > 0) && dv[0]["BS"].ToString() == (Side == SideEnum.買 ? "B" : "S")))
                            {
                                MessageBox.Show("系統取消委託\n" + "貴帳號只可平倉，不可新單國內商品");
                                return "貴帳號已不可下國內單，系統取消委託";
                            }
                        }
                    }
                }
                else
                {
                    // Without per-account limits, the global domestic flag applies the same
                    // close-only rule.
                    if (!Global.國內可下單 && UpdtFlag == UpdtFlagEnum.新增)
                    {
                        DataView dv = new DataView(Global.OIReport,
                            " (Account='" + this.Account + "' and Trader='" + this.SalesID + "') AND [Symbol]='" + this.Symbol + "' ",
                            "",
                            DataViewRowState.CurrentRows);
                        if (dv.Count == 0
                            || (dv.Count > 0 && ((int)dv[0]["Lots"] == 0))
                            || (dv.Count > 0 && ((int)dv[0]["Lots"] > 0) && dv[0]["BS"].ToString() == (Side == SideEnum.買 ? "B" : "S")))
                        {
                            MessageBox.Show("系統取消委託\n" + "貴帳號只可平倉，不可新單國內商品");
                            return "貴帳號已不可下國內單，系統取消委託";
                        }
                    }
                }
                #endregion

                // The !IsForeign test matters because foreign orders reach this branch when the
                // Speedy flag is set. Those orders skip the margin check.
                if (this.UpdtFlag == UpdtFlagEnum.新增 && !this.IsForeign)
                {
                    // Reloads the row when nothing is cached or the cached row belongs to another
                    // account. The lookup uses the table's primary key (account, sales ID).
                    if (rowAccount == null || rowAccount["account"].ToString() != Account)
                    {
                        rowAccount = Global.DsAccount.Tables["Account"].Rows.Find(new object[] { this.Account, SalesID });
                    }
                    string chkFlag = rowAccount["IsClientChkMargin"].ToString();
                    // dm_rate is stored as a whole percentage. For example, 120 becomes 1.2.
                    double dmRate = (double)Convert.ToInt32(rowAccount["dm_rate"]) / 100.0;
                    bool tf = false;
                    // A failed margin check rejects the order only when the account's
                    // IsClientChkMargin flag is not "N". tf is returned by the same call.
                    if (!BRIVATIX.ThreadCallBack.MarginCheck(this, dmRate, ref tf) && chkFlag != "N")
                    {
                        //檢查保證金不足
                        rtnCode = "999";
                        rtnMsg = "保證金不足--client";
                        BRIVATIX.ThreadCallBack.SocketOrder(this);
                        YOrder.writeLog(this);
                        return "";
                    }
                    else
                    {
                        // With the flag "N", OrderKind is left unchanged. Otherwise tf forces 平倉,
                        // and without tf, option orders turn 平倉 into 新倉 and every order turns
                        // 自動新平倉 into 新倉.
                        if (chkFlag != "N")
                        {
                            if (tf)
                            {
                                if (this.OrderKind != OrderKindEnum.平倉)
                                {
                                    this.OrderKind = OrderKindEnum.平倉;
                                }
                            }
                            else
                            {
                                if (this.TradeKind == TradeKindEnum.單式選擇權 || this.TradeKind == TradeKindEnum.複式選擇權)
                                {
                                    if (this.OrderKind == OrderKindEnum.平倉)
                                    {
                                        this.OrderKind = OrderKindEnum.新倉;//平倉改新倉
                                    }
                                }
                                if (this.OrderKind == OrderKindEnum.自動新平倉)
                                {
                                    this.OrderKind = OrderKindEnum.新倉;//改新倉
                                }
                            }
                        }
                    }

                }

                //市價 改成 範圍市價
                if (Global.PersonalSetting.is市價以一定範圍市價委託)
                {
                    if (!IsForeign && Limit == LimitEnum.市價)
                    {
                        Limit = LimitEnum.範圍市價;
                    }

                }
                // The queued object is this copy, taken after every adjustment above. Later
                // changes to this instance do not alter the queued order's fields, but reference
                // fields such as rowAccount are shared.
                YOrder clsOrderNo = (YOrder)this.MemberwiseClone();
                clsOrderNo.ChanncelType = Global.ChanncelType;

                QualeniaComDef yOrder = null;

                // Routing. The unified connection is used for every order when the domestic flag
                // is on, and for foreign orders when the foreign flag is on. Foreign orders fall
                // back to SpeedyII if it is null. Otherwise the RMB market-making flag selects
                // Speedy, foreign orders use SpeedyII, and domestic orders go by account and
                // Broker.
                if ((Global.is國內使用大一統下單) ||
                    (Global.is國外使用大一統下單 && IsForeign))
                {
                    yOrder = Global.clsQualeniaCom大一統;
                    if (this.IsForeign)
                    {
                        if (yOrder == null)
                        {
                            yOrder = Global.clsQualeniaComSpeedyII;
                        }
                    }
                }
                else if (Global.is人民幣造市)
                {
                    yOrder = Global.clsQualeniaComSpeedy;
                }
                else if (this.IsForeign)
                {
                    yOrder = Global.clsQualeniaComSpeedyII;
                }
                else
                {
                    #region 根據不同帳號與分行

                    // These four accounts prefer Speedy when it exists. They then choose F00 or
                    // 999 by Broker, like every other account.
                    if (this.Account == "0000000" || this.Account == "8888882" || this.Account == "8888811" || this.Account == "8000013")
                    {
                        if (Global.clsQualeniaComSpeedy != null)
                        {
                            yOrder = Global.clsQualeniaComSpeedy;
                        }
                        else if (this.Broker != "999" && Global.clsQualeniaComF00 != null)
                        {
                            yOrder = Global.clsQualeniaComF00;
                        }
                        else if (this.Broker == "999" && Global.clsQualeniaCom999 != null)
                        {
                            yOrder = Global.clsQualeniaCom999;
                        }
                    }
                    else if (this.Broker != "999" && Global.clsQualeniaComF00 != null)
                    {
                        yOrder = Global.clsQualeniaComF00;
                    }
                    else if (this.Broker == "999" && Global.clsQualeniaCom999 != null)
                    {
                        yOrder = Global.clsQualeniaCom999;
                    }

                    #endregion
                }

                // Cancels whose order number starts with 'Y' are traced with their key fields.
                if (this.UpdtFlag == UpdtFlagEnum.刪單 && this.OrderNo.IndexOf('Y') == 0)
                {
                    Logger.TraceLog("Y刪", this.OrderNo, this.Symbol, this.CP, this.OrderKind, this.TmInForce, this.TradeKind);
                }
                // A null connection means no route matched, or the chosen global was not created.
                // The order is then refused with an error box.
                if (yOrder != null)  //只丟到序列表中
                {
                    lock (yOrder.queQualeniaCom)
                    {
                        yOrder.queQualeniaCom.Enqueue(clsOrderNo);
                    }
                    // Each call signals the next worker event in turn, since QualeniaComSeqNo++ %
                    // ThreadNum cycles through the workers. The order is already queued under the
                    // lock, so whichever worker wakes finds it in queQualeniaCom.
                    yOrder.clsQualeniaCom[yOrder.QualeniaComSeqNo++ % yOrder.ThreadNum].Set();   //寫到個執行緒中 之後等threadproc有其他東西就會做掉
                    // With four or fewer workers, waits 1 ms and, if the queue is still non-empty,
                    // signals the next worker as well. For example, with ThreadNum 3 and SeqNo 7,
                    // workers 1 and then 2 are signalled.
                    if (yOrder.ThreadNum <= 4)
                    {
                        System.Threading.Thread.Sleep(1);

                        if (yOrder.queQualeniaCom.Count > 0)
                        {
                            yOrder.clsQualeniaCom[yOrder.QualeniaComSeqNo++ % yOrder.ThreadNum].Set();
                        }
                    }
                    // When client margin checking is on, this schedules the next CCMGetCurMargin
                    // refresh for now.
                    if (Global.CCMIsClientChkMargin) Global.frmMain.CheckNextTime["CCMGetCurMargin"] = DateTime.Now;
                    return "";
                }
                else
                {
                    lib.ShowErrorBox("無法下單 !!", "下單失敗");
                    return "無法下單 !!";
                }


            }


        }
     
        #region field

        public string ClientID="";
        #endregion

        /// <summary>
        /// Default price type is limit. BatchNo stays 0 with this constructor.
        /// </summary>
        public YOrder()
        {
            Limit = LimitEnum.限價;
        }

        public YOrder(ushort iptBatchNo)
        {
            Limit = LimitEnum.限價;
            BatchNo = iptBatchNo;
        }

        /// <summary>
        /// Returns true when the order must be cancelled. Only limit and stop-limit orders are
        /// checked, and no price, a zero price, a price under 10 or a cross-month order skips the
        /// check. Example: with a last price of 50, a buy at 101 is rejected (100 &lt; 101) while a
        /// buy at 100 passes, and a sell at 24 is rejected (25 &gt; 24).
        /// </summary>
        private bool CheckPrice()
        {
            if (Limit == LimitEnum.限價 || Limit == LimitEnum.停損限價)
            {
                string msg = "";
                string price = lib.GetQuoteByKey("成交價", Symbol);
                if (price == "" || price == "0") return false;
                if (lib.ConvertSafe<decimal>(price) < 10) return false; // 不到10元的商品不查價格
                
                if (IsCrossMonth) return false;
                if (Global.PersonalSetting.is檢查委託價是否超過成交價 == true)
                {
                    if (Side == SideEnum.買 && lib.ConvertSafe<decimal>(price) * 2 < lib.ConvertSafe<decimal>(Price))
                        msg = "系統取消委託\"買價\"高於成交價二倍，請確認";
                    if (Side == SideEnum.賣 && lib.ConvertSafe<decimal>(price) / 2 > lib.ConvertSafe<decimal>(Price))
                        msg = "系統取消委託\"賣價\"低於成交價一半，請確認";
                }
                if (msg != "")
                {
                    if (this.IsForeign == true)
                    {
                        // The order row is found by network_id. A ClOrdID longer than 8 characters
                        // is used as is; a shorter one gets today's yyyyMMdd prefix. An empty
                        // ClOrdID matches nothing.
                        DataRow[] rowSet = string.IsNullOrEmpty(ClOrdID) ? new DataRow[0] : Global.OrderTable.Select("network_id = '" + (ClOrdID.Length > 8 ? ClOrdID : (DateTime.Now.ToString("yyyyMMdd") + ClOrdID)) + "'");
                        if (rowSet.Length != 0)
                        {
                            DataRow row = rowSet[0];
                            row["status"] = msg;
                            row.AcceptChanges();
                            if (Global.DsOrderSum != null)
                            {
                                BRIVATIX.DataSetSum.UpdateRowData(Global.DsOrderSum.Tables[0], row);
                            }
                        }
                    }
                    else
                    {
                        // Domestic rejections report code "1000" through SocketOrder instead of
                        // editing a table row.
                        this.rtnCode = "1000";
                        this.rtnMsg = msg;
                        BRIVATIX.ThreadCallBack.SocketOrder(this);
                    }
                    // The popup and sound appear only when failure prompts are on and the push
                    // load has finished. The trace below is written either way.
                    if (Global.PersonalSetting.PromptOrderFail == true && Global.IsPushLoadComplete == true)
                    {
                        if (Global.PersonalSetting.WavFail == true)
                        {
                            Sound snd = new Sound();
                            snd.PlaySoundFile("Fail.wav");
                        }
                        MessageBox.Show(msg);
                    }
                    Logger.TraceLog(msg, this.Side, price, this.Price, Global.PersonalSetting.PromptOrderFail, Global.IsPushLoadComplete);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Holds a Monitor on Global.swLog while writing, which serializes this with any other code
        /// that locks the same writer. The line is flushed immediately.
        /// </summary>
        public static void writeLog(YOrder order)
        {
            System.Threading.Monitor.Enter(BRIVATIX.Global.swLog);

            StringBuilder sb = new StringBuilder("", 256);
            sb.Append("#### ");
            sb.Append(DateTime.Now.ToString("HH:mm:ss"));
            sb.Append(" ");
            sb.Append("## ");
            sb.Append(" ");
            sb.Append(order.Account);
            sb.Append(" ");
            sb.Append(order.SalesID);
            sb.Append(" ");
            sb.Append(order.BatchNo);
            sb.Append(" ");
            sb.Append(order.Commodity);
            sb.Append(" ");
            // The "###" format prints nothing for zero. For example, OrdQty 5 becomes "  5" and 0
            // becomes three spaces.
            sb.Append((order.OrdQty).ToString("###").PadLeft(3, ' '));
            sb.Append(" ");
            sb.Append(order.Side);
            sb.Append(" takeMargin:");
            // Adds thousands separators. For example, 12345 becomes "   12,345" after padding to 9
            // characters.
            sb.Append((order.takeMargin).ToString("#,###").PadLeft(9, ' '));
            sb.Append(" canUseMargin:");
            sb.Append((order.canUseMargin).ToString("#,###").PadLeft(10, ' '));
            sb.Append(" fitxQty:");
            sb.Append((order.fitxQty).ToString("###").PadLeft(3, ' '));
            sb.Append(" totalQty:");
            sb.Append((order.totalQty).ToString("###").PadLeft(3, ' '));
            BRIVATIX.Global.swLog.WriteLine(sb);
            BRIVATIX.Global.swLog.Flush();
            System.Threading.Monitor.Exit(BRIVATIX.Global.swLog);
        }


        /// <summary>
        /// Shallow copy: strings and value fields are independent, while reference fields such as
        /// rowAccount point at the same objects.
        /// </summary>
        public YOrder Clone()
        {
            YOrder order = (YOrder)this.MemberwiseClone();
            return order;
        }
    }
}
