
namespace BRIVATIX
{
	/// <summary>
	/// Field bits of a best-quote record (YesClntSymBestV2.Mask) and of its levels
	/// (YesClntBest.Mask: Prc, Sz), by field name.
	/// </summary>
	public static class YesClntSymBestMask
	{
		public const int PrcUnit = YesClntSymBestV2.BitPrcUnit;
		public const int BidCnt = YesClntSymBestV2.BitBidCnt;
		public const int AskCnt = YesClntSymBestV2.BitAskCnt;
		public const int Prc = YesClntSymBestV2.BitPrc;
		public const int Sz = YesClntSymBestV2.BitSz;
	}
}
