
/*
 * Gives named uint values to McastClnt's symbol-type constant and to its reference and real-time
 * mask bits, so code can test McastClntSym fields against one enum type instead of raw McastClnt
 * constants.
 */
namespace BRIVATIX
{
	/// <summary>
	/// Values of McastClntSym.Type and bits of McastClntSym.MaskRef / MaskReal.
	/// </summary>
	public enum McastClntSymMsk : uint
	{
		SYM_MSK_REALTYPE_STATIC = McastClnt.SymTypeRef,

		SYM_MSK_REF_PRC = McastClnt.SymMaskRefBitRef,
		SYM_MSK_REF_RISE1 = McastClnt.SymMaskRefBitRise,
		SYM_MSK_REF_FALL1 = McastClnt.SymMaskRefBitFall,

		SYM_MSK_REAL_TIME_PRC = McastClnt.SymMaskRealBitTime,
		SYM_MSK_REAL_BID = McastClnt.SymMaskRealBitBid,
		SYM_MSK_REAL_ASK = McastClnt.SymMaskRealBitAsk,
		SYM_MSK_REAL_TRD = McastClnt.SymMaskRealBitTrd,
		SYM_MSK_REAL_VOL = McastClnt.SymMaskRealBitVol
	}
}
