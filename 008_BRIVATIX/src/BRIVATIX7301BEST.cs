/*
 * Shows a vertical price ladder for one contract and returns the price the user clicks through
 * SelecedPrice, then closes. The constructor builds a DataTable keyed on Price and sorted by
 * price, highest first. On Load, ShowBest binds the grid to that table's view and defines its
 * columns. SetSymbol then subscribes to the contract's quotes and fills one row per tick from the
 * quote row's TopmostPrice down to its ButtommostPrice, and centres the current price. Hovering
 * starts a 15 ms timer that scrolls while the mouse sits near the grid's top or bottom edge.
 * Closing removes the Best subscription.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using YuantaFutData;
using YuantaFutQuoteData;

namespace BRIVATIX
{
    public partial class BRIVATIX7301BEST : Form
    {
        /// <summary>
        /// Stays null until a choice is made: the market-price link sets 0, and a left click sets
        /// the clicked price, or 0 if the conversion throws.
        /// </summary>
        private decimal? selecedPrice;
        public decimal? SelecedPrice
        {
            set { selecedPrice = value; }
            get { return selecedPrice; }
        }

        /// <summary>
        /// Must be set before the form loads; while it is empty, Load binds and subscribes nothing
        /// and FormClosing skips unregistering.
        /// </summary>
        public string Contract = "";
        public int CommodityType = (int)MsgHandler.EE_CommodityType.Futures;
        /// <summary>
        /// Used with CommodityType for both registrations in SetSymbol.
        /// </summary>
        public int MarketConnId = (int)InterfaceConstants.eMktConn.Yuanta_HF;
        /// <summary>
        /// Drives edge scrolling; its interval and Tick handler are only set in Load once a
        /// contract is known.
        /// </summary>
        private System.Windows.Forms.Timer checkScroll = new System.Windows.Forms.Timer();
        /// <summary>
        /// Holds one row per price tick, with zeros in every count column until filled.
        /// </summary>
        private DataTable DtOwnBidAsk;
        /// <summary>
        /// Quote row for Contract; supplies TopmostPrice, ButtommostPrice, Price and
        /// ReferencePrice, and stays null until the Quote table holds the contract.
        /// </summary>
        private DataRow rowQuote;
        /// <summary>
        /// Scroll position saved when the ladder is centred; a right click restores it.
        /// </summary>
        Point pt;
        /// <summary>
        /// Set by centring to a scroll offset, then overwritten on hover with half the grid height,
        /// which the timer uses as its reference mouse Y.
        /// </summary>
        int midPoint;
        int currentPoint;

        public BRIVATIX7301BEST()
        {
            InitializeComponent();

            DtOwnBidAsk = new DataTable("OwnBidAsk");
            //根據報價訊息定義顯示的欄位
            //委買+成交量+委買成交量+價遮罩+價格+委賣成交量 +成交量+委賣+Flag
            DtOwnBidAsk.Columns.Add("OwnBid", typeof(ushort));
            DtOwnBidAsk.Columns.Add("BidSz", typeof(ushort));
            DtOwnBidAsk.Columns.Add("BidPartialSz", typeof(ushort));
            DtOwnBidAsk.Columns.Add("PriceMark", typeof(ushort));
            // Price is a double primary key, so Rows.Find and DefaultView.Find need exact matches;
            // the ladder loop rounds to 4 places so looked-up prices can match.
            DtOwnBidAsk.Columns.Add("Price", Type.GetType("System.Double"));
            DtOwnBidAsk.Columns.Add("AskPartialSz", typeof(ushort));
            DtOwnBidAsk.Columns.Add("AskSz", typeof(ushort));
            DtOwnBidAsk.Columns.Add("OwnAsk", typeof(ushort));

            //設定「價格」為PK且排序是Desc Begin
            DtOwnBidAsk.PrimaryKey = new DataColumn[] { DtOwnBidAsk.Columns["Price"] };
            // The grid binds to this view, so the highest price sits at the top; DefaultView.Find
            // also searches on this sort key.
            DtOwnBidAsk.DefaultView.Sort = "Price DESC";
            //設定「價格」為PK且排序是Desc End
        }

        private void BRIVATIX7301BEST_Load(object sender, EventArgs e)
        {
            if (Contract == "")
            {
                return;
            }

            // ShowBest must run first, since DtOwnBidAskNewRow sets the format of the "Price" grid
            // column that ShowBest creates.
            ShowBest();
            SetSymbol();
            checkScroll.Interval = 15;
            checkScroll.Tick += checkScroll_Tick;
        }

        internal void SetSymbol()
        {
            string m_Contract = "";
            string m_Yearmm = "";
            char m_Type = ' ';

            YesClntSym[] symL = new YesClntSym[1];
            symL[0] = new YesClntSym(CommodityType, Contract);

            // L1 is registered first; if Best then fails, L1 is removed again so the contract is
            // not left half-subscribed. If L1 fails, Best is never tried.
            if (Global.clsPushServer.RegSymL1(MarketConnId, symL) >= 0 &&
                Global.clsPushServer.RegSymBest(MarketConnId, symL) < 0)
            {
                Global.clsPushServer.UnRegSymL1(MarketConnId, symL);
            }

            double m_StrikePrice = 0;
            // The decoded values land in locals that nothing below reads.
            lib.MonthDecode(Contract, ref m_Contract, ref m_Yearmm,
                            ref m_StrikePrice, ref m_Type);

            // Rows.Find on the contract string; returns null while the quote has not arrived, and
            // DtOwnBidAskNewRow retries the lookup.
            rowQuote = Global.Ds.Tables["Quote"].Rows.Find(Contract);

            DtOwnBidAskNewRow();
        }

        private void DtOwnBidAskNewRow()
        {
            // Clearing first lets this method rebuild the ladder each time it is called.
            DtOwnBidAsk.Clear();

            if (rowQuote == null)
            {
                rowQuote = Global.Ds.Tables["Quote"].Rows.Find(Contract);
            }

            // Without a quote row the table stays empty and nothing is centred.
            if (rowQuote == null)
            {
                return;
            }

            //小數點位數自動調整    Begin
            double TickPrice = Formula.getTickPrice(Contract,
                                          (double)rowQuote["ButtommostPrice"]);
            // Decimal places follow the tick at the bottom price: a 0.05 tick gives "0.00", a 0.5
            // tick "0.0", and a 5 tick "0".
            if (TickPrice < 0.01)
            {
                dgBidAsk.Cols["Price"].Format = "0.000";
            }
            else if (TickPrice < 0.1)
            {
                dgBidAsk.Cols["Price"].Format = "0.00";
            }
            else if (TickPrice < 1)
            {
                dgBidAsk.Cols["Price"].Format = "0.0";
            }
            else
            {
                dgBidAsk.Cols["Price"].Format = "0";
            }
            //小數點位數自動調整    End

            DtOwnBidAsk.DefaultView.RowFilter = "1=2";

            // The "1=2" filter hides every row from the bound view while rows are added, and it is
            // cleared after AcceptChanges. Each step asks for the tick just below iPrice, so it
            // uses the size that applies under the current price. Rounding removes float drift, so
            // 100 - 0.05 - 0.05 lands on 99.9 and not 99.89999….
            for (double iPrice = (double)rowQuote["TopmostPrice"];
                            iPrice >= (double)rowQuote["ButtommostPrice"];)
            {
                DtOwnBidAsk.Rows.Add(new object[] {0, 0, 0, 0, 
                                                   iPrice, 0, 0, 0
                                                  });

                iPrice = Math.Round(iPrice - Formula.getTickPrice(Contract, iPrice - 0.0001), 4);
            }

            //漲停標記
            DtOwnBidAsk.Rows[0]["PriceMark"] =
                (ushort)DtOwnBidAsk.Rows[0]["PriceMark"] |
                                   (int)clsConstant.MOffEquAskPriceMark.LimitUp;

            //跌停標記
            DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] =
                (ushort)DtOwnBidAsk.Rows[DtOwnBidAsk.Rows.Count - 1]["PriceMark"] |
                                   (int)clsConstant.MOffEquAskPriceMark.LimitDown;

            // Commits the added rows and both limit flags, leaving no pending changes.
            DtOwnBidAsk.AcceptChanges();

            DtOwnBidAsk.DefaultView.RowFilter = "";

            // The last trade price is used when it is above zero; otherwise the reference price,
            // for example before the first trade.
            double CenterPrice = (double)rowQuote["Price"] > 0 ?
                                     (double)rowQuote["Price"] :
                                     (double)rowQuote["ReferencePrice"];

            //預設的白色隱形有Ｆlag的價 Begin
            DataRow DtRow = DtOwnBidAsk.Rows.Find(CenterPrice);
            // If the centre price is not exactly on the ladder, no Result flag is set.
            if (DtRow != null)
            {
                DtRow["PriceMark"] = (ushort)DtRow["PriceMark"] |
                                           (int)clsConstant.MOffEquAskPriceMark.Result;
                DtRow.AcceptChanges();
            }
            //預設的白色隱形有Ｆlag的價 End
            SetVerticalScrollbarToMiddle();
        }

        /// <summary>
        /// Binds the grid to the sorted view and adds eight columns whose names match the DataTable
        /// columns; only Price is left visible.
        /// </summary>
        private void ShowBest()
        {
            dgBidAsk.SetDataBinding(DtOwnBidAsk.DefaultView, "");

            //------------Begin 設定報價顯示的Style----------
            dgBidAsk.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);            

            //最近成交價
            C1.Win.C1FlexGrid.CellStyle DataStyleYellow = dgBidAsk.Styles.Add("LastPrice");
            // Applied by SetVerticalScrollbarToMiddle to the row of the current price.
            DataStyleYellow.ForeColor = ColorSetting.Instance.MiniPrice;
            DataStyleYellow.BackColor = ColorSetting.Instance.MiniPriceBg;

            //一般的價
            C1.Win.C1FlexGrid.CellStyle DataStyleOriginal = dgBidAsk.Styles.Add("Price");
            DataStyleOriginal.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
            //------------End 設定報價顯示的Style----------
            

            int ColPosition = -1;
            dgBidAsk.Cols.Add(); ColPosition++;
            dgBidAsk.Cols[ColPosition].Caption = "委買";
            dgBidAsk.Cols[ColPosition].Name = "OwnBid";
            dgBidAsk.Cols[ColPosition].DataType = typeof(ushort);
            dgBidAsk.Cols[ColPosition].Format = "####";
            dgBidAsk.Cols[ColPosition].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[ColPosition].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[ColPosition].Style.ForeColor = Color.Red;
            dgBidAsk.Cols[ColPosition].StyleFixed.BackColor = Color.Yellow;
            dgBidAsk.Cols[ColPosition].Visible = false;

            dgBidAsk.Cols.Add(); ColPosition++;
            // With SellQty the second and seventh columns swap sides; swapping both caption and
            // name keeps each bound to the matching data column.
            if (Global.PersonalSetting.MiniTradeColumn != TradeColumnMode.SellQty)
            {
                dgBidAsk.Cols[ColPosition].Caption = "買量";
                dgBidAsk.Cols[ColPosition].Name = "BidSz";
            }
            else
            {
                dgBidAsk.Cols[ColPosition].Caption = "賣量";
                dgBidAsk.Cols[ColPosition].Name = "AskSz";
            }

            dgBidAsk.Cols[ColPosition].DataType = typeof(ushort);
            dgBidAsk.Cols[ColPosition].Format = "####";
            dgBidAsk.Cols[ColPosition].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[ColPosition].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[ColPosition].Visible = false;

            dgBidAsk.Cols.Add(); ColPosition++;
            dgBidAsk.Cols[ColPosition].Caption = "BidPartialSz";
            dgBidAsk.Cols[ColPosition].Name = "BidPartialSz";
            dgBidAsk.Cols[ColPosition].DataType = typeof(ushort);
            dgBidAsk.Cols[ColPosition].Visible = false;

            dgBidAsk.Cols.Add(); ColPosition++;
            dgBidAsk.Cols[ColPosition].Caption = "PriceMark";
            dgBidAsk.Cols[ColPosition].Name = "PriceMark";
            dgBidAsk.Cols[ColPosition].DataType = typeof(ushort);
            dgBidAsk.Cols[ColPosition].Visible = false;

            dgBidAsk.Cols.Add(); ColPosition++;
            dgBidAsk.Cols[ColPosition].Caption = "";
            dgBidAsk.Cols[ColPosition].Name = "Price";
            // The only column not hidden, so the grid shows prices alone.
            dgBidAsk.Cols[ColPosition].Style = dgBidAsk.Styles["Price"];
            dgBidAsk.Cols[ColPosition].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;

            dgBidAsk.Cols.Add(); ColPosition++;
            dgBidAsk.Cols[ColPosition].Caption = "AskPartialSz";
            dgBidAsk.Cols[ColPosition].Name = "AskPartialSz";
            dgBidAsk.Cols[ColPosition].DataType = typeof(ushort);
            dgBidAsk.Cols[ColPosition].Visible = false;


            dgBidAsk.Cols.Add(); ColPosition++;
            if (Global.PersonalSetting.MiniTradeColumn != TradeColumnMode.SellQty)
            {
                dgBidAsk.Cols[ColPosition].Caption = "賣量";
                dgBidAsk.Cols[ColPosition].Name = "AskSz";
            }
            else
            {
                dgBidAsk.Cols[ColPosition].Caption = "買量";
                dgBidAsk.Cols[ColPosition].Name = "BidSz";
            }

            dgBidAsk.Cols[ColPosition].DataType = typeof(ushort);
            dgBidAsk.Cols[ColPosition].Format = "####";
            dgBidAsk.Cols[ColPosition].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[ColPosition].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[ColPosition].Visible = false;

            dgBidAsk.Cols.Add(); ColPosition++;
            dgBidAsk.Cols[ColPosition].Caption = "委賣";
            dgBidAsk.Cols[ColPosition].Name = "OwnAsk";
            dgBidAsk.Cols[ColPosition].DataType = typeof(ushort);
            dgBidAsk.Cols[ColPosition].Format = "####";
            dgBidAsk.Cols[ColPosition].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightBottom;
            dgBidAsk.Cols[ColPosition].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            dgBidAsk.Cols[ColPosition].Style.ForeColor = Color.Green;
            dgBidAsk.Cols[ColPosition].StyleFixed.BackColor = Color.Yellow;
            dgBidAsk.Cols[ColPosition].Visible = false;

            // Trims the grid to exactly the eight columns defined above, dropping any further
            // columns it holds.
            dgBidAsk.Cols.Count = ColPosition + 1;
        }


        internal void SetVerticalScrollbarToMiddle()
        {
            if (rowQuote == null) return;

            // Gives the index in the sorted view, or -1 when the price is not on the ladder.
            int ri = DtOwnBidAsk.DefaultView.Find((double)rowQuote["Price"] > 0 ?
                                                (double)rowQuote["Price"] :
                                                (double)rowQuote["ReferencePrice"]);
            // Grid rows sit one below view rows because of the grid's fixed header row, hence ri +
            // 1.
            if (ri >= 0 && ri + 1 < dgBidAsk.Rows.Count)
            {
                pt = this.dgBidAsk.ScrollPosition;
                // Scroll offsets are zero or negative. With the row's Top at 800 and a height of
                // 421, midPoint = -800 + 210 = -590, which puts that row in mid-view.
                midPoint= -dgBidAsk.Rows[ri + 1].Top + (dgBidAsk.Height/2);
                pt.Y = midPoint;
                dgBidAsk.ScrollPosition = pt;

                dgBidAsk.Rows[ri + 1].Style = dgBidAsk.Styles["LastPrice"];
            }
        }

        /// <summary>
        /// Returns 0 as the market-price choice.
        /// </summary>
        private void lllMarketPrice_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.selecedPrice = default(decimal);
            this.Close();
        }

        private void BRIVATIX7301BEST_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Contract != "")
            {
                YesClntSym[] symL = new YesClntSym[1];
                symL[0] = new YesClntSym((int)YuantaFutQuoteData.MsgHandler.EE_CommodityType.Futures, Contract);
                // Unregisters with the fixed Futures type and Yuanta_HF connection, not with the
                // CommodityType and MarketConnId fields.
                Global.clsPushServer.UnRegSymBest((int)InterfaceConstants.eMktConn.Yuanta_HF, symL);
            }
        }

        /// <summary>
        /// Adding to Y scrolls toward the top. With midPoint 210: below 63 both first ifs fire for
        /// +4, 63–125 gives +1, above 357 gives -3, 294–357 gives -1, and anything between leaves
        /// the grid still.
        /// </summary>
        private void checkScroll_Tick(object sender, EventArgs e)
        {
            Point pt = this.dgBidAsk.ScrollPosition;
            if (currentPoint < midPoint * 0.3)
            {
                pt.Y += 3;
            }
            if (currentPoint < midPoint * 0.6)
            {
                pt.Y += 1;
            }
            else if (currentPoint > midPoint * 1.7)
            {
                pt.Y -= 3;
            }
            else if (currentPoint > midPoint * 1.4)
            {
                pt.Y -= 1;
            }
            dgBidAsk.ScrollPosition = pt;
        }

        private void dgBidAsk_MouseMove(object sender, MouseEventArgs e)
        {
            // Ignored until hover or centring has set midPoint.
            if (midPoint == 0) return;
            currentPoint = e.Y;
        }

        private void dgBidAsk_MouseHover(object sender, EventArgs e)
        {
            // Resets the reference to the grid centre, so the timer does not scroll until the
            // mouse moves toward an edge.
            midPoint = this.dgBidAsk.Height / 2;
            currentPoint = midPoint;
            checkScroll.Start();
        }

        private void dgBidAsk_MouseLeave(object sender, EventArgs e)
        {
            checkScroll.Stop();
        }

        //市價回傳
        private void dgBidAsk_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click only restores the centred scroll position and selects nothing.
            if (e.Button == MouseButtons.Right)
            {
                dgBidAsk.ScrollPosition = pt;
                return;
            }
            decimal t = default(decimal);
            try
            {
                // Reads Price from the grid's current row; if this throws, t stays 0, the same
                // value the market-price link returns.
                lib.ConvertSafe<decimal>(dgBidAsk[dgBidAsk.Row, "Price"], ref t);
            }
            catch { }
            this.selecedPrice = t;
            this.Close();
        }
    }
}
