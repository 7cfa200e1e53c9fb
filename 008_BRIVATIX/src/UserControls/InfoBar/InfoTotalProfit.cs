using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.InfoBar
{
    /// <summary>
    /// One line with the profit of the open positions of the chosen account (or of every account of
    /// the chosen group), summed from Global.DsOIReportSum's Profit, e.g. "總損益 12,300".
    /// </summary>
    public class InfoTotalProfit : UserControl
    {
        public Lib.ucGroupAccount UcGroupAccount;
        private Label lblTotalProfit;
        private DataView dv;

        public InfoTotalProfit()
        {
            lblTotalProfit = new Label();
            SuspendLayout();
            lblTotalProfit.Dock = DockStyle.Fill;
            lblTotalProfit.Margin = new Padding(0);
            lblTotalProfit.TextAlign = ContentAlignment.MiddleLeft;
            lblTotalProfit.AutoEllipsis = true;
            lblTotalProfit.Text = "總損益 --";
            Controls.Add(lblTotalProfit);
            Name = "InfoTotalProfit";
            Size = new Size(120, 16);
            ResumeLayout(false);
        }

        public void AccountChange()
        {
            if (Global.DsOIReportSum == null)
                return;
            if (dv == null)
            {
                dv = new DataView(Global.DsOIReportSum.Tables[0], " trader='' ", "", DataViewRowState.CurrentRows);
                Global.DsOIReportSum.Tables[0].RowChanged += new DataRowChangeEventHandler(Sum_RowChanged);
            }
            // The account filter uses the names acno and sales_id, renamed to the table's account
            // and trader columns; a group gives one row per account of the group.
            dv.RowFilter = UcGroupAccount.WhereAccount != "" ? UcGroupAccount.WhereAccount.Replace("acno", "account").Replace("sales_id", "trader") : " trader='' ";
            ShowTotalProfit();
        }

        private void Sum_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (IsDisposed)
            {
                ((DataTable)sender).RowChanged -= new DataRowChangeEventHandler(Sum_RowChanged);
                return;
            }
            if (InvokeRequired) BeginInvoke(new MethodInvoker(ShowTotalProfit));
            else ShowTotalProfit();
        }

        private void ShowTotalProfit()
        {
            if (dv == null) return;
            double sum = 0;
            foreach (DataRowView drv in dv)
            {
                if (drv["Profit"] != DBNull.Value)
                    sum += Convert.ToDouble(drv["Profit"]);
            }
            lblTotalProfit.Text = "總損益 " + Math.Round(sum, 0).ToString("#,0");
            lblTotalProfit.ForeColor = sum > 0 ? Color.Red : (sum < 0 ? Color.Green : Color.Black);
        }
    }
}
