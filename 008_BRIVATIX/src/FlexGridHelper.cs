/*
 * Wraps one C1FlexGrid with helpers that read typed cell values, return the current row or column
 * name, copy rows and write a grid row into a DataRow by column name. Every helper works on the
 * grid held in FlexGrid, which the constructor sets.
 */
namespace BRIVATIX
{
    using C1.Win.C1FlexGrid;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class FlexGridHelper
    {
        private C1.Win.C1FlexGrid.C1FlexGrid _FlexGrid;

        public FlexGridHelper(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            this.FlexGrid = fg;
        }

        /// <summary>
        /// outValue is left unchanged when the cell is null or of another type, so callers should
        /// preset a default. No conversion is tried, so a boxed int cell does not fill a long.
        /// </summary>
        public void Cell<T>(int rowIndex, int columnIndex, ref T outValue)
        {
            object obj2 = this.FlexGrid.Rows[rowIndex][columnIndex];
            if (obj2 is T)
            {
                outValue = (T) obj2;
            }
        }

        public void Cell<T>(int rowIndex, string columnName, ref T outValue)
        {
            object obj2 = this.FlexGrid.Rows[rowIndex][columnName];
            if (obj2 is T)
            {
                outValue = (T) obj2;
            }
        }

        /// <summary>
        /// These two overloads read from the grid's current row, given by FlexGrid.Row.
        /// </summary>
        public void Cell<T>(int columnIndex, ref T outValue)
        {
            object obj2 = this.FlexGrid.Rows[this.FlexGrid.Row][columnIndex];
            if (obj2 is T)
            {
                outValue = (T) obj2;
            }
        }

        public void Cell<T>(string columnName, ref T outValue)
        {
            object obj2 = this.FlexGrid.Rows[this.FlexGrid.Row][columnName];
            if (obj2 is T)
            {
                outValue = (T) obj2;
            }
        }

        public RowCollection ListBoxSelected() => 
            this.FlexGrid.Rows.Selected;

        /// <summary>
        /// Returns null when no row is current.
        /// </summary>
        public C1.Win.C1FlexGrid.Row CurrentRow()
        {
            if (this.FlexGrid.Row <= -1)
            {
                return null;
            }
            return this.FlexGrid.Rows[this.FlexGrid.Row];
        }

        /// <summary>
        /// Appends a new row to this grid and copies values by column index, so the source row
        /// needs at least as many columns as this grid.
        /// </summary>
        public C1.Win.C1FlexGrid.Row CopyRow(C1.Win.C1FlexGrid.Row sourceRow)
        {
            C1.Win.C1FlexGrid.Row row = this.FlexGrid.Rows.Add();
            for (int i = 0; i < this.FlexGrid.Cols.Count; i++)
            {
                row[i] = sourceRow[i];
            }
            return row;
        }

        /// <summary>
        /// Values are matched by column name, so every grid column name must exist in targetRow's
        /// table.
        /// </summary>
        public void Row2DataRow(C1.Win.C1FlexGrid.Row sourceRow, DataRow targetRow)
        {
            for (int i = 0; i < this.FlexGrid.Cols.Count; i++)
            {
                targetRow[this.FlexGrid.Cols[i].Name] = sourceRow[this.FlexGrid.Cols[i].Name];
            }
        }

        /// <summary>
        /// Returns "" when no column is current.
        /// </summary>
        public string CurrentColumnName()
        {
            if (this.FlexGrid.Col <= -1)
            {
                return "";
            }
            return this.FlexGrid.Cols[this.FlexGrid.Col].Name;
        }

        public C1.Win.C1FlexGrid.C1FlexGrid FlexGrid
        {
            get => 
                this._FlexGrid;
            set
            {
                this._FlexGrid = value;
            }
        }
    }
}
