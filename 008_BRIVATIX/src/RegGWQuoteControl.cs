/*
 * Keeps quote subscriptions alive on a market-data gateway wrapper. RegKway and UnRegKway sort a
 * symbol by its leading characters and call AddMktReg or DelMktReg. Failed registrations are
 * counted per symbol in two dictionaries, one for symbols ending in "PM" and one for the rest. The
 * gateway callbacks drive recovery: status 2 retries every recorded failure and restarts a
 * one-minute retry timer, a non-positive status reconnects, and each registration error raises the
 * symbol's count and retries it until the count passes 10. The afternoon dictionary is only
 * retried inside a configured HHmm window, and all dictionary access goes through one lock object.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BRIVATIX
{
    public class RegGWQuoteControl
    {
        public List<string> YQ註冊 = new List<string>();
        public List<string> KY註冊 = new List<string>();
        public List<string> KY取得報價商品 = new List<string>();

        public class lastL2  //存L2最近的價量
        {
            public string LastL2BP;         //L2最近的買價
            public string LastL2SP;         //L2最近的賣價
            public string LastL2BQ;         //L2最近的買量
            public string LastL2SQ;         //L2最近的賣量
        }
        public Dictionary<string, lastL2> LastL2List = new Dictionary<string, lastL2>();     //要報價時才進去
        /// <summary>
        /// Retry timer: created on the first status-2 event, stopped and set to null when the
        /// status turns non-positive, and created again on the next status 2.
        /// </summary>
        private System.Timers.Timer timerGWMktAPHotBeat;
        /// <summary>
        /// Time of the last status event handled; the early return during the maintenance window
        /// leaves it unchanged.
        /// </summary>
        private DateTime dateGWMktAPLastMsgTime = DateTime.Today;

        /// <summary>
        /// Maps each non-afternoon symbol to its number of failed registration attempts; any key
        /// present here is retried on status 2 and on every timer tick.
        /// </summary>
        internal Dictionary<string, int> dictRegSymFail;
        /// <summary>
        /// Same counts for afternoon symbols: RegKway files a symbol here when it ends in "PM", and
        /// OnRegError does so when reqType is 2.
        /// </summary>
        internal Dictionary<string, int> dictRegSymFailPM; //下午盤

        /// <summary>
        /// Counts non-positive status events since the last status 2, which resets it to zero.
        /// </summary>
        private short GWMktAPMktStatusFailCnt;

        /// <summary>
        /// Guards both failure dictionaries. Handlers call RegKway while holding it, which works
        /// because Monitor locks are reentrant on the same thread.
        /// </summary>
        private object obj = new Object();
        /// <summary>
        /// Last status value reported by the gateway, written at the end of each status event.
        /// </summary>
        public int GWMktAPMktStatus;
        private AKWay kw;
        private string Acct = "";
        /// <summary>
        /// Builds the gateway wrapper for the account, passing the UI control through, and attaches
        /// the per-quote, status and registration-error handlers.
        /// </summary>
        public RegGWQuoteControl(string acct, Control mainThread)
        {
            Acct = acct;
            kw = new GWMktAPV2(acct, mainThread);
            kw.OnGetMktAll += new OnGetMktAllEventHandler(axGWMktAP1_OnGetMktAll);
            kw.OnMktStatusChange += new OnMktStatusChangeEventHandler(axGWMktAP1_OnMktStatusChange);
            kw.OnRegError += new OnRegErrorEventHandler(axGWMktAP1_OnRegError);

            Detector.Log("GWMktAPV2 下午盤");

            this.dictRegSymFail = new Dictionary<string, int>();
            this.dictRegSymFailPM = new Dictionary<string, int>();

        }

        /// <summary>
        /// Passes straight through to the wrapper; the status handler calls it again when the
        /// gateway reports the user as already logged in.
        /// </summary>
        public int Init_Connect()
        {
            return kw.Init_Connect();
        }

        /// <summary>
        /// Registers one symbol for quotes and records the outcome in the failure dictionaries, not
        /// in the return value, which is 0 on every path. The symbol must have at least three
        /// characters or the Substring calls throw.
        /// </summary>
        public int RegKway(string regSymLst)
        {
            if (KY註冊.Contains(regSymLst))
                KY註冊.Remove(regSymLst);
            int ret = 0;
            string tempSym = "";
            tempSym = regSymLst.Substring(0, 3);          // 所有台指期、小台期  
            // Three routes, all using mode "4". A prefix of TX1, TX2, TX4, TX5, MX1, MX2, MX4 or
            // MX5, or any '/', registers as is. Otherwise a third character of F or 1 to 4
            // registers when there is no '/'. Otherwise registration happens only when there is no
            // ':'.
            if (tempSym == "TX1" || tempSym == "TX2" || tempSym == "TX4" || tempSym == "TX5" ||
                tempSym == "MX1" || tempSym == "MX2" || tempSym == "MX4" || tempSym == "MX5" || regSymLst.IndexOf('/') > -1)
            {
                ret = kw.AddMktReg(regSymLst, "4");
                Detector.Msg("KY Reg 1 " + regSymLst + " " + ret);
            }
            else
            {
                if (regSymLst.Substring(2, 1) == "F" || regSymLst.Substring(2, 1) == "1" || regSymLst.Substring(2, 1) == "2" || regSymLst.Substring(2, 1) == "3" || regSymLst.Substring(2, 1) == "4")       // 所有期貨 和 股票期貨
                {//指定月份期貨 或 四個連續月份期貨
                    if (regSymLst.IndexOf('/') < 0)        // 主力9/1、近月15/1、遠月16/1、人工月(中國)、價差期貨
                    {
                        ret = kw.AddMktReg(regSymLst, "4");
                        Detector.Msg("KY Reg 2 " + regSymLst + " " + ret);
                    }
                }
                else
                {
                    // A symbol with ':' that reaches this branch is never sent; ret stays 0 and it
                    // is treated as a success below.
                    if (regSymLst.IndexOf(':') < 0)   // 所有證券類,但不含價差
                    {
                        ret = kw.AddMktReg(regSymLst, "4");
                        Detector.Msg("KY Reg 3 " + regSymLst + " " + ret);
                    }
                }

            }
            // A ret of 0 means success: the symbol is removed from whichever dictionary its suffix
            // selects, so later retry rounds skip it.
            if (ret == 0)
            {
                // The length is at least three here, so the two-character suffix read is in range;
                // "ABCPM" goes to dictRegSymFailPM and "ABC" to dictRegSymFail.
                if (regSymLst.Substring(regSymLst.Length - 2, 2) == "PM")
                {
                    lock (obj)
                    {
                        if (dictRegSymFailPM.ContainsKey(regSymLst))
                        {
                            dictRegSymFailPM.Remove(regSymLst);
                        }
                    }
                }
                else
                {
                    lock (obj)
                    {
                        if (dictRegSymFail.ContainsKey(regSymLst))
                        {
                            dictRegSymFail.Remove(regSymLst);
                        }
                    }
                }
            }
            else
            {
                // On failure the count starts at 1 and grows by one per failed call, so a symbol
                // that fails three times in a row reads 3.
                if (regSymLst.Substring(regSymLst.Length - 2, 2) == "PM")
                {
                    lock (obj)
                    {
                        if (dictRegSymFailPM.ContainsKey(regSymLst))
                        {
                            dictRegSymFailPM[regSymLst] = dictRegSymFailPM[regSymLst] + 1;
                        }
                        else
                        {
                            dictRegSymFailPM.Add(regSymLst, 1);
                        }
                    }
                }
                else
                {
                    lock (obj)
                    {
                        if (dictRegSymFail.ContainsKey(regSymLst))
                        {
                            dictRegSymFail[regSymLst] = dictRegSymFail[regSymLst] + 1;
                        }
                        else
                        {
                            dictRegSymFail.Add(regSymLst, 1);
                        }
                    }
                }

                // Only -1, -2 and -3 get a specific log line; any other nonzero code is still
                // counted above, but it is logged only by the earlier "KY Reg" message.
                if (ret == -1)
                {
                    Detector.Msg("KY Reg Err " + regSymLst + " 1:Symbol_err");
                }
                else
                    if (ret == -2)
                    {
                        Detector.Msg("KY Reg Err " + regSymLst + " 2:Mode err");
                    }
                    else
                        if (ret == -3)
                        {
                            Detector.Msg("KY Reg Err " + regSymLst + " 3:Connect err");
                        }
                ret = -ret;
            }

            return 0;
        }

        /// <summary>
        /// Unregisters a symbol through the same three routes as RegKway and returns the wrapper's
        /// code negated, so -1 from DelMktReg comes back as 1 and 0 stays 0. Only the second and
        /// third routes drop the symbol's LastL2List entry, and a symbol the third route skips
        /// returns 0 without any call.
        /// </summary>
        public int UnRegKway(string regSymLst)
        {
            int ret = 0;
            string tempSym = "";
            tempSym = regSymLst.Substring(0, 3);                // 所有台指期、小台期
            if (tempSym == "TX1" || tempSym == "TX2" || tempSym == "TX4" || tempSym == "TX5" ||
                tempSym == "MX1" || tempSym == "MX2" || tempSym == "MX4" || tempSym == "MX5" || regSymLst.IndexOf('/') > -1)
            {
                ret = kw.DelMktReg(regSymLst);
                Detector.Log("KY UnReg 1 " + regSymLst + " " + ret);
            }
            else
            {
                if (regSymLst.Substring(2, 1) == "F" || regSymLst.Substring(2, 1) == "1" || regSymLst.Substring(2, 1) == "2" || regSymLst.Substring(2, 1) == "3"
                || regSymLst.Substring(2, 1) == "4")        // 所有期貨 和 股票期貨
                {
                    if (regSymLst.IndexOf('/') < 0)        // 主力9/1、近月15/1、遠月16/1、人工月(中國)、價差期貨
                    {
                        string ty = "";
                        string code = "";
                        double price = 0;
                        char callPut = ' ';
                        // Futures symbols are decoded first. The unregister key is the decoded
                        // type padded with spaces to seven characters, followed by the code, so a
                        // two-character type gets five spaces.
                        lib.MonthDecode(regSymLst, ref ty, ref code, ref price, ref callPut);
                        ret = kw.DelMktReg(ty.PadRight(7, ' ') + code);
                        LastL2List.Remove(regSymLst);
                        Detector.Log("KY UnReg 2 " + regSymLst + " " + ret);
                    }
                }
                else
                {
                    if (regSymLst.IndexOf(':') < 0)   // 所有證券類,但不含價差  
                    {
                        ret = kw.DelMktReg(regSymLst);
                        LastL2List.Remove(regSymLst);
                        Detector.Log("KY UnReg 3 " + regSymLst + " " + ret);
                    }
                }
            }
            if (ret != 0)
            {
                ret = -ret;
            }
            return ret;
        }

        /// <summary>
        /// Handles gateway status events. Status 2 retries recorded failures and restarts the retry
        /// timer. A -2 with the already-logged-in message reconnects through Init_Connect. Other
        /// non-positive statuses drop the timer and call Connect with the same reqType. Positive
        /// statuses other than 2 only update the stored status and time.
        /// </summary>
        internal void axGWMktAP1_OnMktStatusChange(int status, string msg, string tag, int reqType)
        {
            Detector.Log(string.Concat(new object[] { "OnMktStatusChange e.status=", status, "~", msg, "@", tag, " ", reqType }));
            if (status == 2)
            {
                // A reqType of 1 retries the morning failures; any other reqType retries the
                // afternoon ones.
                if (reqType == 1)
                {
                    lock (obj)
                    {
                        if (dictRegSymFail.Count > 0)
                        {
                            // The keys are copied first because RegKway removes entries on
                            // success, and changing a dictionary while enumerating it throws.
                            List<string> li = new List<string>(dictRegSymFail.Keys);
                            foreach (string s in li)
                            {
                                RegKway(s);
                            }
                            Detector.Log("上午盤商品 重新註冊");
                        }

                    }
                }
                else
                {
                    if (dictRegSymFailPM.Count > 0)
                    {
                        // Local time shifted by the clock-offset seconds, as an HHmm integer such
                        // as 1432.
                        int now = Convert.ToInt32(DateTime.Now.AddSeconds(Global.tt本機電腦校時差).ToString("HHmm"));
                        // The window wraps midnight. With a start of 1450 and a stop of 0500, both
                        // 2300 and 0300 pass, while 1000 does not.
                        if (now > Convert.ToInt32(ByServer.Get("lib", "Kway註冊下午盤時間開始")) || now < Convert.ToInt32(ByServer.Get("lib", "Kway註冊下午盤時間停止")))
                        {
                            List<string> li = new List<string>(dictRegSymFailPM.Keys);
                            foreach (string s in li)
                            {
                                RegKway(s);
                            }
                            Detector.Log("下午盤商品 重新註冊");
                        }

                    }
                }

                // A successful status resets the fail count and restarts the timer with a 60000 ms
                // interval, so the first tick comes a full minute after the latest status 2.
                GWMktAPMktStatusFailCnt = 0;
                if (timerGWMktAPHotBeat == null)
                {
                    timerGWMktAPHotBeat = new System.Timers.Timer();
                    // AutoReset keeps the timer firing; the tick stops and restarts it around its
                    // own work, so each round of retries finishes before the next interval begins.
                    timerGWMktAPHotBeat.AutoReset = true;
                    timerGWMktAPHotBeat.Elapsed += new System.Timers.ElapsedEventHandler(timerGWMktAPHotBeat_Tick);
                }
                else
                {
                    timerGWMktAPHotBeat.Stop();
                }
                timerGWMktAPHotBeat.Interval = 60000;
                timerGWMktAPHotBeat.Start();
            }
            else
            {
                // The message check looks for the already-logged-in text. After a 100 ms pause and
                // a pump of pending window messages, the connection is set up again.
                if (status == -2 && msg.IndexOf("使用者已登入") >= 0)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                    Init_Connect();
                }
                else
                {
                    if (status <= 0)
                    {
                        //KY GW行情推送服務維護時間約為每日07:25~07:55。
                        string ct = (DateTime.Now).ToUniversalTime().AddHours(8).ToString("HHmm");
                        // Local time is converted to UTC+8. The fixed-width HHmm strings sort as
                        // times under string comparison, and the bounds are exclusive, so 0725 and
                        // 0755 themselves still reconnect. Returning here also skips the status
                        // and time updates at the end.
                        if (ct.CompareTo("0725") > 0 && ct.CompareTo("0755") < 0) return;


                        GWMktAPMktStatusFailCnt++;
                        // The timer is discarded rather than paused, so the next status 2 builds a
                        // fresh one.
                        if (timerGWMktAPHotBeat != null)
                        {
                            timerGWMktAPHotBeat.Stop();
                            timerGWMktAPHotBeat = null;
                        }
                        // The reconnect reuses the reqType of the failing event.
                        kw.Connect(reqType);
                    }
                }
            }

            dateGWMktAPLastMsgTime = DateTime.Now;
            GWMktAPMktStatus = status;
        }

        internal void axGWMktAP1_OnGetMktAll(string symbol, string matchTime)  //這個OnGetMktAll如果註冊幾百個品項，一個品項報價一次，就會呼叫幾百次，不用開這個
        {
        }


        /// <summary>
        /// Handles a registration error from the gateway. A reqType of 2 counts it against the
        /// afternoon dictionary, anything else against the morning one, and the symbol is then
        /// retried. Each event raises the count by one; once the count reaches 11 the symbol is
        /// dropped instead of retried, so one symbol gets at most ten retries from this handler.
        /// </summary>
        internal void axGWMktAP1_OnRegError(string symbol, string errCode, int reqType)
        {
            if (reqType == 2)
            {
                // tcnt holds the count after this event; 1 matches the value added for a first
                // error.
                int tcnt = 1;
                lock (obj)
                {
                    if (dictRegSymFailPM.ContainsKey(symbol))
                    {
                        dictRegSymFailPM[symbol] = dictRegSymFailPM[symbol] + 1;
                        tcnt = dictRegSymFailPM[symbol];
                    }
                    else
                    {
                        dictRegSymFailPM.Add(symbol, 1);
                    }
                }
                int now = Convert.ToInt32((DateTime.Now).AddSeconds(Global.tt本機電腦校時差).ToString("HHmm"));
                // 下午盤GW會有超過其時間的24601，連續失敗10次就不在補
                if (now > Convert.ToInt32(ByServer.Get("lib", "Kway註冊下午盤時間開始")) || now < Convert.ToInt32(ByServer.Get("lib", "Kway註冊下午盤時間停止")))
                {
                    lock (obj)
                    {
                        // Dropping the key also ends the timer and status retries for this symbol.
                        if ((dictRegSymFailPM[symbol] > 10))
                        {
                            dictRegSymFailPM.Remove(symbol);
                        }
                        else
                        {
                            // RegKway changes the same count: it adds one on failure and removes
                            // the key on success. Writing tcnt back, and re-adding the key if
                            // needed, makes the count move by exactly one per error event, so 3
                            // stays 3 after a failed retry instead of becoming 4.
                            RegKway(symbol);
                            if (dictRegSymFailPM.ContainsKey(symbol))
                            {
                                dictRegSymFailPM[symbol] = tcnt;
                            }
                            else
                            {
                                dictRegSymFailPM.Add(symbol, tcnt);
                            }
                        }
                    }
                    Detector.Log(" axGWMktAP1_OnRegError symbol=" + symbol + ",errCode=" + errCode + " 下午盤商品");
                }
                else
                {
                    // Outside the afternoon window the symbol is not retried here. The timer, if
                    // one exists, is started so its tick can pick the symbol up later, and the
                    // tick applies the same window check.
                    System.Timers.Timer t = timerGWMktAPHotBeat;
                    if (t != null)
                        t.Start();
                }
            }
            else
            {
                int tcnt = 1;
                lock (obj)
                {
                    if (dictRegSymFail.ContainsKey(symbol))
                    {
                        dictRegSymFail[symbol] = dictRegSymFail[symbol] + 1;
                        tcnt = dictRegSymFail[symbol];
                    }
                    else
                    {
                        dictRegSymFail.Add(symbol, 1);
                    }
                }
                // Morning errors are retried at any hour, with the same drop-at-11 and write-back
                // rules as the afternoon branch.
                lock (obj)
                {
                    if ((dictRegSymFail[symbol] > 10))
                    {
                        dictRegSymFail.Remove(symbol);
                    }
                    else
                    {
                        RegKway(symbol);
                        if (dictRegSymFail.ContainsKey(symbol))
                        {
                            dictRegSymFail[symbol] = tcnt;
                        }
                        else
                        {
                            dictRegSymFail.Add(symbol, tcnt);
                        }
                    }
                }
                Detector.Log(" axGWMktAP1_OnRegError symbol=" + symbol + ",errCode=" + errCode + " 上午盤商品");
            }

        }

        /// <summary>
        /// Runs on a thread-pool thread each minute while the timer exists. It retries every
        /// recorded morning failure and, inside the afternoon window, every afternoon failure,
        /// holding the lock throughout.
        /// </summary>
        private void timerGWMktAPHotBeat_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping first keeps a slow round of retries from overlapping the next elapsed
            // event.
            timerGWMktAPHotBeat.Stop();
            lock (obj)
            {
                if (dictRegSymFail.Count > 0)
                {
                    List<string> li = new List<string>(dictRegSymFail.Keys);
                    foreach (string s in li)
                    {
                        RegKway(s);
                    }
                    Detector.Log("上午盤商品 重新註冊");
                }

                if (dictRegSymFailPM.Count > 0)
                {
                    int now = Convert.ToInt32((DateTime.Now).AddSeconds(Global.tt本機電腦校時差).ToString("HHmm"));
                    if (now > Convert.ToInt32(ByServer.Get("lib", "Kway註冊下午盤時間開始")) || now < Convert.ToInt32(ByServer.Get("lib", "Kway註冊下午盤時間停止")))
                    {
                        List<string> li = new List<string>(dictRegSymFailPM.Keys);
                        foreach (string s in li)
                        {
                            RegKway(s);
                        }
                        Detector.Log("下午盤商品 重新註冊");
                    }

                }
            }
            timerGWMktAPHotBeat.Start();
        }


    }
}
