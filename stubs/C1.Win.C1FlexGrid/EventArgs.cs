// Stand-in for the event arguments, event handler delegates, CellRange and HitTestInfo of
// the third-party grid control C1.Win.C1FlexGrid: what C1FlexGrid hands to the handlers
// that 005_FIXOMS and 008_BRIVATIX attach, and what its HitTest and GetCellRange give back.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
    public delegate void SortColEventHandler(object sender, SortColEventArgs e);
    public delegate void BeforeMouseDownEventHandler(object sender, BeforeMouseDownEventArgs e);
    public delegate void DragRowColEventHandler(object sender, DragRowColEventArgs e);
    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
    public delegate void GridChangedEventHandler(object sender, GridChangedEventArgs e);

    /// <summary>One cell about to be painted: the handler may change its text and its style.</summary>
    public class OwnerDrawCellEventArgs : EventArgs
    {
        internal OwnerDrawCellEventArgs(int row, int col, CellStyle style, string text)
        {
            Row = row;
            Col = col;
            Style = style;
            Text = text;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }

        /// <summary>Style the cell is painted with; a style of its own for this cell, or one the handler puts in.</summary>
        public CellStyle Style { get; set; }

        /// <summary>Text the cell shows.</summary>
        public string Text { get; set; }

        /// <summary>True when the handler has painted the cell itself (with <see cref="DrawCell"/>) or wants it left blank.</summary>
        public bool Handled { get; set; }

        internal CellStyle _drawnStyle;
        internal string _drawnText;

        /// <summary>Paints the cell now with the current style and text; later changes to the style don't reach it.</summary>
        public void DrawCell()
        {
            _drawnStyle = new CellStyle(Style.Name, Style._parentName);
            _drawnStyle._grid = Style.Grid;
            _drawnStyle.MergeFrom(Style);
            _drawnText = Text;
        }
    }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
        public bool Cancel { get; set; }
    }

    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange oldRange, CellRange newRange)
        {
            OldRange = oldRange;
            NewRange = newRange;
        }

        public CellRange OldRange { get; private set; }
        public CellRange NewRange { get; private set; }
        public bool Cancel { get; set; }
    }

    public class SortColEventArgs : EventArgs
    {
        public SortColEventArgs(int col, bool descending)
        {
            Col = col;
            Descending = descending;
        }

        public int Col { get; private set; }
        public bool Descending { get; private set; }
        public bool Cancel { get; set; }
        public bool Handled { get; set; }
    }

    public class BeforeMouseDownEventArgs : EventArgs
    {
        public BeforeMouseDownEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
        {
            Button = button;
            Clicks = clicks;
            X = x;
            Y = y;
            Delta = delta;
        }

        public MouseButtons Button { get; private set; }
        public int Clicks { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public int Delta { get; private set; }
        public bool Cancel { get; set; }
    }

    public class DragRowColEventArgs : EventArgs
    {
        public DragRowColEventArgs(int col, int position)
        {
            Col = col;
            Position = position;
        }

        /// <summary>Where the dragged column was.</summary>
        public int Col { get; private set; }

        /// <summary>Where it was dropped.</summary>
        public int Position { get; private set; }
        public bool Cancel { get; set; }
    }

    public class ValidateEditEventArgs : CancelEventArgs
    {
        public ValidateEditEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
    }

    public class GridChangedEventArgs : EventArgs
    {
        public GridChangedEventArgs(GridChangedTypeEnum type, int r1, int c1)
        {
            GridChangedType = type;
            R1 = r1;
            C1 = c1;
        }

        public GridChangedTypeEnum GridChangedType { get; private set; }
        public int R1 { get; private set; }
        public int C1 { get; private set; }
    }

    /// <summary>What lies under a point of the grid: its row and column (-1 where none).</summary>
    public class HitTestInfo
    {
        internal HitTestInfo(int x, int y, int row, int col, bool resizeCol)
        {
            X = x;
            Y = y;
            Row = row;
            Column = col;
            ColumnResize = resizeCol;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        internal bool ColumnResize { get; private set; }
    }

    /// <summary>A block of cells from (r1, c1) to (r2, c2) of one grid.</summary>
    public struct CellRange
    {
        internal C1FlexGridBase _grid;
        public int r1, c1, r2, c2;

        internal CellRange(C1FlexGridBase grid, int row1, int col1, int row2, int col2)
        {
            _grid = grid;
            r1 = row1;
            c1 = col1;
            r2 = row2;
            c2 = col2;
        }

        public int TopRow { get { return Math.Min(r1, r2); } }
        public int BottomRow { get { return Math.Max(r1, r2); } }
        public int LeftCol { get { return Math.Min(c1, c2); } }
        public int RightCol { get { return Math.Max(c1, c2); } }

        public bool Contains(int row, int col)
        {
            return row >= TopRow && row <= BottomRow && col >= LeftCol && col <= RightCol;
        }

        /// <summary>Style of the range's first cell; setting it gives every cell of the range that style.</summary>
        public CellStyle Style
        {
            get { return _grid != null ? _grid.GetCellStyle(TopRow, LeftCol) : null; }
            set
            {
                if (_grid == null) return;
                for (int r = TopRow; r <= BottomRow; r++)
                    for (int c = LeftCol; c <= RightCol; c++)
                        _grid.SetCellStyle(r, c, value);
            }
        }

        /// <summary>Value of the range's first cell; setting it fills every cell of the range.</summary>
        public object Data
        {
            get { return _grid != null ? _grid[TopRow, LeftCol] : null; }
            set
            {
                if (_grid == null) return;
                for (int r = TopRow; r <= BottomRow; r++)
                    for (int c = LeftCol; c <= RightCol; c++)
                        _grid[r, c] = value;
            }
        }
    }
}
