using System;
using System.Runtime.InteropServices;

namespace BRIVATIX
{
	/// <summary>
	/// A trade report (Msg_Trd_Report), read from the client library with YesClntTrd[V2]GetFirst/
	/// GetNext like YesClntOrd. The fields above IsForeign follow the native layout; each string
	/// size includes its terminator.
	/// </summary>
	public struct YesClntTrd
	{
		public int VerSize;

		public YesClntBrnAcct BrnAcct;

		public int Mask;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		public string OrdId;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
		public string SalesId;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 22)]
		public string Sym;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Time;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
		public string ExecId;

		public byte ExecIdIdx;

		public byte Side;

		public byte OrdType;

		public byte OrdKind;

		public byte TrdKind;

		public byte ExecDest;

		public byte PrcUnit;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
		public string UserData;

		public int Prc;

		public int Sz;

		public int SeqNo;

		public int MilliSec;

		/// <summary>
		/// The fields from here on are managed-only additions filled from foreign (FIX) and
		/// Speedy reports.
		/// </summary>
		public bool IsForeign;

		public bool IsSpeedy;

		public string ExecRefID;

		public string ExecTransType;

		public string ExecType;

		public string ClientID;

		public string SecondaryOrderID;

		public int OrdQty;

		public int AftQty;

		public int CumQty;

		public string AdjustPrc;

		public string AdjustLastPrc;

		/// <summary>
		/// ExecIdIdx markers of trades that do not come from the report server.
		/// </summary>
		public enum enumRTNFegNO : byte
		{
			R = (byte)'R'
		}
	}
}
