using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Best bid and ask levels of one symbol (買量, 買價, 賣價, 賣量), one row per level of
    /// Global.DsBestOrder's BestOrder table, which ThreadCallBack keeps up to date. Five levels
    /// while is只顯示五檔 is set, else every level the feed sends. The owner registers the
    /// symbol's quotes and then calls SetSymbol with Packet set.
    /// </summary>
    public class BestQuote : UserControl
    {
        private C1FlexGrid fg;
        private DataView dv;

        public TMessagePacket Packet;
        public string PriceFormat = "";
        public string SymbolFormat = "";
        public string Symbol = "";
        public int CommodityType;
        public int MarketConnId;
        public bool IsForeign;
        public bool is只顯示五檔 = true;

        public BestQuote()
        {
            fg = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(fg)).BeginInit();
            SuspendLayout();
            fg.AllowEditing = false;
            fg.Dock = DockStyle.Fill;
            fg.Name = "fg";
            fg.Rows.Count = 1;
            fg.Cols.Fixed = 0;
            fg.Cols.Count = 0;
            fg.DrawMode = DrawModeEnum.OwnerDraw;
            fg.OwnerDrawCell += new OwnerDrawCellEventHandler(fg_OwnerDrawCell);
            Controls.Add(fg);
            Name = "BestQuote";
            Size = new Size(250, 123);
            ((System.ComponentModel.ISupportInitialize)(fg)).EndInit();
            ResumeLayout(false);
        }

        public BestQuote(bool is只顯示五檔)
            : this()
        {
            this.is只顯示五檔 = is只顯示五檔;
        }

        /// <summary>
        /// Best ask (level 1) as the grid shows it, "" while the book is empty.
        /// </summary>
        public string AskPrc
        {
            get { return LevelOnePrice("AskPrc"); }
        }

        /// <summary>
        /// Best bid (level 1) as the grid shows it, "" while the book is empty.
        /// </summary>
        public string BidPrc
        {
            get { return LevelOnePrice("BidPrc"); }
        }

        private string LevelOnePrice(string column)
        {
            if (dv == null || dv.Count == 0) return "";
            double price = Convert.ToDouble(dv[0][column]);
            return PriceFormat == "" ? price.ToString() : price.ToString(PriceFormat);
        }

        /// <summary>
        /// Shows the book of Packet's symbol.
        /// </summary>
        public void SetSymbol()
        {
            if (Packet == null) return;
            Symbol = Packet.Symbol;
            MarketConnId = Packet.MarketConnId;
            CommodityType = Packet.CommodityType;
            IsForeign = Packet.IsForeign;
            SymbolFormat = Packet.SymbolFullName != "" ? Packet.SymbolFullName : Packet.Symbol;

            string filter = "Sym = '" + (Symbol ?? "").Replace("'", "''") + "'";
            if (is只顯示五檔) filter += " AND TickNo < 5";
            if (dv == null)
            {
                dv = new DataView(Global.DsBestOrder.Tables["BestOrder"], filter, "TickNo ASC", DataViewRowState.CurrentRows);
                fg.SetDataBinding(dv, "");
                ShowGrid();
            }
            else
            {
                dv.RowFilter = filter;
            }
            string format = PriceFormat == "" ? "0.####" : PriceFormat;
            fg.Cols["BidPrc"].Format = format;
            fg.Cols["AskPrc"].Format = format;
            fg.Invalidate();
        }

        private void ShowGrid()
        {
            string[] names = { "BidSz", "BidPrc", "AskPrc", "AskSz" };
            string[] captions = { "買量", "買價", "賣價", "賣量" };
            foreach (Column col in fg.Cols)
            {
                col.Visible = false;
            }
            for (int i = 0; i < names.Length; i++)
            {
                Column col = fg.Cols[names[i]];
                col.Move(i);
                col.Caption = captions[i];
                col.Visible = true;
                col.AllowEditing = false;
                col.TextAlign = TextAlignEnum.RightCenter;
                col.TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            fg.ExtendLastCol = true;
            ResizeColumns();
        }

        private void ResizeColumns()
        {
            if (dv == null) return;
            int width = Math.Max(fg.ClientSize.Width / 4, 20);
            fg.Cols["BidSz"].Width = width;
            fg.Cols["BidPrc"].Width = width;
            fg.Cols["AskPrc"].Width = width;
            fg.Cols["AskSz"].Width = width;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeColumns();
        }

        /// <summary>
        /// Prices in the rising/declining colours, an empty level (0) as blank.
        /// </summary>
        private void fg_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < fg.Rows.Fixed) return;
            string colName = fg.Cols[e.Col].Name;
            if (colName != "BidPrc" && colName != "AskPrc" && colName != "BidSz" && colName != "AskSz") return;
            if (Convert.ToDouble(fg[e.Row, e.Col]) == 0)
            {
                e.Text = "";
                return;
            }
            if (colName == "BidPrc") e.Style.ForeColor = ColorSetting.Instance.ColorRising;
            else if (colName == "AskPrc") e.Style.ForeColor = ColorSetting.Instance.ColorDecline;
        }
    }
}
