using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls.InfoBar
{
    /// <summary>
    /// One line with today's profit of the chosen account (or of every account of the chosen
    /// group): equity change since yesterday, summed from Global.DsOIReportSum's TodayProfit.
    /// </summary>
    public class InfoCloseProfit : UserControl
    {
        public Lib.ucGroupAccount UcGroupAccount;
        private Label lblCloseProfit;
        private DataView dv;

        public InfoCloseProfit()
        {
            lblCloseProfit = new Label();
            SuspendLayout();
            lblCloseProfit.Dock = DockStyle.Fill;
            lblCloseProfit.Margin = new Padding(0);
            lblCloseProfit.TextAlign = ContentAlignment.MiddleLeft;
            lblCloseProfit.AutoEllipsis = true;
            lblCloseProfit.Text = "今日損益 --";
            Controls.Add(lblCloseProfit);
            Name = "InfoCloseProfit";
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
            ShowCloseProfit();
        }

        private void Sum_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (IsDisposed)
            {
                ((DataTable)sender).RowChanged -= new DataRowChangeEventHandler(Sum_RowChanged);
                return;
            }
            if (InvokeRequired) BeginInvoke(new MethodInvoker(ShowCloseProfit));
            else ShowCloseProfit();
        }

        private void ShowCloseProfit()
        {
            if (dv == null) return;
            double sum = 0;
            foreach (DataRowView drv in dv)
            {
                if (drv["TodayProfit"] != DBNull.Value)
                    sum += Convert.ToDouble(drv["TodayProfit"]);
            }
            lblCloseProfit.Text = "今日損益 " + Math.Round(sum, 0).ToString("#,0");
            lblCloseProfit.ForeColor = sum > 0 ? Color.Red : (sum < 0 ? Color.Green : Color.Black);
        }
    }
}
