/*
 * Feeds quotes from a native multicast client library into the program's quote objects and pushes
 * the results to the main form. The constructor initialises the library and, on a background
 * thread, starts it with SymCbfnIn as the tick callback. Mcast註冊報價 then prepares one QuoteInfo per
 * symbol, stores it in L1Array under a new integer hint, records a high/low pair in symbolHL and
 * passes the hint to McastClnt_SetAppHint; callbacks read pSym.AppHint as the index back into
 * L1Array. Each callback copies the fields flagged in the tick's masks into q.L1 and the
 * best-order book q.L2, keeps high and low current, and raises L1Even and L2Even through
 * Global.frmMain. SymCbfnEx is a ten-level form of the same decoding, and CloseMcastClnt sets
 * every registered symbol's hint back to zero.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;



namespace BRIVATIX
{
    /// <summary>
    /// Registration and the callbacks share three pieces of state: count hands out hints, L1Array
    /// maps a hint to its QuoteInfo, and symbolHL marks which symbols are registered and holds
    /// their starting high and low. Mcast註冊報價 fills all three before the hint reaches the library,
    /// so a callback carrying that hint finds its entry.
    /// </summary>
    public class McastClntController
    {
        /// <summary>
        /// Last hint given out. It is pre-incremented in Mcast註冊報價, so the first symbol gets 1 and
        /// slot 0 of L1Array is never filled.
        /// </summary>
        int count;
        /// <summary>
        /// High and low price of a symbol as decimal values read from the current display at
        /// registration. The callbacks scale them by the price unit code once, to seed q.L1.HighPrc
        /// and q.L1.LowPrc while those still hold their int.MinValue and int.MaxValue markers. The
        /// field initialisers are overwritten by the only constructor.
        /// </summary>
        private class HL
        {
            public double H = double.MinValue;
            public double L = double.MaxValue;

            public HL(double h, double l)
            {
                this.H = h;
                this.L = l;
            }
        }

        /// <summary>
        /// Raised with q.L1 through Global.frmMain.Invoke or BeginInvoke whenever a callback leaves
        /// a nonzero L1 mask; the constructor attaches ThreadCallBack.PushServerQuote.
        /// </summary>
        public event L1Change L1Even;
        /// <summary>
        /// Plain delegate field rather than an event; the constructor adds
        /// ThreadCallBack.PushServerBestOrder and the callbacks pass it q.L2.
        /// </summary>
        private L2Change L2Even;

        /// <summary>
        /// Symbols still waiting for registration. Mcast註冊報價 removes a symbol only at its very end,
        /// so every early return and any exception leave the symbol in the list.
        /// </summary>
        public List<string> MC註冊 = new List<string>();
        /// <summary>
        /// Maps a hint to its QuoteInfo. Hints start at 1, so a callback with hint 0 reads null,
        /// and with 1024 slots the highest hint that fits is 1023.
        /// </summary>
        private QuoteInfo[] L1Array = new QuoteInfo[1024];
        public List<string> L1OpenList = new List<string>();

        /// <summary>
        /// Its key set is the record of registered symbols: Mcast註冊報價 refuses a symbol already
        /// present, the callbacks only track high and low for symbols found here, and
        /// CloseMcastClnt walks the keys. Nothing in this class removes entries.
        /// </summary>
        private Dictionary<string, HL> symbolHL = new Dictionary<string, HL>();

        /// <summary>
        /// Runs the library start-up so the constructor returns without waiting on McastClnt_Start.
        /// </summary>
        Thread ThreadMcastIn;
        /// <summary>The callback and the tick buffer handed to McastClnt_Start, kept for the receiver's life.</summary>
        McastClnt.McastClnt_Cbfn cbfnIn;
        IntPtr symIn;
        Thread ThreadMcastEx;

        /// <summary>
        /// Switches the quote integration to multicast, wires both events to ThreadCallBack, picks
        /// the multicast address and starts the library. Failures inside the two try blocks are
        /// only logged, not rethrown.
        /// </summary>
        public McastClntController()
        {

            // With this flag set, SymCbfnIn hands every level-one update to mm使用目前報價源 before
            // raising L1Even, and drops the update when that call returns false.
            Global.UseQuoteBackup = true;
            Global.xx多報價整合.IsUseMcast = true;
            // Attached before the library is started, so the first callback already has listeners.
            L1Even += ThreadCallBack.PushServerQuote;
            L2Even += ThreadCallBack.PushServerBestOrder;

            // The per-trader setting wins; an empty result falls back to Global.InternetIp, and
            // the chosen value is logged and later handed to McastClnt_Start.
            string McastIP = ByServer.Get("Mcast", Global.Trader.Key);
            if (McastIP == "")
                McastIP = Global.InternetIp;
            Logger.TraceLogFlush("McastIP " + McastIP);
            try
            {
                // Init runs on the constructing thread and finishes before the worker thread that
                // calls McastClnt_Start is created; if it throws, that thread is never started.
                McastClnt.McastClnt_Init();


                // Any exception from McastClnt_Start is logged with a timestamp by this thread's
                // own catch and ends the thread; it never reaches the outer catch.
                ThreadMcastIn = new Thread(() =>
                {
                    try
                    {
                        cbfnIn = new McastClnt.McastClnt_Cbfn(SymCbfnIn);
                        McastClntSym sym = default(McastClntSym);
                        // Only SymCbfnIn, the five-level handler, is registered here. The library
                        // keeps calling it and writing ticks into symIn after Start returns, so
                        // both are held in fields, and symIn is unmanaged memory that never moves.
                        symIn = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(McastClntSym)));
                        // Copies a default McastClntSym, with all fields zero, into the new
                        // buffer; false is passed because freshly allocated memory holds no
                        // earlier structure whose contents would need releasing.
                        Marshal.StructureToPtr(sym, symIn, false);
                        // Passes the server address from the ServerIP entry of the Mcast settings
                        // and the McastIP chosen above, together with the callback and buffer kept
                        // in fields.
                        McastClnt.McastClnt_Start(0, ByServer.Get("Mcast", "ServerIP"), McastIP, cbfnIn, symIn, 1);   //register mcast class     
                    }
                    catch (Exception ex)
                    {

                        Logger.TraceLogFlush(DateTime.Now.ToString("HH:mm:ss.fff ") + "Mcast_Start" + ex.ToString());
                    }
                });
                // A background thread does not keep the process alive at exit; the name shows up
                // in debuggers and the raised priority favours it over normal threads.
                ThreadMcastIn.IsBackground = true;
                ThreadMcastIn.Name = "Mcast";
                ThreadMcastIn.Priority = ThreadPriority.AboveNormal;
                ThreadMcastIn.Start();

            }
            catch (Exception ex)
            {
                // Reached only by failures of McastClnt_Init or of creating and starting the
                // thread; failures of McastClnt_Start are logged inside the thread.
                Logger.TraceLogFlush(DateTime.Now.ToString("HH:mm:ss.fff ") + "Mcast" + ex.ToString());
            }

        }
        /// <summary>
        /// Sets the hint of every registered symbol back to 0. Slot 0 of L1Array is never filled,
        /// so if a later callback carries that hint, SymCbfnIn reads a null QuoteInfo and its catch
        /// ends the call with no update. symbolHL keeps its keys, so calling Mcast註冊報價 again for
        /// one of these symbols stops at its duplicate check.
        /// </summary>
        public void CloseMcastClnt()
        {
            foreach (string symbol in this.symbolHL.Keys)
            {
                McastClnt.McastClnt_SetAppHint(symbol, new IntPtr(0));
            }
        }

        /// <summary>
        /// Prepares the QuoteInfo of item.Sym.Sym for multicast updates and binds it to a new hint.
        /// The steps run in a fixed order: price unit first, then two gates that can stop
        /// registration, then the seeds for open, reference, high and low, and last the hint, so a
        /// callback can only reach the quote once all of it is in place. Every exception is logged
        /// and swallowed.
        /// </summary>
        public void Mcast註冊報價(YesClntSymL1 item)
        {
            try
            {
                // A symbol without a QuoteInfo is not registered and stays in MC註冊.
                QuoteInfo q = Global.xx多報價整合.Quote[item.Sym.Sym];
                if (q == null)
                {
                    return;
                }

                // Read before anything below changes q.L1, so an open price that is already set is
                // never overwritten with the display value.
                bool openSeeded = q.L1.OpenPrc != 0;

                Logger.TraceLog("Mcast註冊報價", item.Sym.Sym, item.RefPrc, item.PrcUnit, item.Mask);
                // Turns the price unit code into the multiplier between displayed and integer
                // prices: codes 1 and 10 give 1, and each step from 11 to 15 adds a factor of ten,
                // so 13 gives 1000. Any other code, 0 included, leaves q.PrcUnit unchanged.
                switch (item.PrcUnit)
                {
                    case 1:
                    case 10:
                        q.PrcUnit = 1;
                        break;
                    case 11:
                        q.PrcUnit = 10;
                        break;
                    case 12:
                        q.PrcUnit = 100;
                        break;
                    case 13:
                        q.PrcUnit = 1000;
                        break;
                    case 14:
                        q.PrcUnit = 10000;
                        break;
                    case 15:
                        q.PrcUnit = 100000;
                        break;
                }

                //小數位數
                if (item.PrcUnit != 0)
                {
                    // The raw code, not the multiplier, is kept in L1 and L2; the callbacks'
                    // high/low seeding switches on this code. A code of 0 keeps the previous
                    // codes.
                    q.L1.PrcUnit = item.PrcUnit;
                    q.L2.PrcUnit = (char)item.PrcUnit;
                }

                // Registration waits until the display shows both an open price and a first bid;
                // while either is still 0 the method returns, the symbol stays in MC註冊 and no hint
                // is assigned.
                if (lib.ConvertSafe<double>(lib.GetQuotePrice("開盤價", item.Sym.Sym)) == 0
                    || lib.ConvertSafe<double>(lib.GetQuotePrice("買1", item.Sym.Sym)) == 0)
                {
                    return;
                }

                // Guards against a second hint for the same symbol; without it the symbolHL.Add
                // below would throw ArgumentException for the duplicate key.
                if (symbolHL.ContainsKey(item.Sym.Sym))
                {
                    return;
                }



                // Cleared so the open and reference flags set next are the only bits this step
                // leaves in the L1 mask.
                q.L1.Mask = 0;
                if (!openSeeded)
                {
                    q.L1.Mask |= YesClntSymMask.OpenPrc;
                    // The display price is scaled by the multiplier and rounded to an integer:
                    // 52.3 with code 11 gives multiplier 10 and an OpenPrc of 523. Convert.ToInt32
                    // throws on a product beyond the int range, which the catch logs.
                    q.L1.OpenPrc = Convert.ToInt32(lib.ConvertSafe<double>(lib.GetQuotePrice("開盤價", item.Sym.Sym)) * q.PrcUnit);

                    q.L1.Mask |= YesClntSymMask.RefPrc;
                    q.L1.RefPrc = Convert.ToInt32(lib.ConvertSafe<double>(lib.GetQuotePrice("參考價", item.Sym.Sym)) * q.PrcUnit);
                }

                q.L2.Mask = 0;
                // The book starts with five levels on each side and an empty L2 mask; the
                // callbacks only ever OR bits into that mask, so this is the one place in the
                // class where it is cleared.
                q.L2.BidCnt = 5;
                q.L2.AskCnt = 5;

                // Stored as decimals; the callbacks scale them by the unit code when they first
                // seed q.L1.HighPrc and q.L1.LowPrc. The entry is added before the hint is
                // assigned.
                symbolHL.Add(item.Sym.Sym, new HL(lib.ConvertSafe<double>(lib.GetQuotePrice("最高價", item.Sym.Sym)), lib.ConvertSafe<double>(lib.GetQuotePrice("最低價", item.Sym.Sym))));

                // The new hint is count after incrementing: with two symbols already registered
                // count is 2, so this symbol gets 3 and its quote goes into L1Array[3].
                int tempHint = ++count;
                L1Array[tempHint] = q;
                // The slot is filled before the library receives the hint, so the first callback
                // carrying it already finds this QuoteInfo.
                McastClnt.McastClnt_SetAppHint(item.Sym.Sym, new IntPtr(tempHint));
                Logger.WriteDebug("MC Reg " + item.Sym.Sym + " " + tempHint);

                // Only a completed registration leaves the pending list.
                MC註冊.Remove(item.Sym.Sym);
            }
            catch (Exception ex)
            {
                Logger.TraceLogFlush(ex.ToString());
            }
        }

        public void UnregistrySymbol(string Symbol)
        {
        }
        /// <summary>
        /// Five-level tick handler. It finds the QuoteInfo through pSym.AppHint, rebuilds q.L1's
        /// change mask from the fields flagged in this tick, fills a fresh five-level book in q.L2,
        /// and raises L2Even and then L1Even through Global.frmMain.Invoke. Any exception,
        /// including a hint with no QuoteInfo behind it, is swallowed and the tick is dropped.
        /// </summary>
        private void SymCbfnIn(int appId, ref McastClntSym pSym)
        {
            try
            {
                // pSym.AppHint is the value given to McastClnt_SetAppHint in Mcast註冊報價; IsStart
                // and the arrival time are set for every tick, before any type check.
                QuoteInfo q = L1Array[(int)pSym.AppHint];
                q.IsStart = true;
                q.最後報價時間 = DateTime.Now;



                // Types 1 and 2 share the decoding below; 4, 8, 16 and any other type only refresh
                // IsStart and the arrival time.
                switch (pSym.Type)
                {
                    case 1:             //最早Qry回來 商品訊息
                    case 2:             //價量資訊

                        // The mask starts empty on each tick, so L1Even listeners see only what
                        // this tick set or changed.
                        q.L1.Mask = 0;
                        // The decimal exponent becomes a price unit code of 10 minus Exp: Exp -2
                        // gives code 12, which the rest of the class reads as a multiplier of 100,
                        // so an integer price of 5230 matches a displayed 52.30. Exponents outside
                        // 0 to -5 leave the codes unchanged.
                        switch (pSym.Exp)
                        {
                            case 0:
                                q.L1.Mask |= YesClntSymMask.PrcUnit;
                                q.L1.PrcUnit = 10;
                                q.L2.Mask |= YesClntSymBestMask.PrcUnit;
                                q.L2.PrcUnit = (char)10;
                                break;
                            case -1:
                                q.L1.Mask |= YesClntSymMask.PrcUnit;
                                q.L1.PrcUnit = 11;
                                q.L2.Mask |= YesClntSymBestMask.PrcUnit;
                                q.L2.PrcUnit = (char)11;
                                break;
                            case -2:
                                q.L1.Mask |= YesClntSymMask.PrcUnit;
                                q.L1.PrcUnit = 12;
                                q.L2.Mask |= YesClntSymBestMask.PrcUnit;
                                q.L2.PrcUnit = (char)12;
                                break;
                            case -3:
                                q.L1.Mask |= YesClntSymMask.PrcUnit;
                                q.L1.PrcUnit = 13;
                                q.L2.Mask |= YesClntSymBestMask.PrcUnit;
                                q.L2.PrcUnit = (char)13;
                                break;
                            case -4:
                                q.L1.Mask |= YesClntSymMask.PrcUnit;
                                q.L1.PrcUnit = 14;
                                q.L2.Mask |= YesClntSymBestMask.PrcUnit;
                                q.L2.PrcUnit = (char)14;
                                break;
                            case -5:
                                q.L1.Mask |= YesClntSymMask.PrcUnit;
                                q.L1.PrcUnit = 15;
                                q.L2.Mask |= YesClntSymBestMask.PrcUnit;
                                q.L2.PrcUnit = (char)15;
                                break;
                        }

                        if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_TIME_PRC) > 0)
                        {
                            q.L1.Mask |= YesClntSymMask.Time;
                            // RealTime is split as a count of seconds into two-digit hours,
                            // minutes and seconds: 34200 gives 9, 30 and 0, so Time becomes
                            // 093000.
                            q.L1.Time = (pSym.RealTime / 3600).ToString("00") + (pSym.RealTime % 3600 / 60).ToString("00") + (pSym.RealTime % 60).ToString("00");
                        }


                        // Ref, RisePrice1 and FallPrice1 are copied and flagged only when they
                        // differ from the stored value, so a repeated static record adds no bits
                        // to the mask.
                        if (pSym.Type == (uint)McastClntSymMsk.SYM_MSK_REALTYPE_STATIC)
                        {
                            if ((pSym.MaskRef & (uint)McastClntSymMsk.SYM_MSK_REF_PRC) > 0)
                            {
                                if (q.L1.RefPrc != pSym.Ref)
                                {
                                    q.L1.Mask |= YesClntSymMask.RefPrc;
                                    q.L1.RefPrc = pSym.Ref;
                                }
                            }
                            if ((pSym.MaskRef & (uint)McastClntSymMsk.SYM_MSK_REF_RISE1) > 0)
                            {
                                if (q.L1.TopPrc != pSym.RisePrice1)
                                {
                                    q.L1.Mask |= YesClntSymMask.TopPrc;
                                    q.L1.TopPrc = pSym.RisePrice1;
                                }
                            }
                            if ((pSym.MaskRef & (uint)McastClntSymMsk.SYM_MSK_REF_FALL1) > 0)
                            {
                                if (q.L1.BtmPrc != pSym.FallPrice1)
                                {
                                    q.L1.Mask |= YesClntSymMask.BtmPrc;
                                    q.L1.BtmPrc = pSym.FallPrice1;
                                }
                            }

                        }
                        else if (pSym.Type == 2)
                        {
                            // New arrays on every tick, so no level from an earlier tick is
                            // carried over; a level this tick does not set keeps its default
                            // value.
                            q.L2.Bid = new YesClntBest[5];
                            q.L2.Ask = new YesClntBest[5];
                            // Each level is copied field by field, price and size each gated by
                            // their own tick mask bit, so a level can carry a new size without a
                            // new price.
                            if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_BID) > 0)
                            {
                                q.L2.Mask |= YesClntSymBestMask.BidCnt;
                                q.L2.BidCnt = pSym.BidCnt;

                                // Level 0 also feeds the level-one best bid, so L1Even listeners
                                // get it without reading the book.
                                if ((pSym.BidTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.BidPrc;
                                    q.L1.BidPrc = pSym.BidTick[0].Price;

                                    q.L2.Bid[0].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[0].Prc = pSym.BidTick[0].Price;

                                }
                                if ((pSym.BidTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.BidSz;
                                    q.L1.BidSz = pSym.BidTick[0].Size;

                                    q.L2.Bid[0].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[0].Sz = pSym.BidTick[0].Size;

                                }

                                // Levels 1 to 4 go only into the book.
                                if ((pSym.BidTick[1].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[1].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[1].Prc = pSym.BidTick[1].Price;
                                }
                                if ((pSym.BidTick[1].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[1].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[1].Sz = pSym.BidTick[1].Size;
                                }

                                if ((pSym.BidTick[2].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[2].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[2].Prc = pSym.BidTick[2].Price;
                                }
                                if ((pSym.BidTick[2].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[2].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[2].Sz = pSym.BidTick[2].Size;
                                }

                                if ((pSym.BidTick[3].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[3].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[3].Prc = pSym.BidTick[3].Price;
                                }
                                if ((pSym.BidTick[3].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[3].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[3].Sz = pSym.BidTick[3].Size;
                                }

                                if ((pSym.BidTick[4].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[4].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[4].Prc = pSym.BidTick[4].Price;
                                }
                                if ((pSym.BidTick[4].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[4].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[4].Sz = pSym.BidTick[4].Size;
                                }
                            }

                            // Mirrors the bid side, with level 0 also feeding q.L1.AskPrc and
                            // AskSz.
                            if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_ASK) > 0)
                            {
                                q.L2.Mask |= YesClntSymBestMask.AskCnt;
                                q.L2.AskCnt = pSym.AskCnt;

                                if ((pSym.AskTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.AskPrc;
                                    q.L1.AskPrc = pSym.AskTick[0].Price;

                                    q.L2.Ask[0].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[0].Prc = pSym.AskTick[0].Price;
                                }
                                if ((pSym.AskTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.AskSz;
                                    q.L1.AskSz = pSym.AskTick[0].Size;

                                    q.L2.Ask[0].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[0].Sz = pSym.AskTick[0].Size;

                                }

                                if ((pSym.AskTick[1].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[1].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[1].Prc = pSym.AskTick[1].Price;
                                }
                                if ((pSym.AskTick[1].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[1].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[1].Sz = pSym.AskTick[1].Size;
                                }

                                if ((pSym.AskTick[2].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[2].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[2].Prc = pSym.AskTick[2].Price;
                                }
                                if ((pSym.AskTick[2].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[2].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[2].Sz = pSym.AskTick[2].Size;
                                }

                                if ((pSym.AskTick[3].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[3].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[3].Prc = pSym.AskTick[3].Price;
                                }
                                if ((pSym.AskTick[3].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[3].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[3].Sz = pSym.AskTick[3].Size;
                                }

                                if ((pSym.AskTick[4].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[4].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[4].Prc = pSym.AskTick[4].Price;
                                }
                                if ((pSym.AskTick[4].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[4].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[4].Sz = pSym.AskTick[4].Size;
                                }
                            }
                            // q.L2.Mask is never cleared here, so once a tick has set BidCnt or
                            // AskCnt this test stays true; the book is raised only when this
                            // tick's fresh arrays carry a nonzero best ask or best bid price,
                            // which leaves out ticks that brought no book prices.
                            if (q.L2.Mask != 0)
                            {
                                if (q.L2.Ask[0].Prc != 0 || q.L2.Bid[0].Prc != 0)
                                {
                                    Global.frmMain.Invoke(L2Even, new object[] { q.L2 });
                                }
                            }

                            // Trade data updates the last price, the high/low pair and the size of
                            // this batch.
                            if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_TRD) > 0)
                            {
                                // The last of the TrdCnt trade entries supplies the price, so a
                                // tick carrying several trades reports that final entry as Prc.
                                if ((pSym.TrdTick[pSym.TrdCnt - 1].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.Prc;
                                    q.L1.Prc = pSym.TrdTick[pSym.TrdCnt - 1].Price;

                                    if (symbolHL.ContainsKey(q.L1.Sym.Sym))
                                    {
                                        // int.MinValue in HighPrc and int.MaxValue in LowPrc are
                                        // treated as not yet seeded; the first priced trade fills
                                        // them from symbolHL, scaled by the price unit code. A
                                        // code outside 1 and 10 to 15 leaves the marker in place,
                                        // and then any trade price replaces it below.
                                        if (q.L1.HighPrc == int.MinValue)
                                        {
                                            switch (q.L1.PrcUnit)
                                            {
                                                case 1:
                                                case 10:
                                                    // An H of 53.5 with code 11 gives 535 and with code
                                                    // 12 gives 5350; a product beyond the int range
                                                    // makes Convert.ToInt32 throw and the tick is
                                                    // dropped.
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 1);
                                                    break;
                                                case 11:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 10);
                                                    break;
                                                case 12:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 100);
                                                    break;
                                                case 13:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 1000);
                                                    break;
                                                case 14:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 10000);
                                                    break;
                                                case 15:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 100000);
                                                    break;
                                            }
                                        }
                                        if (q.L1.LowPrc == int.MaxValue)
                                        {
                                            switch (q.L1.PrcUnit)
                                            {
                                                case 1:
                                                case 10:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 1);
                                                    break;
                                                case 11:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 10);
                                                    break;
                                                case 12:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 100);
                                                    break;
                                                case 13:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 1000);
                                                    break;
                                                case 14:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 10000);
                                                    break;
                                                case 15:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 100000);
                                                    break;
                                            }
                                        }

                                        // A trade above the high or below the low moves it and
                                        // flags the change; the seed itself is not flagged, so
                                        // listeners only hear of a high or low that this tick
                                        // moved.
                                        if (q.L1.Prc > q.L1.HighPrc)
                                        {
                                            q.L1.Mask |= YesClntSymMask.HighPrc;
                                            q.L1.HighPrc = q.L1.Prc;
                                        }
                                        if (q.L1.Prc < q.L1.LowPrc)
                                        {
                                            q.L1.Mask |= YesClntSymMask.LowPrc;
                                            q.L1.LowPrc = q.L1.Prc;
                                        }
                                    }
                                }

                                // Size is the sum over every trade entry in the batch, computed
                                // only when the last entry carries a price: sizes 3, 2 and 5 give
                                // an Sz of 10.
                                if ((pSym.TrdTick[pSym.TrdCnt - 1].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L1.Sz = 0;
                                    q.L1.Mask |= YesClntSymMask.Sz;
                                    for (int i = 0; i < pSym.TrdCnt; i++)
                                    {
                                        q.L1.Sz += pSym.TrdTick[i].Size;
                                    }
                                }
                            }
                            // Volume is copied as sent, then compared with the total kept in q.總量.
                            if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_VOL) > 0)
                            {
                                q.L1.Mask |= YesClntSymMask.Vol;
                                q.L1.Vol = pSym.Vol;

                                if (q.L1.Vol != 0)
                                {
                                    // A nonzero volume that does not exceed the stored total ends
                                    // the callback before L1Even is raised; with 總量 at 1200, a Vol
                                    // of 1200 is dropped while 1250 is stored and raised. The book
                                    // was already raised above, so only the level-one update is
                                    // lost. A volume of 0 skips the check.
                                    if (q.L1.Vol <= q.總量)
                                    {
                                        return;
                                    }
                                    q.總量 = q.L1.Vol;
                                }
                            }
                        }
                        // A false result from mm使用目前報價源 ends the callback without raising L1Even;
                        // q.L1 is passed by ref, so that call can also change it first.
                        if (Global.UseQuoteBackup)
                        {
                            if (!Global.xx多報價整合.mm使用目前報價源(xx報價源.Mcast, ref q.L1, false))
                            {
                                return;
                            }
                        }

                        // Raised only when some field was flagged in this tick.
                        if (q.L1.Mask != 0)
                        {
                            Global.frmMain.Invoke(L1Even, new object[] { q.L1 });
                        }

                        break;
                    // These types are received but produce no update.
                    case 4:             //國際指數
                        break;
                    case 8:             //匯率
                        break;
                    case 16:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handler with the same signature as SymCbfnIn that decodes ten book levels instead of
        /// five. Its rules differ: it marks Mcast as the quote source in use, maps no exponent to a
        /// price unit code, takes price and size from the first trade entry only, stores every
        /// volume without comparing it, skips the mm使用目前報價源 check, and raises both events through
        /// BeginInvoke.
        /// </summary>
        private void SymCbfnEx(int appId, ref McastClntSym pSym)
        {
            try
            {
                // Same hint lookup as SymCbfnIn; a hint with no QuoteInfo makes the next line
                // throw and the catch drops the tick.
                int index = (int)(int)pSym.AppHint;
                QuoteInfo q = L1Array[index];
                q.IsStart = true;
                q.最後報價時間 = DateTime.Now;
                // Switches the quote's source to Mcast on the first tick that finds another source
                // and logs the change once; later ticks find it already set.
                if (q.目前使用報價源 != xx報價源.Mcast)
                {
                    q.目前使用報價源 = xx報價源.Mcast;
                    Logger.TraceLog(q.商品代碼 + " 使用報價 " + q.目前使用報價源.ToString());
                }
                switch (pSym.Type)
                {
                    case 1:             //最早Qry回來 商品訊息
                    case 2:             //價量資訊

                        // Unlike SymCbfnIn, the price unit codes set at registration are kept,
                        // since this handler reads no exponent.
                        q.L1.Mask = 0;

                        if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_TIME_PRC) > 0)
                        {
                            q.L1.Mask |= YesClntSymMask.Time;
                            q.L1.Time = (pSym.RealTime / 3600).ToString("00") + (pSym.RealTime % 3600 / 60).ToString("00") + (pSym.RealTime % 60).ToString("00");
                        }

                        if (pSym.Type == (uint)McastClntSymMsk.SYM_MSK_REALTYPE_STATIC)
                        {
                            if ((pSym.MaskRef & (uint)McastClntSymMsk.SYM_MSK_REF_PRC) > 0)
                            {
                                if (q.L1.RefPrc != pSym.Ref)
                                {
                                    q.L1.Mask |= YesClntSymMask.RefPrc;
                                    q.L1.RefPrc = pSym.Ref;
                                }
                            }
                            if ((pSym.MaskRef & (uint)McastClntSymMsk.SYM_MSK_REF_RISE1) > 0)
                            {
                                if (q.L1.TopPrc != pSym.RisePrice1)
                                {
                                    q.L1.Mask |= YesClntSymMask.TopPrc;
                                    q.L1.TopPrc = pSym.RisePrice1;
                                }
                            }
                            if ((pSym.MaskRef & (uint)McastClntSymMsk.SYM_MSK_REF_FALL1) > 0)
                            {
                                if (q.L1.BtmPrc != pSym.FallPrice1)
                                {
                                    q.L1.Mask |= YesClntSymMask.BtmPrc;
                                    q.L1.BtmPrc = pSym.FallPrice1;
                                }
                            }

                        }
                        else if (pSym.Type == 2)
                        {
                            // Ten fresh levels per side; levels 0 to 9 of BidTick and AskTick are
                            // copied under the same per-field mask rules as in SymCbfnIn, and
                            // level 0 again feeds the level-one bid and ask.
                            q.L2.Bid = new YesClntBest[10];
                            q.L2.Ask = new YesClntBest[10];
                            if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_BID) > 0)
                            {
                                q.L2.Mask |= YesClntSymBestMask.BidCnt;
                                q.L2.BidCnt = pSym.BidCnt;

                                if ((pSym.BidTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.BidPrc;
                                    q.L1.BidPrc = pSym.BidTick[0].Price;

                                    q.L2.Bid[0].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[0].Prc = pSym.BidTick[0].Price;

                                }
                                if ((pSym.BidTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.BidSz;
                                    q.L1.BidSz = pSym.BidTick[0].Size;

                                    q.L2.Bid[0].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[0].Sz = pSym.BidTick[0].Size;

                                }

                                if ((pSym.BidTick[1].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[1].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[1].Prc = pSym.BidTick[1].Price;
                                }
                                if ((pSym.BidTick[1].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[1].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[1].Sz = pSym.BidTick[1].Size;
                                }

                                if ((pSym.BidTick[2].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[2].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[2].Prc = pSym.BidTick[2].Price;
                                }
                                if ((pSym.BidTick[2].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[2].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[2].Sz = pSym.BidTick[2].Size;
                                }

                                if ((pSym.BidTick[3].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[3].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[3].Prc = pSym.BidTick[3].Price;
                                }
                                if ((pSym.BidTick[3].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[3].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[3].Sz = pSym.BidTick[3].Size;
                                }

                                if ((pSym.BidTick[4].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[4].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[4].Prc = pSym.BidTick[4].Price;
                                }
                                if ((pSym.BidTick[4].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[4].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[4].Sz = pSym.BidTick[4].Size;
                                }

                                if ((pSym.BidTick[5].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[5].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[5].Prc = pSym.BidTick[5].Price;
                                }
                                if ((pSym.BidTick[5].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[5].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[5].Sz = pSym.BidTick[5].Size;
                                }

                                if ((pSym.BidTick[6].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[6].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[6].Prc = pSym.BidTick[6].Price;
                                }
                                if ((pSym.BidTick[6].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[6].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[6].Sz = pSym.BidTick[6].Size;
                                }

                                if ((pSym.BidTick[7].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[7].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[7].Prc = pSym.BidTick[7].Price;
                                }
                                if ((pSym.BidTick[7].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[7].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[7].Sz = pSym.BidTick[7].Size;
                                }

                                if ((pSym.BidTick[8].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[8].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[8].Prc = pSym.BidTick[8].Price;
                                }
                                if ((pSym.BidTick[8].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[8].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[8].Sz = pSym.BidTick[8].Size;
                                }

                                if ((pSym.BidTick[9].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Bid[9].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Bid[9].Prc = pSym.BidTick[9].Price;
                                }
                                if ((pSym.BidTick[9].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Bid[9].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Bid[9].Sz = pSym.BidTick[9].Size;
                                }
                            }

                            if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_ASK) > 0)
                            {
                                q.L2.Mask |= YesClntSymBestMask.AskCnt;
                                q.L2.AskCnt = pSym.AskCnt;

                                if ((pSym.AskTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.AskPrc;
                                    q.L1.AskPrc = pSym.AskTick[0].Price;

                                    q.L2.Ask[0].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[0].Prc = pSym.AskTick[0].Price;
                                }
                                if ((pSym.AskTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.AskSz;
                                    q.L1.AskSz = pSym.AskTick[0].Size;

                                    q.L2.Ask[0].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[0].Sz = pSym.AskTick[0].Size;

                                }

                                if ((pSym.AskTick[1].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[1].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[1].Prc = pSym.AskTick[1].Price;
                                }
                                if ((pSym.AskTick[1].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[1].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[1].Sz = pSym.AskTick[1].Size;
                                }

                                if ((pSym.AskTick[2].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[2].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[2].Prc = pSym.AskTick[2].Price;
                                }
                                if ((pSym.AskTick[2].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[2].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[2].Sz = pSym.AskTick[2].Size;
                                }

                                if ((pSym.AskTick[3].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[3].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[3].Prc = pSym.AskTick[3].Price;
                                }
                                if ((pSym.AskTick[3].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[3].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[3].Sz = pSym.AskTick[3].Size;
                                }

                                if ((pSym.AskTick[4].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[4].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[4].Prc = pSym.AskTick[4].Price;
                                }
                                if ((pSym.AskTick[4].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[4].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[4].Sz = pSym.AskTick[4].Size;
                                }

                                if ((pSym.AskTick[5].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[5].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[5].Prc = pSym.AskTick[5].Price;
                                }
                                if ((pSym.AskTick[5].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[5].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[5].Sz = pSym.AskTick[5].Size;
                                }

                                if ((pSym.AskTick[6].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[6].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[6].Prc = pSym.AskTick[6].Price;
                                }
                                if ((pSym.AskTick[6].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[6].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[6].Sz = pSym.AskTick[6].Size;
                                }

                                if ((pSym.AskTick[7].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[7].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[7].Prc = pSym.AskTick[7].Price;
                                }
                                if ((pSym.AskTick[7].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[7].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[7].Sz = pSym.AskTick[7].Size;
                                }

                                if ((pSym.AskTick[8].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[8].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[8].Prc = pSym.AskTick[8].Price;
                                }
                                if ((pSym.AskTick[8].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[8].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[8].Sz = pSym.AskTick[8].Size;
                                }

                                if ((pSym.AskTick[9].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L2.Ask[9].Mask |= YesClntSymBestMask.Prc;
                                    q.L2.Ask[9].Prc = pSym.AskTick[9].Price;
                                }
                                if ((pSym.AskTick[9].Mask & (uint)McastClntTickMask.TICK_MSK1_QTY) > 0)
                                {
                                    q.L2.Ask[9].Mask |= YesClntSymBestMask.Sz;
                                    q.L2.Ask[9].Sz = pSym.AskTick[9].Size;
                                }
                            }
                            // Raised whenever the book mask is nonzero, without the best-price
                            // check used in SymCbfnIn, and through BeginInvoke rather than Invoke.
                            if (q.L2.Mask != 0)
                            {
                                Global.frmMain.BeginInvoke(L2Even, new object[] { q.L2 });
                            }

                            if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_TRD) > 0)
                            {
                                // The first trade entry, not the last, sets the price here; high
                                // and low seeding then follows the same rules as in SymCbfnIn.
                                if ((pSym.TrdTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.Prc;
                                    q.L1.Prc = pSym.TrdTick[0].Price;

                                    if (symbolHL.ContainsKey(q.L1.Sym.Sym))
                                    {
                                        if (q.L1.HighPrc == int.MinValue)
                                        {
                                            switch (q.L1.PrcUnit)
                                            {
                                                case 1:
                                                case 10:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 1);
                                                    break;
                                                case 11:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 10);
                                                    break;
                                                case 12:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 100);
                                                    break;
                                                case 13:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 1000);
                                                    break;
                                                case 14:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 10000);
                                                    break;
                                                case 15:
                                                    q.L1.HighPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].H * 100000);
                                                    break;
                                            }
                                        }
                                        if (q.L1.LowPrc == int.MaxValue)
                                        {
                                            switch (q.L1.PrcUnit)
                                            {
                                                case 1:
                                                case 10:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 1);
                                                    break;
                                                case 11:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 10);
                                                    break;
                                                case 12:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 100);
                                                    break;
                                                case 13:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 1000);
                                                    break;
                                                case 14:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 10000);
                                                    break;
                                                case 15:
                                                    q.L1.LowPrc = Convert.ToInt32(symbolHL[q.L1.Sym.Sym].L * 100000);
                                                    break;
                                            }
                                        }
                                        if (q.L1.Prc > q.L1.HighPrc)
                                        {
                                            q.L1.Mask |= YesClntSymMask.HighPrc;
                                            q.L1.HighPrc = q.L1.Prc;
                                        }
                                        if (q.L1.Prc < q.L1.LowPrc)
                                        {
                                            q.L1.Mask |= YesClntSymMask.LowPrc;
                                            q.L1.LowPrc = q.L1.Prc;
                                        }
                                    }
                                }

                                // Sz is the size of that first entry alone, not a sum over the
                                // batch: sizes 3, 2 and 5 give 3.
                                if ((pSym.TrdTick[0].Mask & (uint)McastClntTickMask.TICK_MSK1_PRC) > 0)
                                {
                                    q.L1.Mask |= YesClntSymMask.Sz;
                                    q.L1.Sz = pSym.TrdTick[0].Size;
                                }
                            }
                            // Every volume is stored in q.總量 as sent, with no check that it grew.
                            if ((pSym.MaskReal & (uint)McastClntSymMsk.SYM_MSK_REAL_VOL) > 0)
                            {
                                q.L1.Mask |= YesClntSymMask.Vol;
                                q.L1.Vol = pSym.Vol;
                                q.總量 = q.L1.Vol;
                            }
                        }

                        // No volume or source check stands between decoding and this call; any
                        // flagged field is raised through BeginInvoke.
                        if (q.L1.Mask != 0)
                        {
                            Global.frmMain.BeginInvoke(L1Even, new object[] { q.L1 });
                        }

                        break;
                    case 4:             //國際指數
                        break;
                    case 8:             //匯率
                        break;
                    case 16:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
