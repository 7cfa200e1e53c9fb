// Stand-in for C1.Win.C1FlexGrid.C1FlexGrid of the third-party grid control
// C1.Win.C1FlexGrid: data binding, sorting and subtotals. Bound to a DataTable, DataView or
// other list, the grid makes one column per field (after the fixed columns) and one row per
// item (after the fixed rows); a bound row reads and writes its item. A column shows the field
// of its Name: renaming a column binds it to that field, a name that no field has leaves it
// unbound. It listens to the list's ListChanged and follows added, deleted, moved and changed
// items and resets (a new sort or filter, a changed field list): a reset reloads the rows and
// binds the columns by name again, keeping the columns as the code set them up (columns are
// made only when DataSource/DataMember is set), then raises AfterDataRefresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        object _dataSource;
        string _dataMember = "";
        IList _list;
        IBindingList _blist;
        int _sortCol = -1;
        bool _sortDesc;

        /// <summary>The bound DataTable, DataView or list (null: unbound).</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set { SetDataBinding(value, _dataMember); }
        }

        /// <summary>Table of a bound DataSet (or other list source) that the grid shows.</summary>
        public string DataMember
        {
            get { return _dataMember; }
            set { SetDataBinding(_dataSource, value); }
        }

        /// <summary>Binds the grid to <paramref name="dataSource"/> (and its member <paramref name="dataMember"/>).</summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            if (_editor != null) FinishEditing(true);
            if (_blist != null) _blist.ListChanged -= List_ListChanged;
            _dataSource = dataSource;
            _dataMember = dataMember ?? "";
            _list = null;
            _blist = null;
            _sortCol = -1;
            if (dataSource != null)
            {
                object list = ListBindingHelper.GetList(dataSource, _dataMember);
                _list = list as IList;
                if (_list == null && list is IEnumerable)
                {
                    var copy = new ArrayList();
                    foreach (object o in (IEnumerable)list) copy.Add(o);
                    _list = copy;
                }
                _blist = _list as IBindingList;
                if (_blist != null) _blist.ListChanged += List_ListChanged;
                GenerateColumns();
            }
            else
            {
                foreach (Column c in _cols._list) c._prop = null;
            }
            LoadRows();
            if (_autoResize && _list != null) AutoSizeCols();
            RaiseAfterDataRefresh(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        PropertyDescriptorCollection ItemProperties()
        {
            if (_list == null) return PropertyDescriptorCollection.Empty;
            return ListBindingHelper.GetListItemProperties(_list);
        }

        /// <summary>Binds a column of a bound grid to the list's field of its (new) name; a name no field has unbinds it.</summary>
        internal void BindToField(Column c)
        {
            if (_list == null) return;
            PropertyDescriptor pd = string.IsNullOrEmpty(c._name) ? null : ItemProperties().Find(c._name, false);
            if (pd == c._prop) return;
            c._prop = pd;
            if (pd != null) c.DataType = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
            InvalidateRowCol(c);
        }

        /// <summary>One column per field after the fixed columns, named after the field.</summary>
        void GenerateColumns()
        {
            var cols = new List<Column>();
            int nFixed = Math.Min(_cols.Fixed, _cols.Count);
            for (int i = 0; i < nFixed; i++) cols.Add(_cols[i]);
            foreach (PropertyDescriptor pd in ItemProperties())
            {
                if (typeof(IList).IsAssignableFrom(pd.PropertyType) && !(pd.PropertyType == typeof(byte[]))) continue; // child relations
                Column c = _cols.NewColumn();
                c._grid = this;
                c._name = pd.Name;
                c._caption = pd.DisplayName;
                c._prop = pd;
                c.DataType = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                if (pd.IsReadOnly) c.AllowEditing = false;
                cols.Add(c);
            }
            _cols.Replace(cols);
            RebindColumns();
        }

        /// <summary>Binds each column to the field of its name again after a reset (the fields may be new objects); the columns stay.</summary>
        void RebindColumns()
        {
            PropertyDescriptorCollection props = ItemProperties();
            foreach (Column c in _cols._list)
                c._prop = string.IsNullOrEmpty(c._name) ? null : props.Find(c._name, false);
        }

        /// <summary>Fixed rows kept, then one row per item of the list.</summary>
        void LoadRows()
        {
            int nFixed = Math.Min(_rows.Fixed, _rows.Count);
            int n = _list != null ? _list.Count : 0;
            var list = _rows._list;
            for (int i = nFixed; i < list.Count; i++) list[i]._index = -1;
            list.RemoveRange(nFixed, list.Count - nFixed);
            for (int i = 0; i < n; i++)
            {
                Row r = new Row(this);
                r._dataIndex = i;
                list.Add(r);
            }
            _rows.Structure();
            foreach (Row r in list) r._selected = false;
            _selVersion++;
            ClampSelection();
            RaiseGridChanged(GridChangedTypeEnum.RowCount, -1);
            Invalidate();
        }

        void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (IsDisposed) return;
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    RebindColumns();
                    LoadRows();
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    RebindColumns();
                    LoadRows();
                    break;
                case ListChangedType.ItemAdded:
                    InsertBoundRow(e.NewIndex);
                    break;
                case ListChangedType.ItemDeleted:
                    RemoveBoundRow(e.NewIndex);
                    break;
                case ListChangedType.ItemMoved:
                    MoveBoundRow(e.OldIndex, e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                    InvalidateBoundRow(e.NewIndex);
                    break;
            }
            RaiseAfterDataRefresh(e);
        }

        void RaiseAfterDataRefresh(ListChangedEventArgs e)
        {
            var h = AfterDataRefresh;
            if (h != null) h(this, e);
        }

        int GridRowOfItem(int dataIndex)
        {
            var list = _rows._list;
            for (int i = 0; i < list.Count; i++)
                if (list[i]._dataIndex == dataIndex) return i;
            return -1;
        }

        void InsertBoundRow(int dataIndex)
        {
            var list = _rows._list;
            Row lastRow = list.Count > 0 ? list[list.Count - 1] : null;
            if (dataIndex > 0 && lastRow != null && lastRow._dataIndex == dataIndex - 1
                || dataIndex == 0 && (lastRow == null || list.Count <= _rows.Fixed) && _list != null && _list.Count == 1)
            {
                // An item added at the end of the list (the common case): a row at the end of the grid.
                Row added = new Row(this);
                added._dataIndex = dataIndex;
                _rows.InsertRow(list.Count, added);
                ClampSelection();
                RaiseGridChanged(GridChangedTypeEnum.RowAdded, list.Count - 1);
                return;
            }
            foreach (Row r in list)
                if (r._dataIndex >= dataIndex) r._dataIndex++;
            int pos = GridRowOfItem(dataIndex + 1);
            if (pos < 0)
            {
                int prev = GridRowOfItem(dataIndex - 1);
                pos = prev >= 0 ? prev + 1 : list.Count;
            }
            Row row = new Row(this);
            row._dataIndex = dataIndex;
            _rows.InsertRow(pos, row);
            if (_row >= pos && _row >= _rows.Fixed) { _row++; _rowSel++; }
            ClampSelection();
            RaiseGridChanged(GridChangedTypeEnum.RowAdded, pos);
        }

        void RemoveBoundRow(int dataIndex)
        {
            int pos = GridRowOfItem(dataIndex);
            foreach (Row r in _rows._list)
                if (r._dataIndex > dataIndex) r._dataIndex--;
            if (pos < 0)
            {
                Invalidate();
                return;
            }
            _rows._list[pos]._dataIndex = -1;
            _rows.RemoveRow(pos);
            if (_row > pos) { _row--; _rowSel = Math.Max(_rows.Fixed, _rowSel - 1); }
            AfterRowRemoved(pos);
        }

        void MoveBoundRow(int oldIndex, int newIndex)
        {
            int pos = GridRowOfItem(oldIndex);
            if (pos < 0 || oldIndex == newIndex)
            {
                Invalidate();
                return;
            }
            Row row = _rows._list[pos];
            bool wasCursor = pos == _row;
            _rows.RemoveRow(pos);
            foreach (Row r in _rows._list)
            {
                if (r._dataIndex > oldIndex) r._dataIndex--;
                if (r._dataIndex >= newIndex) r._dataIndex++;
            }
            row._dataIndex = newIndex;
            int at = GridRowOfItem(newIndex + 1);
            if (at < 0)
            {
                int prev = GridRowOfItem(newIndex - 1);
                at = prev >= 0 ? prev + 1 : _rows._list.Count;
            }
            _rows.InsertRow(at, row);
            if (wasCursor) { _row = _rowSel = at; }
            Invalidate();
        }

        void InvalidateBoundRow(int dataIndex)
        {
            if (!IsHandleCreated) return;
            Invalidate();
        }

        internal void RemoveRowAt(int index)
        {
            Row r = _rows[index];
            if (r._dataIndex >= 0 && _list != null && !_list.IsFixedSize && !_list.IsReadOnly)
            {
                _list.RemoveAt(r._dataIndex);
                if (_blist != null) return;   // the list's ItemDeleted notice took the row away
                RemoveBoundRow(r._dataIndex);
                return;
            }
            _rows.RemoveRow(index);
            if (_row > index) { _row--; _rowSel = Math.Max(_rows.Fixed, _rowSel - 1); }
            AfterRowRemoved(index);
        }

        // ---- sorting ----

        /// <summary>Sorts the rows by column <paramref name="col"/>: the bound list's own sort when it has one, else the grid's rows.</summary>
        internal void SortByColumn(int col, bool descending)
        {
            Column c = _cols[col];
            _sortCol = col;
            _sortDesc = descending;
            DataView dv = _list as DataView;
            if (c._prop != null && dv != null)
            {
                dv.Sort = "[" + c._prop.Name.Replace("]", "\\]") + "]" + (descending ? " DESC" : " ASC");
                return;
            }
            if (c._prop != null && _blist != null && _blist.SupportsSorting)
            {
                _blist.ApplySort(c._prop, descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
                return;
            }
            int first = Math.Min(_rows.Fixed, _rows.Count);
            var rows = _rows._list.GetRange(first, _rows.Count - first);
            Row cursor = _row >= 0 && _row < _rows.Count ? _rows[_row] : null;
            var keys = new Dictionary<Row, object>();
            foreach (Row r in rows) keys[r] = GetData(r.Index, col);
            var order = new List<KeyValuePair<int, Row>>();
            for (int i = 0; i < rows.Count; i++) order.Add(new KeyValuePair<int, Row>(i, rows[i]));
            order.Sort((a, b) =>
            {
                int cmp = CompareValues(keys[a.Value], keys[b.Value]);
                if (descending) cmp = -cmp;
                return cmp != 0 ? cmp : a.Key.CompareTo(b.Key);
            });
            for (int i = 0; i < order.Count; i++) _rows._list[first + i] = order[i].Value;
            _rows.Structure();
            if (cursor != null)
            {
                int at = cursor.Index;
                _row = _rowSel = at;
            }
            Invalidate();
        }

        static int CompareValues(object a, object b)
        {
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            double da, db;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
            {
                try
                {
                    da = Convert.ToDouble(a, CultureInfo.InvariantCulture);
                    db = Convert.ToDouble(b, CultureInfo.InvariantCulture);
                    return da.CompareTo(db);
                }
                catch (Exception) { }
            }
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        /// <summary>Sorts by a header click: BeforeSort/AfterSort around it, the direction turning on each click.</summary>
        void SortFromHeader(int col)
        {
            bool desc = _sortCol == col && !_sortDesc;
            if (_editor != null) FinishEditing(false);
            SortByColumn(col, desc);
            var h = AfterSort;
            if (h != null) h(this, new SortColEventArgs(col, desc));
        }

        // ---- subtotals ----

        /// <summary>
        /// Puts subtotal (node) rows into the grid: for each run of rows with equal values in columns
        /// <paramref name="groupFrom"/>..<paramref name="groupTo"/>, a row of level <paramref name="level"/> holding
        /// the aggregate of column <paramref name="totalOn"/> and the caption ("{0}" is the group's value) in
        /// column <paramref name="groupTo"/>. A group that already has its node row gets its value there, so
        /// several calls fill one row. AggregateEnum.Clear takes all node rows out.
        /// </summary>
        public void Subtotal(AggregateEnum function, int level, int groupFrom, int groupTo, int totalOn, string caption)
        {
            if (function == AggregateEnum.Clear)
            {
                for (int i = _rows.Count - 1; i >= _rows.Fixed; i--)
                    if (_rows[i].IsNode && _rows[i]._dataIndex < 0) _rows.RemoveRow(i);
                ClampSelection();
                Invalidate();
                return;
            }
            if (function == AggregateEnum.None) return;
            if (totalOn < 0 || totalOn >= _cols.Count) throw new ArgumentOutOfRangeException("totalOn");
            bool below = _subtotalPosition == SubtotalPositionEnum.BelowData;
            int captionCol = groupTo >= 0 && groupTo < _cols.Count ? groupTo : Math.Min(_cols.Fixed, _cols.Count - 1);

            int r = _rows.Fixed;
            while (r < _rows.Count)
            {
                if (_rows[r].IsNode) { r++; continue; }
                int start = r;
                string key = GroupKey(r, groupFrom, groupTo);
                int end = r;
                while (end + 1 < _rows.Count && !_rows[end + 1].IsNode && GroupKey(end + 1, groupFrom, groupTo) == key) end++;

                double sum = 0;
                for (int i = start; i <= end; i++)
                {
                    object v = GetData(i, totalOn);
                    if (v == null || v is string && ((string)v).Trim().Length == 0) continue;
                    try { sum += Convert.ToDouble(v, CultureInfo.CurrentCulture); }
                    catch (Exception) { }
                }

                int nodePos = below ? end + 1 : start - 1;
                Row node = nodePos >= _rows.Fixed && nodePos < _rows.Count ? _rows[nodePos] : null;
                if (node == null || !node.IsNode || node._level != level || node._dataIndex >= 0)
                {
                    nodePos = below ? end + 1 : start;
                    node = new Row(this);
                    node._node = new Node(node);
                    node._level = level;
                    node._nodeCol = captionCol;
                    _rows.InsertRow(nodePos, node);
                    if (_row >= nodePos && _row >= _rows.Fixed) { _row++; _rowSel++; }
                    if (!below) { start++; end++; }
                    object groupValue = groupTo >= 0 && groupTo < _cols.Count ? GetData(start, groupTo) : null;
                    string text = string.IsNullOrEmpty(caption)
                        ? (groupValue == null ? "" : Convert.ToString(groupValue, CultureInfo.CurrentCulture))
                        : string.Format(CultureInfo.CurrentCulture, caption, groupValue);
                    SetNodeValue(node, captionCol, text);
                }
                SetNodeValue(node, totalOn, sum);
                r = below ? end + 2 : end + 1;
            }
            ClampSelection();
            Invalidate();
        }

        void SetNodeValue(Row node, int col, object value)
        {
            if (node._values == null) node._values = new Dictionary<int, object>();
            node._values[_cols[col]._slot] = value;
        }

        string GroupKey(int row, int from, int to)
        {
            if (from < 0 || to < 0) return "";
            var sb = new System.Text.StringBuilder();
            for (int c = from; c <= to && c < _cols.Count; c++)
            {
                object v = GetData(row, c);
                sb.Append(v == null ? "\0" : Convert.ToString(v, CultureInfo.InvariantCulture)).Append('\u0001');
            }
            return sb.ToString();
        }
    }
}
