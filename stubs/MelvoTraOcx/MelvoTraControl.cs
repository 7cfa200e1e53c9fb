// Stand-in for the MelvoTra.ocx ActiveX quote control, whose window Mono cannot create. It
// implements the control's dispatch interface (CynoLin._DMelvoTra) and calls the host's event sink
// (CynoLin._DMelvoTraEvents) as the control does; quotes come from the quote server named in
// SetMktLogon (stand-in: stubs/QuoteServer), through a MelvoTra.QuoteConnection session per ReqType.
using System;
using System.Collections.Generic;
using System.Globalization;
using CynoLin;
using MelvoTra;

namespace MelvoTraOcx
{
    public class MelvoTraControl : _DMelvoTra
    {
        /// <summary>Value the control sends for a price it does not have.</summary>
        private const string NoPrice = "-999999.999";

        private readonly _DMelvoTraEvents sink;
        private readonly Dictionary<int, QuoteConnection> sessions = new Dictionary<int, QuoteConnection>();
        private readonly Dictionary<string, State> states = new Dictionary<string, State>();

        private class State
        {
            public string Ref = NoPrice, Up = NoPrice, Dn = NoPrice, Open = NoPrice, High = NoPrice, Low = NoPrice;
            public string Time = "", Last = NoPrice, Qty = "0", Total = "0";
            public string BidPx = "", BidQty = "", AskPx = "", AskQty = "";
        }

        /// <param name="sink">The host's event sink; every event of the control goes to it.</param>
        public MelvoTraControl(_DMelvoTraEvents sink)
        {
            this.sink = sink;
        }

        public void AboutBox()
        {
        }

        /// <summary>
        /// Opens the quote session of ReqType to ip:port and logs on as user; OnMktStatusChange
        /// reports 2 when the session is ready, -1 when it cannot be reached or is lost, -2 when the
        /// logon is refused.
        /// </summary>
        public void SetMktLogon(string user, string pass, string ip, string port, int ReqType)
        {
            QuoteConnection old;
            if (sessions.TryGetValue(ReqType, out old)) old.Disconnect();
            QuoteConnection c = new QuoteConnection();
            c.Create2("", true);
            c.OnConnected += () => c.Logon(user, pass, "", EnumLogonType.MESSAGE, "", true, EnumConnectionType.PRIMARY, EnumMessageEliding.NO);
            c.OnDisconnected += () => sink.OnMktStatusChange(-1, "斷線 " + ip + ":" + port, ReqType);
            c.OnLogonReply += (reply, result) => sink.OnMktStatusChange(result == EnumLogonResult.lrOk ? 2 : -2, reply, ReqType);
            c.OnErrorReply += (code, text) => OnError(code, text, ReqType);
            c.OnRecover += r => Snapshot(r, ReqType);
            c.OnMatchInfo += m => Trade(m, ReqType);
            c.OnOrderBookData += b => Book(b);
            c.OnDayHighLow += d => { State s = Get(d.Symbol); s.High = Px(d.DayHighPx); s.Low = Px(d.DayLowPx); };
            c.OnOpeningInfo += o => Get(o.Symbol).Open = Px(o.OpeningPx);
            sessions[ReqType] = c;
            int p;
            c.Connect(ip, int.TryParse(port, out p) ? p : 80, 5);
        }

        public void SetMktConnection(string user, string ip, string port, int ReqType)
        {
            SetMktLogon(user, "", ip, port, ReqType);
        }

        /// <summary>0 when the request is taken; a refused symbol comes back through OnRegError.</summary>
        public int AddMktReg(string symbol, string updmode, int ReqType)
        {
            QuoteConnection c;
            if (!sessions.TryGetValue(ReqType, out c)) return 1;
            c.Subscribe("", symbol, EnumSubscribeType.STANDARD);
            return 0;
        }

        public int DelMktReg(string symbol, int ReqType)
        {
            QuoteConnection c;
            if (!sessions.TryGetValue(ReqType, out c)) return 1;
            c.Unsubscribe("", symbol);
            return 0;
        }

        public void SetLog(int level, int output)
        {
        }

        public void SetDetailLog(int level, int output)
        {
        }

        public void SetConnectionTimeOutSec(int seconds, int ReqType)
        {
        }

        public int AddTickReg(string strSymbol, string updmode, int ReqType)
        {
            return AddMktReg(strSymbol, updmode, ReqType);
        }

