/*
 * Wraps the AxMelvoTra ActiveX control as an AKWay quote source. The constructor installs the
 * control if needed, hosts it on a form control and wires its events. Init_Connect loads a server
 * list into a rotating queue and calls Connect, which logs on to the next server. Each OnGetMktAll
 * snapshot is turned into a YesClntSymL1 quote and, when the book changed, a YesClntSymBestV2
 * depth record, both pushed through ThreadCallBack. The handler also reads and writes the shared
 * Global.Ds "Quote" table to detect new trades and reference price changes, and keeps a per-symbol
 * cache of the last raw book strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using AxCynoLin;
using System.Windows.Forms;
using System.IO;
using System.Data;

namespace BRIVATIX
{
    /// <summary>
    /// Quote source built on the MelvoTra ActiveX control; converts each snapshot into scaled
    /// integer prices with a field mask.
    /// </summary>
    public class GWMktAPV2 : AKWay
    {
        #region GWMktAP
        /// <summary>
        /// Hosted control behind every call; it is null when creation or wiring failed, and
        /// Init_Connect then returns -1.
        /// </summary>
        private AxMelvoTra axMelvoTra1;
        /// <summary>
        /// Keyed by the normalized symbol, it holds the raw comma-joined book strings last seen, so
        /// an unchanged book is not pushed again.
        /// </summary>
        public Dictionary<string, lastL2> LastL2List = new Dictionary<string, lastL2>();
        public class lastL2
        {
            public string LastL2BP;
            public string LastL2SP;
            public string LastL2BQ;
            public string LastL2SQ;
        }

        /// <summary>
        /// Passes the control's Tag as the server id, which Connect sets to the server address
        /// after logging on.
        /// </summary>
        internal void axGWMktAP1_OnMktStatusChange(object sender, AxCynoLin._DMelvoTraEvents_OnMktStatusChangeEvent e)
        {
            OnMktStatusChange(e.status, e.msg, ((AxMelvoTra)sender).Tag.ToString(), e.reqType);
        }


        /// <summary>
        /// Builds one quote per snapshot. Prices arrive as decimal strings, with -999999.999
        /// meaning no value, and are scaled to integers. Mask bits are added or removed as each
        /// field proves present, and the quote table row is consulted to tell trades and reference
        /// price changes apart.
        /// </summary>
        internal void axGWMktAP1_OnGetMktAll(object sender, AxCynoLin._DMelvoTraEvents_OnGetMktAllEvent e)
        {
            YesClntSymL1 Quote = new YesClntSymL1();
            // Symbols of length 5 or 10, or containing '/', pass through as they are. Other
            // symbols are rebuilt by MonthEncode from the first seven characters (trimmed) and the
            // next six, so those symbols need at least 13 characters.
            if (e.symbol.Length == 5 || e.symbol.Length == 10 || e.symbol.IndexOf('/') >= 0)
            {
                Quote.Sym.Sym = e.symbol;
            }
            else
            {
                Quote.Sym.Sym = BRIVATIX.lib.MonthEncode(e.symbol.Substring(0, 7).Trim(), e.symbol.Substring(7, 6), "0", 'F');
            }
            // The four lists are split in step, and index i of a price list is paired with index i
            // of its quantity list.
            string[] bids = e.bestBuyPri.Split(',');
            string[] bidVol = e.bestBuyQty.Split(',');
            string[] asks = e.bestSellPri.Split(',');
            string[] askVol = e.bestSellQty.Split(',');
            double times = 1;

            // The first three letters of the symbol pick the price unit and the multiplier that
            // turns a decimal price into an integer. For example, an SPF price of 123.45 times 100
            // gives 12345, and an unlisted prefix uses 1000.
            switch (Quote.Sym.Sym.Substring(0, 3))
            {
                case "UDF":
                    Quote.PrcUnit = 1; times = 1;
                    break;
                case "SPF":
                    Quote.PrcUnit = 12; times = 100;
                    break;
                case "TXF":
                    Quote.PrcUnit = 1; times = 1;
                    break;
                case "MXF":
                case "MX1":
                case "MX2":
                case "MX4":
                case "MX5":
                    Quote.PrcUnit = 1; times = 1;
                    break;
                case "I5F":
                    Quote.PrcUnit = 1; times = 1;
                    break;
                case "EXF":
                case "XJF":
                    Quote.PrcUnit = 12; times = 100;
                    break;
                case "FXF":
                    Quote.PrcUnit = 11; times = 10;
                    break;
                case "TXO":
                case "TX1":
                case "TX2":
                case "TX4":
                case "TX5":
                    Quote.PrcUnit = 11; times = 10;
                    break;
                case "RHF":
                case "RTF":
                case "RHO":
                case "RTO":
                case "XEF":
                    Quote.PrcUnit = 14; times = 10000;
                    break;
                default:
                    Quote.PrcUnit = 13; times = 1000;
                    break;
            }
            // Book output is turned off only when the top bid and the top ask are both the
            // no-value marker.
            bool expProcL2 = true;
            if (bids.Length < 0 || bids[0] == "-999999.999")
            {
                if (asks.Length < 0 || asks[0] == "-999999.999")
                {
                    expProcL2 = false;
                }
            }

            if (expProcL2)
            {
                lastL2 lastL2info;
                // When the cached strings match exactly, book output is turned off. This
                // suppresses the depth record and selects the smaller base mask.
                if (LastL2List.TryGetValue(Quote.Sym.Sym, out lastL2info))
                {
                    if (lastL2info.LastL2BP == e.bestBuyPri && lastL2info.LastL2BQ == e.bestBuyQty
                        && lastL2info.LastL2SP == e.bestSellPri && lastL2info.LastL2SQ == e.bestSellQty)
                    {
                        expProcL2 = false;
                    }
                    else
                    {
                        lastL2info.LastL2BP = e.bestBuyPri;
                        lastL2info.LastL2BQ = e.bestBuyQty;
                        lastL2info.LastL2SP = e.bestSellPri;
                        lastL2info.LastL2SQ = e.bestSellQty;
                    }
                }
                else
                {
                    LastL2List.Add(Quote.Sym.Sym, new lastL2());
                    LastL2List[Quote.Sym.Sym].LastL2BP = e.bestBuyPri;
                    LastL2List[Quote.Sym.Sym].LastL2BQ = e.bestBuyQty;
                    LastL2List[Quote.Sym.Sym].LastL2SP = e.bestSellPri;
                    LastL2List[Quote.Sym.Sym].LastL2SQ = e.bestSellQty;
                }

                // Only the top level goes into the level-1 quote. A missing price becomes 0, and
                // Convert.ToInt32 rounds the scaled double to the nearest integer.
                Quote.BidPrc = bids[0] == "-999999.999" ? 0 : Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(bids[0]) * times);
                Quote.AskPrc = asks[0] == "-999999.999" ? 0 : Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(asks[0]) * times);
                Quote.BidSz = BRIVATIX.lib.ConvertSafe<int>(bidVol[0]);
                Quote.AskSz = BRIVATIX.lib.ConvertSafe<int>(askVol[0]);


            }


            // The two base masks differ by 61440, the 32768, 16384, 8192 and 4096 bits. Both
            // contain the 256, 131072 and 262144 bits, so each later subtraction clears exactly
            // one bit that is known to be set.
            if (expProcL2)
            {
                Quote.Mask = 454922;
            }
            else
            {
                Quote.Mask = 393482;
            }


            // With no match time, the current UTC time plus eight hours is used. Otherwise the
            // first six characters (HHmmss) are taken.
            string time;
            if (e.matchTime == "")
                time = DateTime.Now.ToUniversalTime().AddHours(8).ToString("HHmmss");
            else
                time = e.matchTime.Substring(0, 6);
            Quote.Time = time;

            if (e.matchPri != "-999999.999")
            {
                Quote.Prc = Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(e.matchPri) * times);
            }
            else
            {
                Quote.Mask = Quote.Mask - 256;
            }

            // Looked up by primary key on the normalized symbol. A null row means the symbol has
            // no quote row yet, and each check below treats that as changed.
            DataRow drQuote = Global.Ds.Tables["Quote"].Rows.Find(Quote.Sym.Sym);
            // A trade is assumed when the cumulative matched quantity differs from the row's
            // CumVolume. Without a row, every snapshot counts as a trade.
            if (drQuote == null || BRIVATIX.lib.ConvertSafe<int>(e.tolMatchQty) != Convert.ToInt32(drQuote["CumVolume"]))
            {   // 代表有成交
                // 加成交價、成交量遮罩
                Quote.Mask = Quote.Mask | 1024 | 512;
                Quote.Vol = BRIVATIX.lib.ConvertSafe<int>(e.tolMatchQty);
                Quote.Sz = BRIVATIX.lib.ConvertSafe<int>(e.matchQty);


                // The interval hook gets the raw match price and quantity, not the scaled ones,
                // and the time is parsed back from the HHmmss string.
                if (Global.DsQuoteInterval != null && !ThreadCallBack.Is0160566TsCallGotQuote_7205)
                {
                    ThreadCallBack.QuoteInterval(Quote.Sym.Sym, Convert.ToDouble(e.matchPri), Convert.ToUInt32(e.matchQty), DateTime.ParseExact(Quote.Time, "HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                }
            }
            else
            {
                // 沒有成交
                // 單純回報總量
                Quote.Vol = BRIVATIX.lib.ConvertSafe<int>(e.tolMatchQty);
                Quote.Sz = BRIVATIX.lib.ConvertSafe<int>(e.matchQty);
            }

            if (e.highPri != "-999999.999")
            {
                Quote.HighPrc = Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(e.highPri) * times);
            }
            else
            {
                Quote.Mask = Quote.Mask - 131072;
            }

            if (e.lowPri != "-999999.999")
            {
                Quote.LowPrc = Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(e.lowPri) * times);
            }
            else
            {
                Quote.Mask = Quote.Mask - 262144;
            }

            //stock MktAP 14:57:31一定沒有資訊 這裡不要刪除
            if (Quote.Vol == 0 && bids.Length > 0 && BRIVATIX.lib.ConvertSafe<int>(bidVol[0]) == 0 && asks.Length > 0 && BRIVATIX.lib.ConvertSafe<int>(askVol[0]) == 0)
            {
                // With no volume and empty top sizes, bit 1 is set when the stored reference price
                // or sizes differ. The row's reference price is zeroed so that the block below
                // sends fresh reference, limit-up and limit-down prices in this same call. That is
                // why the zeroing must come before that check.
                if (drQuote == null || Convert.ToDouble(drQuote["ReferencePrice"]) != BRIVATIX.lib.ConvertSafe<double>(e.refPri) ||
                        Convert.ToInt32(drQuote["BidSize"]) != 0 || Convert.ToInt32(drQuote["AskSize"]) != 0)
                {   // 盤前資訊改BidSize,AskSize,ReferencePrice  盤後有資訊改BidSize,AskSize
                    Quote.Mask = Quote.Mask | 1;
                    // 碰到這種狀況就不更新前一日參考價
                    if (drQuote != null) { drQuote["ReferencePrice"] = 0; }
                }
            }

            // Reference, upper and lower prices are sent only while the row has none stored. Once
            // the row holds a nonzero reference, later snapshots leave these three fields out.
            if (drQuote == null || Convert.ToDouble(drQuote["ReferencePrice"]) == 0)
            {
                if (e.refPri != "" && e.refPri != "0" && e.refPri != "-999999.999")
                {
                    Quote.Mask = Quote.Mask | 16 | 32 | 64;
                    Quote.RefPrc = Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(e.refPri) * times);
                    Quote.TopPrc = Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(e.upPri) * times);
                    Quote.BtmPrc = Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(e.dnPri) * times);
                }

            }

            // The open price is sent while the row's OpenPrice is still 0 and the snapshot carries
            // a usable reference price.
            if (drQuote != null && Convert.ToDouble(drQuote["OpenPrice"]) == 0 && e.refPri != "" && e.refPri != "0" && e.refPri != "-999999.999")
            {
                Quote.Mask = Quote.Mask | 65536;
                Quote.OpenPrc = Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(e.openPri) * times);
            }

            // The level-1 quote is pushed before the depth record, and the depth record is built
            // only when the book changed.
            ThreadCallBack.PushServerQuote(Quote);

            if (expProcL2)
            {
                YesClntSymBestV2 best = new YesClntSymBestV2();
                best.Sym.Sym = Quote.Sym.Sym;
                best.PrcUnit = (char)Quote.PrcUnit;
                // The depth record copies bit 1 from the quote mask, so the session-change flag
                // travels with both outputs.
                best.Mask = 2;
                if ((Quote.Mask & 1) > 0)
                {
                    best.Mask = best.Mask | 1;
                }
                best.Mask = best.Mask | 256 | 512;
                // Array sizes follow the split count, so a list with n comma-separated prices
                // yields n levels.
                best.Bid = new YesClntBest[bids.Length];
                best.BidCnt = bids.Length;


                for (int iBid = 0; iBid < bids.Length; iBid++)
                {
                    // Each level gets the same fixed mask, and a missing price is stored as 0
                    // while its size is still parsed.
                    best.Bid[iBid].Mask = 196608;
                    best.Bid[iBid].Prc = bids[iBid] == "-999999.999" ? 0 : Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(bids[iBid]) * times);
                    best.Bid[iBid].Sz = BRIVATIX.lib.ConvertSafe<int>(bidVol[iBid]);
                }


                best.Ask = new YesClntBest[asks.Length];
                best.AskCnt = asks.Length;


                for (int iBest = 0; iBest < asks.Length; iBest++)
                {
                    best.Ask[iBest].Mask = 196608;
                    best.Ask[iBest].Prc = asks[iBest] == "-999999.999" ? 0 : Convert.ToInt32(BRIVATIX.lib.ConvertSafe<double>(asks[iBest]) * times);
                    best.Ask[iBest].Sz = BRIVATIX.lib.ConvertSafe<int>(askVol[iBest]);
                }

                ThreadCallBack.PushServerBestOrder(best);
            }
            // The owner is told with the raw symbol and raw match time, not the normalized ones.
            OnGetMktAll(e.symbol, e.matchTime);
        }

        internal void axGWMktAP1_OnGetMktData(object sender
            , AxCynoLin._DMelvoTraEvents_OnGetMktDataEvent e)
        {

        }

        internal void axGWMktAP1_OnRegError(object sender
            , AxCynoLin._DMelvoTraEvents_OnRegErrorEvent e)
        {
            // The error code is passed as text, together with the request type from the control.
            OnRegError(e.symbol, e.errCode.ToString(), e.reqType);
        }
        #endregion

        /// <summary>
        /// Server addresses in round-robin order; Connect rotates them and Init_Connect fills them.
        /// </summary>
        private Queue<string> ipList = new Queue<string>();
        private string Acct = "";
        /// <summary>
        /// Hosting on mainThread is needed because the ActiveX control must live in a form's
        /// control tree. Creation failures lead to registration and a retry, and if nothing works
        /// the control field ends up null.
        /// </summary>
        public GWMktAPV2(string acct, Control mainThread)
        {
            RegisterGWMktAP aRegisterGWMktAP = null;
            #region Add Kway

            // When the control file is missing from the working directory, registration runs
            // first. A non-null aRegisterGWMktAP later forces the control to be recreated.
            if (!File.Exists(Environment.CurrentDirectory + "\\MelvoTra_v2.1.2.0.ocx"))
            {
                aRegisterGWMktAP = new RegisterGWMktAP();
                if (aRegisterGWMktAP.ProcessRegisterGWMktAP())
                {
                    Logger.TraceLogFlush("無 MelvoTra_v2.1.2.0.ocx 自動安裝");
                }
            }

            try
            {
                axMelvoTra1 = new AxMelvoTra();
                mainThread.Controls.Add(axMelvoTra1);
                Logger.TraceLogFlush("Kway Add");
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                Logger.TraceLogFlush("Kway COMException");

                aRegisterGWMktAP = new RegisterGWMktAP();
                if (aRegisterGWMktAP.ProcessRegisterGWMktAP())
                {
                    axMelvoTra1 = new AxMelvoTra();
                    mainThread.Controls.Add(axMelvoTra1);
                    Logger.TraceLogFlush("Kway ReAdd");
                }
                else
                {
                    axMelvoTra1 = null;
                }

            }
            catch (System.IO.FileNotFoundException)
            {
                Logger.TraceLogFlush("Kway FileNotFoundException");

                aRegisterGWMktAP = new RegisterGWMktAP();
                if (!aRegisterGWMktAP.ProcessRegisterGWMktAP())
                {
                    axMelvoTra1 = null;
                }
            }
            catch (Exception ex)
            {

                Logger.TraceLogFlush(ex.Message + "\n" + ex.StackTrace);
                axMelvoTra1 = null;
            }
            try
            {
                if (axMelvoTra1 != null)
                {
                    // After any registration attempt the hosted control is removed and created
                    // again before its events are wired.
                    if (aRegisterGWMktAP != null)
                    {
                        mainThread.Controls.Remove(axMelvoTra1);
                        axMelvoTra1 = new AxMelvoTra();
                        mainThread.Controls.Add(axMelvoTra1);
                    }
                    axMelvoTra1.Visible = false;
                    axMelvoTra1.OnGetMktAll +=
                        new _DMelvoTraEvents_OnGetMktAllEventHandler(axGWMktAP1_OnGetMktAll);
                    axMelvoTra1.OnGetMktData +=
                        new _DMelvoTraEvents_OnGetMktDataEventHandler(axGWMktAP1_OnGetMktData);
                    axMelvoTra1.OnMktStatusChange +=
                        new _DMelvoTraEvents_OnMktStatusChangeEventHandler(axGWMktAP1_OnMktStatusChange);
                    axMelvoTra1.OnRegError +=
                        new _DMelvoTraEvents_OnRegErrorEventHandler(axGWMktAP1_OnRegError);

                    // Events are wired only on the final instance, so handlers never attach to a
                    // control that was replaced.
                    axMelvoTra1.SetLog(0, 0);
                }
            }
            catch (Exception ex)
            {

                Logger.TraceLogFlush(ex.Message + "\n" + ex.StackTrace);
                axMelvoTra1 = null;
            }

            #endregion
        }
        /// <summary>
        /// Returns -1 without a control, otherwise 0 after starting the logon. A server list from
        /// GetServerIP for the trader takes priority. When it is empty, the app mode, the local
        /// address prefix and certain accounts choose a ByServer entry. Each call appends the list
        /// to the queue again.
        /// </summary>
        public override int Init_Connect()
        {
            #region Init_Connect
            if (axMelvoTra1 == null)
            {
                return -1;
            }

            string srvIPList = "";
            string servList = ByServer.GetServerIP("KWAY", Global.Trader.Key);
            if (servList == "")
            {
                // Modes 1, K and R go by local address prefix, and an unmatched address falls back
                // to the last entry. Any other mode goes by whether listed accounts exist.
                switch (Global.AppConfigMode)
                {
                    case "0":
                        srvIPList = ByServer.Get("外部Kway報價V2", "IDC");
                        break;
                    case "4":
                        //異地測試
                        srvIPList = ByServer.Get("內部Kway報價V2", "台北總公司");
                        break;
                    case "1":
                    case "K":
                    case "R":
                        if (Global.LocalIp.StartsWith("10.1.5."))
                        {
                            srvIPList = ByServer.Get("內部Kway報價V2", "內部IDC1");
                            break;
                        }
                        if (Global.LocalIp.StartsWith("10.229.240.")
                            || Global.LocalIp.StartsWith("10.229.241.")
                            || Global.LocalIp.StartsWith("10.229.242.")
                            || Global.LocalIp.StartsWith("10.229.243.")
                            || Global.LocalIp.StartsWith("10.229.244.")
                            || Global.LocalIp.StartsWith("10.229.245.")
                            || Global.LocalIp.StartsWith("10.229.246.")
                            || Global.LocalIp.StartsWith("10.229.247."))
                        {
                            srvIPList = ByServer.Get("內部Kway報價V2", "高雄分公司");
                            break;
                        }
                        else if (Global.LocalIp.StartsWith("10.229.")
                            || Global.LocalIp.StartsWith("10.228.8.")
                            || Global.LocalIp.StartsWith("10.228.9.")
                            || Global.LocalIp.StartsWith("10.228.10.")
                            || Global.LocalIp.StartsWith("10.228.12."))
                        {
                            srvIPList = ByServer.Get("內部Kway報價V2", "台北總公司");
                            break;
                        }
                        else if (Global.LocalIp.StartsWith("10.228.33")
                            || Global.LocalIp.StartsWith("10.220."))
                        {
                            srvIPList = ByServer.Get("內部Kway報價V2", "台北總公司");
                            break;
                        }
                        srvIPList = ByServer.Get("內部Kway報價V2", "高雄分公司");
                        break;
                    default:
                        //IDC客戶和高雄客戶使用內部線路
                        if (Global.DsAccount.Tables[0].Select("account = '8801102'").Length > 0
                            || Global.DsAccount.Tables[0].Select("account = '0193931'").Length > 0
                            || Global.DsAccount.Tables[0].Select("account in ('8801526','9963816')").Length > 0
                            )
                        {
                            srvIPList = (new Random().Next(0, 2) == 0
                                        ? ByServer.Get("內部Kway報價V2", "專線IDC1")
                                        : ByServer.Get("內部Kway報價V2", "專線IDC1"));
                        }
                        else
                        {
                            srvIPList = ByServer.Get("外部Kway報價V2", "IDC");
                        }
                        break;
                }
            }
            else
            {
                srvIPList = servList;
            }

            // The list is comma-separated, and each entry becomes one queue item used as a logon
            // host.
            string[] ipPort = srvIPList.Split(',');
            foreach (string ip in ipPort)
            {
                ipList.Enqueue(ip);
            }

            Connect(0);
            return 0;
            #endregion
        }

        /// <summary>
        /// A list ending in "PM" is sent with type 2 after "PM" is removed, and any other list with
        /// type 1. Replace removes every "PM" in the string, not only the suffix. The list must
        /// have at least two characters. A nonzero result from the control is negated, so 3 becomes
        /// -3 and 0 stays 0.
        /// </summary>
        public override int AddMktReg(String regSymLst, string updmode)
        {
            int isSucceed = 0;
            if (regSymLst.Substring(regSymLst.Length - 2, 2) == "PM")
            {
                regSymLst = regSymLst.Replace("PM", "");
                isSucceed = axMelvoTra1.AddMktReg(regSymLst, "4", 2);
            }
            else
            {
                isSucceed = axMelvoTra1.AddMktReg(regSymLst, "4", 1);
            }
            if (isSucceed != 0) { isSucceed = -isSucceed; }

            return isSucceed;
        }

        /// <summary>
        /// Unregisters the list on the control, with the same session type as AddMktReg above.
        /// </summary>
        public override int DelMktReg(String regSymLst)
        {
            int isSucceed = 0;
            if (regSymLst.Substring(regSymLst.Length - 2, 2) == "PM")
            {
                regSymLst = regSymLst.Replace("PM", "");
                isSucceed = axMelvoTra1.DelMktReg(regSymLst, 2);
            }
            else
            {
                isSucceed = axMelvoTra1.DelMktReg(regSymLst, 1);
            }
            // Same sign rule as AddMktReg: 0 for success, otherwise the negated control code.
            if (isSucceed != 0) { isSucceed = -isSucceed; }

            return isSucceed;
        }
        /// <summary>
        /// Moves the head of the queue to the tail, so with [A, B] a call uses A and leaves [B, A].
        /// The queue must not be empty, or Dequeue throws. Nothing is sent when the control is
        /// already tagged with that address. Type 1 logs on at port 80, type 2 at port 82, and any
        /// other value does both.
        /// </summary>
        public override void Connect(int reqType)
        {
            string ip = ipList.Dequeue();
            ipList.Enqueue(ip);
            if (axMelvoTra1.Tag == null || axMelvoTra1.Tag.ToString() != ip)
            {
                switch (reqType)
                {
                    case 1:
                        // The logon id is "BRIVATIX10", then Acct, a dash and the time down to
                        // milliseconds, so repeated logons get distinct ids.
                        axMelvoTra1.SetMktLogon(
                            "BRIVATIX" + 10.ToString("00").Substring(0, 2)
                            + Acct + "-" + DateTime.Now.ToString("HHmmssfff")
                            , "",
                            ip,
                            "80", 1);
                        break;
                    case 2:
                        axMelvoTra1.SetMktLogon(
                            "BRIVATIX" + 10.ToString("00").Substring(0, 2)
                            + Acct + "-" + DateTime.Now.ToString("HHmmssfff")
                            , "",
                            ip,
                            "82", 2);
                        break;
                    default:
                        axMelvoTra1.SetMktLogon(
                           "BRIVATIX" + 10.ToString("00").Substring(0, 2)
                           + Acct + "-" + DateTime.Now.ToString("HHmmssfff")
                           , "",
                           ip,
                           "80", 1);
                        axMelvoTra1.SetMktLogon(
                           "BRIVATIX" + 10.ToString("00").Substring(0, 2)
                           + Acct + "-" + DateTime.Now.ToString("HHmmssfff")
                           , "",
                           ip,
                           "82", 2);
                        break;
                }
                // Recording the address here is what lets a later call with the same address do
                // nothing, and it gives status events their server id.
                axMelvoTra1.Tag = ip;
            }
        }

        /// <summary>
        /// Unhooks the four handlers before disposing the control. Afterwards the field is null, so
        /// any later call that uses the control throws.
        /// </summary>
        public override void Dispose()
        {
            axMelvoTra1.OnGetMktAll -= new _DMelvoTraEvents_OnGetMktAllEventHandler(axGWMktAP1_OnGetMktAll);
            axMelvoTra1.OnGetMktData -=
                new _DMelvoTraEvents_OnGetMktDataEventHandler(axGWMktAP1_OnGetMktData);
            axMelvoTra1.OnMktStatusChange -=
                new _DMelvoTraEvents_OnMktStatusChangeEventHandler(axGWMktAP1_OnMktStatusChange);
            axMelvoTra1.OnRegError -=
                new _DMelvoTraEvents_OnRegErrorEventHandler(axGWMktAP1_OnRegError);
            axMelvoTra1.Dispose();
            axMelvoTra1 = null;
        }
    }

}
