// Stand-in for C1.Win.C1FlexGrid.C1FlexGrid of the third-party grid control
// C1.Win.C1FlexGrid: layout, scrolling and painting. Fixed and frozen rows/columns stay in
// place, the others scroll. Each cell is painted with a style of its own made from the
// grid's base style ("Normal", "Fixed", "Alternate", "SubtotalN"...), the column's, row's and
// cell's own styles; in OwnerDraw mode that style and the cell's text go through the
// OwnerDrawCell event first, and the handler may change them or put a named style in.
// Selected cells then take the elements that the "Highlight" style sets. A cell's text that is
// wider than the cell starts at the cell's left edge and is cut on the right, at the cell's edge.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FrameStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        int[] _colPos = new int[1];
        int[] _rowPos = new int[1];
        int _nsCols, _nsRows;           // fixed + frozen: columns and rows that do not scroll
        bool _layoutDirty = true;
        bool _inLayout;
        bool _painting, _repaintAfter, _lastWasRepaint;
        int _scrollX, _scrollY;
        Rectangle _view;                // area of the cells (inside the frame, without the scroll bars)
        HScrollBar _hsb;
        VScrollBar _vsb;

        void InitScrollBars()
        {
            _hsb = new HScrollBar();
            _vsb = new VScrollBar();
            _hsb.Visible = false;
            _vsb.Visible = false;
            _hsb.TabStop = false;
            _vsb.TabStop = false;
            _hsb.Cursor = Cursors.Default;
            _vsb.Cursor = Cursors.Default;
            _hsb.Scroll += delegate (object s, ScrollEventArgs e)
            {
                if (e.Type == ScrollEventType.ThumbTrack && !ScrollTrack) return;
                SetScroll(e.NewValue, _scrollY);
            };
            _vsb.Scroll += delegate (object s, ScrollEventArgs e)
            {
                if (e.Type == ScrollEventType.ThumbTrack && !ScrollTrack) return;
                SetScroll(_scrollX, e.NewValue);
            };
            Controls.Add(_hsb);
            Controls.Add(_vsb);
        }

        int FrameWidth
        {
            get
            {
                switch (_borderStyle)
                {
                    case FrameStyle.None: return 0;
                    case FrameStyle.Fixed3D: return 2;
                    default: return 1;
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            _layoutDirty = true;
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            _layoutDirty = true;
            base.OnFontChanged(e);
            Invalidate();
        }

        /// <summary>Works out where every row and column lies, which scroll bars show, and keeps the scroll position in range.</summary>
        internal void EnsureLayout()
        {
            if (!_layoutDirty || _inLayout) return;
            _inLayout = true;
            try
            {
                _rows.Renumber();
                _cols.Renumber();
                int nC = _cols.Count, nR = _rows.Count;
                if (_colPos.Length != nC + 1) _colPos = new int[nC + 1];
                if (_rowPos.Length != nR + 1) _rowPos = new int[nR + 1];
                int x = 0;
                for (int i = 0; i < nC; i++)
                {
                    _colPos[i] = x;
                    Column c = _cols._list[i];
                    if (c._visible) x += Math.Max(0, c.Width);
                }
                _colPos[nC] = x;
                int y = 0;
                for (int i = 0; i < nR; i++)
                {
                    _rowPos[i] = y;
                    Row r = _rows._list[i];
                    if (r._visible) y += Math.Max(0, r.Height);
                }
                _rowPos[nR] = y;
                _nsCols = Math.Min(_cols.Fixed + _cols.Frozen, nC);
                _nsRows = Math.Min(_rows.Fixed + _rows.Frozen, nR);

                int fw = FrameWidth;
                Rectangle inner = ClientRectangle;
                inner.Inflate(-fw, -fw);
                if (inner.Width < 0) inner.Width = 0;
                if (inner.Height < 0) inner.Height = 0;
                int vsbW = SystemInformation.VerticalScrollBarWidth, hsbH = SystemInformation.HorizontalScrollBarHeight;
                bool needH = false, needV = false;
                for (int pass = 0; pass < 2; pass++)
                {
                    int vw = inner.Width - (needV ? vsbW : 0);
                    int vh = inner.Height - (needH ? hsbH : 0);
                    needH = (_scrollBars & ScrollBars.Horizontal) != 0 && _colPos[nC] > vw;
                    needV = (_scrollBars & ScrollBars.Vertical) != 0 && _rowPos[nR] > vh;
                }
                _view = new Rectangle(inner.X, inner.Y, Math.Max(0, inner.Width - (needV ? vsbW : 0)), Math.Max(0, inner.Height - (needH ? hsbH : 0)));

                if (_extendLastCol && nC > 0 && _colPos[nC] < _view.Width)
                {
                    int last = nC - 1;
                    while (last > 0 && !_cols._list[last]._visible) last--;
                    int extra = _view.Width - _colPos[nC];
                    for (int i = last + 1; i <= nC; i++) _colPos[i] += extra;
                }

                int fixedW = _colPos[_nsCols], fixedH = _rowPos[_nsRows];
                int maxX = Math.Max(0, _colPos[nC] - _view.Width);
                int maxY = Math.Max(0, _rowPos[nR] - _view.Height);
                _scrollX = Math.Max(0, Math.Min(_scrollX, maxX));
                _scrollY = Math.Max(0, Math.Min(_scrollY, maxY));

                if (needH)
                {
                    _hsb.Bounds = new Rectangle(inner.X, inner.Bottom - hsbH, _view.Width, hsbH);
                    int large = Math.Max(1, _view.Width - fixedW);
                    _hsb.Minimum = 0;
                    _hsb.LargeChange = large;
                    _hsb.SmallChange = 20;
                    _hsb.Maximum = maxX + large - 1;
                    _hsb.Value = _scrollX;
                }
                if (needV)
                {
                    _vsb.Bounds = new Rectangle(inner.Right - vsbW, inner.Y, vsbW, _view.Height);
                    int large = Math.Max(1, _view.Height - fixedH);
                    _vsb.Minimum = 0;
                    _vsb.LargeChange = large;
                    _vsb.SmallChange = Math.Max(1, _rows.DefaultSize);
                    _vsb.Maximum = maxY + large - 1;
                    _vsb.Value = _scrollY;
                }
                if (_hsb.Visible != needH) _hsb.Visible = needH;
                if (_vsb.Visible != needV) _vsb.Visible = needV;
            }
            finally
            {
                _layoutDirty = false;
                _inLayout = false;
            }
        }

        // ---- geometry ----

        internal int ColLeft(int col)
        {
            EnsureLayout();
            return col >= 0 && col < _colPos.Length ? _colPos[col] : 0;
        }

        internal int RowTop(int row)
        {
            EnsureLayout();
            return row >= 0 && row < _rowPos.Length ? _rowPos[row] : 0;
        }

        int ColX(int c)
        {
            return _view.X + (c < _nsCols ? _colPos[c] : _colPos[c] - _scrollX);
        }

        int RowY(int r)
        {
            return _view.Y + (r < _nsRows ? _rowPos[r] : _rowPos[r] - _scrollY);
        }

        int ColW(int c)
        {
            return _colPos[c + 1] - _colPos[c];
        }

        int RowH(int r)
        {
            return _rowPos[r + 1] - _rowPos[r];
        }

        /// <summary>The cell's rectangle in the grid's client coordinates, as it is scrolled now.</summary>
        public Rectangle GetCellRect(int row, int col)
        {
            EnsureLayout();
            if (row < 0 || row >= _rows.Count || col < 0 || col >= _cols.Count) throw new ArgumentOutOfRangeException(row < 0 || row >= _rows.Count ? "row" : "col");
            return new Rectangle(ColX(col), RowY(row), ColW(col), RowH(row));
        }

        Rectangle GetCellRectNoLayoutCheck(int row, int col)
        {
            if (_layoutDirty || row < 0 || col < 0 || row + 1 >= _rowPos.Length || col + 1 >= _colPos.Length) return ClientRectangle;
            return new Rectangle(ColX(col), RowY(row), ColW(col), RowH(row));
        }

        /// <summary>Index i in [lo, hi) with pos[i] &lt;= v &lt; pos[i + 1], or -1.</summary>
        static int FindIndex(int[] pos, int lo, int hi, int v)
        {
            if (lo >= hi || v < pos[lo] || v >= pos[hi]) return -1;
            int a = lo, b = hi - 1;
            while (a < b)
            {
                int m = (a + b + 1) / 2;
                if (pos[m] <= v) a = m;
                else b = m - 1;
            }
            return v < pos[a + 1] ? a : -1;
        }

        int ColAtX(int x)
        {
            int vx = x - _view.X;
            if (vx < 0 || x >= _view.Right) return -1;
            if (vx < _colPos[_nsCols]) return FindIndex(_colPos, 0, _nsCols, vx);
            return FindIndex(_colPos, _nsCols, _cols.Count, vx + _scrollX);
        }

        int RowAtY(int y)
        {
            int vy = y - _view.Y;
            if (vy < 0 || y >= _view.Bottom) return -1;
            if (vy < _rowPos[_nsRows]) return FindIndex(_rowPos, 0, _nsRows, vy);
            return FindIndex(_rowPos, _nsRows, _rows.Count, vy + _scrollY);
        }

        /// <summary>The row and column under the point (<paramref name="x"/>, <paramref name="y"/>) of the grid's client area.</summary>
        public HitTestInfo HitTest(int x, int y)
        {
            EnsureLayout();
            int col = ColAtX(x), row = RowAtY(y);
            bool resize = false;
            // Only a column's edge in a fixed row counts as a resize spot here; C1FlexGrid's hit
            // test also reports a row's edge in the fixed columns as a row-resize spot.
            if (row >= 0 && row < _rows.Fixed && col >= 0)
            {
                int left = ColX(col), right = left + ColW(col);
                if (right - x <= 3) resize = true;
                else if (x - left <= 2 && col > 0)
                {
                    int prev = col - 1;
                    while (prev > 0 && ColW(prev) == 0) prev--;
                    if (ColW(prev) > 0 && (prev >= _nsCols) == (col >= _nsCols)) { col = prev; resize = true; }
                }
            }
            return new HitTestInfo(x, y, row, col, resize);
        }

        // ---- scrolling ----

        void SetScroll(int x, int y)
        {
            EnsureLayout();
            int maxX = Math.Max(0, _colPos[_cols.Count] - _view.Width);
            int maxY = Math.Max(0, _rowPos[_rows.Count] - _view.Height);
            x = Math.Max(0, Math.Min(x, maxX));
            y = Math.Max(0, Math.Min(y, maxY));
            if (x == _scrollX && y == _scrollY) return;
            CellRange old = VisibleRange;
            _scrollX = x;
            _scrollY = y;
            if (_hsb.Visible && _hsb.Value != x) _hsb.Value = Math.Min(x, _hsb.Maximum);
            if (_vsb.Visible && _vsb.Value != y) _vsb.Value = Math.Min(y, _vsb.Maximum);
            if (_editor != null) PlaceEditor();
            Invalidate();
            var h = AfterScroll;
            if (h != null) h(this, new RangeEventArgs(old, VisibleRange));
        }

        CellRange VisibleRange
        {
            get { return new CellRange(this, TopRow, LeftCol, BottomRow, RightCol); }
        }

        /// <summary>Scroll offset: how far the cells are scrolled left and up (zero or negative).</summary>
        public Point ScrollPosition
        {
            get { EnsureLayout(); return new Point(-_scrollX, -_scrollY); }
            set { SetScroll(-value.X, -value.Y); }
        }

        /// <summary>The part of the client area where the cells scroll (below and right of the fixed and frozen cells).</summary>
        public Rectangle ScrollableRectangle
        {
            get
            {
                EnsureLayout();
                int fw = _colPos[_nsCols], fh = _rowPos[_nsRows];
                return new Rectangle(_view.X + fw, _view.Y + fh, Math.Max(0, _view.Width - fw), Math.Max(0, _view.Height - fh));
            }
        }

        /// <summary>First scrollable row in view.</summary>
        public int TopRow
        {
            get
            {
                EnsureLayout();
                int r = FindIndex(_rowPos, _nsRows, _rows.Count, _rowPos[_nsRows] + _scrollY);
                return r >= 0 ? r : (_rows.Count > _nsRows ? _nsRows : -1);
            }
            set
            {
                EnsureLayout();
                if (_rows.Count <= _nsRows) return;
                value = Math.Max(_nsRows, Math.Min(value, _rows.Count - 1));
                SetScroll(_scrollX, _rowPos[value] - _rowPos[_nsRows]);
            }
        }

        /// <summary>Last row in view (wholly or partly).</summary>
        public int BottomRow
        {
            get
            {
                EnsureLayout();
                int bottom = _rowPos[_nsRows] + _scrollY + Math.Max(0, _view.Height - _rowPos[_nsRows]) - 1;
                int r = FindIndex(_rowPos, _nsRows, _rows.Count, bottom);
                return r >= 0 ? r : _rows.Count - 1;
            }
        }

        /// <summary>First scrollable column in view.</summary>
        public int LeftCol
        {
            get
            {
                EnsureLayout();
                int c = FindIndex(_colPos, _nsCols, _cols.Count, _colPos[_nsCols] + _scrollX);
                return c >= 0 ? c : (_cols.Count > _nsCols ? _nsCols : -1);
            }
            set
            {
                EnsureLayout();
                if (_cols.Count <= _nsCols) return;
                value = Math.Max(_nsCols, Math.Min(value, _cols.Count - 1));
                SetScroll(_colPos[value] - _colPos[_nsCols], _scrollY);
            }
        }

        int RightCol
        {
            get
            {
                int right = _colPos[_nsCols] + _scrollX + Math.Max(0, _view.Width - _colPos[_nsCols]) - 1;
                int c = FindIndex(_colPos, _nsCols, _cols.Count, right);
                return c >= 0 ? c : _cols.Count - 1;
            }
        }

        /// <summary>Scrolls so that the cell is in view.</summary>
        internal void ShowCell(int row, int col)
        {
            EnsureLayout();
            int x = _scrollX, y = _scrollY;
            if (row >= _nsRows && row < _rows.Count)
            {
                int avail = _view.Height - _rowPos[_nsRows];
                int top = _rowPos[row] - _rowPos[_nsRows], bottom = _rowPos[row + 1] - _rowPos[_nsRows];
                if (top < y) y = top;
                else if (bottom > y + avail) y = Math.Min(top, bottom - avail);
            }
            if (col >= _nsCols && col < _cols.Count)
            {
                int avail = _view.Width - _colPos[_nsCols];
                int left = _colPos[col] - _colPos[_nsCols], right = _colPos[col + 1] - _colPos[_nsCols];
                if (left < x) x = left;
                else if (right > x + avail) x = Math.Min(left, right - avail);
            }
            SetScroll(x, y);
        }

        /// <summary>Widens or narrows each visible column to its widest text (the header and up to 500 rows).</summary>
        void AutoSizeCols()
        {
            int nR = _rows.Count;
            int last = Math.Min(nR, _rows.Fixed + 500);
            for (int c = 0; c < _cols.Count; c++)
            {
                Column col = _cols._list[c];
                if (!col._visible) continue;
                int w = 0;
                for (int r = 0; r < last; r++)
                {
                    CellStyle s = ComposeStyle(r, c);
                    string text = GetDataDisplay(r, c, s);
                    if (text.Length == 0) continue;
                    w = Math.Max(w, TextRenderer.MeasureText(text, s.Font).Width);
                }
                if (w > 0) col._size = w + 8;
            }
            OnLayoutChanged();
        }

        // ---- painting ----

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Everything is painted in OnPaint.
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            Graphics g = e.Graphics;
            _painting = true;
            _repaintAfter = false;
            try
            {
                CellStyle empty = _styles["EmptyArea"] ?? _styles["Normal"];
                using (var b = new SolidBrush(empty.BackColor)) g.FillRectangle(b, ClientRectangle);

                int nR = _rows.Count, nC = _cols.Count;
                var rowsFixed = new List<int>();
                var rowsScroll = new List<int>();
                var colsFixed = new List<int>();
                var colsScroll = new List<int>();
                int fixedW = _colPos[_nsCols], fixedH = _rowPos[_nsRows];
                for (int r = 0; r < _nsRows; r++)
                    if (RowH(r) > 0 && _rowPos[r] < _view.Height) rowsFixed.Add(r);
                int first = FindIndex(_rowPos, _nsRows, nR, fixedH + _scrollY);
                if (first >= 0)
                    for (int r = first; r < nR && _rowPos[r] - _scrollY < _view.Height; r++)
                        if (RowH(r) > 0) rowsScroll.Add(r);
                for (int c = 0; c < _nsCols; c++)
                    if (ColW(c) > 0 && _colPos[c] < _view.Width) colsFixed.Add(c);
                first = FindIndex(_colPos, _nsCols, nC, fixedW + _scrollX);
                if (first >= 0)
                    for (int c = first; c < nC && _colPos[c] - _scrollX < _view.Width; c++)
                        if (ColW(c) > 0) colsScroll.Add(c);

                Region oldClip = g.Clip;
                PaintBlock(g, rowsScroll, colsScroll, new Rectangle(_view.X + fixedW, _view.Y + fixedH, _view.Width - fixedW, _view.Height - fixedH));
                PaintBlock(g, rowsFixed, colsScroll, new Rectangle(_view.X + fixedW, _view.Y, _view.Width - fixedW, Math.Min(fixedH, _view.Height)));
                PaintBlock(g, rowsScroll, colsFixed, new Rectangle(_view.X, _view.Y + fixedH, Math.Min(fixedW, _view.Width), _view.Height - fixedH));
                PaintBlock(g, rowsFixed, colsFixed, new Rectangle(_view.X, _view.Y, Math.Min(fixedW, _view.Width), Math.Min(fixedH, _view.Height)));
                g.Clip = oldClip;

                PaintDragFeedback(g);
                if (_hsb.Visible && _vsb.Visible)
                    g.FillRectangle(SystemBrushes.Control, new Rectangle(_vsb.Left, _hsb.Top, _vsb.Width, _hsb.Height));
                PaintFrame(g);
            }
            finally
            {
                _painting = false;
            }
            base.OnPaint(e);
            if (_repaintAfter && !_lastWasRepaint)
            {
                // A handler changed a row's or column's style while it was being painted: paint once more.
                _lastWasRepaint = true;
                Invalidate();
            }
            else
            {
                _lastWasRepaint = false;
            }
        }

        void PaintFrame(Graphics g)
        {
            Rectangle rc = ClientRectangle;
            switch (_borderStyle)
            {
                case FrameStyle.FixedSingle:
                    ControlPaint.DrawBorder(g, rc, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
                    break;
                case FrameStyle.Light3D:
                    ControlPaint.DrawBorder(g, rc, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                    break;
                case FrameStyle.Fixed3D:
                    ControlPaint.DrawBorder3D(g, rc, Border3DStyle.Sunken);
                    break;
            }
        }

        void PaintBlock(Graphics g, List<int> rows, List<int> cols, Rectangle clip)
        {
            if (rows.Count == 0 || cols.Count == 0 || clip.Width <= 0 || clip.Height <= 0) return;
            g.SetClip(clip);
            HashSet<long> done = null;
            foreach (int r in rows)
            {
                foreach (int c in cols)
                {
                    int r1 = r, c1 = c, r2 = r, c2 = c;
                    if (_allowMerging != AllowMergingEnum.None) GetMergedRange(g, r, c, out r1, out c1, out r2, out c2);
                    if (r1 != r2 || c1 != c2)
                    {
                        if (done == null) done = new HashSet<long>();
                        if (!done.Add(((long)r1 << 32) | (uint)c1)) continue;
                    }
                    Rectangle rect = Rectangle.FromLTRB(ColX(c1), RowY(r1), ColX(c2) + ColW(c2), RowY(r2) + RowH(r2));
                    PaintCell(g, r1, c1, rect);
                }
            }
        }

        bool IsFixedCell(int r, int c)
        {
            return r < _rows.Fixed || c < _cols.Fixed;
        }

        /// <summary>Cells painted as one with (r, c): equal neighbours (AllowMerging FixedOnly) or empty ones that long text runs into (Spill).</summary>
        void GetMergedRange(Graphics g, int r, int c, out int r1, out int c1, out int r2, out int c2)
        {
            r1 = r2 = r;
            c1 = c2 = c;
            bool isFixed = IsFixedCell(r, c);
            if (_allowMerging == AllowMergingEnum.FixedOnly)
            {
                if (!isFixed) return;
                string text = MergeText(r, c);
                if (text.Length == 0) return;
                if (_rows[r]._allowMerging)
                {
                    while (c1 - 1 >= 0 && SameBand(c1 - 1, c, true) && IsFixedCell(r, c1 - 1) && MergeText(r, c1 - 1) == text) c1--;
                    while (c2 + 1 < _cols.Count && SameBand(c2 + 1, c, true) && IsFixedCell(r, c2 + 1) && MergeText(r, c2 + 1) == text) c2++;
                }
                if (c1 == c2 && _cols[c]._allowMerging)
                {
                    while (r1 - 1 >= 0 && SameBand(r1 - 1, r, false) && IsFixedCell(r1 - 1, c) && MergeText(r1 - 1, c) == text) r1--;
                    while (r2 + 1 < _rows.Count && SameBand(r2 + 1, r, false) && IsFixedCell(r2 + 1, c) && MergeText(r2 + 1, c) == text) r2++;
                }
                return;
            }
            if (_allowMerging == AllowMergingEnum.Spill && !isFixed)
            {
                string text = MergeText(r, c);
                if (text.Length == 0)
                {
                    // Part of a spill from the left?
                    for (int k = c - 1; k >= _cols.Fixed && SameBand(k, c, true); k--)
                    {
                        if (ColW(k) == 0) continue;
                        if (MergeText(r, k).Length == 0) continue;
                        int a, b, d, e;
                        GetMergedRange(g, r, k, out a, out b, out d, out e);
                        if (e >= c) { r1 = a; c1 = b; r2 = d; c2 = e; }
                        return;
                    }
                    return;
                }
                CellStyle s = ComposeStyle(r, c);
                int need = TextRenderer.MeasureText(g, text, s.Font).Width + 4;
                int have = ColW(c);
                while (have < need && c2 + 1 < _cols.Count && SameBand(c2 + 1, c, true) && MergeText(r, c2 + 1).Length == 0)
                {
                    c2++;
                    have += ColW(c2);
                }
            }
        }

        bool SameBand(int i, int j, bool cols)
        {
            int ns = cols ? _nsCols : _nsRows;
            return (i < ns) == (j < ns);
        }

        /// <summary>A cell's value for painting; a bound item that went away meanwhile (another thread changing the list) reads as empty.</summary>
        object SafeGetData(int r, int c)
        {
            try { return GetData(r, c); }
            catch (IndexOutOfRangeException) { return null; }
            catch (ArgumentOutOfRangeException) { return null; }
            catch (System.Data.RowNotInTableException) { return null; }
            catch (System.Data.DeletedRowInaccessibleException) { return null; }
        }

        string MergeText(int r, int c)
        {
            object v = SafeGetData(r, c);
            return v == null ? "" : Convert.ToString(v, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>The style a cell is painted with before OwnerDrawCell: a fresh style of this cell's own.</summary>
        CellStyle ComposeStyle(int r, int c)
        {
            Row row = _rows[r];
            Column col = _cols[c];
            bool isFixed = IsFixedCell(r, c);
            string baseName;
            if (isFixed) baseName = "Fixed";
            else if (row._node != null && row._dataIndex < 0) baseName = row._level < 0 ? "GrandTotal" : "Subtotal" + Math.Min(5, row._level);
            else if ((r < _nsRows || c < _nsCols) && _styles["Frozen"] != null && _styles["Frozen"]._def != 0) baseName = "Frozen";
            else if (((r - _rows.Fixed) & 1) == 1 && _styles["Alternate"] != null && _styles["Alternate"]._def != 0) baseName = "Alternate";
            else baseName = "Normal";
            if (_styles[baseName] == null) baseName = "Normal";

            CellStyle cs = new CellStyle(baseName, baseName);
            cs._grid = this;
            CellStyle colStyle = isFixed ? col._styleFixed : col._style;
            CellStyle rowStyle = isFixed ? row._styleFixed : row._style;
            CellStyle cellStyle = null;
            if (row._cellStyles != null) row._cellStyles.TryGetValue(col._slot, out cellStyle);
            cs.MergeFrom(colStyle);
            cs.MergeFrom(rowStyle);
            cs.MergeFrom(cellStyle);
            CellStyle named = cellStyle ?? rowStyle ?? colStyle;
            if (named != null && named.Name != null) cs._name = named.Name;
            if (_visualStyle == VisualStyle.Office2010Blue && isFixed && !cs.IsSet(StyleElementFlags.BackColor)
                && _styles["Fixed"].BackColor == SystemColors.Control)
                cs.BackColor = Color.FromArgb(223, 233, 245);
            return cs;
        }

        bool HighlightShown
        {
            get
            {
                switch (_highLight)
                {
                    case HighLightEnum.Never: return false;
                    case HighLightEnum.WithFocus: return ContainsFocus;
                    default: return true;
                }
            }
        }

        void PaintCell(Graphics g, int r, int c, Rectangle rect)
        {
            bool isFixed = IsFixedCell(r, c);
            CellStyle cs = ComposeStyle(r, c);
            object value = SafeGetData(r, c);
            bool check = !isFixed && (value is bool || value == null && cs.DataType == typeof(bool) && r >= _rows.Fixed && _rows[r]._node == null);
            string text = check ? "" : FormatValue(value, cs);

            CellStyle s = cs;
            if (_drawMode == DrawModeEnum.OwnerDraw)
            {
                var h = OwnerDrawCell;
                if (h != null)
                {
                    var e = new OwnerDrawCellEventArgs(r, c, cs, text);
                    h(this, e);
                    if (e.Handled && e._drawnStyle == null) return;
                    s = e._drawnStyle ?? e.Style ?? cs;
                    text = (e._drawnStyle != null ? e._drawnText : e.Text) ?? "";
                }
            }
            if (check && s.Display == DisplayEnum.TextOnly)
            {
                check = false;
                if (text.Length == 0 && value != null) text = Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
            }

            Color back = s.BackColor, fore = s.ForeColor;
            Font font = s.Font;
            if (!isFixed && HighlightShown && IsCellHighlighted(r, c))
            {
                CellStyle hl = _styles["Highlight"];
                if (hl != null)
                {
                    if (hl.IsSet(StyleElementFlags.BackColor)) back = hl.BackColor;
                    if (hl.IsSet(StyleElementFlags.ForeColor)) fore = hl.ForeColor;
                    if (hl.IsSet(StyleElementFlags.Font)) font = hl.Font;
                }
            }
            else if (!isFixed && r == _row && c == _col && _selectionMode == SelectionModeEnum.Default && ContainsFocus)
            {
                CellStyle fs = _styles["Focus"];
                if (fs != null)
                {
                    if (fs.IsSet(StyleElementFlags.BackColor)) back = fs.BackColor;
                    if (fs.IsSet(StyleElementFlags.ForeColor)) fore = fs.ForeColor;
                }
            }

            using (var b = new SolidBrush(back)) g.FillRectangle(b, rect);

            // Border: lines along the right and bottom edges.
            CellBorder border = s.Border;
            int bw = 0;
            if (border.Style != BorderStyleEnum.None && border.Width > 0)
            {
                bw = border.Width;
                Color bc = border.Color;
                if (_visualStyle == VisualStyle.Office2010Blue && isFixed && bc == SystemColors.ControlDark) bc = Color.FromArgb(158, 182, 206);
                using (var p = new SolidBrush(bc))
                {
                    g.FillRectangle(p, rect.Right - bw, rect.Top, bw, rect.Height);
                    g.FillRectangle(p, rect.Left, rect.Bottom - bw, rect.Width, bw);
                    if (border.Style == BorderStyleEnum.Double && rect.Width > 2 * bw + 2 && rect.Height > 2 * bw + 2)
                    {
                        g.FillRectangle(p, rect.Left, rect.Top, rect.Width, bw);
                        g.FillRectangle(p, rect.Left, rect.Top, bw, rect.Height);
                    }
                }
                if (border.Style == BorderStyleEnum.Groove)
                {
                    g.DrawLine(SystemPens.ControlLightLight, rect.Left, rect.Top, rect.Right - bw - 1, rect.Top);
                    g.DrawLine(SystemPens.ControlLightLight, rect.Left, rect.Top, rect.Left, rect.Bottom - bw - 1);
                }
            }

            Rectangle content = new Rectangle(rect.X + 2, rect.Y + 1, Math.Max(0, rect.Width - bw - 4), Math.Max(0, rect.Height - bw - 2));
            TextAlignEnum align = s.TextAlign;

            if (check)
            {
                int size = Math.Min(13, Math.Min(content.Width, content.Height));
                if (size > 2)
                {
                    int bx = AlignH(align, value, content.X, content.Width, size, true);
                    int by = AlignV(align, content.Y, content.Height, size);
                    ControlPaint.DrawCheckBox(g, new Rectangle(bx, by, size, size),
                        (value is bool && (bool)value) ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
                }
            }
            else if (text.Length > 0 && content.Width > 0)
            {
                var flags = TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding | TextFormatFlags.PreserveGraphicsClipping;
                int h = HAlign(align, value);
                Rectangle textRect = content;
                if (TextRenderer.MeasureText(g, text, font, new Size(int.MaxValue, int.MaxValue), flags).Width > content.Width)
                {
                    h = 0;
                    textRect.Width = Math.Max(0, rect.Right - bw - content.X);   // cut at the cell's edge
                }
                switch (h)
                {
                    case 1: flags |= TextFormatFlags.HorizontalCenter; break;
                    case 2: flags |= TextFormatFlags.Right; break;
                    default: flags |= TextFormatFlags.Left; break;
                }
                switch (VAlign(align))
                {
                    case 0: flags |= TextFormatFlags.Top; break;
                    case 2: flags |= TextFormatFlags.Bottom; break;
                    default: flags |= TextFormatFlags.VerticalCenter; break;
                }
                TextRenderer.DrawText(g, text, font, textRect, fore, flags);
            }

            if (isFixed && _showSort && c == _sortCol && r == _rows.Fixed - 1 && c >= _cols.Fixed)
                PaintSortGlyph(g, rect, fore);
            if (_showCursor && r == _row && c == _cols.Fixed - 1 && r >= _rows.Fixed)
                PaintCursorGlyph(g, rect, fore);
            if (!isFixed && r == _row && c == _col && _focusRect != FocusRectEnum.None && ContainsFocus && _editor == null)
            {
                Rectangle fr = new Rectangle(rect.X, rect.Y, rect.Width - bw, rect.Height - bw);
                if (fr.Width > 2 && fr.Height > 2) ControlPaint.DrawFocusRectangle(g, fr, fore, back);
            }
        }

        static int HAlign(TextAlignEnum a, object value)
        {
            switch (a)
            {
                case TextAlignEnum.LeftTop:
                case TextAlignEnum.LeftCenter:
                case TextAlignEnum.LeftBottom: return 0;
                case TextAlignEnum.CenterTop:
                case TextAlignEnum.CenterCenter:
                case TextAlignEnum.CenterBottom: return 1;
                case TextAlignEnum.RightTop:
                case TextAlignEnum.RightCenter:
                case TextAlignEnum.RightBottom: return 2;
                default:
                    // General: numbers and dates to the right, text to the left.
                    if (value == null || value is string || value is bool || value is char) return 0;
                    return value is IConvertible ? 2 : 0;
            }
        }

        static int VAlign(TextAlignEnum a)
        {
            switch (a)
            {
                case TextAlignEnum.LeftTop:
                case TextAlignEnum.CenterTop:
                case TextAlignEnum.RightTop:
                case TextAlignEnum.GeneralTop: return 0;
                case TextAlignEnum.LeftBottom:
                case TextAlignEnum.CenterBottom:
                case TextAlignEnum.RightBottom:
                case TextAlignEnum.GeneralBottom: return 2;
                default: return 1;
            }
        }

        static int AlignH(TextAlignEnum a, object value, int x, int width, int size, bool checkBox)
        {
            int h = checkBox && (a == TextAlignEnum.GeneralCenter || a == TextAlignEnum.GeneralTop || a == TextAlignEnum.GeneralBottom) ? 1 : HAlign(a, value);
            if (h == 1) return x + (width - size) / 2;
            if (h == 2) return x + width - size;
            return x;
        }

        static int AlignV(TextAlignEnum a, int y, int height, int size)
        {
            int v = VAlign(a);
            if (v == 0) return y;
            if (v == 2) return y + height - size;
            return y + (height - size) / 2;
        }

        void PaintSortGlyph(Graphics g, Rectangle rect, Color color)
        {
            int size = 4;
            int cx = rect.Right - 8 - size, cy = rect.Top + rect.Height / 2;
            Point[] pts = _sortDesc
                ? new[] { new Point(cx - size, cy - size / 2), new Point(cx + size, cy - size / 2), new Point(cx, cy + size / 2 + 1) }
                : new[] { new Point(cx - size, cy + size / 2), new Point(cx + size, cy + size / 2), new Point(cx, cy - size / 2 - 1) };
            using (var b = new SolidBrush(Color.FromArgb(160, color))) g.FillPolygon(b, pts);
        }

        void PaintCursorGlyph(Graphics g, Rectangle rect, Color color)
        {
            int size = 4;
            int cx = rect.Right - 6 - size, cy = rect.Top + rect.Height / 2;
            Point[] pts = { new Point(cx, cy - size), new Point(cx + size, cy), new Point(cx, cy + size) };
            using (var b = new SolidBrush(color)) g.FillPolygon(b, pts);
        }
    }
}