        public int DelTickReg(string symbol, int ReqType)
        {
            return DelMktReg(symbol, ReqType);
        }

        /// <summary>The quote server keeps no tick history: answered with OnTickRangeDataError.</summary>
        public int GetTickRangeData(string strSymbol, string strStartTime, string strEndTime, int ReqType)
        {
            sink.OnTickRangeDataError(strSymbol, 1, ReqType);
            return 0;
        }

        public int AddMktRegLimit(string symbol, string updmode, int ReqType)
        {
            return AddMktReg(symbol, updmode, ReqType);
        }

        public int AddTickRegLimit(string strSymbol, string updmode, int ReqType)
        {
            return AddMktReg(strSymbol, updmode, ReqType);
        }

        public void SetSendTimePack(string strTradeType, string strStatus, int ReqType)
        {
            sink.OnGetTimePack(strTradeType, DateTime.Now.ToString("HHmmss", CultureInfo.InvariantCulture), ReqType);
        }

        /// <summary>The server names a refused symbol as "exchange symbol text".</summary>
        private void OnError(int code, string text, int ReqType)
        {
            string[] p = text.Split(' ');
            if (p.Length >= 2 && code > 0) sink.OnRegError(p[1], 4, code, ReqType);
        }

        private State Get(string symbol)
        {
            lock (states)
            {
                State s;
                if (!states.TryGetValue(symbol, out s)) states[symbol] = s = new State();
                return s;
            }
        }

        private void Snapshot(RecoverMessage r, int ReqType)
        {
            State s = Get(r.Symbol);
            s.Ref = Px(r.RefPx);
            s.Up = r.BullPx == 999999 ? NoPrice : Px(r.BullPx);
            s.Dn = r.BearPx == -999999 ? NoPrice : Px(r.BearPx);
            s.Open = r.OpeningPx == 0 ? NoPrice : Px(r.OpeningPx);
            s.High = r.DayHighPx == 0 ? NoPrice : Px(r.DayHighPx);
            s.Low = r.DayLowPx == 0 ? NoPrice : Px(r.DayLowPx);
            s.Last = r.MatchPx == 0 ? NoPrice : Px(r.MatchPx);
            s.Qty = r.MatchQty.ToString();
            s.Total = r.TotalVolume.ToString();
            s.Time = Time(r.MatchTime);
            s.BidPx = Levels(r.get_BuyPx); s.BidQty = Levels(r.get_BuyQty);
            s.AskPx = Levels(r.get_SellPx); s.AskQty = Levels(r.get_SellQty);
            All(r.Symbol, s, ReqType);
        }

        private void Book(OrderBook b)
        {
            State s = Get(b.Symbol);
            s.BidPx = Levels(b.get_BuyPx); s.BidQty = Levels(b.get_BuyQty);
            s.AskPx = Levels(b.get_SellPx); s.AskQty = Levels(b.get_SellQty);
        }

        private void Trade(Match m, int ReqType)
        {
            State s = Get(m.Symbol);
            s.Last = Px(m.MatchPx);
            s.Qty = m.MatchQty.ToString();
            s.Total = m.TotalMatchQty.ToString();
            s.Time = Time(m.MatchTime);
            All(m.Symbol, s, ReqType);
        }

        /// <summary>OnGetMktAll: the whole quote of a symbol, depth as comma lists of 5 levels.</summary>
        private void All(string symbol, State s, int ReqType)
        {
            sink.OnGetMktAll(symbol, s.Ref, s.Open, s.High, s.Low, s.Up, s.Dn, s.Time, s.Last, s.Qty, s.Total,
                s.BidQty, s.BidPx, s.AskQty, s.AskPx, "", "", "", "", ReqType);
        }

        private static string Px(double px)
        {
            return px.ToString("0.########", CultureInfo.InvariantCulture);
        }

        /// <summary>"HH:mm:ss.fff" → "HHmmssfff".</summary>
        private static string Time(string t)
        {
            return (t ?? "").Replace(":", "").Replace(".", "");
        }

        private static string Levels(Func<int, double> level)
        {
            string[] l = new string[5];
            for (int i = 0; i < 5; i++) l[i] = Px(level(i + 1));
            return string.Join(",", l);
        }

        private static string Levels(Func<int, int> level)
        {
            string[] l = new string[5];
            for (int i = 0; i < 5; i++) l[i] = level(i + 1).ToString();
            return string.Join(",", l);
        }
    }
}
