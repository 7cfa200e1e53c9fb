// Stand-in for the COM server DallaTor.dll (coclasses DallaTor.OdrConnection and
// DallaTor.ASyncConnection): one order session to the broker's order server, here the
// stand-in OrderServer on the host and port given to Create. 003_DallaTor's coclasses
// (OdrConnectionClass, ASyncConnectionClass) forward their interface calls to it.
// Results are DallaTor's own codes (ConnectResultEnum / SendResultEnum values).
using System;
using System.Collections.Generic;
using OrderServer;

namespace DallaTorStandIn
{
    public class OrderSession
    {
        // ConnectResultEnum
        public const int crSucceed = 0, crFailed = -1, crTimeout = -2, crNotInitialize = -3, crAlreadyConnected = -4;
        // SendResultEnum
        public const int srSucceed = 0, srNotConnected = -1, srNoResponse = -3, srNotInitialize = -6, srInvalidateArgument = -7;

        string host;
        int port = -1;
        OrderServerClient client;
        readonly Dictionary<string, string> asyncRefs = new Dictionary<string, string>();
        readonly HashSet<string> answered = new HashSet<string>();

        /// <summary>The server closed the session or it broke.</summary>
        public event Action Disconnected;
        /// <summary>Asynchronous mode: the first answer to a request (accepted or refused), with "UDD" = the request's UserDefineData.</summary>
        public event Action<Dictionary<string, string>> OrderAck;
        /// <summary>Asynchronous mode: a later report on that request (filled, cancelled).</summary>
        public event Action<Dictionary<string, string>> OrderConfirm;

        public int Create(string ip, ushort port)
        {
            host = ip;
            this.port = port;
            return 0;
        }

        public void Destroy()
        {
            Disconnect();
            host = null;
        }

        public bool IsConnected()
        {
            return client != null && client.IsConnected;
        }

        public bool Disconnect()
        {
            OrderServerClient c = client;
            client = null;
            if (c == null) return false;
            c.Close();
            return true;
        }

        /// <summary>
        /// Opens the session and logs on with LogonInfo's "ID" (or "UserID"/"TraderID"); the server
        /// refuses an empty id. LogonResult gets CODE ("000" = logged on), MSG and CID.
        /// </summary>
        public int Connect(IDictionary<string, string> logonInfo, IDictionary<string, string> logonResult, int timeoutSec)
        {
            if (host == null) return crNotInitialize;
            if (IsConnected()) return crAlreadyConnected;
            OrderServerClient c = new OrderServerClient();
            int ms = Math.Max(1, timeoutSec) * 1000;
            try { c.Connect(host, port, ms); }
            catch (TimeoutException) { return crTimeout; }
            catch (Exception) { return crFailed; }
            c.Received += OnReceived;
            c.Disconnected += () => { if (client == c) client = null; Action d = Disconnected; if (d != null) d(); };
            client = c;
            OrderMessage logon = new OrderMessage("LOGON");
            logon["id"] = Find(logonInfo, "ID") ?? Find(logonInfo, "UserID") ?? Find(logonInfo, "TraderID");
            OrderMessage reply = c.Request(logon, ms);
            if (reply == null) { Disconnect(); return crTimeout; }
            if (logonResult != null)
            {
                logonResult["CODE"] = reply["code"];
                logonResult["MSG"] = reply["msg"];
                logonResult["CID"] = reply["cid"];
            }
            if (reply["code"] != "000") { Disconnect(); return crFailed; }
            return crSucceed;
        }

        static string Find(IDictionary<string, string> d, string key)
        {
            if (d == null) return null;
            foreach (KeyValuePair<string, string> kv in d)
                if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(kv.Value))
                    return kv.Value;
            return null;
        }

        /// <summary>The text of a request as it goes to the server (the order string that is logged and signed).</summary>
        public static string Format(string verb, IDictionary<string, string> fields)
        {
            return ToMessage(verb, fields).ToString();
        }

        static OrderMessage ToMessage(string verb, IDictionary<string, string> fields)
        {
            OrderMessage m = new OrderMessage(verb);
            foreach (KeyValuePair<string, string> kv in fields) m[kv.Key] = kv.Value;
            return m;
        }

        /// <summary>
        /// Synchronous send: waits up to timeoutSec for the server's first answer and writes it into
        /// result (NID, CODE "000" = accepted, OID, PE, BQ, AQ, MSG). A refusal is srSucceed with the
        /// server's CODE and MSG, as the order host reports its own errors.
        /// </summary>
        public int Send(string verb, IDictionary<string, string> fields, IDictionary<string, string> result, int timeoutSec)
        {
            if (host == null) return srNotInitialize;
            OrderServerClient c = client;
            if (c == null || !c.IsConnected) return srNotConnected;
            OrderMessage reply = c.Request(ToMessage(verb, fields), Math.Max(1, timeoutSec) * 1000);
            if (reply == null) return srNoResponse;
            if (result != null)
            {
                result.Clear();
                foreach (KeyValuePair<string, string> kv in ToReply(reply)) result[kv.Key] = kv.Value;
            }
            return srSucceed;
        }

        /// <summary>Asynchronous send: returns once the request is written; answers come through OrderAck / OrderConfirm.</summary>
        public int SendAsync(string verb, IDictionary<string, string> fields, string userDefineData)
        {
            if (host == null) return srNotInitialize;
            OrderServerClient c = client;
            if (c == null || !c.IsConnected) return srNotConnected;
            OrderMessage m = ToMessage(verb, fields);
            m["ref"] = c.NextRef();
            lock (asyncRefs) asyncRefs[m["ref"]] = userDefineData;
            try { c.Send(m); }
            catch (Exception) { lock (asyncRefs) asyncRefs.Remove(m["ref"]); return srNotConnected; }
            return srSucceed;
        }

        static Dictionary<string, string> ToReply(OrderMessage r)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["NID"] = r["nid"];
            d["CODE"] = r["code"];
            d["MSG"] = r["msg"] ?? r["status"];
            d["OID"] = r["oid"];
            // 0 new, 1 close, 2 day trade; an automatic new/close order is reported as new.
            d["PE"] = r["pe"] == "4" ? "0" : r["pe"];
            d["BQ"] = r["bq"] ?? "0";
            d["AQ"] = r["aq"] ?? "0";
            d["STATUS"] = r["status"];
            d["PRICE"] = r["lastpx"];
            d["QTY"] = r["lastqty"];
            d["SYMBOL"] = r["sym"];
            return d;
        }

        void OnReceived(OrderMessage r)
        {
            string key = r["ref"];
            if (key == null) return;
            string udd;
            bool first;
            lock (asyncRefs)
            {
                if (!asyncRefs.TryGetValue(key, out udd)) return;
                first = answered.Add(key);
            }
            Dictionary<string, string> d = ToReply(r);
            d["UDD"] = udd;
            Action<Dictionary<string, string>> h = first ? OrderAck : OrderConfirm;
            if (h != null) h(d);
        }
    }
}
