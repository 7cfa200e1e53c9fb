/*
 * Shows one profit figure for the chosen account and symbol, summed over a filtered view of
 * Global.OIReport. PacketChange stores the symbol and AccountChange rebuilds the filter. The first
 * AccountChange creates the view and subscribes to the table's row changes, and from then on each
 * changed row of the table redraws the label.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.InfoBar
{
    /// <summary>
    /// One line with the profit of the chosen account's open position in the chosen symbol, summed
    /// from the Profit of its Global.OIReport rows (the rows InfoOIProfit lists), e.g. "損益 -1,200".
    /// </summary>
    public class InfoTotalProfitOneSymbol : UserControl
    {
        public Lib.ucGroupAccount UcGroupAccount;
        private Label lblProfit;
        private DataView dv;
        TMessagePacket _packet = new TMessagePacket();

        public InfoTotalProfitOneSymbol()
        {
            lblProfit = new Label();
            SuspendLayout();
            lblProfit.Dock = DockStyle.Fill;
            lblProfit.Margin = new Padding(0);
            lblProfit.TextAlign = ContentAlignment.MiddleLeft;
            lblProfit.AutoEllipsis = true;
            lblProfit.Text = "損益 --";
            Controls.Add(lblProfit);
            Name = "InfoTotalProfitOneSymbol";
            Size = new Size(120, 16);
            ResumeLayout(false);
        }

        public void PacketChange(TMessagePacket packet)
        {
            _packet = packet;
            AccountChange();
        }

        public void AccountChange()
        {
            if (dv == null)
            {
                // Created once with a placeholder filter that the lines below replace, so the
                // RowChanged handler is subscribed only once.
                dv = new DataView(Global.OIReport, " trader='' ", "", DataViewRowState.CurrentRows);
                Global.OIReport.RowChanged += new DataRowChangeEventHandler(OIReport_RowChanged);
            }
            // The account filter uses the names acno and sales_id, renamed to the table's Account
            // and Trader columns.
            string filter = UcGroupAccount.WhereAccount != "" ? UcGroupAccount.WhereAccount.Replace("acno", "Account").Replace("sales_id", "Trader") : " trader='' ";
            // Single quotes are doubled for the DataView literal, so a symbol A'B is matched as
            // 'A''B'.
            filter += " AND [Symbol]='" + (_packet.Symbol ?? "").Replace("'", "''") + "'";
            dv.RowFilter = filter;
            ShowProfit();
        }

        private void OIReport_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // A disposed control unhooks itself on the next table change rather than at disposal.
            if (IsDisposed)
            {
                Global.OIReport.RowChanged -= new DataRowChangeEventHandler(OIReport_RowChanged);
                return;
            }
            // The InvokeRequired check covers row changes that arrive off the UI thread, queuing
            // the redraw to it.
            if (InvokeRequired) BeginInvoke(new MethodInvoker(ShowProfit));
            else ShowProfit();
        }

        private void ShowProfit()
        {
            if (dv == null) return;
            double sum = 0;
            foreach (DataRowView drv in dv)
            {
                if (drv["Profit"] != DBNull.Value)
                    sum += Convert.ToDouble(drv["Profit"]);
            }
            // Rounded to whole units with thousands separators, so -1234.6 shows as "損益 -1,235".
            // Positive is red, negative green and zero black.
            lblProfit.Text = "損益 " + Math.Round(sum, 0).ToString("#,0");
            lblProfit.ForeColor = sum > 0 ? Color.Red : (sum < 0 ? Color.Green : Color.Black);
        }
    }
}
