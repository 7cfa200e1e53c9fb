using System;
using System.Data;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// 商品: symbol picker. Opened with a packet, it writes the chosen symbol into that packet
    /// (an empty Symbol when cancelled); opened from a screen, it hands the screen a packet of the
    /// chosen symbol through OnRecvMessage; opened from the tool bar, it opens the symbol in the
    /// screens the main window sends symbols to (MainFrm.OpenForm).
    /// </summary>
    public partial class BRIVATIX_Symbol : TBrivatixForm
    {
        private TMessagePacket targetPacket;
        private TBrivatixForm targetForm;
        private bool picked = false;

        /// <summary>彈性(客製化)商品 are listed.</summary>
        public bool IsShowFlex = false;
        /// <summary>Foreign exchanges are listed.</summary>
        public bool IsShowForeignCommodity = true;
        /// <summary>Cross-month spreads (CP 'Y') are listed.</summary>
        public bool IsShowCrossFutures = false;
        /// <summary>Contracts of the month that has just expired are kept in the lists.</summary>
        public bool IsShowLastMonth = true;

        public BRIVATIX_Symbol()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
        }

        public BRIVATIX_Symbol(TMessagePacket packet) : this()
        {
            targetPacket = packet;
        }

        public BRIVATIX_Symbol(TBrivatixForm form) : this()
        {
            targetForm = form;
        }

        private void BRIVATIX_Symbol_Load(object sender, EventArgs e)
        {
            commoditySelectList1.OnlyShowTIMEX = !IsShowForeignCommodity;
            commoditySelectList1.isShowFlex = IsShowFlex;
            if (!IsShowCrossFutures)
                commoditySelectList1.SetDisplayLimit("CP<>'Y'");

            TMessagePacket current = targetPacket != null ? targetPacket : (targetForm != null ? targetForm.Packet : null);
            if (current != null && !string.IsNullOrEmpty(current.Symbol))
                commoditySelectList1.SelectedSymbol = current.Symbol;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string symbol = commoditySelectList1.SelectedSymbol;
            if (string.IsNullOrEmpty(symbol))
            {
                MessageBox.Show("請選擇商品!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (!IsShowLastMonth && Global.DsLastMonthCommodity != null
                && Global.DsLastMonthCommodity.Tables["commodity"].Rows.Find(symbol) != null
                && Global.DsCommodity.Tables["commodity"].Rows.Find(symbol) == null)
            {
                MessageBox.Show("商品已到期!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            picked = true;
            if (targetPacket != null)
            {
                targetPacket.Symbol = symbol;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BRIVATIX_Symbol_VisibleChanged(object sender, EventArgs e)
        {
            // The screens get the symbol once the dialog is hidden: under Mono the open modal
            // dialog disables the other forms, whose controls then read Enabled false.
            if (this.Visible || !picked || targetPacket != null)
                return;
            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = commoditySelectList1.SelectedSymbol;
            packet.Status = "Order";   // the order screens take a packet whose Status says what to do
            if (targetForm != null)
                targetForm.OnRecvMessage(packet);
            else
                Global.frmMain.OpenForm(packet);
        }

        private void BRIVATIX_Symbol_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The openers take an empty Symbol as "cancelled".
            if (!picked && targetPacket != null)
                targetPacket.Symbol = "";
        }
    }
}
