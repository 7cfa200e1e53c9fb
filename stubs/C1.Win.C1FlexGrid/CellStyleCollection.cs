// Stand-in for C1.Win.C1FlexGrid.CellStyleCollection of the third-party grid control
// C1.Win.C1FlexGrid: the grid's named styles. It always holds the built-in styles
// ("Normal", "Fixed", "Highlight", "Focus", "Alternate", "EmptyArea", "GrandTotal",
// "Subtotal0".."Subtotal5", ...); Add puts in the caller's own, on "Normal" or on a given style. A name that is not there
// reads as null. The constructor takes the designer's style text
// ("Name{Key:Value;...}" entries separated by tabs) and keeps what it can read of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public class CellStyleCollection : IEnumerable
    {
        internal C1FlexGridBase _grid;
        readonly List<CellStyle> _list = new List<CellStyle>();
        readonly Dictionary<string, CellStyle> _byName = new Dictionary<string, CellStyle>(StringComparer.Ordinal);

        internal CellStyleCollection()
        {
            AddBuiltIns();
        }

        /// <summary>Collection made from the designer's style text; text that cannot be read leaves the defaults.</summary>
        public CellStyleCollection(string styleInfo)
            : this()
        {
            Apply(styleInfo);
        }

        void AddBuiltIns()
        {
            foreach (CellStyleEnum e in Enum.GetValues(typeof(CellStyleEnum)))
            {
                string name = e.ToString();
                CellStyle s = new CellStyle(name, e == CellStyleEnum.Normal ? null : "Normal");
                Put(s);
            }
            CellStyle f = Find("Fixed");
            f.BackColor = SystemColors.Control;
            f.ForeColor = SystemColors.ControlText;
            CellStyle h = Find("Highlight");
            h.BackColor = SystemColors.Highlight;
            h.ForeColor = SystemColors.HighlightText;
            CellStyle se = Find("Search");
            se.BackColor = SystemColors.Highlight;
            se.ForeColor = SystemColors.HighlightText;
            CellStyle ea = Find("EmptyArea");
            ea.BackColor = SystemColors.AppWorkspace;
            ea.Border.Color = SystemColors.ControlDarkDark;
            Find("Frozen").BackColor = Color.Beige;
            Find("NewRow").ForeColor = SystemColors.GrayText;
            CellStyle gt = Find("GrandTotal");
            gt.BackColor = Color.Black;
            gt.ForeColor = Color.White;
            for (int i = 0; i <= 5; i++)
            {
                CellStyle st = Find("Subtotal" + i);
                st.BackColor = i < 2 ? SystemColors.ControlDarkDark : SystemColors.ControlDark;
                st.ForeColor = Color.White;
            }
        }

        void Put(CellStyle s)
        {
            s._coll = this;
            _list.Add(s);
            _byName[s.Name] = s;
        }

        internal CellStyle Find(string name)
        {
            if (name == null) return null;
            CellStyle s;
            return _byName.TryGetValue(name, out s) ? s : null;
        }

        /// <summary>Reads "Name{Key:Value;Key:Value;}" entries into the styles of those names.</summary>
        internal void Apply(string styleInfo)
        {
            if (string.IsNullOrEmpty(styleInfo)) return;
            int pos = 0;
            while (pos < styleInfo.Length)
            {
                int open = styleInfo.IndexOf('{', pos);
                if (open < 0) break;
                int close = styleInfo.IndexOf('}', open + 1);
                if (close < 0) break;
                string name = styleInfo.Substring(pos, open - pos).Trim('\t', '\r', '\n', ' ');
                string body = styleInfo.Substring(open + 1, close - open - 1);
                pos = close + 1;
                if (name.Length == 0) continue;
                CellStyle s = Add(name);
                foreach (string item in body.Split(';'))
                {
                    int colon = item.IndexOf(':');
                    if (colon <= 0) continue;
                    s.ApplyElement(item.Substring(0, colon), item.Substring(colon + 1));
                }
            }
        }

        /// <summary>The styles in the designer's text form (what <see cref="CellStyleCollection(string)"/> reads).</summary>
        internal string BuildString()
        {
            var sb = new System.Text.StringBuilder();
            foreach (CellStyle s in _list)
                sb.Append(s.Name).Append('{').Append(s.BuildString()).Append("}\t");
            return sb.ToString();
        }

        /// <summary>The style of this name, or null when there is none.</summary>
        public CellStyle this[string name]
        {
            get { return Find(name); }
        }

        public CellStyle this[CellStyleEnum style]
        {
            get { return Find(style.ToString()); }
        }

        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>Adds a style based on "Normal"; a name already there gives back that style.</summary>
        public CellStyle Add(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            CellStyle s = Find(name);
            if (s != null) return s;
            s = new CellStyle(name, "Normal");
            Put(s);
            if (_grid != null) _grid.OnStyleChanged();
            return s;
        }

        /// <summary>Adds a style with the elements that <paramref name="basedOn"/> sets; a name already there gives back that style.</summary>
        public CellStyle Add(string name, CellStyle basedOn)
        {
            bool isNew = Find(name) == null;
            CellStyle s = Add(name);
            if (isNew && basedOn != null)
            {
                s._parentName = basedOn._parentName ?? "Normal";
                s.MergeFrom(basedOn);
            }
            return s;
        }

        public bool Contains(string name)
        {
            return Find(name) != null;
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
