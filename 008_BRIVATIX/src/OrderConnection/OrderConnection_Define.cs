/*
 * Declares the COM event delegates of an order connection and the enums whose numeric codes the
 * order messages use. The delegates carry connect and disconnect notices, logon replies and
 * execution reports. Each type carries a TypeIdentifier with a scope GUID and a name, which lets
 * the runtime treat it as equivalent to an identically identified type elsewhere. For that reason
 * the names and numeric values must stay as declared. Enum members without an explicit value count
 * up from 0 in source order, so inserting a member renumbers every member after it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace OrderConnection
{
	/// <summary>
	/// The connect and disconnect events take no arguments, so a handler that needs the connection
	/// must hold its own reference to it.
	/// </summary>
	[TypeIdentifier("46091260-130a-4199-b111-117eb8dfeefc", "OrderConnection.ITaifexConnectionEvents_OnConnectedEventHandler")]
	public delegate void ITaifexConnectionEvents_OnConnectedEventHandler();

	[TypeIdentifier("46091260-130a-4199-b111-117eb8dfeefc", "OrderConnection.ITaifexConnectionEvents_OnDisconnectedEventHandler")]
	public delegate void ITaifexConnectionEvents_OnDisconnectedEventHandler();

	/// <summary>
	/// ExecPossDup is passed by value as an enum, so only its code (0, 1 or 2 in ExecDupEnum)
	/// crosses the COM boundary.
	/// </summary>
	[TypeIdentifier("46091260-130a-4199-b111-117eb8dfeefc", "OrderConnection.ITaifexConnectionEvents_OnExecutionReportEventHandler")]
	public delegate void ITaifexConnectionEvents_OnExecutionReportEventHandler([In] [MarshalAs(UnmanagedType.Interface)] OrderMessage.ExecutionReportMessage Msg, [In] ExecDupEnum ExecPossDup);

	/// <summary>
	/// Message arrives as a BSTR, and Result as a LogonResultEnum code whose values are set
	/// explicitly below.
	/// </summary>
	[TypeIdentifier("46091260-130a-4199-b111-117eb8dfeefc", "OrderConnection.ITaifexConnectionEvents_OnLogonReplyEventHandler")]
	public delegate void ITaifexConnectionEvents_OnLogonReplyEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string Message, [In] LogonResultEnum Result, [In] int ConnectionID);

	/// <summary>
	/// Members take 0 to 4 in order, from ctSendOrder at 0 to ctRecvConfirmOnly at 4.
	/// </summary>
	[Guid("71CC23D1-3346-40F1-BCD4-16D669AEBE97")]
	[TypeIdentifier("46091260-130a-4199-b111-117eb8dfeefc", "OrderConnection.ConnectionTypeEnum")]
	public enum ConnectionTypeEnum
	{
		ctSendOrder,
		ctRecvExecution,
		ctBoth,
		ctRecvFillOnly,
		ctRecvConfirmOnly
	}

	[Guid("5F6B25FF-6BAC-421A-A380-48666C773D1D")]
	[TypeIdentifier("46091260-130a-4199-b111-117eb8dfeefc", "OrderConnection.ExecDupEnum")]
	public enum ExecDupEnum
	{
		edNewExecution,
		edPossibleDuplicate,
		edSpeedyGenerate
	}

	[Guid("EBD97219-9C36-4268-B2D7-BC3281BF1E73")]
	[TypeIdentifier("46091260-130a-4199-b111-117eb8dfeefc", "OrderConnection.LogonResultEnum")]
	public enum LogonResultEnum
	{
		/// <summary>
		/// The values are explicit: lrOK is 1, lrFailed 0 and ltAlreadyLogon -1. A check such as
		/// Result != 0 therefore counts ltAlreadyLogon together with lrOK.
		/// </summary>
		lrOK = 1,
		lrFailed = 0,
		ltAlreadyLogon = -1
	}

	[Guid("456C96BD-F7BC-4D5E-8A88-5F6748C5596D")]
	[TypeIdentifier("46091260-130a-4199-b111-117eb8dfeefc", "OrderConnection.MessageLanguageEnum")]
	public enum MessageLanguageEnum
	{
		mlEnglish,
		mlChinese
	}
}
namespace OrderMessage
{
	/// <summary>
	/// Members run from 0 to 13 in declaration order. They match OrderStatusEnum by number only up
	/// to 11 (Rejected): etOrderStatus is 12 here, while 12 there is osQuoteRequestAccept. Casting
	/// one enum to the other is wrong from 12 on.
	/// </summary>
	[Guid("74AEED34-EC93-41A2-A0C3-EA9A78F7FFCA")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.ExecTypeEnum")]
	public enum ExecTypeEnum
	{
		etNone,
		etPendingNew,
		etNew,
		etPendingReplace,
		etReplaced,
		etPendingCancel,
		etCanceled,
		etPartiallyFilled,
		etFilled,
		etQuoteAccept,
		etExpired,
		etRejected,
		etOrderStatus,
		etQuoteRequestAccept
	}

	[Guid("118031D4-0F11-44A7-B0A8-90158332ED69")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.MarketEnum")]
	public enum MarketEnum
	{
		/// <summary>
		/// Members run from mFutures at 0 to mCNOptions at 7.
		/// </summary>
		mFutures,
		mOptions,
		mTSE,
		mOTC,
		mPATSFutures,
		mPATSOptions,
		mCNFutures,
		mCNOptions
	}

	[Guid("3097E59C-2BF9-48A1-968B-36D821DAE219")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.MessageTypeEnum")]
	public enum MessageTypeEnum
	{
		mtNone,
		mtNew,
		mtCancel,
		mtReplace,
		mtQuote,
		mtQuoteCancel,
		mtQuoteRequest,
		mtExecutionReport
	}

	[Guid("D48C711D-41BC-4008-8F59-B2BA9C266124")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.OrderStatusEnum")]
	public enum OrderStatusEnum
	{
		osNone,
		osPendingNew,
		osNew,
		osPendingReplace,
		osReplaced,
		osPendingCancel,
		osCanceled,
		osPartiallyFilled,
		osFilled,
		osQuoteAccept,
		osExpired,
		osRejected,
		osQuoteRequestAccept
	}

	[Guid("E56FDD04-7CB6-44CB-940A-FFEC1A619382")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.OrderTypeEnum")]
	public enum OrderTypeEnum
	{
		/// <summary>
		/// The values are explicit, and otMarketWithProtection is declared last with 3. Source
		/// order is therefore not numeric order: 0, 1, 2, 4, 5, 3.
		/// </summary>
		otNone = 0,
		otMarket = 1,
		otLimit = 2,
		otStop = 4,
		otStopLimit = 5,
		otMarketWithProtection = 3
	}

	[Guid("66D645AF-823A-4A88-9D46-A410F7DAFC6C")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.PositionEffectEnum")]
	public enum PositionEffectEnum
	{
		peOpen,
		peClose,
		peRolled,
		peDayTradeOpen,
		peAuto
	}

	[Guid("B66CD9F6-D845-40C7-93A6-B629E85493B7")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.SideEnum")]
	public enum SideEnum
	{
		sNone,
		sBuy,
		sSell
	}

	/// <summary>
	/// This enum is numbered 0 to 6 independently of ExecTypeEnum. For example, tetFilled is 3 here
	/// while etFilled is 8.
	/// </summary>
	[Guid("6938D6C5-42CC-4CA3-AADA-9D8E484DA927")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.TMPExecTypeEnum")]
	public enum TMPExecTypeEnum
	{
		tetNew,
		tetCanceled,
		tetReplaced,
		tetFilled,
		tetPxReplaced,
		tetOrderStatus,
		tetNewAndFilled
	}

	[Guid("5837EC46-8580-4FD0-A64F-2A108C19CBF2")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.TimeInForceEnum")]
	public enum TimeInForceEnum
	{
		/// <summary>
		/// tifNone to tifFOK take 0 to 3, and tifTFXQ jumps to 8, leaving 4 to 7 unused.
		/// </summary>
		tifNone,
		tifROD,
		tifIOC,
		tifFOK,
		tifTFXQ = 8
	}

	[Guid("FEA4082A-D956-4CA6-A935-3C7808C0E387")]
	[TypeIdentifier("4c3acc93-9ec6-44e5-bfc2-883eed3a05da", "OrderMessage.TradingSessionIDEnum")]
	public enum TradingSessionIDEnum
	{
		/// <summary>
		/// Members run from tsNormal at 0 to tsTenderEx at 6.
		/// </summary>
		tsNormal,
		tsOddLot,
		tsOffHour,
		tsAuction,
		tsLend,
		tsTender,
		tsTenderEx
	}
}
