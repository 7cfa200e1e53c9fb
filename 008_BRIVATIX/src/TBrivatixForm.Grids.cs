using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    /// <summary>
    /// The grid half of the base form: the settings window (FormSetting) opened from the small box
    /// at the top right, the two context menus of a grid (menu 1 for the data rows: order, depth,
    /// chart; menu 2 for the column dialog), the column layout saved after a drag, and the export
    /// of a grid to a CSV file.
    /// </summary>
    public partial class TBrivatixForm
    {
        /// <summary>The settings window now open for this form.</summary>
        public FormSetting fs;

        /// <summary>The grid whose columns the settings window's "FlexGrid" item opens.</summary>
        public C1FlexGrid SetFlexGrid;

        // The menus given for each grid; a grid whose MouseDown is wired to FlexGrid_MouseDown
        // without AddFlexGridEvent gets the menus given last.
        readonly Dictionary<C1FlexGrid, ContextMenu[]> FGridMenus = new Dictionary<C1FlexGrid, ContextMenu[]>();
        ContextMenu FLastMenu1;
        ContextMenu FLastMenu2;

        Panel pnl右上小框;

        public void AddFlexGridEvent(C1FlexGrid grid, ContextMenu menu)
        {
            AddFlexGridEvent(grid, menu, null);
        }

        /// <summary>
        /// Fills the empty menus (menu1: 我要買, 我要賣, 五檔報價, 即時走勢圖; menu2: 欄位設定), each
        /// item going to OnContactMenuClick, shows them on a right click of the grid and saves the
        /// column layout after a column is dragged.
        /// </summary>
        public void AddFlexGridEvent(C1FlexGrid grid, ContextMenu menu1, ContextMenu menu2)
        {
            if (menu1 != null && menu1.MenuItems.Count == 0)
            {
                menu1.MenuItems.Add("我要買", new EventHandler(OnContactMenuClick));
                menu1.MenuItems.Add("我要賣", new EventHandler(OnContactMenuClick));
                menu1.MenuItems.Add("五檔報價", new EventHandler(OnContactMenuClick));
                menu1.MenuItems.Add("即時走勢圖", new EventHandler(OnContactMenuClick));
            }
            if (menu2 != null && menu2.MenuItems.Count == 0)
            {
                menu2.MenuItems.Add("欄位設定", new EventHandler(OnContactMenuClick));
            }
            FGridMenus[grid] = new ContextMenu[] { menu1, menu2 };
            FLastMenu1 = menu1;
            FLastMenu2 = menu2;
            if (SetFlexGrid == null) SetFlexGrid = grid;

            grid.MouseDown += new MouseEventHandler(FlexGrid_MouseDown);
            grid.AfterDragColumn += new DragRowColEventHandler(FlexGrid_AfterDragColumn);
        }

        /// <summary>
        /// A right click moves the cursor to the cell clicked and shows the grid's menu: menu 1 on a
        /// data row, menu 2 on the header or where the grid has no menu 1.
        /// </summary>
        public void FlexGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            C1FlexGrid grid = sender as C1FlexGrid;
            if (grid == null) return;

            ContextMenu[] menus;
            if (!FGridMenus.TryGetValue(grid, out menus)) menus = new ContextMenu[] { FLastMenu1, FLastMenu2 };

            HitTestInfo hit = grid.HitTest(e.X, e.Y);
            bool onDataRow = hit.Row >= grid.Rows.Fixed;
            if (onDataRow) grid.Select(hit.Row, hit.Column);

            ContextMenu menu = (onDataRow && menus[0] != null) ? menus[0] : (menus[1] ?? menus[0]);
            if (menu != null) menu.Show(grid, new Point(e.X, e.Y));
        }

        /// <summary>
        /// Keeps the new column order in the grid's column setting.
        /// </summary>
        public virtual void FlexGrid_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            TChangeStyleForm frm = new TChangeStyleForm((C1FlexGrid)sender, false);
            frm.UpdateTableByGrid();
            frm.SaveColumnSetting();
        }

        /// <summary>
        /// The items the screens leave to the base: 欄位設定 opens the column dialog of the grid
        /// the menu was shown on. The order, depth and chart items are handled by each screen.
        /// </summary>
        public virtual void OnContactMenuClick(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item == null) return;
            C1FlexGrid grid = item.GetContextMenu().SourceControl as C1FlexGrid;
            if (grid == null) return;
            if (item.Text == "欄位設定")
            {
                TChangeStyleForm frm = new TChangeStyleForm(grid, false);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the settings window of this form (one at a time) beside its top right corner.
        /// </summary>
        public void btn右上小框按鈕1_Click(object sender)
        {
            if (fs != null && !fs.IsDisposed)
            {
                fs.Activate();
                return;
            }
            fs = new FormSetting();
            fs.thisForm = this;
            fs.SetFlexGrid = SetFlexGrid;
            fs.Owner = this;
            fs.StartPosition = FormStartPosition.Manual;
            fs.Location = new Point(Math.Max(0, Right - fs.Width), Top + 25);
            fs.Show();
        }

        /// <summary>
        /// The small box at the top right: 設定 opens the settings window, 複製 (when
        /// Is顯示右上小框按鈕2) runs btn右上小框按鈕2_Click.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (Is顯示右上小框 && pnl右上小框 == null && !DesignMode)
            {
                pnl右上小框 = new Panel();
                pnl右上小框.Size = new Size(Is顯示右上小框按鈕2 ? 72 : 36, 18);
                pnl右上小框.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                pnl右上小框.Location = new Point(ClientSize.Width - pnl右上小框.Width, 0);

                Button btn1 = new Button();
                btn1.Text = "設定";
                btn1.Font = new Font(Font.FontFamily, 7f);
                btn1.FlatStyle = FlatStyle.Flat;
                btn1.SetBounds(0, 0, 36, 18);
                btn1.Click += delegate { btn右上小框按鈕1_Click(btn1); };
                pnl右上小框.Controls.Add(btn1);

                if (Is顯示右上小框按鈕2)
                {
                    Button btn2 = new Button();
                    btn2.Text = "複製";
                    btn2.Font = btn1.Font;
                    btn2.FlatStyle = FlatStyle.Flat;
                    btn2.SetBounds(36, 0, 36, 18);
                    btn2.Click += delegate { btn右上小框按鈕2_Click(); };
                    pnl右上小框.Controls.Add(btn2);
                }
                Controls.Add(pnl右上小框);
                pnl右上小框.BringToFront();
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Key handling of a price box of an order screen: ↑ / ↓ move the price one tick up or
        /// down (from the box's price, or from the last price when the box is empty), and a price
        /// hot key of the trader (Global.HotKeySetting: HotKeyValue the key, Value the price kind
        /// such as 買1, 賣1, 成交價, +2) puts that price of the symbol in the box. The tick size
        /// comes from the symbol (domestic or foreign, isForeign).
        /// </summary>
        public void txtPrice_KeyDown(bool isForeign, string symbol, TextBox txtPrice, KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(symbol)) return;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                string price = txtPrice.Text.Trim();
                if (lib.ConvertSafe<double>(price) == 0) price = lib.GetQuoteByKey("成交價", "參考價", symbol);
                txtPrice.Text = lib.GetTickPriceByHotKey(e.KeyCode == Keys.Up ? Order.YOrder.SideEnum.賣 : Order.YOrder.SideEnum.買, price, "1", symbol);
                txtPrice.SelectionStart = txtPrice.Text.Length;
                e.SuppressKeyPress = true;
                return;
            }
            if (Global.HotKeySetting == null || Global.HotKeySetting.Tables.Count == 0) return;
            DataTable keys = Global.HotKeySetting.Tables[0];
            if (!keys.Columns.Contains("HotKeyValue") || !keys.Columns.Contains("Value")) return;
            foreach (DataRow dr in keys.Rows)
            {
                if (dr["HotKeyValue"].ToString() != e.KeyCode.ToString() || dr["Value"].ToString() == "") continue;
                string price = lib.GetQuotePrice(dr["Value"].ToString(), symbol);
                if (string.IsNullOrEmpty(price)) continue;
                txtPrice.Text = price;
                txtPrice.SelectionStart = txtPrice.Text.Length;
                e.SuppressKeyPress = true;
                return;
            }
        }

        /// <summary>
        /// Asks where to save and writes the grid's visible columns (captions first) and visible
        /// rows as CSV.
        /// </summary>
        public static void SaveGridToCsvFile(C1FlexGrid grid, string fileName)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "CSV (*.csv)|*.csv";
            dlg.FileName = fileName + DateTime.Now.ToString("yyyyMMdd") + ".csv";
            if (dlg.ShowDialog() != DialogResult.OK) return;

            WriteGridCsv(grid, dlg.FileName);
        }

        /// <summary>
        /// Writes the grid without asking, to filePath followed by the date and ".csv" (the timed
        /// reports): a later export of the same day replaces the file.
        /// </summary>
        public static void SaveGridToCsvFileByFilePath(C1FlexGrid grid, string filePath)
        {
            WriteGridCsv(grid, filePath + DateTime.Now.ToString("yyyyMMdd") + ".csv");
        }

        static void WriteGridCsv(C1FlexGrid grid, string file)
        {
            StringBuilder sb = new StringBuilder();
            List<string> cells = new List<string>();
            for (int c = 0; c < grid.Cols.Count; c++)
            {
                if (!grid.Cols[c].Visible) continue;
                string caption = grid.Cols[c].Caption;
                cells.Add(CsvField(string.IsNullOrEmpty(caption) ? grid.Cols[c].Name : caption));
            }
            sb.AppendLine(string.Join(",", cells.ToArray()));

            for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++)
            {
                if (!grid.Rows[r].Visible) continue;
                cells.Clear();
                for (int c = 0; c < grid.Cols.Count; c++)
                {
                    if (!grid.Cols[c].Visible) continue;
                    object value = grid[r, c];
                    cells.Add(CsvField(value == null ? "" : value.ToString()));
                }
                sb.AppendLine(string.Join(",", cells.ToArray()));
            }
            File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
        }

        static string CsvField(string text)
        {
            if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0) return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
