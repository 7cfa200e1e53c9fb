/*
 * Receives pushed market data for one connection from the native client library, turns each record
 * into a per-symbol structure and passes it to the form's UI thread, and keeps that connection
 * alive. ThrdFunc starts the library's run loop with Callback as the handler. Callback sends quote
 * messages to ShowSymL1, ShowSymBest or ShowSymTS, and turns login, lost-connection and
 * heartbeat-timeout events into calls to the delegates supplied at construction. Each Show method
 * walks its batch with a GetFirst/GetNext pair, may rename symbols for the after-hours session,
 * may skip records whose current quote source is a different one, and forwards the rest through
 * Invoke on the form. A lost connection arms a one-shot timer that advances the shared address
 * index and asks the form to connect again, while IsRun, IsConned, RegistCmdId and the
 * missed-heartbeat counter carry state between these calls.
 */
using System;
using System.Collections;
using System.Web;
using System.Data;
using System.Timers;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using YesClntIO;

namespace BRIVATIX
{
	class clsMarket
	{
        const string Func = "Market";

        internal int ConnId;
        internal int IsRun; // 0:斷線中, 1:線路正常

        internal int IsToStop; // 1:收到 Callback -15: 主程式結束, Thrd 跟著結束
        private int IsConned = 0; //連線後設定成 1

        private System.Timers.Timer timerReConnect;

        /// <summary>
        /// Each of the three tables has Sym as its primary key with case-sensitive comparison, so
        /// "abc" and "ABC" are separate rows and adding a second row with the same Sym throws;
        /// ShowSymTS looks rows up in DtTSLst by that key and updates their SeqNo.
        /// </summary>
        internal System.Data.DataTable DtL1Lst;
        internal System.Data.DataTable DtBestLst;
        internal System.Data.DataTable DtTSLst;

        /// <summary>
        /// Starts at -1 and is set to 0 by both the CbTypeCmdDone and the CbTypeLogin events in
        /// Callback.
        /// </summary>
        internal int RegistCmdId = -1;

        /// <summary>
        /// These fields are static, so every clsMarket instance shares them; constructing another
        /// instance replaces the form and the callbacks that all existing instances invoke.
        /// </summary>
        private static System.Windows.Forms.Control FormUI;
        private static PushServerCallBackFunc CallBackFunc;
        private static PushServerCallBackFunc CbTypeCmdDoneCallBack;
        private static CallBackFuncArgConnectId DisConnFunc;
        private static CallBackFuncArgConnectId ConnFunc;
        private static CallBackFuncArgConnectId ReRegFunc;

        //記錄未回應心跳次數，達兩次則斷線
        private SortedList listNoHBeat = new SortedList();

        private DateTime prevL1Time = DateTime.MinValue;

        double dUnitFITX1stSymbol = 100;

        /// <summary>
        /// Holds the result of the last quote-source check in ShowSymL1; it is refreshed and read
        /// only when Global.UseQuoteBackup is true.
        /// </summary>
        bool useYQ = true;


		/// <summary>
		/// Stores the connection id and delegates and builds the three empty tables; nothing
		/// connects until ThrdFunc is called.
		/// </summary>
		public clsMarket(int pConnId, System.Windows.Forms.Control MainForm,
            PushServerCallBackFunc pCallBackFunc, CallBackFuncArgConnectId pConnFunc,
            CallBackFuncArgConnectId pDisConnFunc, CallBackFuncArgConnectId pReRegFunc,
            PushServerCallBackFunc pCbTypeCmdDoneCallBack)
		{
			ConnId = pConnId;
			FormUI = MainForm;

			CallBackFunc = pCallBackFunc;
            ConnFunc = pConnFunc;
            DisConnFunc = pDisConnFunc;
            ReRegFunc = pReRegFunc;
            CbTypeCmdDoneCallBack = pCbTypeCmdDoneCallBack;

            DtL1Lst = new DataTable("L1");
            DtL1Lst.Columns.Add("Nat", System.Type.GetType("System.Int16"));
            DtL1Lst.Columns.Add("Sym", System.Type.GetType("System.String"));
            DtL1Lst.Columns.Add("Status", System.Type.GetType("System.Byte"));
            DtL1Lst.Columns.Add("RegCnt", System.Type.GetType("System.Byte"));
            DtL1Lst.CaseSensitive = true; // Case sensitive
            DtL1Lst.PrimaryKey = new DataColumn[] { DtL1Lst.Columns["Sym"] };

            DtBestLst = new DataTable("Best");
            DtBestLst.Columns.Add("Nat", System.Type.GetType("System.Int16"));
            DtBestLst.Columns.Add("Sym", System.Type.GetType("System.String"));
            DtBestLst.Columns.Add("Status", System.Type.GetType("System.Byte"));
            DtBestLst.Columns.Add("RegCnt", System.Type.GetType("System.Byte"));
            DtBestLst.CaseSensitive = true; // Case sensitive
            DtBestLst.PrimaryKey = new DataColumn[] { DtBestLst.Columns["Sym"] };

            DtTSLst = new DataTable("TS");
            DtTSLst.Columns.Add("Nat", System.Type.GetType("System.Int16"));
            DtTSLst.Columns.Add("Sym", System.Type.GetType("System.String"));
            DtTSLst.Columns.Add("SeqNo", System.Type.GetType("System.Int32"));
            DtTSLst.Columns.Add("Status", System.Type.GetType("System.Byte"));
            DtTSLst.Columns.Add("RegCnt", System.Type.GetType("System.Byte"));
            DtTSLst.CaseSensitive = true; // Case sensitive
            // DtTSLst.Rows.Find in ShowSymTS depends on this primary key, because
            // DataRowCollection.Find throws when a table has no primary key.
            DtTSLst.PrimaryKey = new DataColumn[] { DtTSLst.Columns["Sym"] };
		}

