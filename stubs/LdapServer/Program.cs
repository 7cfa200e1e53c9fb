// Stand-in for the company's directory (Active Directory) that the staff sign-in checks against: LoginFrmAD
// (008) hands the user to FIXOMS.util.LdapAuthentication (005), which binds with System.DirectoryServices as
// DOMAIN\user and searches (SAMAccountName=user) for the entry's cn. A plain LDAPv3 server (BER over TCP) on
// 127.0.0.1: a simple bind as DOMAIN\user (or as the entry's DN) with the password of staff.txt is accepted,
// any other bind is refused with invalidCredentials (49); a bound connection may search the entries built from
// staff.txt (CN=<cn>,<base DN>, with cn, sAMAccountName, objectClass) under the base DN with an
// and/or/not/equality/presence/substring filter; the root DSE (base "", scope base) names the base DN.
// Unbind closes the connection, abandon is ignored, other operations are answered with unwillingToPerform (53).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LdapServer
{
    public class Entry
    {
        public string Dn;
        public string Account;      // DOMAIN\user
        public string Password;
        public readonly List<KeyValuePair<string, string[]>> Attributes = new List<KeyValuePair<string, string[]>>();

        public string[] Get(string name)
        {
            foreach (var a in Attributes)
                if (string.Equals(a.Key, name, StringComparison.OrdinalIgnoreCase)) return a.Value;
            return null;
        }
    }

    public class Server
    {
        readonly TcpListener listener;
        readonly string baseDn;
        readonly List<Entry> entries = new List<Entry>();

        public Server(int port, string usersFile, string baseDn)
        {
            this.baseDn = baseDn;
            var dc = baseDn.Split(',')[0];
            var top = new Entry { Dn = baseDn };
            top.Attributes.Add(new KeyValuePair<string, string[]>("objectClass", new[] { "top", "domain", "domainDNS" }));
            top.Attributes.Add(new KeyValuePair<string, string[]>("dc", new[] { dc.Substring(dc.IndexOf('=') + 1) }));
            entries.Add(top);
            foreach (var line in File.ReadAllLines(usersFile))
            {
                if (line.Trim() == "" || line.StartsWith("#")) continue;
                var f = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 2 || f[0].IndexOf('\\') < 0) continue;
                var user = f[0].Substring(f[0].IndexOf('\\') + 1);
                var cn = f.Length > 2 ? f[2].Trim() : user;
                var e = new Entry { Dn = "CN=" + cn + "," + baseDn, Account = f[0], Password = f[1] };
                e.Attributes.Add(new KeyValuePair<string, string[]>("objectClass", new[] { "top", "person", "organizationalPerson", "user" }));
                e.Attributes.Add(new KeyValuePair<string, string[]>("cn", new[] { cn }));
                e.Attributes.Add(new KeyValuePair<string, string[]>("sAMAccountName", new[] { user }));
                e.Attributes.Add(new KeyValuePair<string, string[]>("distinguishedName", new[] { e.Dn }));
                entries.Add(e);
            }
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            Console.WriteLine("LDAP stand-in on 127.0.0.1:" + Port + ", base " + baseDn + ", " + (entries.Count - 1) + " users");
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var c = listener.AcceptTcpClient();
                        new Thread(() => Serve(c)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        void Serve(TcpClient client)
        {
            Entry bound = null;
            try
            {
                using (client)
                {
                    var s = client.GetStream();
                    while (true)
                    {
                        var msg = ReadMessage(s);
                        if (msg == null) return;
                        int p = 0;
                        var seq = Ber.Read(msg, ref p);                 // LDAPMessage SEQUENCE
                        p = seq.Start;
                        var id = Ber.Read(msg, ref p);
                        int msgId = (int)Ber.Int(msg, id);
                        var op = Ber.Read(msg, ref p);
                        switch (op.Tag)
                        {
                            case 0x60: bound = Bind(s, msg, op, msgId); break;
                            case 0x63: Search(s, msg, op, msgId, bound); break;
                            case 0x42: return;                          // unbind
                            case 0x50: break;                           // abandon
                            default:
                                Console.WriteLine("operation 0x" + op.Tag.ToString("x2") + " refused");
                                Send(s, msgId, Result(0x60 | ((op.Tag & 0x1f) + 1), 53, "", "operation not supported"));
                                break;
                        }
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
        }

        Entry Bind(Stream s, byte[] msg, Ber.Tlv op, int msgId)
        {
            int p = op.Start;
            // The protocol version is skipped unchecked, so a bind that asks for version 2 is
            // handled like version 3; a server keeping RFC 4511 answers a version it does not
            // support with protocolError.
            Ber.Read(msg, ref p);                                       // version
            var name = Ber.Str(msg, Ber.Read(msg, ref p));
            var auth = Ber.Read(msg, ref p);
            if (auth.Tag != 0x80)
            {
                Console.WriteLine("bind " + name + ": only simple authentication");
                Send(s, msgId, Result(0x61, 7, "", "only simple bind"));
                return null;
            }
            var pwd = Ber.Str(msg, auth);
            if (name == "" && pwd == "")
            {
                Console.WriteLine("bind anonymous");
                Send(s, msgId, Result(0x61, 0, "", ""));
                return null;
            }
            foreach (var e in entries)
            {
                if (e.Account == null) continue;
                if ((string.Equals(name, e.Account, StringComparison.OrdinalIgnoreCase) || string.Equals(name, e.Dn, StringComparison.OrdinalIgnoreCase))
                    && pwd != "" && pwd == e.Password)
                {
                    Console.WriteLine("bind " + name + ": accepted");
                    Send(s, msgId, Result(0x61, 0, "", ""));
                    return e;
                }
            }
            Console.WriteLine("bind " + name + ": invalid credentials");
            Send(s, msgId, Result(0x61, 49, "", "invalid credentials"));
            return null;
        }

        void Search(Stream s, byte[] msg, Ber.Tlv op, int msgId, Entry bound)
        {
            int p = op.Start;
            var searchBase = Ber.Str(msg, Ber.Read(msg, ref p));
            int scope = (int)Ber.Int(msg, Ber.Read(msg, ref p));
            Ber.Read(msg, ref p);                                       // derefAliases
            int sizeLimit = (int)Ber.Int(msg, Ber.Read(msg, ref p));
            // The time limit is read and never enforced. Under RFC 4511, a search that runs past
            // it ends with timeLimitExceeded.
            Ber.Read(msg, ref p);                                       // timeLimit
            bool typesOnly = msg[Ber.Read(msg, ref p).Start] != 0;
            var filter = Ber.Read(msg, ref p);
            var wanted = new List<string>();
            var attrs = Ber.Read(msg, ref p);
            for (int q = attrs.Start; q < attrs.End; ) wanted.Add(Ber.Str(msg, Ber.Read(msg, ref q)));

            if (searchBase == "" && scope == 0)
            {
                // This root DSE lists only three attributes and one naming context. Active
                // Directory's root DSE lists several naming contexts, among them configuration and
                // schema, and many more attributes.
                var root = new Entry { Dn = "" };
                root.Attributes.Add(new KeyValuePair<string, string[]>("namingContexts", new[] { baseDn }));
                root.Attributes.Add(new KeyValuePair<string, string[]>("defaultNamingContext", new[] { baseDn }));
                root.Attributes.Add(new KeyValuePair<string, string[]>("supportedLDAPVersion", new[] { "3" }));
                int n = Matches(msg, filter, root) ? 1 : 0;
                if (n == 1) Send(s, msgId, EntryPdu(root, wanted, typesOnly));
                Console.WriteLine("search root DSE: " + n + " entry");
                Send(s, msgId, Result(0x65, 0, "", ""));
                return;
            }
            if (bound == null)
            {
                Console.WriteLine("search " + searchBase + " without a bind: refused");
                Send(s, msgId, Result(0x65, 1, "", "a successful bind must be completed on the connection"));
                return;
            }
            if (Find(searchBase) == null)
            {
                Console.WriteLine("search " + searchBase + ": no such object");
                Send(s, msgId, Result(0x65, 32, "", "no such object"));
                return;
            }
            int count = 0;
            foreach (var e in entries)
            {
                if (!InScope(e.Dn, searchBase, scope) || !Matches(msg, filter, e)) continue;
                if (sizeLimit > 0 && count == sizeLimit)
                {
                    Console.WriteLine("search " + searchBase + ": size limit " + sizeLimit);
                    Send(s, msgId, Result(0x65, 4, "", ""));
                    return;
                }
                Send(s, msgId, EntryPdu(e, wanted, typesOnly));
                count++;
            }
            Console.WriteLine("search " + searchBase + " scope " + scope + ": " + count + " entries");
            Send(s, msgId, Result(0x65, 0, "", ""));
        }

        Entry Find(string dn)
        {
            foreach (var e in entries)
                if (SameDn(e.Dn, dn)) return e;
            return null;
        }

        static string NormDn(string dn)
        {
            var parts = dn.Split(',');
            for (int i = 0; i < parts.Length; i++) parts[i] = parts[i].Trim();
            return string.Join(",", parts).ToUpperInvariant();
        }

        static bool SameDn(string a, string b) => NormDn(a) == NormDn(b);

        static bool InScope(string dn, string searchBase, int scope)
        {
            string d = NormDn(dn), b = NormDn(searchBase);
            if (scope == 0) return d == b;
            if (!d.EndsWith("," + b)) return scope == 2 && d == b;
            return scope == 2 || d.IndexOf(',') == d.Length - b.Length - 1;
        }

        // Filter ::= and [0] | or [1] | not [2] | equalityMatch [3] | substrings [4] | present [7]; others match nothing.
        static bool Matches(byte[] msg, Ber.Tlv f, Entry e)
        {
            int p = f.Start;
            switch (f.Tag)
            {
                case 0xa0:
                    while (p < f.End) if (!Matches(msg, Ber.Read(msg, ref p), e)) return false;
                    return true;
                case 0xa1:
                    while (p < f.End) if (Matches(msg, Ber.Read(msg, ref p), e)) return true;
                    return false;
                case 0xa2:
                    return !Matches(msg, Ber.Read(msg, ref p), e);
                case 0xa3:
                {
                    var vals = e.Get(Ber.Str(msg, Ber.Read(msg, ref p)));
                    var v = Ber.Str(msg, Ber.Read(msg, ref p));
                    if (vals != null)
                        foreach (var x in vals) if (string.Equals(x, v, StringComparison.OrdinalIgnoreCase)) return true;
                    return false;
                }
                case 0xa4:
                {
                    var vals = e.Get(Ber.Str(msg, Ber.Read(msg, ref p)));
                    var subs = Ber.Read(msg, ref p);
                    if (vals == null) return false;
                    foreach (var x in vals)
                    {
                        string v = x.ToUpperInvariant();
                        int at = 0;
                        bool ok = true;
                        for (int q = subs.Start; q < subs.End && ok; )
                        {
                            var part = Ber.Read(msg, ref q);
                            var t = Ber.Str(msg, part).ToUpperInvariant();
                            if (part.Tag == 0x80) { ok = v.StartsWith(t); at = t.Length; }
                            else if (part.Tag == 0x81) { int i = v.IndexOf(t, at, StringComparison.Ordinal); ok = i >= 0; at = i + t.Length; }
                            else ok = v.Length - t.Length >= at && v.EndsWith(t);
                        }
                        if (ok) return true;
                    }
                    return false;
                }
                case 0x87:
                    return e.Get(Encoding.UTF8.GetString(msg, f.Start, f.End - f.Start)) != null;
                default:
                    return false;
            }
        }

        static byte[] EntryPdu(Entry e, List<string> wanted, bool typesOnly)
        {
            bool all = wanted.Count == 0 || wanted.Contains("*");
            var list = new List<byte[]>();
            foreach (var a in e.Attributes)
            {
                if (!all && !wanted.Exists(w => string.Equals(w, a.Key, StringComparison.OrdinalIgnoreCase))) continue;
                var vals = new List<byte[]>();
                if (!typesOnly) foreach (var v in a.Value) vals.Add(Ber.Str(0x04, v));
                list.Add(Ber.Seq(0x30, Ber.Str(0x04, a.Key), Ber.Seq(0x31, vals.ToArray())));
            }
            return Ber.Seq(0x64, Ber.Str(0x04, e.Dn), Ber.Seq(0x30, list.ToArray()));
        }

        static byte[] Result(int tag, int code, string matched, string message) =>
            Ber.Seq(tag, Ber.Tag(0x0a, Ber.IntBytes(code)), Ber.Str(0x04, matched), Ber.Str(0x04, message));

        static void Send(Stream s, int msgId, byte[] op)
        {
            var b = Ber.Seq(0x30, Ber.Tag(0x02, Ber.IntBytes(msgId)), op);
            s.Write(b, 0, b.Length);
            s.Flush();
        }

        // One whole LDAPMessage: tag, length (short or long form), contents.
        static byte[] ReadMessage(Stream s)
        {
            var head = new List<byte>();
            int t = s.ReadByte();
            if (t < 0) return null;
            head.Add((byte)t);
            int l = s.ReadByte();
            if (l < 0) return null;
            head.Add((byte)l);
            int len = l;
            if ((l & 0x80) != 0)
            {
                len = 0;
                for (int i = 0; i < (l & 0x7f); i++)
                {
                    int b = s.ReadByte();
                    if (b < 0) return null;
                    head.Add((byte)b);
                    len = (len << 8) | b;
                }
            }
            var msg = new byte[head.Count + len];
            head.CopyTo(msg);
            for (int got = head.Count; got < msg.Length; )
            {
                int n = s.Read(msg, got, msg.Length - got);
                if (n <= 0) return null;
                got += n;
            }
            return msg;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 10389;
            string users = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "staff.txt");
            string baseDn = args.Length > 2 ? args[2] : "DC=brivatix,DC=local";
            new Server(port, users, baseDn).Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }

    // The few BER forms LDAP uses: definite lengths, one-byte tags.
    public static class Ber
    {
        public struct Tlv { public int Tag, Start, End; }

        public static Tlv Read(byte[] b, ref int p)
        {
            var t = new Tlv { Tag = b[p++] };
            int len = b[p++];
            if ((len & 0x80) != 0)
            {
                int n = len & 0x7f;
                len = 0;
                for (int i = 0; i < n; i++) len = (len << 8) | b[p++];
            }
            t.Start = p;
            t.End = p + len;
            p = t.End;
            return t;
        }

        public static long Int(byte[] b, Tlv t)
        {
            long v = t.End > t.Start && (b[t.Start] & 0x80) != 0 ? -1 : 0;
            for (int i = t.Start; i < t.End; i++) v = (v << 8) | b[i];
            return v;
        }

        public static string Str(byte[] b, Tlv t) => Encoding.UTF8.GetString(b, t.Start, t.End - t.Start);

        public static byte[] IntBytes(int v)
        {
            var l = new List<byte>();
            do { l.Insert(0, (byte)(v & 0xff)); v >>= 8; } while (v != 0 && v != -1);
            if (v == 0 && (l[0] & 0x80) != 0) l.Insert(0, 0);
            if (v == -1 && (l[0] & 0x80) == 0) l.Insert(0, 0xff);
            return l.ToArray();
        }

        public static byte[] Tag(int tag, byte[] content)
        {
            var l = new List<byte> { (byte)tag };
            int n = content.Length;
            if (n < 0x80) l.Add((byte)n);
            else
            {
                var len = new List<byte>();
                for (; n > 0; n >>= 8) len.Insert(0, (byte)(n & 0xff));
                l.Add((byte)(0x80 | len.Count));
                l.AddRange(len);
            }
            l.AddRange(content);
            return l.ToArray();
        }

        public static byte[] Str(int tag, string s) => Tag(tag, Encoding.UTF8.GetBytes(s));

        public static byte[] Seq(int tag, params byte[][] parts)
        {
            var l = new List<byte>();
            foreach (var p in parts) l.AddRange(p);
            return Tag(tag, l.ToArray());
        }
    }
}
