using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// One line with the open position of the chosen account in the chosen symbol, read from
    /// Global.OIReport: side, lots, average price and (with is顯示損益金額) the profit, e.g.
    /// "B 2口 均17250.5 損益 1,200". dvOI holds the position rows for callers that read
    /// them (the spread screen reads Lots, BS and AVGPrice of its two legs).
    /// </summary>
    public class OpenInterestProfit : UserControl
    {
        public Lib.ucGroupAccount UcGroupAccount;
        public DataView dvOI;
        public bool is顯示損益金額 = true;

        public bool Hedging { get; set; }
        public bool LogData { get; set; }
        public string OrderID { get; set; }
        public TMessagePacket PacketB { get; set; }
        public decimal PriceMark1 { get; set; }
        public string Symbol { get; set; }
        public decimal Tick { get; set; }

        private Label lblOI;

        public OpenInterestProfit()
        {
            lblOI = new Label();
            SuspendLayout();
            lblOI.Dock = DockStyle.Fill;
            lblOI.Margin = new Padding(0);
            lblOI.TextAlign = ContentAlignment.MiddleLeft;
            lblOI.AutoEllipsis = true;
            lblOI.Text = "--";
            Controls.Add(lblOI);
            Name = "OpenInterestProfit";
            Size = new Size(235, 18);
            ResumeLayout(false);
        }

        public void PacketChange(TMessagePacket packet)
        {
            // Stored before AccountChange, which filters on it.
            Symbol = packet.Symbol;
            AccountChange();
        }

        public void AccountChange()
        {
            if (dvOI == null)
            {
                dvOI = new DataView(Global.OIReport, " trader='' ", "", DataViewRowState.CurrentRows);
                Global.OIReport.RowChanged += new DataRowChangeEventHandler(OIReport_RowChanged);
            }
            // The account filter uses the names acno and sales_id, renamed to the table's Account
            // and Trader columns.
            string filter = UcGroupAccount.WhereAccount != "" ? UcGroupAccount.WhereAccount.Replace("acno", "Account").Replace("sales_id", "Trader") : " trader='' ";
            filter += " AND [Symbol]='" + (Symbol ?? "").Replace("'", "''") + "'";
            dvOI.RowFilter = filter;
            ShowOI();
        }

        private void OIReport_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (IsDisposed)
            {
                Global.OIReport.RowChanged -= new DataRowChangeEventHandler(OIReport_RowChanged);
                return;
            }
            if (InvokeRequired) BeginInvoke(new MethodInvoker(ShowOI));
            else ShowOI();
        }

        private void ShowOI()
        {
            if (dvOI == null) return;
            if (dvOI.Count == 0 || Convert.ToInt32(dvOI[0]["Lots"]) == 0)
            {
                lblOI.Text = "--";
                lblOI.ForeColor = Color.Black;
                return;
            }
            DataRowView drv = dvOI[0];
            string text = drv["BS"] + " " + drv["Lots"] + "口 均" + Convert.ToDouble(drv["AVGPrice"]).ToString("0.##");
            double profit = drv["Profit"] != DBNull.Value ? Convert.ToDouble(drv["Profit"]) : 0;
            if (is顯示損益金額)
                text += " 損益 " + Math.Round(profit, 0).ToString("#,0");
            lblOI.Text = text;
            lblOI.ForeColor = drv["BS"].ToString() == "B" ? Color.Red : Color.Green;
        }
    }
}
