// Stand-in for C1.Win.C1FlexGrid.CellStyle and C1.Win.C1FlexGrid.CellBorder of the
// third-party grid control C1.Win.C1FlexGrid: a named set of drawing elements (colours,
// font, alignment, border, data type, format). An element that a style does not set is
// taken from the style it is based on ("Normal" for most, "Fixed" for the fixed cells'
// custom styles), and "Normal" takes what it does not set from the grid itself.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class CellStyle
    {
        internal CellStyleCollection _coll;   // collection holding a named style
        internal C1FlexGridBase _grid;        // grid of a row's, column's or cell's own style
        internal string _parentName;          // style this one is based on (null: the grid)
        internal string _name;
        internal StyleElementFlags _def;

        Color _backColor, _foreColor;
        Font _font;
        TextAlignEnum _textAlign;
        Type _dataType;
        string _format, _comboList;
        DisplayEnum _display;
        readonly CellBorder _border;

        internal CellStyle(string name, string parentName)
        {
            _name = name;
            _parentName = parentName;
            _border = new CellBorder(this);
        }

        public string Name
        {
            get { return _name; }
        }

        internal C1FlexGridBase Grid
        {
            get { return _coll != null ? _coll._grid : _grid; }
        }

        internal CellStyle Parent
        {
            get
            {
                if (_parentName == null) return null;
                CellStyleCollection c = _coll;
                if (c == null && _grid != null) c = _grid.Styles;
                if (c == null) return null;
                CellStyle p = c.Find(_parentName);
                if (p == this) return null;
                return p;
            }
        }

        internal bool IsSet(StyleElementFlags f)
        {
            return (_def & f) != 0;
        }

        void Set(StyleElementFlags f)
        {
            _def |= f;
            Changed();
        }

        internal void Changed()
        {
            C1FlexGridBase g = Grid;
            if (g != null) g.OnStyleChanged();
        }

        public Color BackColor
        {
            get
            {
                if (IsSet(StyleElementFlags.BackColor)) return _backColor;
                CellStyle p = Parent;
                if (p != null) return p.BackColor;
                C1FlexGridBase g = Grid;
                return g != null ? g.BackColor : SystemColors.Window;
            }
            set { _backColor = value; Set(StyleElementFlags.BackColor); }
        }

        public Color ForeColor
        {
            get
            {
                if (IsSet(StyleElementFlags.ForeColor)) return _foreColor;
                CellStyle p = Parent;
                if (p != null) return p.ForeColor;
                C1FlexGridBase g = Grid;
                return g != null ? g.ForeColor : SystemColors.WindowText;
            }
            set { _foreColor = value; Set(StyleElementFlags.ForeColor); }
        }

        public Font Font
        {
            get
            {
                if (IsSet(StyleElementFlags.Font) && _font != null) return _font;
                CellStyle p = Parent;
                if (p != null) return p.Font;
                C1FlexGridBase g = Grid;
                return g != null ? g.Font : Control.DefaultFont;
            }
            set
            {
                _font = value;
                if (value == null) _def &= ~StyleElementFlags.Font;
                else _def |= StyleElementFlags.Font;
                Changed();
            }
        }

        public TextAlignEnum TextAlign
        {
            get
            {
                if (IsSet(StyleElementFlags.TextAlign)) return _textAlign;
                CellStyle p = Parent;
                return p != null ? p.TextAlign : TextAlignEnum.GeneralCenter;
            }
            set { _textAlign = value; Set(StyleElementFlags.TextAlign); }
        }

        public Type DataType
        {
            get
            {
                if (IsSet(StyleElementFlags.DataType)) return _dataType;
                CellStyle p = Parent;
                return p != null ? p.DataType : null;
            }
            set { _dataType = value; Set(StyleElementFlags.DataType); }
        }

        public string Format
        {
            get
            {
                if (IsSet(StyleElementFlags.Format)) return _format;
                CellStyle p = Parent;
                return p != null ? p.Format : "";
            }
            set { _format = value; Set(StyleElementFlags.Format); }
        }

        /// <summary>Choices offered by the cell editor, separated by '|'.</summary>
        public string ComboList
        {
            get
            {
                if (IsSet(StyleElementFlags.ComboList)) return _comboList;
                CellStyle p = Parent;
                return p != null ? p.ComboList : "";
            }
            set { _comboList = value; Set(StyleElementFlags.ComboList); }
        }

        public DisplayEnum Display
        {
            get
            {
                if (IsSet(StyleElementFlags.Display)) return _display;
                CellStyle p = Parent;
                return p != null ? p.Display : DisplayEnum.Stretch;
            }
            set { _display = value; Set(StyleElementFlags.Display); }
        }

        public CellBorder Border
        {
            get { return _border; }
        }

        /// <summary>Forgets every element that this style sets, so all come from its base again.</summary>
        public void Clear()
        {
            Clear(StyleElementFlags.All);
        }

        public void Clear(StyleElementFlags flags)
        {
            _def &= ~flags;
            if ((flags & StyleElementFlags.Font) != 0) _font = null;
            Changed();
        }

        /// <summary>Copies the elements that <paramref name="src"/> sets onto this style.</summary>
        internal void MergeFrom(CellStyle src)
        {
            if (src == null) return;
            StyleElementFlags d = src._def;
            if ((d & StyleElementFlags.BackColor) != 0) _backColor = src._backColor;
            if ((d & StyleElementFlags.ForeColor) != 0) _foreColor = src._foreColor;
            if ((d & StyleElementFlags.Font) != 0) _font = src._font;
            if ((d & StyleElementFlags.TextAlign) != 0) _textAlign = src._textAlign;
            if ((d & StyleElementFlags.DataType) != 0) _dataType = src._dataType;
            if ((d & StyleElementFlags.Format) != 0) _format = src._format;
            if ((d & StyleElementFlags.ComboList) != 0) _comboList = src._comboList;
            if ((d & StyleElementFlags.Display) != 0) _display = src._display;
            if ((d & StyleElementFlags.Border) != 0) _border.CopyFrom(src._border);
            _def |= d;
        }

        /// <summary>Text of the elements this style sets, in the designer's "Key:Value;" form.</summary>
        internal string BuildString()
        {
            var sb = new System.Text.StringBuilder();
            var cc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Color));
            if (IsSet(StyleElementFlags.Font) && _font != null)
                sb.Append("Font:").Append(System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(_font)).Append(';');
            if (IsSet(StyleElementFlags.BackColor)) sb.Append("BackColor:").Append(cc.ConvertToInvariantString(_backColor)).Append(';');
            if (IsSet(StyleElementFlags.ForeColor)) sb.Append("ForeColor:").Append(cc.ConvertToInvariantString(_foreColor)).Append(';');
            if (IsSet(StyleElementFlags.TextAlign)) sb.Append("TextAlign:").Append(_textAlign).Append(';');
            if (IsSet(StyleElementFlags.Border))
                sb.Append("Border:").Append(_border.Style).Append(',').Append(_border.Width).Append(',')
                  .Append(cc.ConvertToInvariantString(_border.Color)).Append(';');
            if (IsSet(StyleElementFlags.DataType) && _dataType != null) sb.Append("DataType:").Append(_dataType.FullName).Append(';');
            if (IsSet(StyleElementFlags.Format)) sb.Append("Format:").Append(_format).Append(';');
            if (IsSet(StyleElementFlags.ComboList)) sb.Append("ComboList:").Append(_comboList).Append(';');
            if (IsSet(StyleElementFlags.Display)) sb.Append("Display:").Append(_display).Append(';');
            return sb.ToString();
        }

        /// <summary>Sets one element from its designer text ("BackColor", "White"); unknown keys and bad values are skipped.</summary>
        internal void ApplyElement(string key, string value)
        {
            try
            {
                var cc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Color));
                switch (key.Trim())
                {
                    case "BackColor": BackColor = (Color)cc.ConvertFromInvariantString(value.Trim()); break;
                    case "ForeColor": ForeColor = (Color)cc.ConvertFromInvariantString(value.Trim()); break;
                    case "Font":
                        Font = (Font)System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value.Trim());
                        break;
                    case "TextAlign": TextAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), value.Trim(), true); break;
                    case "DataType": DataType = Type.GetType(value.Trim(), false); break;
                    case "Format": Format = value; break;
                    case "ComboList": ComboList = value; break;
                    case "Display":
                        DisplayEnum d;
                        if (Enum.TryParse(value.Trim(), true, out d)) Display = d;
                        break;
                    case "Border":
                        string[] parts = value.Split(',');
                        BorderStyleEnum bs;
                        if (parts.Length > 0 && Enum.TryParse(parts[0].Trim(), true, out bs)) _border.Style = bs;
                        int w;
                        if (parts.Length > 1 && int.TryParse(parts[1].Trim(), out w)) _border.Width = w;
                        if (parts.Length > 2) _border.Color = (Color)cc.ConvertFromInvariantString(parts[2].Trim());
                        break;
                }
            }
            catch (Exception)
            {
                // A value this machine cannot make (a missing font, an unknown colour) keeps the base's.
            }
        }

        public override string ToString()
        {
            return _name ?? base.ToString();
        }
    }

    /// <summary>Line drawn at the right and bottom edges of the cells that use a style.</summary>
    public class CellBorder
    {
        readonly CellStyle _owner;
        BorderStyleEnum _style = BorderStyleEnum.Flat;
        int _width = 1;
        Color _color = SystemColors.ControlDark;

        internal CellBorder(CellStyle owner)
        {
            _owner = owner;
        }

        CellBorder Effective
        {
            get
            {
                if (_owner.IsSet(StyleElementFlags.Border)) return this;
                CellStyle p = _owner.Parent;
                return p != null ? p.Border.Effective : this;
            }
        }

        void Define()
        {
            if (_owner.IsSet(StyleElementFlags.Border)) return;
            CellBorder e = Effective;
            if (e != this) CopyFrom(e);
            _owner._def |= StyleElementFlags.Border;
        }

        internal void CopyFrom(CellBorder b)
        {
            _style = b._style;
            _width = b._width;
            _color = b._color;
        }

        public BorderStyleEnum Style
        {
            get { return Effective._style; }
            set { Define(); _style = value; _owner.Changed(); }
        }

        public int Width
        {
            get { return Effective._width; }
            set { Define(); _width = value; _owner.Changed(); }
        }

        public Color Color
        {
            get { return Effective._color; }
            set { Define(); _color = value; _owner.Changed(); }
        }
    }
}
