/*
 * A keyword search over the commodity tables: the host sets curCP, a 查詢 click (or Enter in the
 * keyword box) builds a DataTable filter from curCP and the keyword, and the matching rows fill a
 * two-column grid below one header row. A click on a result row then hands that row's symbol to
 * the CommodxClick subscribers. Each search replaces the previous result rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Keyword search of the symbol dialog: 查詢 lists the contracts whose symbol or name holds the
    /// keyword (within the call/put filter curCP: "" all, "F" futures, "C"/"P" options, a leading
    /// "F" for the foreign table); a click on a row raises CommodxClick with its symbol.
    /// </summary>
    public class SearchCommodity : UserControl
    {
        public event ReturnValue CommodxClick;

        public TextBox tbxKeyWord;
        public Button btnOK;
        public C1FlexGrid gridFuture;
        private Panel panelTop;

        /// <summary>Call/put filter of the list.</summary>
        public string curCP = "";

        public SearchCommodity()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panelTop = new Panel();
            this.tbxKeyWord = new TextBox();
            this.btnOK = new Button();
            this.gridFuture = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.gridFuture)).BeginInit();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbxKeyWord
            // 
            this.tbxKeyWord.CharacterCasing = CharacterCasing.Upper;
            this.tbxKeyWord.Location = new Point(2, 3);
            this.tbxKeyWord.Name = "tbxKeyWord";
            this.tbxKeyWord.Size = new Size(140, 22);
            this.tbxKeyWord.TabIndex = 0;
            this.tbxKeyWord.KeyDown += new KeyEventHandler(this.tbxKeyWord_KeyDown);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(146, 2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(56, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "查詢";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.tbxKeyWord);
            this.panelTop.Controls.Add(this.btnOK);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(220, 28);
            this.panelTop.TabIndex = 0;
            // 
            // gridFuture
            // 
            this.gridFuture.AllowEditing = false;
            this.gridFuture.Dock = DockStyle.Fill;
            this.gridFuture.Name = "gridFuture";
            this.gridFuture.TabIndex = 1;
            this.gridFuture.Click += new EventHandler(this.gridFuture_Click);
            // 
            // SearchCommodity
            // 
            this.Controls.Add(this.gridFuture);
            this.Controls.Add(this.panelTop);
            this.Name = "SearchCommodity";
            this.Size = new Size(220, 300);
            ((System.ComponentModel.ISupportInitialize)(this.gridFuture)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);

            this.gridFuture.Cols.Count = 2;
            this.gridFuture.Cols.Fixed = 0;
            this.gridFuture.Rows.Count = 1;
            this.gridFuture.Rows.Fixed = 1;
            this.gridFuture[0, 0] = "商品";
            this.gridFuture[0, 1] = "代碼";
            this.gridFuture.Cols[0].Width = 120;
            this.gridFuture.Cols[1].Width = 90;
        }

        private void tbxKeyWord_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) btnOK.PerformClick();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only a two-character value starting with 'F' picks the foreign table: "FC" searches
            // the foreign table with filter "C", while a lone "F" stays on the domestic table as
            // the futures filter.
            bool foreign = curCP != null && curCP.Length == 2 && curCP[0] == 'F';
            string cp = curCP == null ? "" : (foreign ? curCP.Substring(1) : curCP);
            DataTable table = foreign ? Global.DtForeignCommodity : Global.DsCommodity.Tables["commodity"];
            // Escapes the keyword for a Select LIKE pattern: quotes are doubled and wildcards
            // bracketed, e.g. "A%B" becomes "A[%]B". "[" is replaced first so the brackets added
            // for % and * are not escaped again.
            string key = tbxKeyWord.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            // Rows whose cp is 'Y' never appear; "C" and "P" both keep every non-futures row.
            string filter = "cp<>'Y'";
            if (cp == "F") filter += " AND cp='F'";
            else if (cp == "C" || cp == "P") filter += " AND cp<>'F'";
            // An empty keyword skips this clause, so every row passing the cp filter is listed.
            if (key != "") filter += " AND (commodx LIKE '%" + key + "%' OR commodity LIKE '%" + key + "%')";
            DataRow[] rows = table.Select(filter, "commodity, month, strike_price, cp");

            // Setting the count drops the old result rows and keeps the header; with no match only
            // the header stays.
            gridFuture.Rows.Count = gridFuture.Rows.Fixed + rows.Length;
            for (int i = 0; i < rows.Length; i++)
            {
                string symbol = rows[i]["commodx"].ToString();
                // Column 0 holds the display text from lib.chg_option; column 1 keeps the raw
                // symbol, which the click handler reads.
                gridFuture[gridFuture.Rows.Fixed + i, 0] = lib.chg_option(symbol);
                gridFuture[gridFuture.Rows.Fixed + i, 1] = symbol;
            }
        }

        private void gridFuture_Click(object sender, EventArgs e)
        {
            // Clicks on the header row raise nothing.
            if (gridFuture.Row < gridFuture.Rows.Fixed) return;
            string symbol = Convert.ToString(gridFuture[gridFuture.Row, 1]);
            if (symbol == "" || CommodxClick == null) return;
            CommodxClick(symbol, 0);
        }
    }
}
