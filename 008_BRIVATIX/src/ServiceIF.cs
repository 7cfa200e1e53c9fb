/*
 * Declares shared types of the trading client without running any code. They include enums for
 * navigation, grouping, config type, option side and registration state, and a FixMapping of FIX
 * tag numbers. There are callback delegates for connections, quotes and pushed data. The structs'
 * field order and marshal attributes fix the unmanaged layout of multicast quote, order,
 * best-price, level-one and tick records. The order, best-price, level-one and time-series structs
 * also declare bit constants that combine by OR into mask values. Changing field order, buffer
 * sizes or constant values changes what native data is read or written.
 */
using System;
using System.Runtime.InteropServices;

namespace BRIVATIX
{
	public enum Action
	{
		NextCommodx,
		PreviousCommodx,
		NextMonth,
		PreviousMonth
	}

	public enum CDType
	{
		/// <summary>
		/// Nan is the last member, with value 4, after the four grouping modes.
		/// </summary>
		byCount,
		byLot,
		byTime,
		byVol,
		Nan
	}

	public delegate int CallBackFuncArgConnectId(int ConnId);

	public delegate int CallBackFuncNoArg();

	public enum ConfigFileType
	{
		WebConfig,
		AppConfig,
	}

	/// <summary>
	/// A member without a value takes the previous member's value plus one in source order, not the
	/// next FIX tag. For example, ExecTransType is 20, HandlInst 21, LastShares 32, and OrderQty
	/// through OrigClOrdID are 38 to 41. Inserting or moving a member shifts every implicit value
	/// after it.
	/// </summary>
	public enum FixMapping
	{
		Account = 1,
		AvgPx = 6,
		ClOrdID = 11,
		CumQty = 14,
		ExecID = 17,
		ExecRefID = 19,
		ExecTransType,
		HandlInst,
		LastPx = 31,
		LastShares,
		OrderID = 37,
		OrderQty,
		OrdStatus,
		OrdType,
		OrigClOrdID,
		Price = 44,
		RefSeqNum,
		Side = 54,
		Symbol,
		Text = 58,
		TimeInForce,
		TransactTime,
		SettlDate = 64,
		ExecBroker = 76,
		OpenClose,
		EncryptMethod = 98,
		StopPx,
		ExDestination,
		CxlRejReason = 102,
		OrdRejReason,
		HeartBtInt = 108,
		ClientID = 109,
		ExecType = 150,
		LeavesQty,
		SecurityType = 167,
		SecondaryOrderID = 198,
		MaturityMonthYear = 200,
		PutOrCall,
		StrikePrice,
		MaturityDay = 205,
		OptAttribute,
		SecurityExchange,
		RefTagID = 371,
		RefMsgType,
		SessionRejectReason,
		CxlRejResponseTo = 434,
		CounterPartyIpAddress = 6928,
		/// <summary>
		/// From here on the order is not numeric. ChannelType is 10002 and NoRecvOrders 10003, then
		/// NoSubscription is 10005 before RecvClOrdID at 10004. SubscribeBroker at 10006 restarts
		/// the count through GroupID at 10015.
		/// </summary>
		TraderID = 10001,
		ChannelType,
		NoRecvOrders,
		NoSubscription = 10005,
		RecvClOrdID = 10004,
		SubscribeBroker = 10006,
		SubscribeAccount,
		ProcStatus,
		RecvOrigClOrdID,
		RecvMsgType,
		SettlStrikePrice,
		SettlPrice,
		SettlStopPx,
		SettlLastPx,
		GroupID,
		/// <summary>
		/// CompanyId follows DayTradeFlag as 10020, and SubscribeOption is set to 10016, one past
		/// GroupID, so all values stay distinct.
		/// </summary>
		DayTradeFlag = 10019,
		CompanyId,
		SubscribeOption = 10016
	}

	/// <summary>
	/// Price, BuySell and Condition are write-only, Account and SalesID are read-only, and Quantity
	/// and Symbol can be both set and read.
	/// </summary>
	internal interface IHotKey
	{
		string Price { set; }

		string Quantity { get; set; }

		string BuySell { set; }

		string Symbol { get; set; }

		string Condition { set; }

		string Account { get; }

		string SalesID { get; }

		void Bid();
	}

	public delegate void L1Change(YesClntSymL1 L1);

	/// <summary>
	/// The struct is passed by value, but its Bid and Ask arrays are references. A handler that
	/// changes their elements changes them for every holder of the same arrays.
	/// </summary>
	public delegate void L2Change(YesClntSymBestV2 L2);

