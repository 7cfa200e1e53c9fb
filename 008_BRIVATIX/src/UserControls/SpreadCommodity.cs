using BRIVATIX.Order;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// The two legs of a 72051 spread: SpreadSetting's ladder options (Tick, TickCount, Reference,
    /// TickValue1/2, IsOnlyDiff, IsShowCalc, Selected, IsRun) plus each leg's product, base lot and
    /// reference price and the side of leg 1 (leg 2 takes the other side). SendLot1/2 are the base
    /// lots times the screen's multiplier.
    /// </summary>
    public class SpreadCommodity : SpreadSetting
    {
        public TMessagePacket Packet1;
        public TMessagePacket Packet2;
        public int BaseLot1 = 1;
        public int BaseLot2 = 1;
        public ushort SendLot1 = 1;
        public ushort SendLot2 = 1;
        public decimal ReferenceValue1;
        public decimal ReferenceValue2;
        public YOrder.SideEnum Side1 = YOrder.SideEnum.買;
    }
}
