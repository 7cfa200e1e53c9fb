/*
 * Declares the managed side of a native client library: two structs laid out for marshalling as
 * arrays, and ClntLib, which holds the numeric codes exchanged with the library and its P/Invoke
 * entry points. Outgoing work goes through the connection, registration and report functions, each
 * taking a connection id and most a command id. Results come back through the callback as
 * callback-type codes. Message payloads are classified with YesClntMsgType and then read with a
 * GetFirst call followed by GetNext calls on the same record struct. These values are compared
 * against what the native code sends and returns, so changing any constant changes the protocol.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace BRIVATIX
{
	/// <summary>
	/// Passed only as array elements to the Market register and unregister functions. With no
	/// StructLayout attribute the struct uses sequential layout, so field order and the fixed
	/// 16-character Sym buffer define the native record; reordering fields or changing SizeConst
	/// changes what the native side reads. A Sym longer than 15 characters is cut by the marshaler
	/// to leave room for the terminator.
	/// </summary>
	public struct YesClntSym
	{
		/// <summary>連線編號</summary>
		public int Nat;
		/// <summary>商品代碼</summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string Sym;
		/// <summary>序號</summary>
		public int SeqNo;

		/// <summary>
		/// Sets SeqNo to 0 so every field has a defined value; callers supply only the connection
		/// number and symbol.
		/// </summary>
		public YesClntSym(int nat, string sym)
		{
			Nat = nat;
			Sym = sym;
			SeqNo = 0;
		}
	}

	/// <summary>
	/// Account record passed as an array to YesClntReportRegBrnAcct. The same sequential-layout
	/// rule applies, with Code held in a 5-character and Acct in an 8-character inline buffer, so
	/// at most 4 and 7 characters reach native code.
	/// </summary>
	public struct YesClntBrnAcct
	{
		public int Exch;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
		public string Code;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
		public string Acct;
		public int LastSeqNo;

		/// <summary>
		/// LastSeqNo is stored as given; nothing here checks it against earlier values.
		/// </summary>
		public YesClntBrnAcct(int exch, string code, string acct, int lastseqno)
		{
			Exch = exch;
			Code = code;
			Acct = acct;
			LastSeqNo = lastseqno;
		}


		/// <summary>
		/// Builds a display key by joining the three identifying fields with hyphens: Exch 1, Code
		/// "ABC" and Acct "1234567" give "1-ABC-1234567". A null Code or Acct concatenates as an
		/// empty string, giving for example "1--1234567", and LastSeqNo is not part of the key.
		/// </summary>
		public string AccountCode
		{
			get
			{
				return Exch.ToString() + "-" + Code + "-" + Acct;
			}
		}
	}

	/// <summary>
	/// Every member shown is either const or static extern, so it is used through the class name
	/// and an instance carries no state.
	/// </summary>
	public class ClntLib
	{
		public const byte TagNationTw = 1;
		/// <summary>
		/// The exchange codes start at 0 and go up by one; TagExchangeTwOtc and TagNationTw both
		/// equal 1, so a bare 1 is only meaningful together with the field it came from.
		/// </summary>
		public const byte TagExchangeTwTse = 0;
		public const byte TagExchangeTwOtc = 1;
		public const byte TagExchangeTwFex = 2;
		public const byte TagExchangeTwOpt = 3;
		public const byte TagExchangeTwSimex = 4;//星群號
		public const byte TagExchangeTwTimes = 5;//麥遠
		/// <summary>
		/// Price-unit codes are 1 and then 10 through 18; no code between 2 and 9 is defined here.
		/// </summary>
		public const byte TagPriceUnitN01 = 1;
		public const byte TagPriceUnitN10 = 10;
		public const byte TagPriceUnitN11 = 11;
		public const byte TagPriceUnitN12 = 12;
		public const byte TagPriceUnitN13 = 13;
		public const byte TagPriceUnitN14 = 14;
		public const byte TagPriceUnitN15 = 15;
		public const byte TagPriceUnitN16 = 16;
		public const byte TagPriceUnitN17 = 17;
		public const byte TagPriceUnitN18 = 18;

		/// <summary>
		/// Several byte groups reuse the same values: TagSideBuy, TagOrderTypeMarket,
		/// TagOrderKindMrgnRet and TagUpdtFlagNew are all 49. A value can therefore only be read
		/// against its own group, and constants from different groups cannot share one switch.
		/// </summary>
		public const byte TagSideBuy = 49;    // 買
		public const byte TagSideSell = 50;    // 賣
		public const byte TagTmInForceDay = 48;    // 限當日有效
		public const byte TagTmInForceIOC = 51;    // 立即成交否則取消(IOC)
		public const byte TagTmInForceFOK = 52;    // 全部成交否則取消(FOK)
		public const byte TagTmInForceQUO = 57;    // 報價委託

        /// <summary>
        /// 市價
        /// </summary>
		public const byte TagOrderTypeMarket = 49;
        /// <summary>
        /// 限價
        /// </summary>
        public const byte TagOrderTypeLimit = 50;
        /// <summary>
        ///  stop
        /// </summary>
        public const byte TagOrderTypeStop = 51;
        /// <summary>
        /// StopLimit
        /// </summary>
        public const byte TagOrderTypeStopLimit = 52;

        /// <summary>
        /// 現貨
        /// </summary>
        public const byte TagOrderKindCash = 48;
		/// <summary>
		/// Within the order-kind group every value is distinct, but the list is not in numeric
		/// order: 65, 66 and 72 appear after 74, and 53, 54 and 57 to 64 are not assigned.
		/// </summary>
		public const byte TagOrderKindMrgnRet = 49;    // 普通融資
		public const byte TagOrderKindShrtRet = 50;    // 普通融券
		public const byte TagOrderKindMargin = 51;    // 資券互抵
		public const byte TagOrderKindShort = 52;    // 借券賣出
		public const byte TagOrderKindMrgnBal = 55;    // 融資平倉
		public const byte TagOrderKindShrtBal = 56;    // 融券平倉
		public const byte TagOrderKindCorrect = 67;    // 更正普通單
		public const byte TagOrderKindFixedQty = 68;    // 固定股數
		public const byte TagOrderKindLimitQty = 69;    // 限定股數
		public const byte TagOrderKindAcquire = 70;    // 取得處分
		public const byte TagOrderKindOdd = 71;    // 盤後零股
		public const byte TagOrderKindDepo = 73;    // 存託憑證
		public const byte TagOrderKindNonDepo = 74;    // 非存託憑證
		public const byte TagOrderKindNew = 65;    // 新倉
		public const byte TagOrderKindEven = 66;    // 平倉
		public const byte TagOrderKindBalance = 72;    // 餘額沖銷
		public const byte TagOrderKindQuote = 75;    // 報價單
		public const byte TagOrderKindProxyEven = 76;    // 代輔助平倉
		public const byte TagOrderKindAuto = 77;    // 自動新平倉

		/// <summary>
		/// Order trade kinds use 65 to 69 and trade-ledger kinds use 97 and 99 to 107, so these two
		/// sets never collide, though 65 to 69 coincide with order-kind codes.
		/// </summary>
		public const byte TagTradeKindOrdStkNorm = 65;    // 上市櫃一般委託單
		public const byte TagTradeKindOrdStkFPrc = 66;    // 上市固定((競價)委託單
		public const byte TagTradeKindOrdStkOdd = 67;    // 上市櫃零股
		public const byte TagTradeKindOrdFut = 68;    // 期貨
		public const byte TagTradeKindOrdOpt = 69;    // 選擇權

		public const byte TagTradeKindTrdStkNorm = 97;    // 上市櫃一般成交台帳(包含盤前及全天)
		public const byte TagTradeKindTrdStkOdd = 99;    // 上市櫃零股
		public const byte TagTradeKindTrdFut = 100;    // 期貨
		public const byte TagTradeKindTrdOptSLeg = 101;    // 選擇權, 個股兩腳
		public const byte TagTradeKindTrdOptMLeg = 102;    // 選擇權, 多商品組合
		public const byte TagTradeKindTrdStkMass = 103;    // 上市櫃大量台帳
		public const byte TagTradeKindTrdEmrNorm = 104;    // 興櫃
		public const byte TagTradeKindTrdEmrOdd = 105;    // 興櫃零股
		public const byte TagTradeKindTrdFutSLeg = 106;    // 期貨, 商品代碼等於近月商品代碼 +
		public const byte TagTradeKindTrdFutMLeg = 107;    // 期貨, 多商品組合

		/// <summary>
		/// Update flags 49 to 55 hold three request kinds, their three rejection counterparts at
		/// plus 3, and the price amendment at 55; for example, TagUpdtFlagRepl 50 pairs with
		/// TagUpdtFlagReplRej 53.
		/// </summary>
		public const byte TagUpdtFlagNew = 49;    // 新單
		public const byte TagUpdtFlagRepl = 50;    // 改量
		public const byte TagUpdtFlagCan = 51;    // 刪單
		public const byte TagUpdtFlagNewRej = 52;    // 新單不成功
		public const byte TagUpdtFlagReplRej = 53;    // 改量不成功
		public const byte TagUpdtFlagCanRej = 54;    // 刪單不成功
		public const byte TagUpdtFlagAmendPrc = 55;    // 改價/價量

		//YesClntCbFunc回呼函式的回呼種類
		public const Int32 CbTypeRun = 1;         //	YesClntRun執行緒開始執行。
		public const Int32 CbTypeQuitBegin = 2;   //	YesClntQuit開始執行。
		public const Int32 CbTypeCmdDone = 3;
		/// <summary>
		/// Callback types fall in bands: 1 to 3 for library-wide events, 11 to 16 for
		/// per-connection state, and 20 for an incoming message.
		/// </summary>
		public const Int32 CbTypeConnBegin = 11;  //	connId代表的連線開始連結。
		public const Int32 CbTypeConned = 12;     //	connId代表的連線已連結。
		public const Int32 CbTypeLogin = 13;      //	connId代表的連線已登入Server成功。
		public const Int32 CbTypeDiscBegin = 14;  //	connId代表的連線開始斷線。
		public const Int32 CbTypeDisced = 15;     //	connId代表的連線已斷線。
		public const Int32 CbTypeNoHbeat = 16;    //	connId代表的連線一段時間沒收到HBeat。
		public const Int32 CbTypeMessage = 20;    //	收到訊息，可利用YesClntMsgType函式來以得知訊息的種類。
		//YesClntMsgType函式所回報的訊息代碼
		public const Int32 MsgTypeStatus = 100;   //	訊息為YesClntConn傳回的訊息。
		/// <summary>
		/// Plain data message types occupy 100 to 104, while the report types form a separate band
		/// at 300 to 303.
		/// </summary>
		public const Int32 MsgTypeHBeat = 101;    //	訊息是HBeat握手。
		public const Int32 MsgTypeL1Info = 102;   //	訊息是Msg_L1_Info。
		public const Int32 MsgTypeTSTick = 103;   //	訊息是Msg_TS_Tick。
		public const Int32 MsgTypeBestQt = 104;   //	訊息是Msg_Best_Qt。
		public const Int32 MsgTypeClrReport = 300;  //  Msg_Clr_Report
		public const Int32 MsgTypeOrdReport = 301;  //  Msg_Ord_Report
		public const Int32 MsgTypeTrdReport = 302;  //  Msg_Trd_Report
		public const Int32 MsgTypeAnnReport = 303;  //  Msg_Ann_Report

		/// <summary>
		/// Registration replies add 1000 to the data type they cover, so L1Info 102 becomes 1102
		/// and BestQt 104 becomes 1104. Unregister replies add 2000, forced re-registration on this
		/// connection adds 5000, and on another connection 6000. BestQt is listed before TSTick, so
		/// the numbers, not the line order, carry the mapping.
		/// </summary>
		public const Int32 MsgTypeRegL1Info = 1102;	//	訊息為L1Info之訂閱所傳回的訊息。YesClntMarketRegSymL1函式傳回
		public const Int32 MsgTypeRegBestQt = 1104;  //	訊息為Best_Qt之訂閱所傳回的訊息。YesClntMarketRegSymBest函式傳回
		public const Int32 MsgTypeRegTSTick = 1103;  //	訊息為TS_Tick之訂閱所傳回的訊息。YesClntMarketRegSymTS函式傳回
		public const Int32 MsgTypeUnRegL1Info = 2102;//	訊息為L1Info之退訂所傳回的訊息。YesClntMarketUnregSymL1函式傳回
		public const Int32 MsgTypeUnRegBestQt = 2104;//	訊息為Best_Qt之退訂所傳回的訊息。YesClntMarketUnregSymBest函式傳回
		public const Int32 MsgTypeUnRegTSTick = 2103;//	訊息為TS_Tick之退訂所傳回的訊息。YesClntMarketUnregSymTS函式傳回
		public const Int32 MsgTypeChgRegL1Info = 5102; // 強制改登於目前連線的訂閱L1
		public const Int32 MsgTypeChgRegBestQt = 5104; // 強制改登於目前連線的訂閱Best
		public const Int32 MsgTypeChgRegTSTick = 5103; // 強制改登於目前連線的訂閱TSTick
		public const Int32 MsgTypeChgUnRegL1Info = 6102; // 強制改登於相異連線的訂閱L1
		public const Int32 MsgTypeChgUnRegBestQt = 6104; // 強制改登於相異連線的訂閱Best
		public const Int32 MsgTypeChgUnRegTSTick = 6103; // 強制改登於相異連線的訂閱TSTick

		// clsMarket 與 PushServer 使用的名稱
		public const Int32 CbTypeAP2CHeartbeat = CbTypeMessage;
		/// <summary>
		/// These aliases share values with the codes above: CbTypeConnLost is 15,
		/// CbTypeHeartbeatTimeout is 16 and CbTypeAP2CHeartbeat is 20. A switch cannot list an
		/// alias and its original as separate cases, because C# rejects duplicate case labels. The
		/// new codes 17, 18, 19 and 21 skip 20 because it is already CbTypeMessage.
		/// </summary>
		public const Int32 CbTypeConnLost = CbTypeDisced;
		public const Int32 CbTypeHeartbeatTimeout = CbTypeNoHbeat;
		public const Int32 CbTypeLoginFailed = 17;
		public const Int32 CbTypeCmdFail = 18;
		public const Int32 CbTypeCmdSend = 19;
		public const Int32 CbTypeCmdRecv = 21;
		/// <summary>
		/// The YesClntTestMsgType names map one to one onto the message types 101 to 104.
		/// </summary>
		public const Int32 YesClntTestMsgType_Subj = MsgTypeHBeat;
		public const Int32 YesClntTestMsgType_Sym = MsgTypeL1Info;
		public const Int32 YesClntTestMsgType_SymTS = MsgTypeTSTick;
		public const Int32 YesClntTestMsgType_SymBest = MsgTypeBestQt;

		/// <summary>
		/// Command ids passed to the registration functions; CbTypeCmdDone hands the id back, and
		/// PushCallBack receives the same numbers as the registration reply message types.
		/// </summary>
		public const Int32 CmdType_MarketRegSymL1 = MsgTypeRegL1Info;
		public const Int32 CmdType_MarketRegSymBest = MsgTypeRegBestQt;
		public const Int32 CmdType_MarketRegSymTS = MsgTypeRegTSTick;
		public const Int32 CmdType_MarketUnregSymL1 = MsgTypeUnRegL1Info;
		public const Int32 CmdType_MarketUnregSymBest = MsgTypeUnRegBestQt;
		public const Int32 CmdType_MarketUnregSymTS = MsgTypeUnRegTSTick;
		public const Int32 CmdType_MarketRegSymL1Pass = MsgTypeChgRegL1Info;
		public const Int32 CmdType_MarketRegSymBestPass = MsgTypeChgRegBestQt;
		public const Int32 CmdType_MarketRegSymTSPass = MsgTypeChgRegTSTick;
		public const Int32 CmdType_MarketUnregSymL1Pass = MsgTypeChgUnRegL1Info;
		public const Int32 CmdType_MarketUnregSymBestPass = MsgTypeChgUnRegBestQt;
		public const Int32 CmdType_MarketUnregSymTSPass = MsgTypeChgUnRegTSTick;
		/// <summary>
		/// Unlike the market command ids above, the report-registration id is a literal, not an
		/// alias of a message-type constant.
		/// </summary>
		public const Int32 CmdType_ReportRegBrnAcct = 1300;

		/// <summary>
		/// Connection ids chosen by callers and passed as connId to the functions below; reusing an
		/// id for a second connection is reported as YESCLNTErrConnIdExisted.
		/// </summary>
		public const Int32 MarketConnId = 10;    //	控制行情主機連線的常用連線ID。
		public const Int32 MarketConnId2 = 30;   //  控制行情主機連線的次要連線ID.
		public const Int32 MarketConnIdStock = 11;    //	控制行情主機股票連線的常用連線ID。
		public const Int32 MarketConnIdForeign = 12; //  控制行情主機期貨、選擇權連線的常用連線ID。
		public const Int32 MarketAddrForeignBradeRia = 16; //星群的期貨、選擇權連線的常用行情主機。

		public const Int32 ReportConnId = 20;        //	控制交易主機回報連線的常用連線ID。

		//此處定義之錯誤碼會與YESCLNTERRDOC.TXT中的錯誤碼資訊同步更新
		public const Int32 YESCLNTErrWait = 1;           // 等待錯誤結束訊息中
		/// <summary>
		/// Only YESCLNTErrWait is positive; every other code listed is negative, from -1 down to
		/// -27, and 0 is not among them. A negative result from any Int32 function here can
		/// therefore be looked up in this list.
		/// </summary>
		public const Int32 YESCLNTErrInvalidParameter1 = -1; // 參數無效
		public const Int32 YESCLNTErrInvalidParameter2 = -2; // 參數無效
		public const Int32 YESCLNTErrInvalidParameter3 = -3; // 參數無效
		public const Int32 YESCLNTErrInvalidParameter4 = -4; // 參數無效
		public const Int32 YESCLNTErrInvalidParameter5 = -5; // 參數無效
		public const Int32 YESCLNTErrInvalidParameter6 = -6; // 參數無效
		public const Int32 YESCLNTErrInvalidParameter7 = -7; // 參數無效
		public const Int32 YESCLNTErrInvalidParameter8 = -8; // 參數無效
		public const Int32 YESCLNTErrInvalidParameter9 = -9; // 參數無效
		public const Int32 YESCLNTErrInvalidCommand = -10; // 命令無效
		public const Int32 YESCLNTErrConnCntExisted = -11; // 存在指定的連線
		public const Int32 YESCLNTErrConnMemAlloc = -12; // 記憶體不足
		public const Int32 YESCLNTErrConnIdExisted = -13; // 連線ID已被重複指定使用
		public const Int32 YESCLNTErrNoSpaceForConnId = -14; // 已無空位可以指定連線ID
		public const Int32 YESCLNTErrCantFindConnId = -15; // 找不到連線ID
		public const Int32 YESCLNTErrInConnected = -16; // 正處於連線中
		public const Int32 YESCLNTErrInDisconnected = -17; // 正處於斷線中
		public const Int32 YESCLNTErrCantConnSrvr = -18; // 無法連上伺服器
		public const Int32 YESCLNTErrCantFmtYesMsg = -19; // 無法編排商品明細封包
		public const Int32 YESCLNTErrCantSendYesMsg = -20; // 無法送出商品明細封包
		public const Int32 YESCLNTErrSameThread = -21; // 無法在同一個Call-Back函式叫用期間呼叫其他一般函式
		public const Int32 YESCLNTErrCantParseYcpsMsg = -22; // 無法解析商品明細封包
		public const Int32 YESCLNTErrCantOpenLogFile = -23; // 無法開啟日誌檔
		public const Int32 YESCLNTErrCantAllocMemory = -24; // 無法取得記憶體
		public const Int32 YESCLNTErrRegTooMuch = -25; // 登錄商品個數超過限制
		public const Int32 YESCLNTErrUnregTooMuch = -26; // 退訂商品個數超過限制
		public const Int32 YESCLNTErrCmdPending = -27; // Command目前正在執行中


		// 
		// 內部函式
		// 
		[DllImport("ClntDLibR.dll")]
		public static extern void YesClntSetIsVerFromString(Int32 isVerFromString);
		/// <summary>
		/// With SetLastError false, Marshal.GetLastWin32Error holds nothing meaningful after these
		/// calls, so outcomes come only through the returned Int32 codes. CharSet.Ansi marshals
		/// every string argument in the system ANSI code page.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntInit(Int32 connCnt);
		/// <summary>
		/// The callback delegate passed here is handed to native code as a function pointer. The
		/// caller must keep a reference to it, for example in a field, for as long as the library
		/// can call it, or the garbage collector may free it and a later callback will crash. Calls
		/// made into this library from inside that callback are refused with YESCLNTErrSameThread.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntRun(Int32 connId, YesClntCallBackFunc cbFunc);
		/// <summary>
		/// Works like YesClntRun but also passes a user-agent string and a proxy address and port;
		/// the same delegate lifetime rule applies.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern Int32 YesClntRun2(Int32 connId, string userAgent, string proxyIpAddr, Int32 proxyPortNo, YesClntCallBackFunc cbFunc);
        /// <summary>
        /// isSync is an Int32 flag, not a bool, so callers pass a number.
        /// </summary>
        [DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntQuit(Int32 connId, Int32 isSync);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern void YesClntLogReport(Int32 connId);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern void YesClntLogLevel(Int32 connId, Int32 logLevel);
		/// <summary>
		/// The account and password go out as ANSI strings, so characters outside the system code
		/// page can be replaced during marshalling.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntConn(Int32 connId, string addr, Int32 port, Int32 tmout, string acct, string pswd, Int32 hbeatIntv);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntDisc(Int32 connId, Int32 cmdId);
		/// <summary>
		/// The native side receives symCnt and the array as separate arguments, so symCnt must not
		/// exceed symLst.Length. Arrays of these structs contain strings and marshal as In by
		/// default, so any value the native code writes into an element, such as SeqNo, does not
		/// come back to the managed array.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntMarketRegSymL1(Int32 connId, Int32 symCnt, YesClntSym[] symLst, Int32 cmdId);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntMarketUnregSymL1(Int32 connId, Int32 symCnt, YesClntSym[] symLst, Int32 cmdId);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntMarketRegSymBest(Int32 connId, Int32 symCnt, YesClntSym[] symLst, Int32 cmdId);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntMarketUnregSymBest(Int32 connId, Int32 symCnt, YesClntSym[] symLst, Int32 cmdId);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntMarketRegSymTS(Int32 connId, Int32 symCnt, YesClntSym[] symLst, Int32 cmdId);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntMarketUnregSymTS(Int32 connId, Int32 symCnt, YesClntSym[] symLst, Int32 cmdId);
		/// <summary>
		/// Follows the same count-and-array rule as the symbol registrations, using YesClntBrnAcct
		/// records.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntReportRegBrnAcct(Int32 connId, Int32 actCnt, YesClntBrnAcct[] actLst, Int32 cmdId);
		/// <summary>
		/// Takes the raw message pointer delivered with a CbTypeMessage callback and returns one of
		/// the MsgType codes above.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntMsgType(IntPtr msg);
        /// <summary>
        /// Readers come in GetFirst/GetNext pairs. GetFirst takes the message pointer and its
        /// length and fills the ref struct. GetNext takes only the struct, so it continues from
        /// where the matching GetFirst on the same message left off and cannot stand on its own.
        /// </summary>
        [DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntSymL1GetFirst(IntPtr msg, Int32 msgLen, ref YesClntSymL1 symL1);
        [DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern Int32 YesClntSymL1GetNext(ref YesClntSymL1 symL1);
		/// <summary>
		/// The V2 L1 readers fill the same YesClntSymL1 struct as the plain ones, so switching
		/// between them does not change the managed record type.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern Int32 YesClntSymL1V2GetFirst(IntPtr msg, Int32 msgLen, ref YesClntSymL1 pSymL1);
        [DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern Int32 YesClntSymL1V2GetNext(ref YesClntSymL1 pSymL1);
        /// <summary>
        /// Best-quote and time-and-sales readers each use their own struct type and exist only in
        /// one version here.
        /// </summary>
        [DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern Int32 YesClntSymBestV2GetFirst(IntPtr msg, Int32 msgLen, ref tmpYesClntSymBestV2 SymBest);
        [DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern Int32 YesClntSymBestV2GetNext(ref tmpYesClntSymBestV2 SymBest);
        [DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern Int32 YesClntSymTSGetFirst(IntPtr msg, Int32 msgLen, ref tmpYesClntSymTS symTS);
        [DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
        public static extern Int32 YesClntSymTSGetNext(ref tmpYesClntSymTS symTS);
		/// <summary>
		/// Order and trade reports have plain and V2 reader pairs that share one struct each,
		/// YesClntOrd and YesClntTrd; each GetNext pairs with the GetFirst of the same version.
		/// </summary>
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntOrdGetFirst(IntPtr msg, Int32 msgLen, ref YesClntOrd pOrd);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntOrdV2GetFirst(IntPtr msg, Int32 msgLen, ref YesClntOrd pOrd);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntOrdGetNext(ref YesClntOrd pOrd);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntOrdV2GetNext(ref YesClntOrd pOrd);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntTrdGetFirst(IntPtr msg, Int32 msgLen, ref YesClntTrd pTrd);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntTrdV2GetFirst(IntPtr msg, Int32 msgLen, ref YesClntTrd pTrd);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntTrdGetNext(ref YesClntTrd pTrd);
		[DllImport("ClntDLibR.dll", CharSet = CharSet.Ansi, SetLastError = false)]
		public static extern Int32 YesClntTrdV2GetNext(ref YesClntTrd pTrd);
	}
}
