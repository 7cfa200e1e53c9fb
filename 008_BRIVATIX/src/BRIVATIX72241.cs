/*
 * Dialog for one split order. Load copies Info's start and end times into the pickers. The OK
 * handler checks the inputs, fills Info from the controls, calls CaleMemo, then sets isOK and
 * DialogResult so the caller can read Info after closing.
 */
using System;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// Dialog of 7224 that defines one split order (CDInfo): account and symbol, side, total
    /// lots and lots per slice, the price of each slice (last price plus ticks, market or a fixed
    /// price) with an optional price limit, and when it runs (a time window, or from a trigger
    /// price for a number of seconds). Info.isOK tells the caller it was confirmed.
    /// </summary>
    public partial class BRIVATIX72241 : Form
    {
        /// <summary>
        /// Public, so the caller can preset StartTime and EndTime before the form loads and read
        /// the result after it closes.
        /// </summary>
        public CDInfo Info = new CDInfo();

        public BRIVATIX72241()
        {
            InitializeComponent();
        }

        private void BRIVATIX72241_Load(object sender, EventArgs e)
        {
            // The pickers show whatever Info holds at load time, so presets must be made before
            // the dialog is shown.
            dtpStart.Value = Info.StartTime;
            dtpEnd.Value = Info.EndTime;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each failed check shows a message and returns before any Info field is written,
            // leaving isOK unset.
            if (accoutCommoditySelect1.UcGroupAccount.Account == "")
            {
                MessageBox.Show("請先選擇帳號!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (accoutCommoditySelect1.Packet == null || accoutCommoditySelect1.Packet.Symbol == "")
            {
                MessageBox.Show("請選擇商品!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            int totalLot = lib.ConvertSafe<int>(tbxTotalLot.Text);
            int intervalLot = lib.ConvertSafe<int>(tbxIntervalLot.Text);
            // Only values of zero or below are rejected; there is no check that IntervalLot is at
            // most TotalLot.
            if (totalLot <= 0 || intervalLot <= 0)
            {
                MessageBox.Show("請輸入委託口數!!", "委託口數", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (rbnFixed.Checked && lib.ConvertSafe<double>(tbxFixedPrice.Text) == 0)
            {
                MessageBox.Show("請輸入委託價格!!", "委託價格", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only the time of day is compared: start 13:30 with end 09:00 is rejected, so a
            // window cannot cross midnight.
            if (rbnByTime.Checked && dtpEnd.Value.TimeOfDay <= dtpStart.Value.TimeOfDay)
            {
                MessageBox.Show("結束時間須晚於開始時間!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Info.Type = CDType.byLot;
            Info.Broker = accoutCommoditySelect1.UcGroupAccount.Broker;
            Info.Group = accoutCommoditySelect1.UcGroupAccount.Group;
            Info.Account = accoutCommoditySelect1.UcGroupAccount.Account;
            Info.Saleid = accoutCommoditySelect1.UcGroupAccount.SalesID;
            Info.Packet = accoutCommoditySelect1.Packet;
            Info.BS = rbnBuy.Checked ? YOrder.SideEnum.買 : YOrder.SideEnum.賣;
            Info.TotalLot = totalLot;
            // LastLot begins equal to TotalLot.
            Info.LastLot = totalLot;
            Info.IntervalLot = intervalLot;
            if (rbnMarket.Checked)
            {
                Info.SendKind = YOrder.LimitEnum.市價;
                Info.xx指定價格 = "";
            }
            else if (rbnFixed.Checked)
            {
                Info.SendKind = YOrder.LimitEnum.限價;
                Info.xx指定價格 = tbxFixedPrice.Text.Trim();
            }
            else
            {
                Info.SendKind = YOrder.LimitEnum.限價;
                Info.xx指定價格 = "";
                // SendTick is written only for the ticks-from-last-price mode; the other modes
                // leave its earlier value.
                Info.SendTick = lib.ConvertSafe<int>(tbxTick.Text);
            }
            // Limit and direction are saved whatever the pricing mode.
            Info.PriceLimit = lib.ConvertSafe<double>(tbxLimitPrice.Text);
            Info.IsOver = rbnUp.Checked;
            // isStartByTime, not IsViaTime, separates the two start modes, since both branches set
            // IsViaTime true.
            Info.isStartByTime = rbnByTime.Checked;
            if (rbnByTime.Checked)
            {
                Info.IsViaTime = true;
                // Picking 09:15 gives today at 09:15, whatever date the picker holds.
                Info.StartTime = DateTime.Today.Add(dtpStart.Value.TimeOfDay);
                Info.EndTime = DateTime.Today.Add(dtpEnd.Value.TimeOfDay);
            }
            else
            {
                Info.IsViaTime = true;
                Info.StartPrice = lib.ConvertSafe<double>(tbxStartPrice.Text);
                Info.RunSec = lib.ConvertSafe<int>(tbxRunSec.Text);
                Info.StartTime = DateTime.Now;
                // With RunSec 300, the window ends five minutes after OK is pressed.
                Info.EndTime = DateTime.Now.AddSeconds(Info.RunSec);
            }
            // Called after every field is set, before isOK marks the order as confirmed.
            Info.CaleMemo();
            Info.isOK = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
