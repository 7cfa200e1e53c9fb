using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.InfoBar
{
    /// <summary>
    /// One line with the average price and lots of the open position of the chosen account in
    /// the chosen symbol, per side, read from Global.OIReport (the same rows InfoOIProfit shows),
    /// e.g. "B 17250.5 x2  S --".
    /// </summary>
    public class InfoAvgPrice : UserControl
    {
        public Lib.ucGroupAccount UcGroupAccount;
        private Label lblAvgPrice;
        private DataView dv;
        TMessagePacket _packet = new TMessagePacket();

        public InfoAvgPrice()
        {
            lblAvgPrice = new Label();
            SuspendLayout();
            lblAvgPrice.Dock = DockStyle.Fill;
            lblAvgPrice.Margin = new Padding(0);
            lblAvgPrice.TextAlign = ContentAlignment.MiddleLeft;
            lblAvgPrice.AutoEllipsis = true;
            Controls.Add(lblAvgPrice);
            Name = "InfoAvgPrice";
            Size = new Size(235, 16);
            ResumeLayout(false);
        }

        public void PacketChange(TMessagePacket packet)
        {
            // Stored before AccountChange, which reads the symbol from it.
            _packet = packet;
            AccountChange();
        }

        public void AccountChange()
        {
            if (dv == null)
            {
                dv = new DataView(Global.OIReport, " trader='' ", "", DataViewRowState.CurrentRows);
                Global.OIReport.RowChanged += new DataRowChangeEventHandler(OIReport_RowChanged);
            }
            // The account filter uses the names acno and sales_id, renamed to the table's Account
            // and Trader columns.
            string filter = UcGroupAccount.WhereAccount != "" ? UcGroupAccount.WhereAccount.Replace("acno", "Account").Replace("sales_id", "Trader") : " trader='' ";
            filter += " AND [Symbol]='" + (_packet.Symbol ?? "").Replace("'", "''") + "'";
            dv.RowFilter = filter;
            ShowAvgPrice();
        }

        private void OIReport_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (IsDisposed)
            {
                Global.OIReport.RowChanged -= new DataRowChangeEventHandler(OIReport_RowChanged);
                return;
            }
            if (InvokeRequired) BeginInvoke(new MethodInvoker(ShowAvgPrice));
            else ShowAvgPrice();
        }

        private void ShowAvgPrice()
        {
            if (dv == null) return;
            lblAvgPrice.Text = "B " + SideText("B") + "  S " + SideText("S");
        }

        /// <summary>
        /// Lot-weighted average price of the side's rows, "--" without lots.
        /// </summary>
        private string SideText(string bs)
        {
            double amount = 0;
            int lots = 0;
            foreach (DataRowView drv in dv)
            {
                if (drv["BS"].ToString() != bs) continue;
                int rowLots = Convert.ToInt32(drv["Lots"]);
                if (rowLots <= 0) continue;
                amount += Convert.ToDouble(drv["AVGPrice"]) * rowLots;
                lots += rowLots;
            }
            if (lots == 0) return "--";
            return Math.Round(amount / lots, 2).ToString("0.##") + " x" + lots;
        }
    }
}
