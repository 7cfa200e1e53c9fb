// Stand-in for the broker's order server (shared by the DallaTor and AlroLio stand-ins):
// one message of its line protocol. A line is a verb followed by tab-separated key=value
// fields, e.g. "NEW\tref=1\tsym=TXFF5\tside=B\tprice=22000\tqty=1\ttype=LMT\ttif=ROD".
using System;
using System.Collections.Generic;
using System.Text;

namespace OrderServer
{
    public class OrderMessage
    {
        public string Verb;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();

        public OrderMessage(string verb)
        {
            Verb = verb;
        }

        public string this[string key]
        {
            get { string v; return Fields.TryGetValue(key, out v) ? v : null; }
            set { Fields[key] = value; }
        }

        public static OrderMessage Parse(string line)
        {
            string[] parts = line.Split('\t');
            OrderMessage m = new OrderMessage(parts[0]);
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq > 0)
                    m.Fields[parts[i].Substring(0, eq)] = parts[i].Substring(eq + 1);
            }
            return m;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(Verb);
            foreach (KeyValuePair<string, string> kv in Fields)
            {
                if (kv.Value == null) continue;
                sb.Append('\t').Append(kv.Key).Append('=').Append(kv.Value.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '));
            }
            return sb.ToString();
        }
    }
}
