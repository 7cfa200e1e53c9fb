
namespace BRIVATIX
{
	/// <summary>
	/// Bits of McastClntTick.Mask.
	/// </summary>
	public enum McastClntTickMask : uint
	{
		TICK_MSK1_PRC = McastClnt.TickMaskBitPrice,
		TICK_MSK1_QTY = McastClnt.TickMaskBitSize
	}
}
