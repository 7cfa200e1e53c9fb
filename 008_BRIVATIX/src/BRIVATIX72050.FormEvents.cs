using System;
using System.Windows.Forms;

namespace BRIVATIX
{
    public partial class BRIVATIX72050 : TBrivatixForm
    {
        /// <summary>
        /// Set by the designer; the spread screen may start with an account box left empty.
        /// </summary>
        public bool CanEmptyAccount { get; set; }

        private void BRIVATIX72050_Shown(object sender, EventArgs e)
        {
            // The ladder columns are fitted once the window has its final size.
            BRIVATIX72051_Resize(null, null);
        }

        /// <summary>
        /// The quote and best-price handlers picSetSymbol_Click added for the two legs are taken
        /// off again, so no quote reaches the closed window.
        /// </summary>
        private void BRIVATIX70011_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (PacketA != null)
            {
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(PacketA.Symbol))
                    ThreadCallBack.dictGotQuote_7205[PacketA.Symbol] -= new Global.EventHandlerArg1(A_Quote_ItemChanged);
                if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(PacketA.Symbol))
                    ThreadCallBack.dictGotBestBidAsk_7205[PacketA.Symbol] -= new Global.EventHandlerArg1(A_BestBidAsk_ItemChanged);
            }
            if (PacketB != null)
            {
                if (ThreadCallBack.dictGotQuote_7205.ContainsKey(PacketB.Symbol))
                    ThreadCallBack.dictGotQuote_7205[PacketB.Symbol] -= new Global.EventHandlerArg1(B_Quote_ItemChanged);
                if (ThreadCallBack.dictGotBestBidAsk_7205.ContainsKey(PacketB.Symbol))
                    ThreadCallBack.dictGotBestBidAsk_7205[PacketB.Symbol] -= new Global.EventHandlerArg1(B_BestBidAsk_ItemChanged);
            }
        }

        /// <summary>
        /// 均價: a running spread takes the new averaging tick count at once (picSetSymbol_Click
        /// reads it again on the next start).
        /// </summary>
        private void cbxAvgTick_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (spreadSetting == null) return;
            spreadSetting.xx作均價 = lib.ConvertSafe<int>(cbxAvgTick.Text);
        }

        /// <summary>
        /// 追B市價: a running spread takes the choice at once.
        /// </summary>
        private void cbxMarket_CheckedChanged(object sender, EventArgs e)
        {
            if (spreadSetting == null) return;
            spreadSetting.is追B市價 = cbxMarket.Checked;
        }

        /// <summary>
        /// The price choices of the two legs are applied to a running spread as
        /// picSetSymbol_Click applies them at start, A's box first, then B's.
        /// </summary>
        private void cbxABidAsk_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (spreadSetting == null) return;
            switch (cbxABidAsk.Text)
            {
                case "委1": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.委1; break;
                case "追1": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.追1; break;
            }
            cbxBBidAsk_SelectedIndexChanged(sender, e);
        }

        private void cbxBBidAsk_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (spreadSetting == null) return;
            switch (cbxBBidAsk.Text)
            {
                case "委2": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.委2; break;
                case "委1": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.委1; break;
                case "追2": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.追2; break;
                case "追1": spreadSetting.xxB買賣價 = SpreadSetting.mm買賣價.追1; break;
            }
        }

        private void dgBidAsk_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
        }

        private void dgBidAsk_DoubleClick(object sender, EventArgs e)
        {
        }

        private void dgBidAsk_ContextMenuStripChanged(object sender, EventArgs e)
        {
        }
    }
}
