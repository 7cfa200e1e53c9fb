
/*
 * Exposes the level-1 quote mask bits of YesClntSymL1 under short field names, so code can test a
 * quote's Mask against a name such as Prc or BidSz. Every constant simply aliases a YesClntSymL1
 * bit.
 */
namespace BRIVATIX
{
	/// <summary>
	/// Field bits of a level-1 quote (YesClntSymL1.Mask), by field name.
	/// </summary>
	public static class YesClntSymMask
	{
		public const int PrcUnit = YesClntSymL1.BitPrcUnit;
		public const int Time = YesClntSymL1.BitTime;
		public const int RefPrc = YesClntSymL1.BitRefPrc;
		public const int TopPrc = YesClntSymL1.BitTopPrc;
		public const int BtmPrc = YesClntSymL1.BitBtmPrc;
		public const int Prc = YesClntSymL1.BitPrc;
		public const int Sz = YesClntSymL1.BitSz;
		public const int Vol = YesClntSymL1.BitVol;
		public const int BidPrc = YesClntSymL1.BitBidPrc;
		public const int BidSz = YesClntSymL1.BitBidSz;
		public const int AskPrc = YesClntSymL1.BitAskPrc;
		public const int AskSz = YesClntSymL1.BitAskSz;
		public const int OpenPrc = YesClntSymL1.BitOpenPrc;
		public const int HighPrc = YesClntSymL1.BitHighPrc;
		public const int LowPrc = YesClntSymL1.BitLowPrc;

		// MiniTradePlus 使用的名稱
		public const int YSCM_PRICE = YesClntSymL1.BitPrc;
		/// <summary>
		/// YSCM_CHANGE has the same value as Sz, the size bit.
		/// </summary>
		public const int YSCM_CHANGE = YesClntSymL1.BitSz;
		/// <summary>
		/// The two historical names share their bits with HighPrc and LowPrc, so a test on either
		/// name matches the same field.
		/// </summary>
		public const int YSCM_HIS_HIGH_PRC = YesClntSymL1.BitHighPrc;
		public const int YSCM_HIS_LOW_PRC = YesClntSymL1.BitLowPrc;
	}
}
