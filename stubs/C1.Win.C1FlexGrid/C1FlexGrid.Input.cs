// Stand-in for C1.Win.C1FlexGrid.C1FlexGrid of the third-party grid control
// C1.Win.C1FlexGrid: selection, mouse and keyboard, and cell editing. A click selects by
// SelectionMode (Cell, Row, ListBox with Ctrl/Shift, or a range), a click on a header sorts
// (AllowSorting), its edge resizes (AllowResizing), a drag moves the column (AllowDragging);
// double-click, F2 or typing edits an editable cell (ValidateEdit, AfterEdit), a click on a
// Boolean cell's check box toggles it. The events raised are those the callers attach:
// BeforeMouseDown, RowColChange, SelChange, AfterSelChange, AfterSort, AfterDragColumn,
// ChangeEdit, ValidateEdit, AfterEdit, AfterScroll.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        int _row = -1, _col = -1, _rowSel = -1, _colSel = -1;
        int _anchorRow = -1;
        internal int _selVersion;        // bumped whenever the selection or the rows change (Rows.Selected caches by it)              // ListBox mode: row a Shift+click range starts from

        // mouse gestures in progress
        enum Gesture { None, Select, Resize, Header, DragCol }
        Gesture _gesture;
        int _gestureCol;
        Point _gestureStart;
        int _resizeStartWidth;
        int _dragTarget = -1;
        Cursor _savedCursor;
        bool _resizeCursor;

        // editing
        Control _editor;
        int _editRow = -1, _editCol = -1;
        bool _finishing;

        // ---- selection ----

        /// <summary>Row of the cursor (-1: none).</summary>
        public int Row
        {
            get { return _row; }
            set { SetSelection(value, _col, value, _col, true); }
        }

        /// <summary>Column of the cursor (-1: none).</summary>
        public int Col
        {
            get { return _col; }
            set { SetSelection(_row, value, _row, value, true); }
        }

        /// <summary>Row at the other end of the selected range from the cursor.</summary>
        public int RowSel
        {
            get { return _rowSel; }
            set { SetSelection(_row, _col, value, _colSel, true); }
        }

        /// <summary>Column at the other end of the selected range from the cursor.</summary>
        public int ColSel
        {
            get { return _colSel; }
            set { SetSelection(_row, _col, _rowSel, value, true); }
        }

        /// <summary>Moves the cursor to the cell, selects it (in ListBox mode: that row only) and scrolls it into view.</summary>
        public void Select(int row, int col)
        {
            if (_selectionMode == SelectionModeEnum.ListBox) SelectOnlyRow(row);
            SetSelection(row, col, row, col, true);
            if (row >= 0 && col >= 0) ShowCell(row, col);
        }

        CellRange SelectionRange
        {
            get
            {
                if (_selectionMode == SelectionModeEnum.Row || _selectionMode == SelectionModeEnum.ListBox)
                    return new CellRange(this, _row, _cols.Fixed, _rowSel, _cols.Count - 1);
                if (_selectionMode == SelectionModeEnum.Cell)
                    return new CellRange(this, _row, _col, _row, _col);
                return new CellRange(this, _row, _col, _rowSel, _colSel);
            }
        }

        void SetSelection(int row, int col, int rowSel, int colSel, bool raise)
        {
            row = Clamp(row, _rows.Count);
            rowSel = Clamp(rowSel, _rows.Count);
            col = Clamp(col, _cols.Count);
            colSel = Clamp(colSel, _cols.Count);
            if (_selectionMode == SelectionModeEnum.Cell || _selectionMode == SelectionModeEnum.Row)
            {
                rowSel = row;
                colSel = col;
            }
            bool cursorMoved = row != _row || col != _col;
            if (!cursorMoved && rowSel == _rowSel && colSel == _colSel) return;
            if (_editor != null && cursorMoved) FinishEditing(false);
            CellRange old = SelectionRange;
            _row = row;
            _col = col;
            _rowSel = rowSel;
            _colSel = colSel;
            _selVersion++;
            Invalidate();
            if (!raise) return;
            if (cursorMoved)
            {
                var rc = RowColChange;
                if (rc != null) rc(this, EventArgs.Empty);
            }
            RaiseSelChange(old);
        }

        void RaiseSelChange(CellRange old)
        {
            var sc = SelChange;
            if (sc != null) sc(this, EventArgs.Empty);
            var asc = AfterSelChange;
            if (asc != null) asc(this, new RangeEventArgs(old, SelectionRange));
        }

        static int Clamp(int v, int count)
        {
            if (count <= 0) return -1;
            if (v < -1) return -1;
            return v >= count ? count - 1 : v;
        }

        /// <summary>Keeps the cursor and the selection inside the grid after rows or columns went away.</summary>
        void ClampSelection()
        {
            int r = Clamp(_row, _rows.Count), rs = Clamp(_rowSel, _rows.Count);
            int c = Clamp(_col, _cols.Count), cs = Clamp(_colSel, _cols.Count);
            if (r < _rows.Fixed && _rows.Count > _rows.Fixed && _row >= 0) r = rs = _rows.Fixed;
            if (r >= _rows.Fixed && rs < _rows.Fixed) rs = r;
            if (_row < 0 && _rows.Count > _rows.Fixed && _cols.Count > _cols.Fixed)
            {
                r = rs = _rows.Fixed;
                if (c < _cols.Fixed) c = cs = _cols.Fixed;
            }
            if (_rows.Count <= _rows.Fixed) r = rs = -1;
            _row = r;
            _rowSel = rs;
            _col = c;
            _colSel = cs;
        }

        internal bool IsCellHighlighted(int r, int c)
        {
            if (r < _rows.Fixed || c < _cols.Fixed) return false;
            switch (_selectionMode)
            {
                case SelectionModeEnum.ListBox:
                    return _rows[r]._selected;
                case SelectionModeEnum.Row:
                    return _row >= 0 && r >= Math.Min(_row, _rowSel) && r <= Math.Max(_row, _rowSel);
                case SelectionModeEnum.Cell:
                    return r == _row && c == _col;
                default:
                    if (_row < 0 || _col < 0 || r == _row && c == _col) return false;
                    return r >= Math.Min(_row, _rowSel) && r <= Math.Max(_row, _rowSel)
                        && c >= Math.Min(_col, _colSel) && c <= Math.Max(_col, _colSel);
            }
        }

        internal bool IsSelected(RowCol rc)
        {
            int i = rc.Index;
            if (i < 0) return false;
            Row row = rc as Row;
            if (row != null)
            {
                if (i < _rows.Fixed) return false;
                if (_selectionMode == SelectionModeEnum.ListBox) return row._selected;
                return _row >= 0 && i >= Math.Min(_row, _rowSel) && i <= Math.Max(_row, _rowSel);
            }
            if (i < _cols.Fixed) return false;
            if (_selectionMode == SelectionModeEnum.Row || _selectionMode == SelectionModeEnum.ListBox) return _row >= 0;
            return _col >= 0 && i >= Math.Min(_col, _colSel) && i <= Math.Max(_col, _colSel);
        }

        internal void SetSelected(RowCol rc, bool value)
        {
            int i = rc.Index;
            if (i < 0) return;
            Row row = rc as Row;
            if (row != null && _selectionMode == SelectionModeEnum.ListBox)
            {
                if (row._selected == value) return;
                row._selected = value;
                _selVersion++;
                Invalidate();
                return;
            }
            if (!value) return;
            if (row != null) SetSelection(i, Math.Max(_col, _cols.Fixed), i, Math.Max(_col, _cols.Fixed), true);
            else SetSelection(Math.Max(_row, _rows.Fixed), i, _rows.Count - 1, i, true);
        }

        void SelectOnlyRow(int row)
        {
            bool changed = false;
            for (int i = 0; i < _rows.Count; i++)
            {
                bool want = i == row && i >= _rows.Fixed;
                if (_rows._list[i]._selected != want) { _rows._list[i]._selected = want; changed = true; }
            }
            _anchorRow = row;
            _selVersion++;
            if (changed) Invalidate();
        }

        // ---- mouse ----

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var bmd = BeforeMouseDown;
            if (bmd != null)
            {
                var args = new BeforeMouseDownEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
                bmd(this, args);
                if (args.Cancel)
                {
                    base.OnMouseDown(e);
                    return;
                }
            }
            if (_editor != null) FinishEditing(false);
            if (CanFocus && !Focused) Focus();
            HitTestInfo ht = HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Left) LeftButtonDown(ht, e);
            base.OnMouseDown(e);
        }

        void LeftButtonDown(HitTestInfo ht, MouseEventArgs e)
        {
            int r = ht.Row, c = ht.Column;
            if (r < 0 || c < 0) return;
            // Only column edges are dragged to resize here; C1FlexGrid's AllowResizing also has
            // Rows and Both settings, under which a row edge in the fixed columns resizes the row,
            // and nothing in this stub does that.
            if (ht.ColumnResize && _allowResizing != AllowResizingEnum.None && _cols[c].AllowResizing)
            {
                _gesture = Gesture.Resize;
                _gestureCol = c;
                _gestureStart = e.Location;
                _resizeStartWidth = _cols[c].Width;
                Capture = true;
                return;
            }
            if (r < _rows.Fixed)
            {
                if (c >= _cols.Fixed)
                {
                    _gesture = Gesture.Header;
                    _gestureCol = c;
                    _gestureStart = e.Location;
                    Capture = true;
                }
                return;
            }
            bool ctrl = (ModifierKeys & Keys.Control) != 0, shift = (ModifierKeys & Keys.Shift) != 0;
            if (c < _cols.Fixed)
            {
                // Row header: the row.
                if (_selectionMode == SelectionModeEnum.ListBox) ListBoxClick(r, ctrl, shift);
                SetSelection(r, Math.Max(_cols.Fixed, _col), r, _cols.Count - 1, true);
                return;
            }
            if (e.Clicks == 1 && TryToggleCheck(r, c, e.Location)) { }
            switch (_selectionMode)
            {
                case SelectionModeEnum.ListBox:
                    ListBoxClick(r, ctrl, shift);
                    SetSelection(r, c, r, c, true);
                    break;
                case SelectionModeEnum.Default:
                    if (shift && _row >= 0) SetSelection(_row, _col, r, c, true);
                    else SetSelection(r, c, r, c, true);
                    _gesture = Gesture.Select;
                    Capture = true;
                    break;
                // C1FlexGrid also has Column, ColumnRange and MultiRange selection modes, which
                // select whole columns or several ranges; this stub gives them no branch of their
                // own, so they only put the cursor on the clicked cell.
                default:
                    SetSelection(r, c, r, c, true);
                    break;
            }
            ShowCell(r, c);
        }

        void ListBoxClick(int r, bool ctrl, bool shift)
        {
            CellRange old = SelectionRange;
            _selVersion++;
            if (ctrl)
            {
                _rows[r]._selected = !_rows[r]._selected;
                _anchorRow = r;
            }
            else if (shift && _anchorRow >= _rows.Fixed && _anchorRow < _rows.Count)
            {
                int a = Math.Min(_anchorRow, r), b = Math.Max(_anchorRow, r);
                for (int i = _rows.Fixed; i < _rows.Count; i++) _rows._list[i]._selected = i >= a && i <= b;
            }
            else
            {
                SelectOnlyRow(r);
            }
            Invalidate();
            if (r == _row) RaiseSelChange(old);   // otherwise SetSelection raises it
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            switch (_gesture)
            {
                case Gesture.Resize:
                    _cols[_gestureCol].Width = Math.Max(0, _resizeStartWidth + e.X - _gestureStart.X);
                    break;
                case Gesture.Select:
                {
                    HitTestInfo ht = HitTest(Math.Max(_view.Left, Math.Min(e.X, _view.Right - 1)), Math.Max(_view.Top, Math.Min(e.Y, _view.Bottom - 1)));
                    if (ht.Row >= _rows.Fixed && ht.Column >= _cols.Fixed) SetSelection(_row, _col, ht.Row, ht.Column, true);
                    break;
                }
                case Gesture.Header:
                    // Only a column header starts a drag here; C1FlexGrid's AllowDragging also has
                    // Rows and Both settings, under which dragging a row header moves the row, and
                    // this stub never moves rows.
                    if (_allowDragging == AllowDraggingEnum.None || Math.Abs(e.X - _gestureStart.X) <= 4) break;
                    _gesture = Gesture.DragCol;
                    _dragTarget = _gestureCol;
                    goto case Gesture.DragCol;
                case Gesture.DragCol:
                {
                    int t = ColAtX(e.X);
                    if (t >= _cols.Fixed && t != _dragTarget)
                    {
                        _dragTarget = t;
                        Invalidate();
                    }
                    break;
                }
                default:
                    UpdateResizeCursor(e.X, e.Y);
                    break;
            }
            base.OnMouseMove(e);
        }

        void UpdateResizeCursor(int x, int y)
        {
            bool want = false;
            if (_allowResizing != AllowResizingEnum.None)
            {
                HitTestInfo ht = HitTest(x, y);
                want = ht.ColumnResize && ht.Column >= 0 && _cols[ht.Column].AllowResizing;
            }
            if (want == _resizeCursor) return;
            _resizeCursor = want;
            if (want)
            {
                _savedCursor = Cursor;
                Cursor = Cursors.VSplit;
            }
            else
            {
                Cursor = _savedCursor ?? Cursors.Default;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (_resizeCursor && _gesture == Gesture.None)
            {
                _resizeCursor = false;
                Cursor = _savedCursor ?? Cursors.Default;
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Gesture g = _gesture;
            _gesture = Gesture.None;
            Capture = false;
            if (g == Gesture.Header && e.Button == MouseButtons.Left)
            {
                HitTestInfo ht = HitTest(e.X, e.Y);
                if (ht.Column == _gestureCol && ht.Row >= 0 && ht.Row < _rows.Fixed
                    && _allowSorting != AllowSortingEnum.None && _cols[_gestureCol].AllowSorting)
                    SortFromHeader(_gestureCol);
            }
            else if (g == Gesture.DragCol)
            {
                int from = _gestureCol, to = _dragTarget;
                _dragTarget = -1;
                if (to >= _cols.Fixed && to != from)
                {
                    _cols.Move(from, to);
                    var h = AfterDragColumn;
                    if (h != null) h(this, new DragRowColEventArgs(from, to));
                }
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        void PaintDragFeedback(Graphics g)
        {
            if (_gesture != Gesture.DragCol || _dragTarget < 0 || _dragTarget >= _cols.Count) return;
            int x = _dragTarget > _gestureCol ? ColX(_dragTarget) + ColW(_dragTarget) - 1 : ColX(_dragTarget);
            using (var p = new Pen(Color.Red, 2)) g.DrawLine(p, x, _view.Top, x, _view.Top + _rowPos[_rows.Fixed]);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                HitTestInfo ht = HitTest(e.X, e.Y);
                if (ht.Row >= _rows.Fixed && ht.Column >= _cols.Fixed && !ht.ColumnResize && !IsCheckCell(ht.Row, ht.Column) && CanEdit(ht.Row, ht.Column))
                    StartEditing(ht.Row, ht.Column, null);
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (_editor != null) FinishEditing(false);
            int step = Math.Max(1, _rows.DefaultSize) * 3;
            SetScroll(_scrollX, _scrollY - Math.Sign(e.Delta) * step);
            base.OnMouseWheel(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        // ---- keyboard ----

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || _row < 0 && _rows.Count <= _rows.Fixed) return;
            int r = _row < _rows.Fixed ? _rows.Fixed : _row;
            int c = _col < _cols.Fixed ? _cols.Fixed : _col;
            int page = Math.Max(1, BottomRow - TopRow);
            switch (e.KeyCode)
            {
                case Keys.Up: r = NextVisibleRow(r, -1); break;
                case Keys.Down: r = NextVisibleRow(r, 1); break;
                case Keys.Left: c = NextVisibleCol(c, -1); break;
                case Keys.Right: c = NextVisibleCol(c, 1); break;
                case Keys.PageUp: r = Math.Max(_rows.Fixed, r - page); break;
                case Keys.PageDown: r = Math.Min(_rows.Count - 1, r + page); break;
                case Keys.Home:
                    if (e.Control) r = _rows.Fixed;
                    c = _cols.Fixed;
                    break;
                case Keys.End:
                    if (e.Control) r = _rows.Count - 1;
                    c = _cols.Count - 1;
                    break;
                case Keys.F2:
                    if (CanEdit(r, c)) StartEditing(r, c, null);
                    e.Handled = true;
                    return;
                case Keys.Space:
                    if (IsCheckCell(r, c) && CanEdit(r, c)) { ToggleCheck(r, c); e.Handled = true; }
                    return;
                // Enter and Tab fall here and do nothing in this stub; C1FlexGrid moves the cursor
                // on them as its KeyActionEnter and KeyActionTab settings say.
                default:
                    return;
            }
            e.Handled = true;
            if (r < _rows.Fixed || r >= _rows.Count || c < 0 || c >= _cols.Count) return;
            if (_selectionMode == SelectionModeEnum.ListBox)
            {
                if (e.Shift && _anchorRow >= _rows.Fixed)
                {
                    int a = Math.Min(_anchorRow, r), b = Math.Max(_anchorRow, r);
                    for (int i = _rows.Fixed; i < _rows.Count; i++) _rows._list[i]._selected = i >= a && i <= b;
                    _selVersion++;
                }
                else if (!e.Control)
                {
                    SelectOnlyRow(r);
                }
                Invalidate();
                SetSelection(r, c, r, c, true);
            }
            else if (e.Shift && _selectionMode == SelectionModeEnum.Default)
            {
                SetSelection(_row, _col, r, c, true);
            }
            else
            {
                SetSelection(r, c, r, c, true);
            }
            ShowCell(r, c);
        }

        int NextVisibleRow(int r, int dir)
        {
            for (int i = r + dir; i >= _rows.Fixed && i < _rows.Count; i += dir)
                if (_rows._list[i]._visible) return i;
            return r;
        }

        int NextVisibleCol(int c, int dir)
        {
            for (int i = c + dir; i >= _cols.Fixed && i < _cols.Count; i += dir)
                if (_cols._list[i]._visible) return i;
            return c;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || _editor != null) return;
            if (!char.IsControl(e.KeyChar) && _row >= _rows.Fixed && _col >= _cols.Fixed && !IsCheckCell(_row, _col) && CanEdit(_row, _col))
            {
                e.Handled = true;
                StartEditing(_row, _col, e.KeyChar.ToString());
            }
        }

        // ---- editing ----

        bool CanEdit(int r, int c)
        {
            if (!_allowEditing || r < _rows.Fixed || c < _cols.Fixed || r >= _rows.Count || c >= _cols.Count) return false;
            Row row = _rows[r];
            Column col = _cols[c];
            if (!row.AllowEditing || !col.AllowEditing || row._node != null && row._dataIndex < 0) return false;
            if (col._prop != null && col._prop.IsReadOnly && row._dataIndex >= 0) return false;
            return true;
        }

        bool IsCheckCell(int r, int c)
        {
            if (r < _rows.Fixed || c < _cols.Fixed) return false;
            object v = GetData(r, c);
            if (!(v is bool) && !(v == null && _cols[c].DataType == typeof(bool))) return false;
            CellStyle s = ComposeStyle(r, c);
            return s.Display != DisplayEnum.TextOnly;
        }

        bool TryToggleCheck(int r, int c, Point p)
        {
            if (!IsCheckCell(r, c) || !CanEdit(r, c)) return false;
            Rectangle rect = GetCellRect(r, c);
            if (!rect.Contains(p)) return false;
            ToggleCheck(r, c);
            return true;
        }

        /// <summary>Flips a Boolean cell (no editor opens, so ValidateEdit, whose handlers read Editor, is not raised).</summary>
        void ToggleCheck(int r, int c)
        {
            object v = GetData(r, c);
            SetData(r, c, !(v is bool && (bool)v));
            var ae = AfterEdit;
            if (ae != null) ae(this, new RowColEventArgs(r, c));
        }

        /// <summary>The control editing a cell now (a TextBox, or a ComboBox for a column with a ComboList), or null.</summary>
        public Control Editor
        {
            get { return _editor; }
        }

        /// <summary>
        /// Opens the editor without raising BeforeEdit, StartEdit or SetupEditor, unlike
        /// C1FlexGrid, which raises them before editing begins and lets a BeforeEdit handler cancel
        /// the edit.
        /// </summary>
        void StartEditing(int r, int c, string typed)
        {
            if (_editor != null) FinishEditing(false);
            ShowCell(r, c);
            _editRow = r;
            _editCol = c;
            CellStyle s = ComposeStyle(r, c);
            string list = _cols[c].ComboList;
            if (string.IsNullOrEmpty(list)) list = s.ComboList;
            object v = GetData(r, c);
            string text = typed ?? (v == null ? "" : Convert.ToString(v, CultureInfo.CurrentCulture));
            Control ed;
            if (!string.IsNullOrEmpty(list))
            {
                var cb = new ComboBox();
                bool free = list.StartsWith("|", StringComparison.Ordinal);
                cb.DropDownStyle = free ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                // Every piece between the pipes becomes a plain list item, so a ComboList of "..."
                // shows a one-item list; in C1FlexGrid, "..." gives the cell an ellipsis button
                // that raises CellButtonClick and opens no list.
                foreach (string item in list.TrimStart('|').Split('|')) cb.Items.Add(item);
                if (free) cb.Text = text;
                else cb.SelectedItem = cb.Items.Contains(text) ? (object)text : null;
                cb.SelectedIndexChanged += Editor_TextChanged;
                ed = cb;
            }
            else
            {
                var tb = new TextBox();
                tb.BorderStyle = System.Windows.Forms.BorderStyle.None;
                tb.Text = text;
                tb.TextAlign = HAlign(s.TextAlign, v) == 2 ? HorizontalAlignment.Right : HAlign(s.TextAlign, v) == 1 ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                ed = tb;
            }
            ed.Font = s.Font;
            ed.BackColor = s.BackColor;
            ed.ForeColor = s.ForeColor;
            ed.TextChanged += Editor_TextChanged;
            ed.KeyDown += Editor_KeyDown;
            ed.Leave += Editor_Leave;
            _editor = ed;
            PlaceEditor();
            Controls.Add(ed);
            ed.Focus();
            TextBox t = ed as TextBox;
            if (t != null)
            {
                if (typed != null) t.SelectionStart = t.Text.Length;
                else t.SelectAll();
            }
            Invalidate();
        }

        void PlaceEditor()
        {
            if (_editor == null) return;
            Rectangle rc = GetCellRect(_editRow, _editCol);
            rc.Width = Math.Max(8, rc.Width - 1);
            rc.Height = Math.Max(8, rc.Height - 1);
            _editor.Bounds = rc;
        }

        void Editor_TextChanged(object sender, EventArgs e)
        {
            var h = ChangeEdit;
            if (h != null) h(this, EventArgs.Empty);
        }

        void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (FinishEditing(false)) Focus();
                    break;
                case Keys.Escape:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    FinishEditing(true);
                    Focus();
                    break;
                case Keys.Up:
                case Keys.Down:
                    if (_editor is ComboBox) break;
                    e.Handled = true;
                    int r = _editRow, c = _editCol;
                    if (FinishEditing(false))
                    {
                        Focus();
                        int nr = NextVisibleRow(r, e.KeyCode == Keys.Up ? -1 : 1);
                        SetSelection(nr, c, nr, c, true);
                        ShowCell(nr, c);
                    }
                    break;
            }
        }

        void Editor_Leave(object sender, EventArgs e)
        {
            if (!_finishing) FinishEditing(false);
        }

        /// <summary>Ends editing: ValidateEdit may keep the editor open; otherwise the value goes into the cell and AfterEdit follows.</summary>
        bool FinishEditing(bool cancel)
        {
            if (_editor == null || _finishing) return true;
            _finishing = true;
            try
            {
                int r = _editRow, c = _editCol;
                if (!cancel)
                {
                    var ve = new ValidateEditEventArgs(r, c);
                    var vh = ValidateEdit;
                    if (vh != null) vh(this, ve);
                    if (ve.Cancel) return false;
                }
                Control ed = _editor;
                string text = ed.Text;
                _editor = null;
                ed.TextChanged -= Editor_TextChanged;
                ed.KeyDown -= Editor_KeyDown;
                ed.Leave -= Editor_Leave;
                Controls.Remove(ed);
                ed.Dispose();
                if (!cancel && r < _rows.Count && c < _cols.Count)
                {
                    object old = GetData(r, c);
                    string oldText = old == null ? "" : Convert.ToString(old, CultureInfo.CurrentCulture);
                    if (text != oldText)
                    {
                        Column col = _cols[c];
                        Type t = col._prop != null ? col._prop.PropertyType : col.DataType;
                        bool ok;
                        object v = Coerce(text, t, out ok);
                        if (ok || t == null)
                        {
                            try { SetData(r, c, v); }
                            catch (Exception) { ok = false; }
                        }
                    }
                    var ae = AfterEdit;
                    if (ae != null) ae(this, new RowColEventArgs(r, c));
                }
                Invalidate();
                return true;
            }
            finally
            {
                _finishing = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _blist != null)
            {
                _blist.ListChanged -= List_ListChanged;
                _blist = null;
            }
            base.Dispose(disposing);
        }
    }
}
