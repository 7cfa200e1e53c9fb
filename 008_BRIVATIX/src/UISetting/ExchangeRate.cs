/*
 * Lists the exchange rates held in Global.ExchangeRate and Global.ExchangeRateFull as rows of
 * currency and rate. The list is filled when the page loads. It is filled again after the refresh
 * button replaces both dictionaries with new values from ForeignCommodity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UISetting
{
    /// <summary>
    /// 設定 page showing the exchange rates the foreign products are valued with
    /// (Global.ExchangeRate, to NTD, and Global.ExchangeRateFull, between currencies).
    /// </summary>
    public class ExchangeRate : UserControl
    {
        private ListView listView1;
        private ColumnHeader columnCurrency;
        private ColumnHeader columnRate;
        private Button btnRefresh;

        public ExchangeRate()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.listView1 = new ListView();
            this.columnCurrency = new ColumnHeader();
            this.columnRate = new ColumnHeader();
            this.btnRefresh = new Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.columnCurrency.Text = "幣別";
            this.columnCurrency.Width = 120;
            this.columnRate.Text = "匯率";
            this.columnRate.Width = 100;
            this.columnRate.TextAlign = HorizontalAlignment.Right;
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnCurrency, this.columnRate });
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Name = "listView1";
            this.listView1.TabIndex = 0;
            this.listView1.View = View.Details;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Dock = DockStyle.Bottom;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 25);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "重新取得匯率";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // ExchangeRate
            // 
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnRefresh);
            this.Name = "ExchangeRate";
            this.Size = new Size(260, 240);
            this.Load += new EventHandler(this.ExchangeRate_Load);
            this.ResumeLayout(false);
        }

        private void ExchangeRate_Load(object sender, EventArgs e)
        {
            ShowRate();
        }

        private void ShowRate()
        {
            // The list is cleared first so a refresh replaces the rows instead of adding a second
            // copy. A null dictionary adds no rows.
            listView1.Items.Clear();
            if (Global.ExchangeRate != null)
            {
                foreach (KeyValuePair<string, double> rate in Global.ExchangeRate)
                    listView1.Items.Add(new ListViewItem(new string[] { rate.Key + "→NTD", rate.Value.ToString() }));
            }
            if (Global.ExchangeRateFull != null)
            {
                foreach (KeyValuePair<string, double> rate in Global.ExchangeRateFull)
                    listView1.Items.Add(new ListViewItem(new string[] { rate.Key.Replace("2", "→"), rate.Value.ToString() }));
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            ForeignCommodity fc = new ForeignCommodity();
            // The globals themselves are replaced, not only this list, so later readers of
            // Global.ExchangeRate get the refreshed rates.
            Global.ExchangeRate = fc.GetExchangeRate();
            Global.ExchangeRateFull = fc.GetExchangeRateFull();
            ShowRate();
        }
    }
}
