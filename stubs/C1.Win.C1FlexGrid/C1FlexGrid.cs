// Stand-in for C1.Win.C1FlexGrid.C1FlexGrid and C1FlexGridBase of the third-party grid
// control C1.Win.C1FlexGrid (ComponentOne FlexGrid for WinForms): a WinForms control that
// holds a table of cells (rows and columns, the first Rows.Fixed rows and Cols.Fixed columns
// being fixed headers), shows it, and lets the user select, sort, resize, drag and edit.
// This file: the settings, the events and the cell data; the other C1FlexGrid.*.cs files
// hold data binding, painting and user input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using FrameStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : C1FlexGridBase
    {
        public C1FlexGrid()
        {
        }
    }

    public partial class C1FlexGridBase : Control, ISupportInitialize
    {
        readonly RowCollection _rows;
        readonly ColumnCollection _cols;
        CellStyleCollection _styles;

        AllowDraggingEnum _allowDragging = AllowDraggingEnum.Columns;
        AllowMergingEnum _allowMerging = AllowMergingEnum.None;
        AllowResizingEnum _allowResizing = AllowResizingEnum.Columns;
        AllowSortingEnum _allowSorting = AllowSortingEnum.SingleColumn;
        bool _allowEditing = true;
        bool _autoResize = true;
        bool _extendLastCol;
        bool _showCursor;
        bool _showSort = true;
        DrawModeEnum _drawMode = DrawModeEnum.Normal;
        FocusRectEnum _focusRect = FocusRectEnum.Light;
        HighLightEnum _highLight = HighLightEnum.Always;
        SelectionModeEnum _selectionMode = SelectionModeEnum.Default;
        FrameStyle _borderStyle = FrameStyle.Fixed3D;
        ScrollBars _scrollBars = ScrollBars.Both;
        SubtotalPositionEnum _subtotalPosition = SubtotalPositionEnum.AboveData;
        VisualStyle _visualStyle = VisualStyle.Custom;
        string _clipSeparators = "\t\r";
        int _initDepth;

        public C1FlexGridBase()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            _rows = new RowCollection(this);
            _cols = new ColumnCollection(this);
            _styles = new CellStyleCollection();
            _styles._grid = this;
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            _cols.Count = 10;
            _rows.Count = 50;
            if (_rows.Count > _rows.Fixed && _cols.Count > _cols.Fixed)
            {
                _row = _rowSel = _rows.Fixed;
                _col = _colSel = _cols.Fixed;
            }
            InitScrollBars();
            Size = new Size(240, 150);
        }

        // ---- events ----

        /// <summary>Raised for each cell about to be painted when DrawMode is OwnerDraw.</summary>
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        /// <summary>Raised after the bound list changed and the grid followed it.</summary>
        public event ListChangedEventHandler AfterDataRefresh;
        public event SortColEventHandler AfterSort;
        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler CellChanged;
        public event ValidateEditEventHandler ValidateEdit;
        public event EventHandler ChangeEdit;
        public event EventHandler SelChange;
        public event EventHandler RowColChange;
        public event RangeEventHandler AfterSelChange;
        public event RangeEventHandler AfterScroll;
        public event BeforeMouseDownEventHandler BeforeMouseDown;
        public event DragRowColEventHandler AfterDragColumn;
        public event GridChangedEventHandler GridChanged;

        // ---- structure ----

        public RowCollection Rows
        {
            get { return _rows; }
        }

        public ColumnCollection Cols
        {
            get { return _cols; }
        }

        /// <summary>The named styles; a new collection (the designer's) takes the place of the old one.</summary>
        public CellStyleCollection Styles
        {
            get { return _styles; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _styles._grid = null;
                _styles = value;
                _styles._grid = this;
                OnLayoutChanged();
            }
        }

        /// <summary>All the styles in the designer's text form; setting it reads such text into Styles.</summary>
        public string StyleInfo
        {
            get { return _styles.BuildString(); }
            set
            {
                _styles.Apply(value);
                OnStyleChanged();
            }
        }

        /// <summary>
        /// The columns in the designer's text form: "count,fixed,...,defaultWidth,Columns:" then
        /// "index{Name:...;Caption:...;Width:...;...}" entries separated by tabs.
        /// </summary>
        public string ColumnInfo
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append(_cols.Count).Append(',').Append(_cols.Fixed).Append(",0,0,0,").Append(_cols.DefaultSize).Append(",Columns:");
                for (int i = 0; i < _cols.Count; i++)
                {
                    Column c = _cols[i];
                    sb.Append(i).Append('{');
                    if (c._size >= 0) sb.Append("Width:").Append(c._size).Append(';');
                    if (!string.IsNullOrEmpty(c._name)) sb.Append("Name:\"").Append(c._name).Append("\";");
                    if (c._caption != null) sb.Append("Caption:\"").Append(c._caption).Append("\";");
                    if (!c.AllowEditing) sb.Append("AllowEditing:False;");
                    if (!c.Visible) sb.Append("Visible:False;");
                    if (c.DataType != null) sb.Append("DataType:").Append(c.DataType.FullName).Append(';');
                    sb.Append("}\t");
                }
                return sb.ToString();
            }
            set { ApplyColumnInfo(value); }
        }

        void ApplyColumnInfo(string info)
        {
            if (string.IsNullOrEmpty(info)) return;
            int colon = info.IndexOf("Columns:", StringComparison.Ordinal);
            string head = colon >= 0 ? info.Substring(0, colon) : info;
            string[] nums = head.Split(',');
            int n;
            if (nums.Length > 0 && int.TryParse(nums[0].Trim(), out n) && n >= 0) _cols.Count = n;
            if (nums.Length > 1 && int.TryParse(nums[1].Trim(), out n) && n >= 0) _cols.Fixed = n;
            if (nums.Length > 5 && int.TryParse(nums[5].Trim(), out n) && n > 0) _cols.DefaultSize = n;
            if (colon < 0) return;
            string body = info.Substring(colon + "Columns:".Length);
            int pos = 0;
            while (pos < body.Length)
            {
                int open = body.IndexOf('{', pos);
                if (open < 0) break;
                int close = body.IndexOf('}', open + 1);
                if (close < 0) break;
                int idx;
                bool ok = int.TryParse(body.Substring(pos, open - pos).Trim('\t', '\r', '\n', ' '), out idx);
                string items = body.Substring(open + 1, close - open - 1);
                pos = close + 1;
                if (!ok || idx < 0 || idx >= _cols.Count) continue;
                Column c = _cols[idx];
                foreach (string item in items.Split(';'))
                {
                    int k = item.IndexOf(':');
                    if (k <= 0) continue;
                    string key = item.Substring(0, k).Trim();
                    string val = item.Substring(k + 1).Trim().Trim('"');
                    int w;
                    bool b;
                    switch (key)
                    {
                        case "Width": if (int.TryParse(val, out w)) c.Width = w; break;
                        case "Name": c.Name = val; break;
                        case "Caption": c.Caption = val; break;
                        case "AllowEditing": if (bool.TryParse(val, out b)) c.AllowEditing = b; break;
                        case "AllowSorting": if (bool.TryParse(val, out b)) c.AllowSorting = b; break;
                        case "Visible": if (bool.TryParse(val, out b)) c.Visible = b; break;
                        case "DataType":
                            Type t = Type.GetType(val, false);
                            if (t != null) c.DataType = t;
                            break;
                        case "TextAlign":
                            TextAlignEnum ta;
                            if (Enum.TryParse(val, out ta)) c.TextAlign = ta;
                            break;
                        case "TextAlignFixed":
                            if (Enum.TryParse(val, out ta)) c.TextAlignFixed = ta;
                            break;
                        case "Format": c.Format = val; break;
                    }
                }
            }
        }

        // ---- settings ----

        public bool AllowEditing
        {
            get { return _allowEditing; }
            set { _allowEditing = value; }
        }

        /// <summary>Whether the user may add rows; the grid keeps the setting, its callers add rows themselves.</summary>
        public bool AllowAddNew { get; set; }

        public AllowDraggingEnum AllowDragging
        {
            get { return _allowDragging; }
            set { _allowDragging = value; }
        }

        public AllowMergingEnum AllowMerging
        {
            get { return _allowMerging; }
            set { _allowMerging = value; Invalidate(); }
        }

        public AllowResizingEnum AllowResizing
        {
            get { return _allowResizing; }
            set { _allowResizing = value; }
        }

        public AllowSortingEnum AllowSorting
        {
            get { return _allowSorting; }
            set { _allowSorting = value; }
        }

        /// <summary>Whether the columns are sized to their contents whenever the bound data is loaded.</summary>
        public bool AutoResize
        {
            get { return _autoResize; }
            set { _autoResize = value; }
        }

        public FrameStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; OnLayoutChanged(); }
        }

        public DrawModeEnum DrawMode
        {
            get { return _drawMode; }
            set { _drawMode = value; Invalidate(); }
        }

        /// <summary>Manual: the grid is a drop target whose DragOver/DragDrop events the caller handles.</summary>
        public DropModeEnum DropMode
        {
            get { return AllowDrop ? DropModeEnum.Manual : DropModeEnum.None; }
            set { AllowDrop = value != DropModeEnum.None; }
        }

        /// <summary>Whether the last column is widened to the grid's right edge.</summary>
        public bool ExtendLastCol
        {
            get { return _extendLastCol; }
            set { _extendLastCol = value; OnLayoutChanged(); }
        }

        public FocusRectEnum FocusRect
        {
            get { return _focusRect; }
            set { _focusRect = value; Invalidate(); }
        }

        public HighLightEnum HighLight
        {
            get { return _highLight; }
            set { _highLight = value; Invalidate(); }
        }

        public ScrollBars ScrollBars
        {
            get { return _scrollBars; }
            set { _scrollBars = value; OnLayoutChanged(); }
        }

        /// <summary>Whether the cells follow the scroll bar's thumb while it is dragged.</summary>
        public bool ScrollTrack { get; set; } = true;

        /// <summary>Whether a tip with the top row's number shows while the vertical thumb is dragged.</summary>
        public bool ScrollTips { get; set; }

        public SelectionModeEnum SelectionMode
        {
            get { return _selectionMode; }
            set
            {
                _selectionMode = value;
                if (value != SelectionModeEnum.ListBox)
                    foreach (Row r in _rows._list) r._selected = false;
                _selVersion++;
                SetSelection(_row, _col, _row, _col, false);
                Invalidate();
            }
        }

        /// <summary>Whether the row header of the cursor's row shows a marker.</summary>
        public bool ShowCursor
        {
            get { return _showCursor; }
            set { _showCursor = value; Invalidate(); }
        }

        /// <summary>Whether the header of the sorted column shows the sort direction.</summary>
        public bool ShowSort
        {
            get { return _showSort; }
            set { _showSort = value; Invalidate(); }
        }

        public SubtotalPositionEnum SubtotalPosition
        {
            get { return _subtotalPosition; }
            set { _subtotalPosition = value; }
        }

        /// <summary>Colour scheme of the headers: Office2010Blue gives them blue tones.</summary>
        public VisualStyle VisualStyle
        {
            get { return _visualStyle; }
            set { _visualStyle = value; Invalidate(); }
        }

        /// <summary>Column then row separator used by Clip and AddItem.</summary>
        public string ClipSeparators
        {
            get { return _clipSeparators; }
            set { _clipSeparators = string.IsNullOrEmpty(value) ? "\t\r" : value; }
        }

        char ColSep
        {
            get { return _clipSeparators[0]; }
        }

        char RowSep
        {
            get { return _clipSeparators.Length > 1 ? _clipSeparators[1] : '\r'; }
        }

        // ---- ISupportInitialize ----

        public void BeginInit()
        {
            _initDepth++;
        }

        public void EndInit()
        {
            if (_initDepth > 0) _initDepth--;
            if (_initDepth == 0) OnLayoutChanged();
        }

        // ---- cell data ----

        public object this[int row, int col]
        {
            get { return GetData(row, col); }
            set { SetData(row, col, value); }
        }

        public object this[int row, string colName]
        {
            get { return GetData(row, ColIndex(colName)); }
            set { SetData(row, ColIndex(colName), value); }
        }

        int ColIndex(string colName)
        {
            int c = _cols.IndexOf(colName);
            if (c < 0) throw new ArgumentException("No column named '" + colName + "' in the grid.", "colName");
            return c;
        }

        /// <summary>Value of a cell: the header caption in the first fixed row, the bound field in a bound row.</summary>
        public object GetData(int row, int col)
        {
            Row r = _rows[row];
            Column c = _cols[col];
            if (row == 0 && _rows.Fixed > 0) return c._caption;
            if (r._dataIndex >= 0 && c._prop != null && _list != null && r._dataIndex < _list.Count)
            {
                object v = c._prop.GetValue(_list[r._dataIndex]);
                return v is DBNull ? null : v;
            }
            object o;
            if (r._values != null && r._values.TryGetValue(c._slot, out o)) return o;
            return null;
        }

        /// <summary>Puts a value in a cell, changed to the column's data type when it can be.</summary>
        public bool SetData(int row, int col, object value)
        {
            Row r = _rows[row];
            Column c = _cols[col];
            if (row == 0 && _rows.Fixed > 0)
            {
                c.Caption = value == null ? null : Convert.ToString(value, CultureInfo.CurrentCulture);
                return true;
            }
            bool ok = true;
            if (r._dataIndex >= 0 && c._prop != null && _list != null && r._dataIndex < _list.Count)
            {
                object v = Coerce(value, c._prop.PropertyType, out ok);
                if (v == null && _list is System.Data.DataView) v = DBNull.Value;
                c._prop.SetValue(_list[r._dataIndex], v);
            }
            else
            {
                object v = Coerce(value, c.DataType, out ok);
                if (r._values == null) r._values = new Dictionary<int, object>();
                object old;
                if (r._values.TryGetValue(c._slot, out old) && Equals(old, v)) return ok;
                r._values[c._slot] = v;
            }
            InvalidateCell(row, col);
            var h = CellChanged;
            if (h != null) h(this, new RowColEventArgs(row, col));
            return ok;
        }

        /// <summary>Changes <paramref name="value"/> to <paramref name="type"/>; a value that does not convert is kept as it is.</summary>
        internal static object Coerce(object value, Type type, out bool ok)
        {
            ok = true;
            if (value is DBNull) value = null;
            if (value == null || type == null || type == typeof(object) || type.IsInstanceOfType(value)) return value;
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsInstanceOfType(value)) return value;
            try
            {
                string s = value as string;
                if (s != null)
                {
                    if (s.Trim().Length == 0 && t != typeof(string)) return null;
                    if (t == typeof(bool))
                    {
                        if (s == "1" || s == "-1") return true;
                        if (s == "0") return false;
                    }
                    TypeConverter conv = TypeDescriptor.GetConverter(t);
                    if (conv.CanConvertFrom(typeof(string))) return conv.ConvertFromString(null, CultureInfo.CurrentCulture, s.Trim());
                }
                if (t.IsEnum) return Enum.ToObject(t, value);
                if (value is IConvertible) return Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
            }
            ok = false;
            return value;
        }

        /// <summary>The text a cell shows: its value through the column's or style's Format.</summary>
        internal string GetDataDisplay(int row, int col, CellStyle style)
        {
            return FormatValue(GetData(row, col), style);
        }

        internal static string FormatValue(object v, CellStyle style)
        {
            if (v == null) return "";
            string fmt = style != null ? style.Format : null;
            if (!string.IsNullOrEmpty(fmt))
            {
                IFormattable f = v as IFormattable;
                if (f != null)
                {
                    try { return f.ToString(fmt, CultureInfo.CurrentCulture); }
                    catch (FormatException) { }
                }
            }
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        internal void ClearContent(RowCol rc)
        {
            Row r = rc as Row;
            if (r != null)
            {
                if (r._values != null) r._values.Clear();
                return;
            }
            Column c = (Column)rc;
            foreach (Row row in _rows._list)
                if (row._values != null) row._values.Remove(c._slot);
        }

        /// <summary>Clears the whole grid: contents, own styles and/or user data.</summary>
        public void Clear()
        {
            Clear(ClearFlags.All);
        }

        public void Clear(ClearFlags flags)
        {
            foreach (Row r in _rows._list)
            {
                if ((flags & ClearFlags.Content) != 0 && r._values != null) r._values.Clear();
                if ((flags & ClearFlags.Style) != 0) { r._style = null; r._styleFixed = null; r._cellStyles = null; }
                if ((flags & ClearFlags.UserData) != 0) r.UserData = null;
            }
            foreach (Column c in _cols._list)
            {
                if ((flags & ClearFlags.Content) != 0 && _rows.Fixed > 0) c._caption = null;
                if ((flags & ClearFlags.Style) != 0) { c._style = null; c._styleFixed = null; }
                if ((flags & ClearFlags.UserData) != 0) c.UserData = null;
            }
            Invalidate();
        }

        /// <summary>Gives one cell a style of its own (null takes it away).</summary>
        public void SetCellStyle(int row, int col, CellStyle style)
        {
            Row r = _rows[row];
            Column c = _cols[col];
            if (style == null)
            {
                if (r._cellStyles != null) r._cellStyles.Remove(c._slot);
            }
            else
            {
                if (r._cellStyles == null) r._cellStyles = new Dictionary<int, CellStyle>();
                r._cellStyles[c._slot] = style;
            }
            InvalidateCell(row, col);
        }

        internal CellStyle GetCellStyle(int row, int col)
        {
            Row r = _rows[row];
            CellStyle s;
            if (r._cellStyles != null && r._cellStyles.TryGetValue(_cols[col]._slot, out s)) return s;
            return null;
        }

        public CellRange GetCellRange(int row, int col)
        {
            return new CellRange(this, row, col, row, col);
        }

        /// <summary>Adds a row at the end, its cells filled from <paramref name="item"/> split at the column separator.</summary>
        public Row AddItem(string item)
        {
            Row r = _rows.Add();
            int row = r.Index;
            if (item != null)
            {
                string[] parts = item.Split(ColSep);
                for (int i = 0; i < parts.Length && i < _cols.Count; i++) SetData(row, i, parts[i]);
            }
            return r;
        }

        /// <summary>Removes the row at <paramref name="row"/>.</summary>
        public void RemoveItem(int row)
        {
            RemoveRowAt(row);
        }

        /// <summary>The selected cells as text: columns split by the column separator, rows by the row separator.</summary>
        public string Clip
        {
            get
            {
                var sb = new StringBuilder();
                CellRange sel = SelectionRange;
                if (_row < 0 || _col < 0) return "";
                for (int r = sel.TopRow; r <= sel.BottomRow; r++)
                {
                    if (_selectionMode == SelectionModeEnum.ListBox && !_rows[r]._selected && r != _row) continue;
                    if (sb.Length > 0) sb.Append(RowSep);
                    for (int c = sel.LeftCol; c <= sel.RightCol; c++)
                    {
                        if (c > sel.LeftCol) sb.Append(ColSep);
                        object v = GetData(r, c);
                        if (v != null) sb.Append(Convert.ToString(v, CultureInfo.CurrentCulture));
                    }
                }
                return sb.ToString();
            }
            set
            {
                if (value == null || _row < 0 || _col < 0) return;
                string[] lines = value.Split(RowSep);
                for (int i = 0; i < lines.Length && _row + i < _rows.Count; i++)
                {
                    string[] cells = lines[i].TrimEnd('\n').Split(ColSep);
                    for (int j = 0; j < cells.Length && _col + j < _cols.Count; j++) SetData(_row + i, _col + j, cells[j]);
                }
            }
        }

        // ---- notifications from the collections and styles ----

        internal void OnStyleChanged()
        {
            if (_painting) return;
            Invalidate();
        }

        internal void OnLayoutChanged()
        {
            _layoutDirty = true;
            if (_painting) return;
            Invalidate();
        }

        internal void OnRowsChanged(GridChangedTypeEnum type)
        {
            ClampSelection();
            RaiseGridChanged(type == GridChangedTypeEnum.RowRemoved ? GridChangedTypeEnum.RowRemoved : GridChangedTypeEnum.RowCount, -1);
        }

        internal void OnRowInserted(int index)
        {
            ClampSelection();
            RaiseGridChanged(GridChangedTypeEnum.RowAdded, index);
        }

        void AfterRowRemoved(int index)
        {
            ClampSelection();
            RaiseGridChanged(GridChangedTypeEnum.RowRemoved, index);
        }

        void RaiseGridChanged(GridChangedTypeEnum type, int row)
        {
            var h = GridChanged;
            if (h != null) h(this, new GridChangedEventArgs(type, row, -1));
        }

        internal void OnColumnMoved(int from, int to)
        {
            if (_col == from) _col = _colSel = to;
            Invalidate();
        }

        internal void InvalidateRowCol(RowCol rc)
        {
            if (_painting) { _repaintAfter = true; return; }
            Invalidate();
        }

        internal void InvalidateCell(int row, int col)
        {
            if (_painting) { _repaintAfter = true; return; }
            if (!IsHandleCreated) return;
            Rectangle rc = GetCellRectNoLayoutCheck(row, col);
            if (rc.Width > 0 && rc.Height > 0) Invalidate(rc);
        }
    }
}
