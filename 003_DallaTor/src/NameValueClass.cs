namespace DallaTor
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Managed half of NameValueClass for the stand-in: the name/value bag itself. GetValue gives
    /// null for a name that was never set.
    /// </summary>
    public partial class NameValueClass
    {
        internal readonly Dictionary<string, string> values = new Dictionary<string, string>();

        private string Get(string Name)
        {
            lock (values)
            {
                string v;
                return values.TryGetValue(Name, out v) ? v : null;
            }
        }

        private void Set(string Name, string Value)
        {
            lock (values) values[Name] = Value;
        }

        private int Delete(string Name)
        {
            lock (values) return values.Remove(Name) ? 1 : 0;
        }

        private int Count()
        {
            lock (values) return values.Count;
        }

        private static Exception NoComObject() => StandIn.NoComObject();
    }
}