        /// <summary>
        /// Reads each level-1 record in the batch, fills empty trade, bid and ask fields from
        /// pre-open values, applies the optional quote-source check, and posts the record to the
        /// form with a blocking Invoke. A single symL1 struct is reused for every record in the
        /// batch.
        /// </summary>
        void ShowSymL1(IntPtr msg, int msgLen)
        {
            int hResult;
            YesClntSymL1 symL1 = new YesClntSymL1();
            // VerSize is set to the struct's marshalled size before the first read, and the same
            // struct is passed by ref to every GetNext call.
            symL1.VerSize = Marshal.SizeOf(symL1);

            hResult = ClntLib.YesClntSymL1V2GetFirst(msg, msgLen, ref symL1);
            // GetFirst and GetNext return a positive value while they have read a record; zero or
            // less ends the loop.
            while (hResult > 0)
            {
                // Trailing '-' characters are removed, so "ABC--" becomes "ABC", and the mapping
                // lookup below uses the trimmed name.
                symL1.Sym.Sym = symL1.Sym.Sym.TrimEnd('-');

                #region Is國內盤後盤
                if (Global.Is國內盤後盤)
                {
                    string transSym = "";
                    // Under the usual TryGetValue contract a miss sets transSym to null and
                    // overwrites the initial value, so only symbols found in the mapping are
                    // renamed or held back.
                    TMessagePacket.xx國內下午盤商品對映表.TryGetValue(symL1.Sym.Sym, out transSym);
                    if (transSym != null)
                    {
                        // The corrected local time is formatted as HHmm and compared as an
                        // integer. At 09:30 the value is 930, which lies between 800 and 1445, so
                        // the method returns and the rest of the batch is not read. At 15:00 the
                        // value is 1500, so the symbol is renamed. Both bounds are exclusive, so
                        // 08:00 and 14:45 also lead to the rename.
                        if (((800 < Convert.ToInt32(Global.tt本機校時後時間.ToString("HHmm"))) &&
                        (Convert.ToInt32(Global.tt本機校時後時間.ToString("HHmm")) < 1445)))
                        {
                            return;
                        }

                        symL1.Sym.Sym = transSym;
                    }
                }

                #endregion

                var is盤前 = false;

                // Pre-open values are substituted only when the record reports zero volume. Each
                // of the three Mask2 bits copies one pre-open price/size pair into the regular
                // fields, sets the two matching Mask bits and marks the record as pre-open.
                if (symL1.Vol == 0)
                {
                    if ((symL1.Mask2 & 32) > 0)
                    {
                        symL1.Mask |= 256;
                        symL1.Prc = symL1.PreOpenPrice;
                        symL1.Mask |= 512;
                        symL1.Sz = symL1.PreOpenSize;
                        is盤前 = true;
                    }

                    if ((symL1.Mask2 & 64) > 0)
                    {
                        symL1.Mask |= 4096;
                        symL1.BidPrc = symL1.PreOpenBidPrice;
                        symL1.Mask |= 8192;
                        symL1.BidSz = symL1.PreOpenBidSize;
                        is盤前 = true;
                    }

                    if ((symL1.Mask2 & 128) > 0)
                    {
                        symL1.Mask |= 16384;
                        symL1.AskPrc = symL1.PreOpenAskPrice;
                        symL1.Mask |= 32768;
                        symL1.AskSz = symL1.PreOpenAskSize;

                        is盤前 = true;
                    }
                }

                // mm使用目前報價源 runs on the main form's thread through a blocking Invoke. Its result
                // is stored in the useYQ field inside the lambda and read after Invoke returns.
                // symL1 is passed by ref, so that call can change the record before it is
                // forwarded.
                if (Global.UseQuoteBackup)
                {
                    //確認使用的報價源，且記錄到資料表中
                    Global.frmMain.Invoke(new MethodInvoker(
                        () =>
                        {
                            useYQ = Global.xx多報價整合.mm使用目前報價源(xx報價源.Yuanta, ref symL1, is盤前);
                        }));

                    if (!useYQ)
                    {
                        // GetNext has to run before continue; if it did not, hResult would keep
                        // its old positive value and the loop would repeat the same record without
                        // end.
                        hResult = ClntLib.YesClntSymL1V2GetNext(ref symL1);
                        continue;
                    }
                }
                
                // Invoke waits until the form's callback has finished with the record. If the form
                // handle does not exist yet, the record is dropped without notice.
                if (FormUI.IsHandleCreated)
                {
                    FormUI.Invoke(CallBackFunc, ConnId, (int)EPushServerType.PSTYesL1, symL1);
                }

                hResult = ClntLib.YesClntSymL1V2GetNext(ref symL1);
            }

            
        }