	/// <summary>
	/// No StructLayout attribute is given, but C# structs default to sequential layout with an ANSI
	/// character set, so fields map to native memory in declaration order. SymId is a 24-unit
	/// inline buffer that holds at most 23 characters plus the terminator, and a longer string is
	/// truncated.
	/// </summary>
	public struct McastClntSym
	{
		public IntPtr AppHint;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
		public string SymId;

		public int Exp;

		public uint Type;

		public uint SysTime;

		public uint MaskRef;

		public uint MaskReal;

		public int Ref;

		public int RiseCnt;

		public int RisePrice1;

		public int RisePrice2;

		public int RisePrice3;

		public int RisePrice4;

		public int RisePrice5;

		public int FallCnt;

		public int FallPrice1;

		public int FallPrice2;

		public int FallPrice3;

		public int FallPrice4;

		public int FallPrice5;

		public uint RealTime;

		public int BidCnt;

		/// <summary>
		/// BidTick and AskTick are inline arrays of 10 ticks and TrdTick holds 100. With 12-byte
		/// McastClntTick entries they take 120, 120 and 1200 bytes of the native struct.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public McastClntTick[] BidTick;

		public int AskCnt;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public McastClntTick[] AskTick;

		public int TrdCnt;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
		public McastClntTick[] TrdTick;

		public int Vol;
	}

	/// <summary>
	/// Three 4-byte fields give 12 bytes per tick with no padding.
	/// </summary>
	public struct McastClntTick
	{
		public uint Mask;

		public int Price;

		public int Size;
	}

	/// <summary>
	/// The byte base type stores the value in one byte, with Call as 0 and Put as 1.
	/// </summary>
	public enum OptionType : byte
	{
		Call,
		Put
	}

	/// <summary>
	/// item arrives typed as object, so a handler must cast it before using any member beyond those
	/// of object.
	/// </summary>
	public delegate void PushServerCallBackFunc(int ConnId, int msgType, object item);

	public delegate void RegionChange(string areaName, double value, bool isObligate);

	/// <summary>
	/// WaitReg and WaitUnReg alias PrepareReg (0) and PrepareUnReg (1). Equal values cannot be told
	/// apart, and ToString on 0 may print either name.
	/// </summary>
	internal enum RegistStatus
	{
		PrepareReg,
		PrepareUnReg,
		ProcessReg,
		ProcessUnReg,
		Done,
		WaitReg = PrepareReg,
		WaitUnReg = PrepareUnReg
	}

	public delegate void ReturnValue(string symbol, int type);

	public delegate void ReturnValue2(string symbol, string cp, int type);

	/// <summary>
	/// Type0 aliases Type000, both 0, while Type999 is 1.
	/// </summary>
	public enum QualeniaComType
	{
		Type000,
		Type999,
		Type0 = Type000
	}

	/// <summary>
	/// Three ints in sequential order make 12 bytes per entry.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct YesClntBest
	{
		public int Mask;

		public int Prc;

		public int Sz;
	}

	/// <summary>
	/// The data comes as an unmanaged pointer and a byte length rather than a typed struct, so a
	/// handler must copy it out itself, for example with Marshal.PtrToStructure.
	/// </summary>
	public delegate void YesClntCallBackFunc(int connId, int cbType, IntPtr cbData, int cbDataLen);

	/// <summary>
	/// SizeConst on each string buffer includes the terminator, so OrdId holds at most 64
	/// characters and Sym at most 21. The default sequential layout applies, so field order must
	/// match the native record.
	/// </summary>
	public struct YesClntOrd
	{
		public int VerSize;

		public YesClntBrnAcct BrnAcct;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string SubAccount;

