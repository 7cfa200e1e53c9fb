// Stand-in for C1.Win.C1FlexGrid.RowColCollection, RowCollection and ColumnCollection of
// the third-party grid control C1.Win.C1FlexGrid: the grid's rows and columns, how many of
// them are fixed (headers, never scrolled) and frozen (not scrolled either), and their
// default size. Setting Count adds or drops rows/columns at the end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    public abstract class RowColCollection : IEnumerable
    {
        internal readonly C1FlexGridBase _grid;
        internal int _fixed = 1;
        internal int _frozen;
        internal int _defaultSize = -1;
        bool _dirty;

        internal RowColCollection(C1FlexGridBase grid)
        {
            _grid = grid;
        }

        internal abstract int ItemCount { get; }
        internal abstract RowCol ItemAt(int i);
        internal abstract void SetCount(int value);

        /// <summary>Marks the positions for renumbering after an insert, remove or move.</summary>
        internal void Structure()
        {
            _dirty = true;
            _grid._selVersion++;
            _grid.OnLayoutChanged();
        }

        internal void Renumber()
        {
            if (!_dirty) return;
            _dirty = false;
            int n = ItemCount;
            for (int i = 0; i < n; i++) ItemAt(i)._index = i;
        }

        public int Count
        {
            get { return ItemCount; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                if (value == ItemCount) return;
                SetCount(value);
            }
        }

        /// <summary>Number of fixed (header) rows or columns at the start.</summary>
        public int Fixed
        {
            get { return _fixed; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                _fixed = value;
                if (ItemCount < value) SetCount(value);
                _grid.OnLayoutChanged();
            }
        }

        /// <summary>Number of scrollable rows or columns after the fixed ones that stay in place.</summary>
        public int Frozen
        {
            get { return _frozen; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                _frozen = value;
                _grid.OnLayoutChanged();
            }
        }

        /// <summary>Size in pixels of a row or column whose own size is not set.</summary>
        public int DefaultSize
        {
            get { return _defaultSize >= 0 ? _defaultSize : AutoDefaultSize; }
            set
            {
                _defaultSize = value;
                _grid.OnLayoutChanged();
            }
        }

        internal abstract int AutoDefaultSize { get; }

        public abstract IEnumerator GetEnumerator();
    }

    public class RowCollection : RowColCollection
    {
        internal readonly List<Row> _list = new List<Row>();
        readonly bool _isView;
        RowCollection _selCache;
        int _selCacheVersion;

        internal RowCollection(C1FlexGridBase grid)
            : base(grid)
        {
        }

        /// <summary>A read-only list of some of the grid's rows (<see cref="Selected"/>).</summary>
        internal RowCollection(C1FlexGridBase grid, List<Row> rows)
            : base(grid)
        {
            _list = rows;
            _isView = true;
            _fixed = 0;
        }

        internal override int ItemCount
        {
            get { return _list.Count; }
        }

        internal override RowCol ItemAt(int i)
        {
            return _list[i];
        }

        internal override int AutoDefaultSize
        {
            get { return _grid.Font.Height + 4; }
        }

        void CheckWritable()
        {
            if (_isView) throw new NotSupportedException("This row collection is read-only.");
        }

        internal override void SetCount(int value)
        {
            CheckWritable();
            int old = _list.Count;
            while (_list.Count < value) _list.Add(new Row(_grid));
            while (_list.Count > value)
            {
                Row r = _list[_list.Count - 1];
                _list.RemoveAt(_list.Count - 1);
                r._index = -1;
            }
            Structure();
            _grid.OnRowsChanged(old > value ? GridChangedTypeEnum.RowRemoved : GridChangedTypeEnum.RowAdded);
        }

        public Row this[int index]
        {
            get { return _list[index]; }
        }

        /// <summary>The selected rows (see Row.Selected), in grid order.</summary>
        public RowCollection Selected
        {
            get
            {
                if (_selCache != null && _selCacheVersion == _grid._selVersion) return _selCache;
                var sel = new List<Row>();
                foreach (Row r in _list)
                    if (r.Selected) sel.Add(r);
                _selCache = new RowCollection(_grid, sel);
                _selCacheVersion = _grid._selVersion;
                return _selCache;
            }
        }

        /// <summary>Adds an empty row at the end.</summary>
        public Row Add()
        {
            CheckWritable();
            Row r = new Row(_grid);
            r._index = _list.Count;
            _list.Add(r);
            Structure();
            _grid.OnRowsChanged(GridChangedTypeEnum.RowAdded);
            return r;
        }

        /// <summary>Inserts an empty row at <paramref name="index"/>.</summary>
        public Row Insert(int index)
        {
            CheckWritable();
            if (index < 0 || index > _list.Count) throw new ArgumentOutOfRangeException("index");
            Row r = new Row(_grid);
            _list.Insert(index, r);
            Structure();
            _grid.OnRowInserted(index);
            return r;
        }

        /// <summary>Removes the row at <paramref name="index"/>.</summary>
        public void Remove(int index)
        {
            CheckWritable();
            _grid.RemoveRowAt(index);
        }

        /// <summary>Removes <paramref name="row"/> from the grid.</summary>
        public void Remove(Row row)
        {
            CheckWritable();
            if (row == null) throw new ArgumentNullException("row");
            int index = row.Index;
            if (index < 0 || index >= _list.Count || _list[index] != row) throw new ArgumentException("The row is not in this grid.", "row");
            _grid.RemoveRowAt(index);
        }

        internal void InsertRow(int index, Row r)
        {
            _list.Insert(index, r);
            Structure();
        }

        internal void RemoveRow(int index)
        {
            Row r = _list[index];
            _list.RemoveAt(index);
            r._index = -1;
            Structure();
        }

        public override IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }

    public class ColumnCollection : RowColCollection
    {
        internal readonly List<Column> _list = new List<Column>();
        Dictionary<string, Column> _names;
        int _nextSlot;

        internal ColumnCollection(C1FlexGridBase grid)
            : base(grid)
        {
        }

        internal override int ItemCount
        {
            get { return _list.Count; }
        }

        internal override RowCol ItemAt(int i)
        {
            return _list[i];
        }

        internal override int AutoDefaultSize
        {
            get { return 75; }
        }

        internal Column NewColumn()
        {
            return new Column(_grid, _nextSlot++);
        }

        internal void NamesChanged()
        {
            _names = null;
        }

        internal override void SetCount(int value)
        {
            while (_list.Count < value) _list.Add(NewColumn());
            while (_list.Count > value)
            {
                Column c = _list[_list.Count - 1];
                _list.RemoveAt(_list.Count - 1);
                c._index = -1;
            }
            NamesChanged();
            Structure();
        }

        internal void Replace(List<Column> cols)
        {
            foreach (Column c in _list) c._index = -1;
            _list.Clear();
            _list.AddRange(cols);
            NamesChanged();
            Structure();
        }

        public Column this[int index]
        {
            get { return _list[index]; }
        }

        /// <summary>The column of this name, or null when there is none.</summary>
        public Column this[string name]
        {
            get
            {
                int i = IndexOf(name);
                return i < 0 ? null : _list[i];
            }
        }

        /// <summary>Index of the column of this name (the exact name first, then ignoring case), or -1.</summary>
        public int IndexOf(string name)
        {
            if (name == null) return -1;
            if (_names == null)
            {
                var d = new Dictionary<string, Column>(StringComparer.Ordinal);
                foreach (Column c in _list)
                    if (!string.IsNullOrEmpty(c._name) && !d.ContainsKey(c._name)) d[c._name] = c;
                _names = d;
            }
            Column col;
            if (_names.TryGetValue(name, out col)) return col.Index;
            for (int i = 0; i < _list.Count; i++)
                if (string.Equals(_list[i]._name, name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        /// <summary>Adds an empty column at the end.</summary>
        public Column Add()
        {
            Column c = NewColumn();
            c._index = _list.Count;
            _list.Add(c);
            Structure();
            return c;
        }

        /// <summary>Inserts an empty column at <paramref name="index"/>.</summary>
        public Column Insert(int index)
        {
            if (index < 0 || index > _list.Count) throw new ArgumentOutOfRangeException("index");
            Column c = NewColumn();
            _list.Insert(index, c);
            Structure();
            return c;
        }

        /// <summary>Moves the column at <paramref name="from"/> to <paramref name="to"/>; its cells go with it.</summary>
        public void Move(int from, int to)
        {
            if (from < 0 || from >= _list.Count) throw new ArgumentOutOfRangeException("from");
            if (to < 0) to = 0;
            if (to >= _list.Count) to = _list.Count - 1;
            if (from == to) return;
            Column c = _list[from];
            _list.RemoveAt(from);
            _list.Insert(to, c);
            Structure();
            _grid.OnColumnMoved(from, to);
        }

        public override IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
