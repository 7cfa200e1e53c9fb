/*
 * Speaks a line protocol to a quote server over one TCP connection and turns the server's lines
 * into QuoteConnection events. Connect runs on a background thread that retries until its
 * deadline. It then starts a reader thread that splits each line on '|' and hands it to Dispatch
 * through Raise. Logon, DownloadContract and the subscription methods write lines through Send.
 * Client, writer, logon flag, subscriptions, contract tables and the last open/high/low per symbol
 * are shared by caller, connect and reader threads and guarded by FLock. Subscriptions made before
 * logon are kept and sent after an accepted L reply, and quote lines for unsubscribed symbols
 * raise nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MelvoTra {
    /// <summary>
    /// Managed half of QuoteConnection, in place of the native MelvoTra API (IMelvoTraApi), which
    /// Mono cannot load. It keeps one TCP session to the quote server named in Connect and raises
    /// the QuoteConnection events from its reader thread.
    ///
    /// Wire format: UTF-8 lines, fields separated by '|'.
    ///   client → server: LOGON|user|password, CONTRACTS, SUB|exchange|symbol, UNSUB|exchange|symbol, UNSUBALL
    ///   server → client: L|result|text (logon reply, result 1 ok / 0 failed)
    ///                    C|exchange|symbol|tradeSymbol|productID|tick|currency|multiplier|C/P/-|strike|maturity|endDate|tradeFlag|multileg
    ///                    E|contractCount (end of the contract list)
    ///                    Q|kind|exchange|symbol|time|price|qty|totalQty|open|high|low|ref|bull|bear|bidPx;..|bidQty;..|askPx;..|askQty;..
    ///                      kind S = snapshot after SUB, T = trade, I = indicative (trial match)
    ///                    R|exchange|symbol|code|text (subscription refused)
    /// Prices are decimal text with '.'; an empty price field reads 0.
    /// </summary>
    internal class QuoteConnectionImpl {
        /// <summary>Native API handle type; never allocated in this build (see Native).</summary>
        internal struct IMelvoTraApi {
        }
        /// <summary>Native chart API handle type; never allocated in this build.</summary>
        internal struct IObberaChartApi {
        }

        private readonly QuoteConnection FOwner;
        /// <summary>
        /// Guards the fields the connect, reader and caller threads share; Send also writes under
        /// it, so lines from two threads never interleave on the stream.
        /// </summary>
        private readonly object FLock = new object();
        private TcpClient FClient;
        private StreamWriter FWriter;
        /// <summary>
        /// Set by Close so that when the reader's stream ends it knows the end was asked for and
        /// raises no OnDisconnected; a successful connect clears it.
        /// </summary>
        private bool FClosing;
        /// <summary>
        /// True only from an accepted L reply until the next Close or lost session; Subscribe sends
        /// SUB at once only while it is true.
        /// </summary>
        private bool FLoggedOn;
        /// <summary>
        /// Keys are exchange + '|' + symbol, so "SUB|" + key is already the wire command; quotes
        /// for keys not in the set are discarded.
        /// </summary>
        private readonly HashSet<string> FSubscribed = new HashSet<string>();
        /// <summary>
        /// Exchanges in the order their first C line arrived; GetExchange indexes into this list.
        /// </summary>
        private readonly List<string> FExchanges = new List<string>();
        private readonly Dictionary<string, List<SecurityDefinition>> FContracts = new Dictionary<string, List<SecurityDefinition>>();
        /// <summary>
        /// Last opening price and [high, low] per key, set by snapshots and trades, so a trade
        /// raises OnOpeningInfo or OnDayHighLow only when these change.
        /// </summary>
        private readonly Dictionary<string, double> FOpen = new Dictionary<string, double>();
        private readonly Dictionary<string, double[]> FHighLow = new Dictionary<string, double[]>();
        /// <summary>
        /// Started by DownloadContract; its elapsed milliseconds go out with
        /// OnContractDownloadCompleted.
        /// </summary>
        private Stopwatch FDownload;

        internal QuoteConnectionImpl(QuoteConnection owner) {
            FOwner = owner;
        }

        /// <summary>
        /// Connects in the background, retrying until TimeoutSec has passed; raises OnConnected, or
        /// OnDisconnected when the time runs out.
        /// </summary>
        internal void Connect(string ip, int port, int timeoutSec) {
            // Drops any current session first but keeps subscriptions, so they are sent again
            // after the next accepted logon.
            Close(false);
            Thread t = new Thread(() => {
                // At least one second: a timeout of 0 or below still allows attempts for one
                // second.
                DateTime deadline = DateTime.Now.AddSeconds(Math.Max(1, timeoutSec));
                while (true) {
                    TcpClient c = new TcpClient();
                    try {
                        c.Connect(ip, port);
                        NetworkStream ns = c.GetStream();
                        // Session state is published under the lock before the reader starts, so
                        // Send and the reader see the new client and writer; clearing FClosing
                        // makes this session's end count as lost.
                        lock (FLock) {
                            FClosing = false;
                            FLoggedOn = false;
                            FClient = c;
                            // No byte-order mark, so the server's first bytes are the first
                            // command; AutoFlush sends each line as soon as it is written.
                            FWriter = new StreamWriter(ns, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                        }
                        // The reader keeps its own client reference so that when it ends it can
                        // tell whether it still owns the session.
                        Thread reader = new Thread(() => Read(c, new StreamReader(ns, Encoding.UTF8)));
                        reader.IsBackground = true;
                        reader.Name = "MelvoTra reader";
                        reader.Start();
                        Raise(() => FOwner.raise_OnConnected());
                        return;
                    } catch (SocketException) {
                        c.Close();
                        // Example: with timeoutSec 5 and refused connects, attempts repeat about
                        // every 200 ms until five seconds have passed, then an error reply and a
                        // disconnect are raised.
                        if (DateTime.Now >= deadline) break;
                        Thread.Sleep(200);
                    }
                }
                Raise(() => FOwner.raise_OnErrorReply(-1, "connect " + ip + ":" + port + " failed"));
                Raise(() => FOwner.raise_OnDisconnected());
            });
            t.IsBackground = true;
            t.Name = "MelvoTra connect";
            t.Start();
        }

        internal void Logon(string user, string password) {
            // Dropped when no session is open; the answer comes later as an L line handled in
            // Dispatch.
            Send("LOGON|" + user + "|" + password);
        }

        internal void DownloadContract() {
            lock (FLock) {
                FExchanges.Clear();
                FContracts.Clear();
                FDownload = Stopwatch.StartNew();
            }
            Send("CONTRACTS");
        }

        internal int SymbolCount(string exchange) {
            lock (FLock) {
                List<SecurityDefinition> l;
                // A null exchange is looked up as the empty string and returns 0.
                return FContracts.TryGetValue(exchange ?? "", out l) ? l.Count : 0;
            }
        }

        internal string GetExchange(int index) {
            lock (FLock) {
                return index >= 0 && index < FExchanges.Count ? FExchanges[index] : "";
            }
        }

        internal string GetSymbol(string exchange, int index) {
            lock (FLock) {
                List<SecurityDefinition> l;
                // Unknown exchanges and out-of-range indexes read as the empty string.
                return FContracts.TryGetValue(exchange ?? "", out l) && index >= 0 && index < l.Count ? l[index].Symbol : "";
            }
        }

        /// <summary>Null when the exchange has no such symbol.</summary>
        internal SecurityDefinition GetSecurityDefinition(string exchange, string symbol) {
            lock (FLock) {
                List<SecurityDefinition> l;
                // Linear scan; when a symbol was listed twice, the first definition is returned.
                if (FContracts.TryGetValue(exchange ?? "", out l))
                    foreach (SecurityDefinition sd in l)
                        if (sd.Symbol == symbol) return sd;
                return null;
            }
        }

        /// <summary>
        /// Kept while not logged on and sent with the others once the logon is accepted.
        /// </summary>
        internal void Subscribe(string exchange, string symbol) {
            bool send;
            lock (FLock) {
                // A repeated call keeps one entry but, while logged on, sends SUB again.
                FSubscribed.Add(exchange + "|" + symbol);
                send = FLoggedOn;
            }
            if (send) Send("SUB|" + exchange + "|" + symbol);
        }

        internal void Unsubscribe(string exchange, string symbol) {
            lock (FLock) {
                FSubscribed.Remove(exchange + "|" + symbol);
            }
            // Sent whether or not logged on; with no open session Send drops it.
            Send("UNSUB|" + exchange + "|" + symbol);
        }

        internal void UnsubscribeAll() {
            lock (FLock) {
                FSubscribed.Clear();
            }
            Send("UNSUBALL");
        }

        /// <summary>
        /// A disconnect asked for by the program raises no OnDisconnected; only a session lost
        /// on the server side does.
        /// </summary>
        internal void Close(bool clearSubscriptions) {
            TcpClient c;
            lock (FLock) {
                // Marked before the socket is closed so the reader, which wakes with end of stream
                // or an exception, sees that the close was asked for.
                FClosing = true;
                FLoggedOn = false;
                c = FClient;
                FClient = null;
                FWriter = null;
                if (clearSubscriptions) FSubscribed.Clear();
            }
            // Closed outside the lock, so the reader, which takes FLock on its way out, is not
            // held up.
            if (c != null) c.Close();
        }

        private void Send(string line) {
            lock (FLock) {
                // With no session the line is dropped and the caller gets no error.
                if (FWriter == null) return;
                try {
                    // Write errors are swallowed here; a broken stream is reported by the reader
                    // when its read fails.
                    FWriter.WriteLine(line);
                } catch (IOException) {
                } catch (ObjectDisposedException) {
                }
            }
        }

        private void Read(TcpClient client, StreamReader reader) {
            try {
                string line;
                // Lines are dispatched on this thread in arrival order, so handlers run on the
                // reader thread one at a time.
                while ((line = reader.ReadLine()) != null) {
                    string[] f = line.Split('|');
                    // Dispatch runs inside Raise, so an exception while handling one line is
                    // traced and the next line is still read.
                    Raise(() => Dispatch(f));
                }
            } catch (IOException) {
            } catch (ObjectDisposedException) {
            }
            bool lost;
            lock (FLock) {
                // Lost only if this reader's client is still the current one and no Close was
                // asked for; a reader from a replaced session ends silently.
                lost = FClient == client && !FClosing;
                if (lost) {
                    FClient = null;
                    FWriter = null;
                    FLoggedOn = false;
                }
            }
            client.Close();
            if (lost) Raise(() => FOwner.raise_OnDisconnected());
        }

        private void Dispatch(string[] f) {
            // An empty line splits to one empty field and matches no case; unknown kinds are
            // ignored.
            switch (f[0]) {
                case "L": {
                        // Any result other than "1", or a missing one, is a failure and clears
                        // FLoggedOn.
                        bool ok = f.Length > 1 && f[1] == "1";
                        string[] subs = null;
                        lock (FLock) {
                            FLoggedOn = ok;
                            // Copied under the lock and sent after it, so another thread's
                            // Subscribe cannot change the set while it is walked.
                            if (ok) subs = new List<string>(FSubscribed).ToArray();
                        }
                        if (subs != null)
                            foreach (string s in subs) Send("SUB|" + s);
                        // Raised after the SUB lines are written.
                        FOwner.raise_OnLogonReply(f.Length > 2 ? f[2] : "", ok ? EnumLogonResult.lrOk : EnumLogonResult.lrFailed);
                        break;
                    }
                case "C": {
                        // Short lines are dropped without an event.
                        if (f.Length < 14) return;
                        SecurityDefinition sd = new SecurityDefinition();
                        sd.Exchange = f[1];
                        sd.Symbol = f[2];
                        sd.TradeSymbol = f[3];
                        sd.ProductID = f[4];
                        sd.Tick = Num(f[5]);
                        sd.Currency = f[6];
                        sd.ContractMultiplier = Num(f[7]);
                        // Any value other than C or P, such as '-', gives NULL.
                        sd.CallPut = f[8] == "C" ? EnumCallPut.CALL : f[8] == "P" ? EnumCallPut.PUT : EnumCallPut.NULL;
                        sd.StrikePx = Num(f[9]);
                        sd.MaturityDate = f[10];
                        sd.EndDate = f[11];
                        sd.TradeFlag = f[12] == "1";
                        sd.IsMultileg = f[13] == "1";
                        lock (FLock) {
                            List<SecurityDefinition> l;
                            // The first contract of an exchange creates its list and appends the
                            // exchange to FExchanges, fixing its index.
                            if (!FContracts.TryGetValue(sd.Exchange, out l)) {
                                l = new List<SecurityDefinition>();
                                FContracts.Add(sd.Exchange, l);
                                FExchanges.Add(sd.Exchange);
                            }
                            l.Add(sd);
                        }
                        break;
                    }
                case "E": {
                        int count, ms;
                        lock (FLock) {
                            // The count passed is the number of exchanges, not of contracts; the E
                            // line's own count field is not read.
                            count = FExchanges.Count;
                            // 0 when DownloadContract was never called on this object.
                            ms = FDownload == null ? 0 : (int)FDownload.ElapsedMilliseconds;
                        }
                        FOwner.raise_OnContractDownloadCompleted(count, ms);
                        break;
                    }
                case "R":
                    if (f.Length < 5) return;
                    // Error code from the fourth field; the text joins exchange, symbol and the
                    // server's text with spaces.
                    FOwner.raise_OnErrorReply(Int(f[3]), f[1] + " " + f[2] + " " + f[4]);
                    break;
                case "Q":
                    if (f.Length < 18) return;
                    Quote(f);
                    break;
            }
        }

        private void Quote(string[] f) {
            string kind = f[1], exch = f[2], sym = f[3], time = f[4];
            // Every field is parsed before the subscription check; an empty or unparsable number
            // reads 0.
            double px = Num(f[5]), open = Num(f[8]), high = Num(f[9]), low = Num(f[10]);
            int qty = Int(f[6]), total = Int(f[7]);
            double[] bidPx = Nums(f[14]), askPx = Nums(f[16]);
            int[] bidQty = Ints(f[15]), askQty = Ints(f[17]);
            string key = exch + "|" + sym;
            lock (FLock) {
                // Quotes arriving after UNSUB, or for keys never subscribed, raise nothing.
                if (!FSubscribed.Contains(key)) return;
            }
            if (kind == "S") {
                RecoverMessage r = new RecoverMessage();
                r.Exchange = exch;
                r.Symbol = sym;
                r.MatchTime = time;
                r.MatchPx = px;
                r.MatchQty = qty;
                r.TotalVolume = total;
                r.OpeningPx = open;
                r.DayHighPx = high;
                r.DayLowPx = low;
                r.RefPx = Num(f[11]);
                // An empty limit field means no limit: f[12] "" gives BullPx 999999, while "0"
                // gives 0.
                r.BullPx = f[12] == "" ? 999999 : Num(f[12]);
                r.BearPx = f[13] == "" ? -999999 : Num(f[13]);
                r.BuyPx = bidPx; r.BuyQty = bidQty; r.SellPx = askPx; r.SellQty = askQty;
                lock (FLock) {
                    // The snapshot sets the baseline, so the next trade raises opening or high/low
                    // events only if its values differ.
                    FOpen[key] = open;
                    FHighLow[key] = new double[] { high, low };
                }
                FOwner.raise_OnRecover(r);
                return;
            }
            // Indicative prices leave the stored open and high/low untouched.
            if (kind == "I") {
                IEPxInfo ie = new IEPxInfo();
                ie.Exchange = exch;
                ie.Symbol = sym;
                ie.IEPx = px;
                ie.IEQty = qty;
                ie.IEPxTime = time;
                FOwner.raise_OnIEPxInfo(ie);
                return;
            }
            bool newOpen, newHighLow;
            lock (FLock) {
                double o;
                double[] hl;
                // An open of 0 never raises. Example: snapshot open 100, then trade open 100
                // raises nothing; trade open 101 raises with 101 and stores it.
                newOpen = open != 0 && (!FOpen.TryGetValue(key, out o) || o != open);
                // With no stored pair, the first trade raises even when high and low are 0.
                newHighLow = !FHighLow.TryGetValue(key, out hl) || hl[0] != high || hl[1] != low;
                FOpen[key] = open;
                FHighLow[key] = new double[] { high, low };
            }
            if (newOpen) {
                OpenInfo oi = new OpenInfo();
                oi.Exchange = exch;
                oi.Symbol = sym;
                oi.OpeningPx = open;
                FOwner.raise_OnOpeningInfo(oi);
            }
            if (newHighLow) {
                DayHighLow d = new DayHighLow();
                d.Exchange = exch;
                d.Symbol = sym;
                d.DayHighPx = high;
                d.DayLowPx = low;
                FOwner.raise_OnDayHighLow(d);
            }
            // Each trade line raises an order book and then a match, after any open or high/low
            // events.
            OrderBook b = new OrderBook();
            b.Exchange = exch;
            b.Symbol = sym;
            b.BuyPx = bidPx; b.BuyQty = bidQty; b.SellPx = askPx; b.SellQty = askQty;
            FOwner.raise_OnOrderBookData(b);
            Match m = new Match();
            m.Exchange = exch;
            m.Symbol = sym;
            m.MatchPx = px;
            m.MatchQty = qty;
            m.TotalMatchQty = total;
            m.MatchTime = time;
            FOwner.raise_OnMatchInfo(m);
        }

        /// <summary>
        /// Runs one event; an exception from a handler is written to the trace and does not stop
        /// the session.
        /// </summary>
        private static void Raise(Action a) {
            try {
                a();
            } catch (Exception ex) {
                Trace.WriteLine("MelvoTra event handler: " + ex);
            }
        }

        private static double Num(string s) {
            double d;
            // Invariant culture, so '.' is the decimal point on any locale; "12.5" reads 12.5, an
            // empty or unparsable field reads 0.
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        private static int Int(string s) {
            // Truncates toward zero: "12.7" gives 12 and "-3.9" gives -3.
            return (int)Num(s);
        }

        private static double[] Nums(string s) {
            // An empty field gives an empty array, so every level reads 0 through the book
            // getters.
            if (s == "") return new double[0];
            // Entry i is level i+1; "101.5;101;" gives [101.5, 101, 0], the trailing empty part
            // reading 0.
            string[] p = s.Split(';');
            double[] r = new double[p.Length];
            for (int i = 0; i < p.Length; i++) r[i] = Num(p[i]);
            return r;
        }

        private static int[] Ints(string s) {
            // Same splitting as Nums, each part truncated by Int.
            if (s == "") return new int[0];
            string[] p = s.Split(';');
            int[] r = new int[p.Length];
            for (int i = 0; i < p.Length; i++) r[i] = Int(p[i]);
            return r;
        }
    }
}