        /// <summary>
        /// Copies each order-book record from the library's layout, which has separate Bid0..Bid9
        /// and Ask0..Ask9 fields, into the array-based YesClntSymBestV2. Pre-open levels are used
        /// when regular levels are absent, and the result is posted to the form. tmp and its two
        /// ten-element arrays are reused for every record, so each level must be written or zeroed
        /// on every pass or values from the previous symbol would carry over.
        /// </summary>
        void ShowSymBest(IntPtr msg, int msgLen)
        {
            int hResult;

            //內階 client 元件結構為 Bid Ask 相反, 故 i j 反轉
            tmpYesClntSymBestV2 symBest = new tmpYesClntSymBestV2();
            YesClntSymBestV2 tmp = new YesClntSymBestV2();
            tmp.Bid = new YesClntBest[10];
            tmp.Ask = new YesClntBest[10];

            symBest.VerSize = Marshal.SizeOf(symBest);

            hResult = ClntLib.YesClntSymBestV2GetFirst(msg, msgLen, ref symBest);

            while (hResult > 0)
            {
                // A record whose Mask is exactly 3080 or 8 ends the whole method, not just this
                // record, so later records in the same batch are not read.
                if (symBest.Mask == 3080 || symBest.Mask == 8)
                {
                    return;
                }

                tmp.Sym = symBest.Sym;

                #region Is國內盤後盤
                if (Global.Is國內盤後盤)
                {
                    string transSym = "";
                    TMessagePacket.xx國內下午盤商品對映表.TryGetValue(tmp.Sym.Sym, out transSym);
                    if (transSym != null)
                    {
                        // This is the same HHmm test as in ShowSymL1 but with an upper bound of
                        // 1400. At 14:30 (1430) this method renames the symbol, while ShowSymL1
                        // still returns for that symbol until 14:45.
                        if (((800 < Convert.ToInt32(Global.tt本機校時後時間.ToString("HHmm"))) &&
                        (Convert.ToInt32(Global.tt本機校時後時間.ToString("HHmm")) < 1400)))
                        {
                            return;
                        }
                        tmp.Sym.Sym = transSym;
                    }
                }
                #endregion

                tmp.Mask = symBest.Mask;
                tmp.PrcUnit = symBest.PrcUnit;

                tmp.Date = symBest.Date;
                tmp.Time = symBest.Time;

                // RefPrc is copied only when mask bit 0x0010 is set; otherwise the value left from
                // the previous record stays in tmp and is forwarded with this one.
                if ((tmp.Mask & 0x0010) > 0)
                    tmp.RefPrc = symBest.RefPrc;

                Boolean IsPreOpen = false;
                //*Bid
                if ((tmp.Mask & 0x0100) > 0)
                {
                    // For a nonzero count n, levels 0 to n-1 are copied and the rest are zeroed.
                    // For example, BidCnt 3 copies Bid0 to Bid2 and clears levels 3 to 9.
                    tmp.BidCnt = symBest.BidCnt;
                    if (tmp.BidCnt == 0)  // 完全掛光
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            tmp.Bid[i].Prc = tmp.Bid[i].Sz = tmp.Bid[i].Mask = 0;
                        }
                    }
                    else //>0 
                    {
                        if (tmp.BidCnt > 0)
                            tmp.Bid[0] = symBest.Bid0;
                        else
                            tmp.Bid[0].Prc = tmp.Bid[0].Sz = tmp.Bid[0].Mask = 0;

                        if (tmp.BidCnt > 1)
                            tmp.Bid[1] = symBest.Bid1;
                        else
                            tmp.Bid[1].Prc = tmp.Bid[1].Sz = tmp.Bid[1].Mask = 0;

                        if (tmp.BidCnt > 2)
                            tmp.Bid[2] = symBest.Bid2;
                        else
                            tmp.Bid[2].Prc = tmp.Bid[2].Sz = tmp.Bid[2].Mask = 0;

                        if (tmp.BidCnt > 3)
                            tmp.Bid[3] = symBest.Bid3;
                        else
                            tmp.Bid[3].Prc = tmp.Bid[3].Sz = tmp.Bid[3].Mask = 0;

                        if (tmp.BidCnt > 4)
                            tmp.Bid[4] = symBest.Bid4;
                        else
                            tmp.Bid[4].Prc = tmp.Bid[4].Sz = tmp.Bid[4].Mask = 0;

                        if (tmp.BidCnt > 5)
                            tmp.Bid[5] = symBest.Bid5;
                        else
                            tmp.Bid[5].Prc = tmp.Bid[5].Sz = tmp.Bid[5].Mask = 0;

                        if (tmp.BidCnt > 6)
                            tmp.Bid[6] = symBest.Bid6;
                        else
                            tmp.Bid[6].Prc = tmp.Bid[6].Sz = tmp.Bid[6].Mask = 0;

                        if (tmp.BidCnt > 7)
                            tmp.Bid[7] = symBest.Bid7;
                        else
                            tmp.Bid[7].Prc = tmp.Bid[7].Sz = tmp.Bid[7].Mask = 0;

                        if (tmp.BidCnt > 8)
                            tmp.Bid[8] = symBest.Bid8;
                        else
                            tmp.Bid[8].Prc = tmp.Bid[8].Sz = tmp.Bid[8].Mask = 0;

                        if (tmp.BidCnt > 9)
                            tmp.Bid[9] = symBest.Bid9;
                        else
                            tmp.Bid[9].Prc = tmp.Bid[9].Sz = tmp.Bid[9].Mask = 0;
                    }
                }
                else
                {
                    // With no regular bid data, the pre-open bids are used if they are present.
                    // Only five levels come from pre-open. Levels 5 to 9 are cleared.
                    if ((tmp.Mask & 0x1000) > 0)
                    {
                        IsPreOpen = true;

                        // The forwarded record gets mask bit 0x0100 even though its levels come
                        // from pre-open fields. Each copied level also gets bits 0x00010000 and
                        // 0x00020000 added to its own mask, and only levels below PreOpenBidCnt
                        // are touched.
                        tmp.Mask |= 0x0100;
                        tmp.BidCnt = symBest.PreOpenBidCnt;
                        if (tmp.BidCnt > 0)
                        {
                            tmp.Bid[0] = symBest.PreOpenBid0;
                            tmp.Bid[0].Mask |= 0x00010000;
                            tmp.Bid[0].Mask |= 0x00020000;
                        }
                        else
                            tmp.Bid[0].Prc = tmp.Bid[0].Sz = tmp.Bid[0].Mask = 0;

                        if (tmp.BidCnt > 1)
                        {
                            tmp.Bid[1] = symBest.PreOpenBid1;
                            tmp.Bid[1].Mask |= 0x00010000;
                            tmp.Bid[1].Mask |= 0x00020000;
                        }
                        else
                            tmp.Bid[1].Prc = tmp.Bid[1].Sz = tmp.Bid[1].Mask = 0;

                        if (tmp.BidCnt > 2)
                        {
                            tmp.Bid[2] = symBest.PreOpenBid2;
                            tmp.Bid[2].Mask |= 0x00010000;
                            tmp.Bid[2].Mask |= 0x00020000;
                        }
                        else
                            tmp.Bid[2].Prc = tmp.Bid[2].Sz = tmp.Bid[2].Mask = 0;

                        if (tmp.BidCnt > 3)
                        {
                            tmp.Bid[3] = symBest.PreOpenBid3;
                            tmp.Bid[3].Mask |= 0x00010000;
                            tmp.Bid[3].Mask |= 0x00020000;
                        }
                        else
                            tmp.Bid[3].Prc = tmp.Bid[3].Sz = tmp.Bid[3].Mask = 0;

                        if (tmp.BidCnt > 4)
                        {
                            tmp.Bid[4] = symBest.PreOpenBid4;
                            tmp.Bid[4].Mask |= 0x00010000;
                            tmp.Bid[4].Mask |= 0x00020000;
                        }
                        else
                            tmp.Bid[4].Prc = tmp.Bid[4].Sz = tmp.Bid[4].Mask = 0;

                        for (int i = 5; i < 10; i++)
                            tmp.Bid[i].Prc = tmp.Bid[i].Sz = tmp.Bid[i].Mask = 0;
                    }
                    else
                    {
                        tmp.BidCnt = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            tmp.Bid[i].Prc = tmp.Bid[i].Sz = tmp.Bid[i].Mask = 0;
                        }
                    }
                }