		/// <summary>
		/// The Bit constants below are distinct powers of two that combine by OR. For example,
		/// BitOrdId | BitSym | BitPrc gives 1 + 2 + 8192 = 8195.
		/// </summary>
		public int Mask;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
		public string OrdId;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
		public string SalesId;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 22)]
		public string Sym;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Date;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Time;

		public byte Side;

		public byte TmInForce;

		public byte OrdType;

		public byte OrdKind;

		public byte TrdKind;

		public byte UpdtFlag;

		public byte OrderSrc;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string OrderChan2;

		public byte UpdtTimes;

		public byte PrcUnit;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
		public string TraderId;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string OrderSrc2;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
		public string UserData;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string Title;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string ExchOrdId;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string RealAccount;

		public int Prc;

		public int OrdQty;

		public int BefQty;

		public int AftQty;

		public int SeqNo;

		public int VolumeUnit;

		public byte OrderFlag;

		public byte TradeSess;

		public int MilliSec;

		public bool IsForeign;

		public string MsgType;

		public string ClOrdID;

		public string ExecType;

		public string OrdStatus;

		public string OrdRejReason;

		public string Commodity;

		public string CommodityMaturityMonthYear;

		public string Exchange;

		public decimal StopPx;

		public string ProcStatus;

		public string SecondaryOrderID;

		public string Text;

		public string Broker;

		public string GroupID;

		public string AdjustPrc;

		public string AdjustStopPx;

		public string AdjustLastPrc;

		public bool IsSpeedy;

		/// <summary>
		/// Price-unit codes of PrcUnit by the number of decimal places: POINT carries whole
		/// prices, POINT_n prices scaled by 10^n.
		/// </summary>
		public enum tagPrcUnit : byte
		{
			POINT = ClntLib.TagPriceUnitN10,
			POINT_1 = ClntLib.TagPriceUnitN11,
			POINT_2 = ClntLib.TagPriceUnitN12,
			POINT_3 = ClntLib.TagPriceUnitN13,
			POINT_4 = ClntLib.TagPriceUnitN14,
			POINT_5 = ClntLib.TagPriceUnitN15,
			POINT_6 = ClntLib.TagPriceUnitN16,
			POINT_7 = ClntLib.TagPriceUnitN17,
			POINT_8 = ClntLib.TagPriceUnitN18
		}

		public const int BitOrdId = 1;

		public const int BitSym = 2;

		public const int BitDate = 4;

		public const int BitTime = 8;

		public const int BitSide = 16;

		public const int BitTmInForce = 32;

		public const int BitOrdType = 64;

		public const int BitOrdKind = 128;

		public const int BitTrdKind = 256;

		public const int BitUpdtFlag = 512;

		public const int BitUpdtTimes = 1024;

		public const int BitSalesId = 2048;

		public const int BitPrcUnit = 4096;

		public const int BitPrc = 8192;

		/// <summary>
		/// BitPrc is 2^13 and BitOrdQty jumps to 2^16, leaving 16384 and 32768 unassigned.
		/// </summary>
		public const int BitOrdQty = 65536;

		public const int BitBefQty = 131072;

		public const int BitAftQty = 262144;

		public const int BitMilliSec = 524288;

		public const int BitSeqNo = 1048576;

		public const int BitOrderSrc = 2097152;

		public const int BitOrderChan2 = 4194304;

		public const int BitUserData = 8388608;

		public const int BitVolumeUnit = 16777216;

		public const int BitTitle = 33554432;

		public const int BitExchOrdId = 67108864;

		public const int BitTraderId = 134217728;

		public const int BitOrderSrc2 = 268435456;

		public const int BitRealAccount = 536870912;

		/// <summary>
		/// OrdBitOrderFlag is 2^30, the highest positive bit an int holds. OrdBitTradeSess, at
		/// 2^31, exceeds int.MaxValue and is declared uint, so testing it against an int needs a
		/// cast such as (uint)Mask &amp; OrdBitTradeSess.
		/// </summary>
		public const int OrdBitOrderFlag = 1073741824;

		public const uint OrdBitTradeSess = 2147483648U;
	}

	/// <summary>
	/// PrcUnit is declared char here but byte in YesClntSymL1 and YesClntSymTS, so values copied
	/// between these structs need a conversion.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct YesClntSymBestV2
	{
		public int VerSize;

		public YesClntSym Sym;

		public int Mask;

		public char PrcUnit;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Date;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Time;

		public int RefPrc;

		public int BidCnt;

		public int AskCnt;

		public YesClntBest[] Bid;

		public YesClntBest[] Ask;

		public const int BitClear = 1;

		public const int BitPrcUnit = 2;

		public const int BitDate = 4;

		public const int BitTime = 8;

		public const int BitRefPrc = 16;

		/// <summary>
		/// The header bits use 1 to 16 and the counts use 256 and 512. BitPrc and BitSz sit higher
		/// at 2^16 and 2^17, so all flags combine into one int without overlap.
		/// </summary>
		public const int BitBidCnt = 256;

		public const int BitAskCnt = 512;

		public const int BitSimuBid = 1024;

		public const int BitSimuAsk = 2048;

		public const int BitPreOpenBidCnt = 4096;

		public const int BitPreOpenAskCnt = 8192;

		public const int BitPrc = 65536;

		public const int BitSz = 131072;

		/// <summary>
		/// Cnt is 10, the same length as the bid and ask tick arrays in McastClntSym.
		/// </summary>
		public const int Cnt = 10;
	}

	/// <summary>
	/// Fields are read in declaration order. Apart from Sym, PrcUnit, the four inline date and time
	/// strings and the 8-byte NewCumAmount, every field before the constants is a 4-byte int.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct YesClntSymL1
	{
		public int VerSize;

		public YesClntSym Sym;

		public int Mask;

		public byte PrcUnit;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Date;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Time;

		public int RefPrc;

		public int TopPrc;

		public int BtmPrc;

		public int Prc;

		public int Sz;

		public int Vol;

		public int BidPrc;

		public int BidSz;

		public int AskPrc;

		public int AskSz;

		public int OpenPrc;

		public int HighPrc;

		public int LowPrc;

		public int AvgPrc;

		public int OpenIntr;

		public int TodaySettPrc;

		public int TodayOpenIntr;

		public int YestPrc;

		public int YestVol;

		public int TopPrc2;

		public int BtmPrc2;

		public int TopPrc3;

		public int BtmPrc3;

		public int LmtStage;

		public int Status;

		public int CumAmount;

		public int CumVolume;

		public int Mask2;

		public int NomiPrc;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string StatusTime;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string RestartTime;

		public int SimuBidPrice;

		public int SimuBidSize;

		public int SimuAskPrice;

		public int SimuAskSize;

		public long NewCumAmount;

		public int PreOpenPrice;

		public int PreOpenSize;

		public int PreOpenBidPrice;

		public int PreOpenBidSize;

		public int PreOpenAskPrice;

		public int PreOpenAskSize;

		public const int BitClear = 1;

		public const int BitPrcUnit = 2;

		public const int BitDate = 4;

		public const int BitTime = 8;

		public const int BitRefPrc = 16;

		public const int BitTopPrc = 32;

		public const int BitBtmPrc = 64;

		public const int BitTodaySettPrc = 128;

		public const int BitPrc = 256;

		public const int BitSz = 512;

		public const int BitVol = 1024;

		public const int BitTodayOpenIntr = 2048;

		public const int BitBidPrc = 4096;

		public const int BitBidSz = 8192;

		public const int BitAskPrc = 16384;

		public const int BitAskSz = 32768;

		public const int BitOpenPrc = 65536;

		public const int BitHighPrc = 131072;

		public const int BitLowPrc = 262144;

		public const int BitAvgPrc = 524288;

		public const int BitOpenIntr = 1048576;

		public const int BitYestPrc = 2097152;

		public const int BitYestVol = 4194304;

		public const int BitTopPrc2 = 8388608;

		public const int BitBtmPrc2 = 16777216;

		public const int BitTopPrc3 = 33554432;

		public const int BitBtmPrc3 = 67108864;

		public const int BitLimitStage = 134217728;

		public const int BitStatus = 268435456;

		public const int BitCumAmount = 536870912;

		public const int BitCumVolume = 1073741824;

		/// <summary>
		/// BitSeqNo is 2^31 and so is declared uint, so comparing it with the int Mask needs a
		/// cast, for example (uint)Mask &amp; BitSeqNo.
		/// </summary>
		public const uint BitSeqNo = 2147483648U;

		/// <summary>
		/// The Bit2 constants reuse values of the Bit constants: Bit2NomiPrc and BitClear are both
		/// 1, and Bit2SimuBid and BitDate are both 4. A mask value alone therefore cannot show
		/// which group a set bit belongs to.
		/// </summary>
		public const int Bit2NomiPrc = 1;

		public const int Bit2SimuBid = 4;

		public const int Bit2SimuAsk = 8;

		public const int Bit2NewCumAmount = 16;

		public const int Bit2PreOpenTrd = 32;

		public const int Bit2PreOpenBid = 64;

		public const int Bit2PreOpenAsk = 128;
	}

	/// <summary>
	/// Unlike the level-one and best-price structs, this one starts directly with Sym and has no
	/// VerSize field.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct YesClntSymTS
	{
		public YesClntSym Sym;

		public int Mask;

		public byte PrcUnit;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Date;

		public int RefPrc;

		public int TSCnt;

		public YesClntTS[] TS;

		/// <summary>
		/// BitClear through BitTSCnt cover the header. BitTime to BitVol use 2^16 to 2^26 with
		/// gaps, which keeps them apart from the header bits.
		/// </summary>
		public const int BitClear = 1;

		public const int BitPrcUnit = 2;

		public const int BitDate = 4;

		public const int BitRefPrc = 16;

		public const int BitTSCnt = 256;

		public const int BitTime = 65536;

		public const int BitSeqNo = 131072;

		public const int BitBidPrc = 1048576;

		public const int BitAskPrc = 2097152;

		public const int BitPrc = 16777216;

		public const int BitSz = 33554432;

		public const int BitVol = 67108864;

		public const int Cnt = 10;
	}

	/// <summary>
	/// The default sequential layout applies, and Time is a 7-unit inline buffer holding at most 6
	/// characters.
	/// </summary>
	public struct YesClntTS
	{
		public int Mask;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Time;

		public int SeqNo;

		public int BidPrc;

		public int AskPrc;

		public int Prc;

		public int Sz;

		public int Vol;
	}
}
