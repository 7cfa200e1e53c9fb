/*
 * Edits the order-limit options of a WizardSetting: the on/off flag, lot limit, whether to follow
 * the close quantity, and deletion order. Load copies s into the controls after hooking the text
 * event, and each control handler writes its value straight back to s.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BRIVATIX;
using BRIVATIX.Order;

using DallaTor;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    public partial class OrderLimitWizard : UserControl
    {
        WizardSetting s;
        public OrderLimitWizard(WizardSetting setting)
        {
            InitializeComponent();
            s = setting;
        }

        /// <summary>
        /// The button's FlatStyle doubles as the on/off state, with Standard meaning off. Every
        /// click, on or off, records "1" under this wizard's key in the statistics table.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["OrderLimitWizard"] = "1";
            if (btnRun.FlatStyle == FlatStyle.Standard)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = System.Drawing.Color.Orange;
                s.OrderLimitRun = true;
            }
            else
            {
                btnRun.Text = "啟動";
                btnRun.FlatStyle = FlatStyle.Standard;
                this.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                s.OrderLimitRun = false;
            }
        }

        private void OrderLimitWizard_Load(object sender, EventArgs e)
        {
            nsQty1.txtQty.TextChanged += new EventHandler(txtQty1_TextChanged);
            if (s.OrderLimitRun)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                this.BackColor = System.Drawing.Color.Orange;
            }
            // A minimum of 1 keeps the limit positive. Assigning the text after the hook re-parses
            // it into s.OrderLimitLot.
            nsQty1.scrollBarQty.Minimum = 1;
            nsQty1.txtQty.Text = s.OrderLimitLot.ToString();
            cbxFollowMax.Checked = s.OrderLimitFollowMax;
            // Type 0 selects farthest price and 1 selects order sequence. Any other value leaves
            // both unchecked and s unchanged.
            switch (s.OrderLimitDelType)
            {
                case 0:
                    rbnFarthest.Checked = true;
                    break;
                case 1:
                    rbnOrder.Checked = true;
                    break;
            }
        }

        void txtQty1_TextChanged(object sender, EventArgs e)
        {
            s.OrderLimitLot = lib.ConvertSafe<ushort>(nsQty1.txtQty.Text);
        }

        private void cbxFollowMax_CheckedChanged(object sender, EventArgs e)
        {
            s.OrderLimitFollowMax = cbxFollowMax.Checked;
        }

        /// <summary>
        /// Acts only when this button becomes checked, because the other button's unchecking also
        /// raises CheckedChanged.
        /// </summary>
        private void rbnFarthest_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnFarthest.Checked)
            {
                s.OrderLimitDelType = 0;
            }
        }

        private void rbnOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnOrder.Checked)
            {
                s.OrderLimitDelType = 1;
            }
        }
    }
}