                // The forwarded count is always 10, whatever was received. Levels past the real
                // count were already zeroed above, so receivers see zero price and size there.
                tmp.BidCnt = 10; //mw_quote 的習慣是收到 mask!=3080, mask!=8 的封包一定要帶 5 檔, 否則 mw_quote 會不知如何處理, 亂跑
                //*Ask
                if ((tmp.Mask & 0x0200) > 0)
                {
                    // This mirrors the bid copy: AskCnt 2 copies Ask0 and Ask1 and zeroes levels 2
                    // to 9.
                    tmp.AskCnt = symBest.AskCnt;
                    if (tmp.AskCnt == 0)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            tmp.Ask[i].Prc = tmp.Ask[i].Sz = tmp.Ask[i].Mask = 0;
                        }
                    }
                    else
                    {
                        if (tmp.AskCnt > 0)
                            tmp.Ask[0] = symBest.Ask0;
                        else
                            tmp.Ask[0].Prc = tmp.Ask[0].Sz = tmp.Ask[0].Mask = 0;

                        if (tmp.AskCnt > 1)
                            tmp.Ask[1] = symBest.Ask1;
                        else
                            tmp.Ask[1].Prc = tmp.Ask[1].Sz = tmp.Ask[1].Mask = 0;

                        if (tmp.AskCnt > 2)
                            tmp.Ask[2] = symBest.Ask2;
                        else
                            tmp.Ask[2].Prc = tmp.Ask[2].Sz = tmp.Ask[2].Mask = 0;

                        if (tmp.AskCnt > 3)
                            tmp.Ask[3] = symBest.Ask3;
                        else
                            tmp.Ask[3].Prc = tmp.Ask[3].Sz = tmp.Ask[3].Mask = 0;

                        if (tmp.AskCnt > 4)
                            tmp.Ask[4] = symBest.Ask4;
                        else
                            tmp.Ask[4].Prc = tmp.Ask[4].Sz = tmp.Ask[4].Mask = 0;

                        if (tmp.AskCnt > 5)
                            tmp.Ask[5] = symBest.Ask5;
                        else
                            tmp.Ask[5].Prc = tmp.Ask[5].Sz = tmp.Ask[5].Mask = 0;

                        if (tmp.AskCnt > 6)
                            tmp.Ask[6] = symBest.Ask6;
                        else
                            tmp.Ask[6].Prc = tmp.Ask[6].Sz = tmp.Ask[6].Mask = 0;

                        if (tmp.AskCnt > 7)
                            tmp.Ask[7] = symBest.Ask7;
                        else
                            tmp.Ask[7].Prc = tmp.Ask[7].Sz = tmp.Ask[7].Mask = 0;

                        if (tmp.AskCnt > 8)
                            tmp.Ask[8] = symBest.Ask8;
                        else
                            tmp.Ask[8].Prc = tmp.Ask[8].Sz = tmp.Ask[8].Mask = 0;

                        if (tmp.AskCnt > 9)
                            tmp.Ask[9] = symBest.Ask9;
                        else
                            tmp.Ask[9].Prc = tmp.Ask[9].Sz = tmp.Ask[9].Mask = 0;
                    }
                }
                else
                {
                    // As on the bid side, the ask-side pre-open path sets the 0x0200 mask bit and
                    // the per-level mask bits, and clears levels 5 to 9.
                    if ((tmp.Mask & 0x2000) > 0)
                    {
                        IsPreOpen = true;
                        tmp.Mask |= 0x0200;
                        tmp.AskCnt = symBest.PreOpenAskCnt;
                        if (tmp.AskCnt > 0)
                            tmp.Ask[0] = symBest.PreOpenAsk0;
                        else
                            tmp.Ask[0].Prc = tmp.Ask[0].Sz = tmp.Ask[0].Mask = 0;

                        if (tmp.AskCnt > 1)
                            tmp.Ask[1] = symBest.PreOpenAsk1;
                        else
                            tmp.Ask[1].Prc = tmp.Ask[1].Sz = tmp.Ask[1].Mask = 0;

                        if (tmp.AskCnt > 2)
                            tmp.Ask[2] = symBest.PreOpenAsk2;
                        else
                            tmp.Ask[2].Prc = tmp.Ask[2].Sz = tmp.Ask[2].Mask = 0;

                        if (tmp.AskCnt > 3)
                            tmp.Ask[3] = symBest.PreOpenAsk3;
                        else
                            tmp.Ask[3].Prc = tmp.Ask[3].Sz = tmp.Ask[3].Mask = 0;

                        if (tmp.AskCnt > 4)
                            tmp.Ask[4] = symBest.PreOpenAsk4;
                        else
                            tmp.Ask[4].Prc = tmp.Ask[4].Sz = tmp.Ask[4].Mask = 0;

                        // On the ask side the per-level bits are added in a separate loop after
                        // the copy. The loop stops at the smaller of 5 and AskCnt, so with AskCnt
                        // 3 only levels 0 to 2 receive them.
                        for (int i = 0; i < 5 && i < tmp.AskCnt; i++)
                            tmp.Ask[i].Mask |= 0x00010000 | 0x00020000;
                        for (int i = 5; i < 10; i++)
                            tmp.Ask[i].Prc = tmp.Ask[i].Sz = tmp.Ask[i].Mask = 0;
                    }
                    else
                    {
                        tmp.AskCnt = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            tmp.Ask[i].Prc = tmp.Ask[i].Sz = tmp.Ask[i].Mask = 0;
                        }
                    }
                }

                tmp.AskCnt = 10; //mw_quote 的習慣是收到 mask!=3080, mask!=8 的封包一定要帶 5 檔, 否則 mw_quote 會不知如何處理, 亂跑

                // The source check is skipped for pre-open data. A symbol with no entry in the
                // Quote table is shown as usual. A symbol whose current source is not Yuanta is
                // skipped, and the rest of the batch is still read.
                if (!IsPreOpen)
                {
                    if (Global.UseQuoteBackup)
                    {
                        // Unlike ShowSymL1, this check reads Global.xx多報價整合.Quote directly without
                        // marshalling to the form thread, passes nothing by ref and does not
                        // update useYQ.
                        QuoteInfo curInfo;
                        if (Global.xx多報價整合.Quote.TryGetValue(tmp.Sym.Sym, out curInfo))
                        {
                            var isYuan = (curInfo.目前使用報價源 == xx報價源.Yuanta);
                            if (!isYuan)
                            {
                                // As in ShowSymL1, GetNext must run before continue or the loop
                                // would stay on the same record.
                                hResult = ClntLib.YesClntSymBestV2GetNext(ref symBest);
                                continue;
                            }
                        }
                    }
                }


                if (FormUI.IsHandleCreated)
                {
                    FormUI.Invoke(CallBackFunc, ConnId, (int)EPushServerType.PSTYesBest, tmp);
                }

                hResult = ClntLib.YesClntSymBestV2GetNext(ref symBest);
            }
        }

        /// <summary>
        /// Copies each time-and-sales record with its ten TS entries into an array-based
        /// YesClntSymTS, posts it to the form, and then stores the latest flagged sequence number
        /// for that symbol in DtTSLst. Here the after-hours mapping has no time window and applies
        /// whenever a mapping exists, and there is no quote-source check. All ten entries are
        /// copied whatever TSCnt says.
        /// </summary>
        void ShowSymTS(IntPtr msg, int msgLen)
        {
            int hResult;

            //逆時序
            tmpYesClntSymTS symTS = new tmpYesClntSymTS();
            YesClntSymTS tmp = new YesClntSymTS();
            tmp.TS = new YesClntTS[10];

            hResult = ClntLib.YesClntSymTSGetFirst(msg, msgLen, ref symTS);

            while (hResult > 0)
            {
                tmp.Sym = symTS.Sym;

                #region Is國內盤後盤
                if (Global.Is國內盤後盤)
                {
                    string transSym = "";
                    TMessagePacket.xx國內下午盤商品對映表.TryGetValue(tmp.Sym.Sym, out transSym);
                    if (transSym != null)
                    {
                        tmp.Sym.Sym = transSym;
                    }
                }
                #endregion

                tmp.Mask = symTS.Mask;
                tmp.PrcUnit = symTS.PrcUnit;

                tmp.Date = symTS.Date;

                tmp.RefPrc = symTS.RefPrc;
                tmp.TSCnt = symTS.TSCnt;
                tmp.TS[0] = symTS.TS0;
                tmp.TS[1] = symTS.TS1;
                tmp.TS[2] = symTS.TS2;
                tmp.TS[3] = symTS.TS3;
                tmp.TS[4] = symTS.TS4;
                tmp.TS[5] = symTS.TS5;
                tmp.TS[6] = symTS.TS6;
                tmp.TS[7] = symTS.TS7;
                tmp.TS[8] = symTS.TS8;
                tmp.TS[9] = symTS.TS9;

                // Invoke waits for the form, so the form callback sees DtTSLst as it was before
                // this record's SeqNo update below.
                if (FormUI.IsHandleCreated)
                {
                    FormUI.Invoke(CallBackFunc, ConnId, (int)EPushServerType.PSTYesTS, tmp);
                }

                //Update DtTSLst
                DataRow dr = DtTSLst.Rows.Find(tmp.Sym.Sym);
                // A symbol without a row is not added; only symbols that already have a row in
                // DtTSLst get SeqNo tracking.
                if (dr != null)
                {
                    // The scan runs from index 9 down and stores the SeqNo of the first entry that
                    // has bit 0x00020000, which is the highest-index flagged entry. If only
                    // entries 2 and 5 carry the bit, entry 5's SeqNo is stored. If no entry
                    // carries it, the row is left unchanged.
                    for (int i = (tmp.TS.Length - 1); i >= 0; i--)
                    {
                        if ((tmp.TS[i].Mask & 0x00020000) > 0)
                        {
                            dr["SeqNo"] = tmp.TS[i].SeqNo;
                            break;
                        }
                    }
                }

                hResult = ClntLib.YesClntSymTSGetNext(ref symTS);

            }
        }

        /// <summary>
        /// This is the handler passed to YesClntRun2, and it dispatches on cbType. Quote messages
        /// arrive under CbTypeAP2CHeartbeat and are told apart by YesClntMsgType. Status
        /// notifications use BeginInvoke, which returns without waiting for the form, while the
        /// Show methods use Invoke and wait.
        /// </summary>
        void Callback(int connId, int cbType, IntPtr cbData, int cbDataLen)
        {
            // C# 呼叫 C++ DLL
            // Threading 不會 Block 住，所以 Thrd 會自已跑掉

            // 程式關閉時收到 15,20, 但只收 20, 程式重開時則不會收到 15, 20

            if (IsToStop == 1)
                return;
            switch (cbType)
            {
                case ClntLib.CbTypeAP2CHeartbeat:
                    {
                        // Any message of this type clears the missed-heartbeat count, so
                        // CbTypeHeartbeatTimeout acts only after two timeouts with no message
                        // between them. The count is written only when an entry exists and is
                        // nonzero.
                        if (listNoHBeat[ConnId] != null && (int)listNoHBeat[ConnId] != 0)
                            listNoHBeat[ConnId] = 0;

                        int msgType = ClntLib.YesClntMsgType(cbData);

                        if (msgType == ClntLib.YesClntTestMsgType_Subj)
                        {
                            //
                            //This callback can tell you the callid
                            //if you call YesClntSubj before
                            //
                            if (FormUI.IsHandleCreated)
                            {
                                FormUI.BeginInvoke(CallBackFunc, ConnId, (int)EPushServerType.PSTCallID, ConnId);
                            }
                            //
                            // 每個位址重試三次，索引歸回該位址的起點
                            //
                            int idx = Global.clsPushServer.listConnectServer[ConnId] is PushServer.clsConnectServer ?
                                      ((PushServer.clsConnectServer)Global.clsPushServer.listConnectServer[ConnId]).IdxConn : 0;
                            // Integer division rounds the index down to a multiple of 3: 7 becomes
                            // 6 and 5 becomes 3. IdxConn / 3, the value timerReConnect_Tick
                            // compares with Addr.Length, is therefore the same before and after.
                            idx = (idx / 3) * 3; //Base index should be zero
                            ((PushServer.clsConnectServer)Global.clsPushServer.listConnectServer[ConnId]).IdxConn = idx;
                        }
                        else if (msgType == ClntLib.YesClntTestMsgType_Sym)
                        {
                            ShowSymL1(cbData, cbDataLen);
                        }
                        else if (msgType == ClntLib.YesClntTestMsgType_SymBest)
                        {
                            ShowSymBest(cbData, cbDataLen);

                        }
                        else if (msgType == ClntLib.YesClntTestMsgType_SymTS)
                        {
                            ShowSymTS(cbData, cbDataLen);
                        }
                        break;
                    }
                case ClntLib.CbTypeCmdDone:
                    {
                        // cbData is cast to int and passed as the second argument. In the login
                        // case below, the same delegate instead receives the constant CbTypeLogin
                        // in that position.
                        RegistCmdId = 0;

                        if (FormUI.IsHandleCreated)
                        {
                            Logger.TraceLog("clsMarket ClntLib.CbTypeCmdDone");
                            FormUI.BeginInvoke(CbTypeCmdDoneCallBack, ConnId, (int)cbData, null);
                        }
                        break;
                    }
                case ClntLib.CbTypeRun:
                    {
                        IsRun = 1;
                        break;
                    }
                case ClntLib.CbTypeLogin:
                    {
                        RegistCmdId = 0;
                        if (FormUI.IsHandleCreated)
                        {
                            Logger.TraceLog("clsMarket ClntLib.CbTypeLogin");
                            FormUI.BeginInvoke(CallBackFunc, ConnId, (int)EPushServerType.PSTLogin, ConnId);
                        }

                        // IsConned is cleared only in ThrdFunc. The first login of each run is
                        // reported through CbTypeCmdDoneCallBack with CbTypeLogin, and every later
                        // login in the same run calls ReRegFunc instead.
                        if (IsConned != 1)
                        {
                            IsConned = 1;
                            if (FormUI.IsHandleCreated)
                            {
                                FormUI.BeginInvoke(CbTypeCmdDoneCallBack, ConnId, (int)ClntLib.CbTypeLogin, null);
                            }
                        }
                        else
                        {
                            if (FormUI.IsHandleCreated)
                            {
                                FormUI.BeginInvoke(ReRegFunc, ConnId);
                            }
                        }
                        break;
                    }
                case ClntLib.CbTypeConnLost:
                    {
                        if (FormUI.IsHandleCreated)
                        {
                            FormUI.BeginInvoke(CallBackFunc, ConnId, (int)EPushServerType.PSTConnLost, ConnId);
                        }
                        // The timer is created once per instance and reused. With AutoReset false
                        // it fires once per Start, and each lost-connection event starts it again,
                        // so every loss leads to one attempt 3000 ms later.
                        IsRun = 0;
                        //這段一定是 Yuanta 前置站連線不到，因為 Ip 填錯
                        //再怎麼重開都沒用，所以 repeat 重連
                        if (this.timerReConnect == null)
                        {
                            this.timerReConnect = new System.Timers.Timer();
                            this.timerReConnect.AutoReset = false; //Tick 一次
                            this.timerReConnect.Interval = 3000; //以毫秒為單位
                            this.timerReConnect.Elapsed += new System.Timers.ElapsedEventHandler(this.timerReConnect_Tick);
                        }
                        timerReConnect.Start();
                        break;
                    }
                case ClntLib.CbTypeHeartbeatTimeout:
                    {
                        // The non-generic SortedList indexer returns null for a missing key, so
                        // the first timeout adds a count of 1. The second consecutive timeout
                        // brings it to 2, which notifies the form and calls DisConnFunc. The count
                        // is not reset here, so a third timeout in a row (3) fires both again.
                        if (listNoHBeat[ConnId] == null)
                            listNoHBeat.Add(ConnId, 1);
                        else
                            listNoHBeat[ConnId] = (int)listNoHBeat[ConnId] + 1;

                        if ((int)listNoHBeat[ConnId] >= 2)
                        {
                            if (FormUI.IsHandleCreated)
                            {
                                FormUI.BeginInvoke(CallBackFunc, ConnId, (int)EPushServerType.PSTHeartbeatTimeout, ConnId);
                            }
                            // IsRun is cleared whether or not the form handle exists, even though
                            // the two notifications are skipped without one.
                            IsRun = 0;
                            if (FormUI.IsHandleCreated)
                            {
                                FormUI.BeginInvoke(DisConnFunc, ConnId);
                            }
                        }
                        break;
                    }
                // These event types reach the default branch and are ignored.
                case ClntLib.CbTypeLoginFailed:
                case ClntLib.CbTypeCmdFail:
                case ClntLib.CbTypeCmdSend:
                case ClntLib.CbTypeCmdRecv:
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// The timer sets no SynchronizingObject, so System.Timers.Timer raises Elapsed on a
        /// thread-pool thread; IdxConn is changed there, and only the ConnFunc call is marshalled
        /// to the form. IdxConn is incremented and reset to 0 once IdxConn / 3 reaches Addr.Length.
        /// With two addresses, 5 becomes 6, 6 / 3 = 2 ≥ 2, so it becomes 0. Without a form handle
        /// nothing happens and no further tick is scheduled.
        /// </summary>
        void timerReConnect_Tick(object sender, ElapsedEventArgs e)
        {
            if (FormUI.IsHandleCreated)
            {
                //
                //Repeat Connect Until Connected
                //
                ((PushServer.clsConnectServer)Global.clsPushServer.listConnectServer[ConnId]).IdxConn++;
                if (((PushServer.clsConnectServer)
                     Global.clsPushServer.listConnectServer[ConnId]).IdxConn / 3 >=
                     ((PushServer.clsConnectServer)
                     Global.clsPushServer.listConnectServer[ConnId]).Addr.Length)
                {
                    ((PushServer.clsConnectServer)
                    Global.clsPushServer.listConnectServer[ConnId]).IdxConn = 0;
                }
                FormUI.BeginInvoke(ConnFunc, ConnId);
            }
        }


        /// <summary>
        /// Clears IsConned and IsToStop, then calls YesClntRun2 with Callback wrapped in a
        /// delegate, using the proxy and header settings from Global. IsRun is cleared once that
        /// call returns, and Callback sets it to 1 on CbTypeRun. Clearing IsConned here means the
        /// first login of each run is reported through the cmd-done delegate rather than ReRegFunc.
        /// </summary>
        public void ThrdFunc()
        {
            IsConned = 0;
            IsToStop = 0;

            YesClntCallBackFunc localClntCallBackFunc = new YesClntCallBackFunc(this.Callback);
            ClntLib.YesClntRun2(ConnId, Global.MarketUseHttpHead, Global.MarketProxyIP, Global.MarketProxyPort, localClntCallBackFunc);

            IsRun = 0;
        }
    }
}
