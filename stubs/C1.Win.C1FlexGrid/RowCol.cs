// Stand-in for C1.Win.C1FlexGrid.RowCol, Row, Column and Node of the third-party grid
// control C1.Win.C1FlexGrid: one row or column of a C1FlexGrid, with its size, visibility,
// editing and merging switches, own styles (Style for scrollable cells, StyleFixed for fixed
// cells) and access to its cells' data. Like the original, TextAlign, TextAlignFixed,
// DataType and Format live in the row's or column's own style, made when first set.
using System;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public abstract class RowCol
    {
        internal C1FlexGridBase _grid;
        internal int _index = -1;
        internal CellStyle _style, _styleFixed;
        internal bool _visible = true;
        internal bool _allowEditing = true;
        internal bool _allowMerging;
        internal bool _selected;
        internal int _size = -1;

        internal RowCol(C1FlexGridBase grid)
        {
            _grid = grid;
        }

        internal abstract bool IsRow { get; }

        internal RowColCollection Collection
        {
            get
            {
                if (_grid == null) return null;
                return IsRow ? (RowColCollection)_grid.Rows : _grid.Cols;
            }
        }

        /// <summary>Position in the grid's row or column collection (-1 once removed).</summary>
        public int Index
        {
            get
            {
                RowColCollection c = Collection;
                if (c != null) c.Renumber();
                return _index;
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (_grid != null) _grid.OnLayoutChanged();
            }
        }

        public bool AllowEditing
        {
            get { return _allowEditing; }
            set { _allowEditing = value; }
        }

        /// <summary>Whether equal neighbouring cells of this row or column are drawn as one (see C1FlexGrid.AllowMerging).</summary>
        public bool AllowMerging
        {
            get { return _allowMerging; }
            set
            {
                _allowMerging = value;
                if (_grid != null) _grid.Invalidate();
            }
        }

        /// <summary>Whether this row or column is selected: its own mark in ListBox mode, otherwise whether the selection covers it.</summary>
        public bool Selected
        {
            get { return _grid != null ? _grid.IsSelected(this) : _selected; }
            set
            {
                if (_grid != null) _grid.SetSelected(this, value);
                else _selected = value;
            }
        }

        /// <summary>Whatever the caller keeps with this row or column.</summary>
        public object UserData { get; set; }

        internal CellStyle NewStyle(bool isFixed)
        {
            if (isFixed)
            {
                if (_styleFixed == null) _styleFixed = MakeOwnStyle("Fixed");
                return _styleFixed;
            }
            if (_style == null) _style = MakeOwnStyle("Normal");
            return _style;
        }

        CellStyle MakeOwnStyle(string basedOn)
        {
            string name = (IsRow ? "Row" : "Col") + Index + (basedOn == "Fixed" ? "Fixed" : "");
            CellStyle s = new CellStyle(name, basedOn);
            s._grid = _grid;
            return s;
        }

        /// <summary>The own style of this row's or column's scrollable cells.</summary>
        public virtual CellStyle Style
        {
            get { return _style; }
            set
            {
                if (_style == value) return;
                _style = value;
                if (_grid != null) _grid.InvalidateRowCol(this);
            }
        }

        /// <summary>The own style of this row's or column's fixed cells.</summary>
        public virtual CellStyle StyleFixed
        {
            get { return _styleFixed; }
            set
            {
                if (_styleFixed == value) return;
                _styleFixed = value;
                if (_grid != null) _grid.InvalidateRowCol(this);
            }
        }

        /// <summary>The style the fixed cells are drawn with: the own one, or else the grid's "Fixed" style.</summary>
        public CellStyle StyleFixedDisplay
        {
            get
            {
                if (_styleFixed != null) return _styleFixed;
                return _grid != null ? _grid.Styles["Fixed"] : NewStyle(true);
            }
        }

        public TextAlignEnum TextAlign
        {
            get { return _style != null ? _style.TextAlign : TextAlignEnum.GeneralCenter; }
            set { NewStyle(false).TextAlign = value; }
        }

        public TextAlignEnum TextAlignFixed
        {
            get { return _styleFixed != null ? _styleFixed.TextAlign : TextAlignEnum.GeneralCenter; }
            set { NewStyle(true).TextAlign = value; }
        }

        /// <summary>Type the cells' values are kept as; values put in are changed to it when they can be.</summary>
        public Type DataType
        {
            get { return _style != null ? _style.DataType : null; }
            set { NewStyle(false).DataType = value; }
        }

        /// <summary>.NET format string the cells' values are shown with.</summary>
        public string Format
        {
            get { return _style != null ? _style.Format : ""; }
            set { NewStyle(false).Format = value; }
        }

        /// <summary>Clears what <paramref name="flags"/> names: the cells' contents, the own styles, the user data.</summary>
        public void Clear(ClearFlags flags)
        {
            if ((flags & ClearFlags.Style) != 0)
            {
                _style = null;
                _styleFixed = null;
            }
            if ((flags & ClearFlags.UserData) != 0) UserData = null;
            if ((flags & ClearFlags.Content) != 0 && _grid != null) _grid.ClearContent(this);
            if (_grid != null) _grid.InvalidateRowCol(this);
        }
    }

    public class Column : RowCol
    {
        internal string _name;
        internal string _caption;
        internal int _slot;                                     // key of this column's values in Row._values
        internal System.ComponentModel.PropertyDescriptor _prop; // bound field
        internal bool _allowSorting = true;
        internal bool _allowResizing = true;
        internal string _comboList;

        internal Column(C1FlexGridBase grid, int slot)
            : base(grid)
        {
            _slot = slot;
        }

        internal override bool IsRow
        {
            get { return false; }
        }

        /// <summary>Key that Cols[name] and grid[row, name] find this column by; in a bound grid, the
        /// field it shows (renaming it to a field of the list binds it to that field, to another name unbinds it).</summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                if (_grid != null)
                {
                    _grid.BindToField(this);
                    _grid.Cols.NamesChanged();
                }
            }
        }

        /// <summary>Text of this column's cell in the first fixed row (the header).</summary>
        public string Caption
        {
            get { return _caption ?? ""; }
            set
            {
                _caption = value;
                if (_grid != null) _grid.InvalidateRowCol(this);
            }
        }

        /// <summary>Width in pixels (the collection's DefaultSize until set).</summary>
        public int Width
        {
            get
            {
                if (_size >= 0) return _size;
                return _grid != null ? _grid.Cols.DefaultSize : 75;
            }
            set
            {
                if (_size == value) return;
                _size = value;
                if (_grid != null) _grid.OnLayoutChanged();
            }
        }

        /// <summary>Left edge, from the grid's left, before scrolling.</summary>
        public int Left
        {
            get { return _grid != null ? _grid.ColLeft(Index) : 0; }
        }

        public int Right
        {
            get { return Left + (Visible ? Width : 0); }
        }

        /// <summary>Index, or -1 when the column is no longer in the grid.</summary>
        public int SafeIndex
        {
            get { return Index; }
        }

        public bool AllowSorting
        {
            get { return _allowSorting; }
            set { _allowSorting = value; }
        }

        public bool AllowResizing
        {
            get { return _allowResizing; }
            set { _allowResizing = value; }
        }

        /// <summary>Choices the cell editor offers, separated by '|'.</summary>
        public string ComboList
        {
            get { return _comboList ?? ""; }
            set { _comboList = value; }
        }

        /// <summary>The value of this column in row <paramref name="row"/>.</summary>
        public object this[int row]
        {
            get { return _grid[row, Index]; }
            set { _grid[row, Index] = value; }
        }

        /// <summary>Moves this column to position <paramref name="index"/>.</summary>
        public void Move(int index)
        {
            _grid.Cols.Move(Index, index);
        }

        public override CellStyle Style
        {
            // A column's own style is made on first use, so Cols[x].Style.BackColor = ... works.
            get { return NewStyle(false); }
            set { base.Style = value; }
        }

        public override CellStyle StyleFixed
        {
            get { return NewStyle(true); }
            set { base.StyleFixed = value; }
        }
    }

    public class Row : RowCol
    {
        internal System.Collections.Generic.Dictionary<int, object> _values;          // cell values by Column._slot
        internal System.Collections.Generic.Dictionary<int, CellStyle> _cellStyles;   // cells' own styles by Column._slot
        internal int _dataIndex = -1;      // index of the bound list item this row shows
        internal Node _node;               // set when the row is an outline node (a subtotal)
        internal int _level;
        internal int _nodeCol = -1;        // column that holds the node's data

        internal Row(C1FlexGridBase grid)
            : base(grid)
        {
        }

        internal override bool IsRow
        {
            get { return true; }
        }

        /// <summary>Height in pixels (the collection's DefaultSize until set).</summary>
        public int Height
        {
            get
            {
                if (_size >= 0) return _size;
                return _grid != null ? _grid.Rows.DefaultSize : 20;
            }
            set
            {
                if (_size == value) return;
                _size = value;
                if (_grid != null) _grid.OnLayoutChanged();
            }
        }

        /// <summary>Top edge, from the grid's top, before scrolling.</summary>
        public int Top
        {
            get { return _grid != null ? _grid.RowTop(Index) : 0; }
        }

        public int Bottom
        {
            get { return Top + (Visible ? Height : 0); }
        }

        /// <summary>Index in the bound list of the item this row shows (-1 when it shows none).</summary>
        public int DataIndex
        {
            get { return _dataIndex; }
        }

        public bool IsNode
        {
            get { return _node != null; }
            set
            {
                if (value == IsNode) return;
                _node = value ? new Node(this) : null;
                if (_grid != null) _grid.InvalidateRowCol(this);
            }
        }

        public Node Node
        {
            get { return _node; }
        }

        public object this[string colName]
        {
            get { return _grid[Index, colName]; }
            set { _grid[Index, colName] = value; }
        }

        public object this[int col]
        {
            get { return _grid[Index, col]; }
            set { _grid[Index, col] = value; }
        }
    }

    /// <summary>Outline node of a node row (rows made by C1FlexGrid.Subtotal).</summary>
    public class Node
    {
        readonly Row _row;

        internal Node(Row row)
        {
            _row = row;
        }

        public Row Row
        {
            get { return _row; }
        }

        /// <summary>Value of the node row's outline cell (the group's value for a subtotal row).</summary>
        public object Data
        {
            get
            {
                C1FlexGridBase g = _row._grid;
                return g[_row.Index, NodeCol(g)];
            }
            set
            {
                C1FlexGridBase g = _row._grid;
                g[_row.Index, NodeCol(g)] = value;
            }
        }

        int NodeCol(C1FlexGridBase g)
        {
            if (_row._nodeCol >= 0 && _row._nodeCol < g.Cols.Count) return _row._nodeCol;
            return Math.Min(g.Cols.Fixed, g.Cols.Count - 1);
        }
    }
}
