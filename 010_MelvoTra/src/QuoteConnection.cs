/*
 * Declares the marshal-ready records handed to subscribers (order books, matches, totals, day
 * high/low, opening and closing data, underlying index, news, recovery and message records),
 * several enums for API, product, call/put and logon choices, and QuoteConnection. QuoteConnection
 * exposes one C# event per record kind. Each event keeps its handlers in a private multicast
 * delegate field through custom add and remove accessors, and a matching public raise_ method
 * invokes that field with the values it is given. The raise_ methods are public and invoke
 * handlers synchronously, so their callers decide when and on which thread handlers run.
 * QuoteConnection also holds two unmanaged pointers and implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelvoTra {
    #region Struct Definition
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public partial struct DayHighLow {
        /// <summary>
        /// DayHighLow, CloseMarketData and TotalVolume open with the same prefix (exchange, product
        /// and symbol strings, UnderlyingID, an EnumMarket, then CallPut, ExecutePrice and ExpMonth
        /// as strings) and differ only in the numeric fields after it. This struct is partial; any
        /// fields declared in another part of it would have no defined order relative to these
        /// under sequential layout.
        /// </summary>
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public string UnderlyingID;
        public EnumMarket Market;
        public string CallPut;
        public string ExecutePrice;
        public string ExpMonth;
        public UInt32 DayHighPrice;
        public UInt32 DayLowPrice;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct UnderlyingIndex {
        /// <summary>
        /// Identified by Market, ProductType and UnderlyingID only, with no exchange or symbol
        /// strings; UnderlyingMatchTime is a UInt32 here, while QuoteMarketData carries its
        /// MatchTime as a string.
        /// </summary>
        public EnumMarket Market;
        public EnumUnderlyingType ProductType;
        public string UnderlyingID;
        public UInt32 UnderlyingCurPrice;
        public UInt32 UnderlyingYPrice;
        /// <summary>
        /// The only 16-bit field in this record; under sequential layout its size and position
        /// affect the padding of the UInt32 fields that follow.
        /// </summary>
        public Int16 UnderlyingPriceFlag;
        public UInt32 UnderlyingVolume;
        public UInt32 UnderlyingMatchTime;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SumOfOrder {
        /// <summary>
        /// With CharSet.Ansi each char field marshals as one byte rather than a two-byte UTF-16
        /// unit, so Type, Side and StateF each occupy a single byte in the marshalled layout.
        /// </summary>
        public char Type;
        public char Side;
        /// <summary>
        /// Counts and prices in this record are UInt32 and cannot hold negative values.
        /// </summary>
        public UInt32 NumberOfOrders;
        public UInt32 OrderQty;
        public UInt32 DeclarePrice;
        public UInt32 LowLimitPrice;
        public UInt32 HighLimitPrice;
        public UInt32 LastClosePrice;
        public UInt32 SumQtyOfOrders;
        public char StateF;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CloseMarketData {
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public string UnderlyingID;
        public EnumMarket Market;
        public string CallPut;
        public string ExecutePrice;
        public string ExpMonth;
        /// <summary>
        /// The only field after the shared prefix; a closing value is a single unsigned price with
        /// no time field alongside it.
        /// </summary>
        public UInt32 CommodityClosingPrice;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public partial struct OpenInfo {
        /// <summary>
        /// Field order differs from the other records: an EnumMarket named ProductType comes first
        /// and the option fields follow MatchPrice. With sequential layout this order is the
        /// marshalled order, so aligning it with the other records would change the layout.
        /// </summary>
        public EnumMarket ProductType;
        public string UnderlyingID;
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public UInt32 MatchPrice;
        public string ExpMonth;
        public string ExecutePrice;
        public string CallPut;
        public UInt32 YClosePrice;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TotalVolume {
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public string UnderlyingID;
        public EnumMarket Market;
        public string CallPut;
        public string ExecutePrice;
        public string ExpMonth;
        /// <summary>
        /// Volume, MatchTime and Amount are all UInt32; as in UnderlyingIndex, the match time here
        /// is numeric, unlike the string MatchTime in QuoteMarketData.
        /// </summary>
        public UInt32 Volume;
        public UInt32 MatchTime;
        public UInt32 Amount;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct QuoteMarketData {
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public ushort MarketType;
        /// <summary>
        /// Five depth levels are interleaved per level (OfferPrice1, OfferQty1, BidPrice1, BidQty1,
        /// then level 2 and so on), whereas OrderBook groups all offer prices, then offer
        /// quantities, then bid prices, then bid quantities. Prices are UInt32 and quantities
        /// signed int.
        /// </summary>
        public UInt32 OfferPrice1;
        public int OfferQty1;
        public UInt32 BidPrice1;
        public int BidQty1;
        public UInt32 OfferPrice2;
        public int OfferQty2;
        public UInt32 BidPrice2;
        public int BidQty2;
        public UInt32 OfferPrice3;
        public int OfferQty3;
        public UInt32 BidPrice3;
        public int BidQty3;
        public UInt32 OfferPrice4;
        public int OfferQty4;
        public UInt32 BidPrice4;
        public int BidQty4;
        public UInt32 OfferPrice5;
        public int OfferQty5;
        public UInt32 BidPrice5;
        public int BidQty5;
        /// <summary>
        /// After the fifth level come the match fields and the daily reference prices; TotalQty is
        /// a signed int while the prices around it are unsigned.
        /// </summary>
        public UInt32 MatchPrice;
        public int MatchQty;
        public string MatchTime;
        public UInt32 YesPrice;
        public UInt32 HighPrice;
        public UInt32 LowPrice;
        public UInt32 OpenPrice;
        public UInt32 PreClose;
        public UInt32 AvgPrice;
        public int TotalQty;
        public UInt32 MortageRatio;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public partial struct Match {
        /// <summary>
        /// MatchQTY is UInt32 here while MatchQty in QuoteMarketData is a signed int; RealTime,
        /// OverTime and KindMark are all strings.
        /// </summary>
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public UInt32 MatchPrice;
        public UInt32 MatchQTY;
        public string RealTime;
        public string OverTime;
        public string KindMark;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct News {
        /// <summary>
        /// Every field except the two integer keys is a string, NewsTime included, so no time
        /// parsing happens in this record.
        /// </summary>
        public string NewsTime;
        public string NewsSource;
        public string NewsKind;
        public string NewsTitle;
        public string NewsContent;
        public int NewsKey;
        public int NewsRefKey;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ErrorMsg {
        /// <summary>
        /// ErrorMsg and SystemMsg have the same shape: a time string followed by a text string.
        /// </summary>
        public string Time;
        public string Msg;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SystemMsg {
        public string SysTime;
        public string SysString;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public partial struct RecoverMessage {
        /// <summary>
        /// Repeats every field of QuoteMarketData in the same order and appends RecordBufferPtr, so
        /// the two records share their marshalled layout up to and including MortageRatio.
        /// </summary>
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public ushort MarketType;
        public UInt32 OfferPrice1;
        public int OfferQty1;
        public UInt32 BidPrice1;
        public int BidQty1;
        public UInt32 OfferPrice2;
        public int OfferQty2;
        public UInt32 BidPrice2;
        public int BidQty2;
        public UInt32 OfferPrice3;
        public int OfferQty3;
        public UInt32 BidPrice3;
        public int BidQty3;
        public UInt32 OfferPrice4;
        public int OfferQty4;
        public UInt32 BidPrice4;
        public int BidQty4;
        public UInt32 OfferPrice5;
        public int OfferQty5;
        public UInt32 BidPrice5;
        public int BidQty5;
        public UInt32 MatchPrice;
        public int MatchQty;
        public string MatchTime;
        public UInt32 YesPrice;
        public UInt32 HighPrice;
        public UInt32 LowPrice;
        public UInt32 OpenPrice;
        public UInt32 PreClose;
        public UInt32 AvgPrice;
        public int TotalQty;
        public UInt32 MortageRatio;
        /// <summary>
        /// Declared as a string, so under CharSet.Ansi it marshals as an ANSI string, not as a raw
        /// pointer value.
        /// </summary>
        public string RecordBufferPtr;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public partial struct OrderBook {
        /// <summary>
        /// Code reading the call/put field must use CALLPUT here; the other records spell it
        /// CallPut.
        /// </summary>
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public string UnderlyingID;
        public EnumMarket Market;
        public string CALLPUT;
        public string ExecutePrice;   //履約價
        public string ExpMonth;  //到期月份
        /// <summary>
        /// Offer side first: prices 1 to 5, then their quantities 1 to 5; the bid side follows in
        /// the same pattern. Level n of a side pairs PriceN with QtyN, for example OfferPrice2 with
        /// OfferQty2.
        /// </summary>
        public UInt32 OfferPrice1;
        public UInt32 OfferPrice2;
        public UInt32 OfferPrice3;
        public UInt32 OfferPrice4;
        public UInt32 OfferPrice5;
        public Int32 OfferQty1;
        public Int32 OfferQty2;
        public Int32 OfferQty3;
        public Int32 OfferQty4;
        public Int32 OfferQty5;
        public UInt32 BidPrice1;
        public UInt32 BidPrice2;
        public UInt32 BidPrice3;
        public UInt32 BidPrice4;
        public UInt32 BidPrice5;
        public Int32 BidQty1;
        public Int32 BidQty2;
        public Int32 BidQty3;
        public Int32 BidQty4;
        public Int32 BidQty5;
    }
    #endregion 
    #region Enum Definition
    /// <summary>
    /// No explicit values, so members number from 0 in declaration order: aeBradeRia is 0 and
    /// aeKStrd is 3. Reordering members changes their numeric values.
    /// </summary>
    public enum EnumAPI {
        aeBradeRia,
        aeCTP,
        aeFemas,
        aeKStrd
    };
    /// <summary>
    /// ptFutures is 0, ptOptions 1 and ptAll 2.
    /// </summary>
    public enum EnumProductType {
        ptFutures,
        ptOptions,
        ptAll
    };
    /// <summary>
    /// Call is 0, Put 1 and None 2. CALL, PUT and NULL are aliases with the same values, so
    /// EnumCallPut.CALL == EnumCallPut.Call is true, and ToString on 0 may return either name.
    /// </summary>
    public enum EnumCallPut {
        Call,
        Put,
        None,
        CALL = Call,
        PUT = Put,
        NULL = None
    };
    /// <summary>
    /// Numbering starts at 1, so ltAccountLogon is 2, ltInternalUser 3 and MESSAGE 4;
    /// default(EnumLogonType) is 0, which matches no named member.
    /// </summary>
    public enum EnumLogonType {
        ltIDLogon = 1, //使用身分證號登入時呼叫 LogonID
        ltAccountLogon,  //使用帳號、密碼登入時呼叫 LogonAccount
        ltInternalUser,  //內部使用者登入時呼叫 LogonInternalUser
        MESSAGE  //行情訊息連線登入
    };
    /// <summary>
    /// lrFailed is 0, the default value, so an unset EnumLogonResult reads as lrFailed;
    /// lrAlreadyLogon is -1, so a check against lrFailed alone does not catch it.
    /// </summary>
    public enum EnumLogonResult {
        lrAlreadyLogon = -1,
        lrFailed = 0,
        lrOk = 1
    };
    #endregion

    #region Event Interface, C#事件自行宣告
    #endregion 

    /// <summary>
    /// 行情連線Class, 連線統一入口
    /// </summary>
    public partial class QuoteConnection : IDisposable {
        /// <summary>
        /// Both pointers start null. As raw unmanaged pointers, what they point at is neither
        /// tracked nor freed by the garbage collector, and declaring them requires compiling with
        /// unsafe code enabled.
        /// </summary>
        private unsafe QuoteConnectionImpl.IMelvoTraApi* FMelvoTraApi = null;
        private unsafe Native.TMelvoTraSpi* FMelvoTraSpi = null;
        //--Delegate初始化
        private IQuoteConnectionEvents_OnConnectedEventHandler Connected_delegate;
        /// <summary>
        /// Each of these fields backs one event below and is read only by that event's raise_
        /// method. A field stays null until a handler is added and returns to null once its last
        /// handler is removed.
        /// </summary>
        private IQuoteConnectionEvents_OnDisconnectedEventHandler Disconnected_delegate;
        private IQuoteConnectionEvents_OnLogonReplyEventHandler LogonReply_delegate;
        private IQuoteConnectionEvents_OnErrorReplyEventHandler ErrorReply_delegate;
        private IQuoteConnectionEvents_OnContractDownloadCompletedEventHandler ContractDownloadCompleted_delegate;
        private IQuoteConnectionEvents_OnReloadEventHandler Reload_delegate;
        private IQuoteConnectionEvents_OnReload2EventHandler Reload2_delegate;
        private IQuoteConnectionEvents_OnReloadCompleteEventHandler ReloadComplete_delegate;
        private IQuoteConnectionEvents_OnNewsEventHandler News_delegate;
        private IQuoteConnectionEvents_OnMatchInfoEventHandler MatchInfo_delegate;
        private IQuoteConnectionEvents_OnTotalMatchEventHandler TotalMatch_delegate;
        private IQuoteConnectionEvents_OnDayHighLowEventHandler DayHighLow_delegate;
        private IQuoteConnectionEvents_OnOpeningInfoEventHandler OpeningInfo_delegate;
        private IQuoteConnectionEvents_OnOrderBookDataEventHandler OrderBookData_delegate;
        private IQuoteConnectionEvents_OnClosingMarketDataEventHandler ClosingMarketData_delegate;
        private IQuoteConnectionEvents_OnUnderlyingIndexEventHandler UnderlyingIndex_delegate;
        private IQuoteConnectionEvents_OnSumOfOrderEventHandler SumOfOrder_delegate;
        private IQuoteConnectionEvents_OnRecoverEventHandler Recover_delegate;
        private IQuoteConnectionEvents_OnSystemMessageEventHandler SystemMessage_delegate;
        private IQuoteConnectionEvents_OnErrorMessageEventHandler ErrorMessage_delegate;
        private IQuoteConnectionEvents_OnRecoverFinishedEventHandler RecoverFinished_delegate;
        private IQuoteConnectionEvents_OnRecoverProductFinishedEventHandler RecoverProductFinished_delegate;
        //--C#事件
        /// <summary>
        /// 連線成功事件
        /// </summary>
        public event IQuoteConnectionEvents_OnConnectedEventHandler OnConnected {
            // Delegate.Combine with a null field returns the new handler itself and otherwise
            // appends it, so handlers run in subscription order. Adding the same handler twice
            // makes it run twice. For example, adding A and then B leaves the field as [A, B].
            add { Connected_delegate = (IQuoteConnectionEvents_OnConnectedEventHandler)System.Delegate.Combine(Connected_delegate, value); }
            // Delegate.Remove drops the last occurrence of value. Removing a handler that is not
            // subscribed leaves the list unchanged, and removing the only handler sets the field
            // back to null. Continuing the example, removing A leaves [B], and then removing B
            // leaves null.
            remove { Connected_delegate = (IQuoteConnectionEvents_OnConnectedEventHandler)System.Delegate.Remove(Connected_delegate, value); }
        }
        /// <summary>
        /// Reads the field once into a local, so a remove on another thread between the null check
        /// and the call cannot make the call hit null. The local still invokes the handlers that
        /// were subscribed when it was read.
        /// </summary>
        public void raise_OnConnected() {
            IQuoteConnectionEvents_OnConnectedEventHandler handler = Connected_delegate;
            if (handler != null) {
                // Handlers run synchronously on the caller's thread in list order. If one throws,
                // the ones after it are skipped and the exception propagates to whoever called
                // this method.
                handler(); //觸發此事件
            }
        }
        /// <summary>
        /// 斷線事件
        /// </summary>
        public event IQuoteConnectionEvents_OnDisconnectedEventHandler OnDisconnected {
            // Same Combine/Remove accessor pair as OnConnected; every event below follows it, with
            // only the delegate type and backing field changing.
            add { Disconnected_delegate = (IQuoteConnectionEvents_OnDisconnectedEventHandler)System.Delegate.Combine(Disconnected_delegate, value); }
            remove { Disconnected_delegate = (IQuoteConnectionEvents_OnDisconnectedEventHandler)System.Delegate.Remove(Disconnected_delegate, value); }
        }
        /// <summary>
        /// Same copy-then-check invocation as raise_OnConnected; every raise_ method below uses it.
        /// </summary>
        public void raise_OnDisconnected() {
            IQuoteConnectionEvents_OnDisconnectedEventHandler handler = Disconnected_delegate;
            if (handler != null) {
                handler(); //觸發此事件
            }
        }
        /// <summary>
        /// 商品報價檔下載完成, 訂閱行情請於此事件后
        /// </summary>
        public event IQuoteConnectionEvents_OnContractDownloadCompletedEventHandler OnContractDownloadCompleted {
            add { ContractDownloadCompleted_delegate = (IQuoteConnectionEvents_OnContractDownloadCompletedEventHandler)System.Delegate.Combine(ContractDownloadCompleted_delegate, value); }
            remove { ContractDownloadCompleted_delegate = (IQuoteConnectionEvents_OnContractDownloadCompletedEventHandler)System.Delegate.Remove(ContractDownloadCompleted_delegate, value); }
        }
        /// <summary>
        /// Both integers are forwarded unchanged; no range or sign check happens here, so zero or
        /// negative values reach handlers as given.
        /// </summary>
        public void raise_OnContractDownloadCompleted(int ExchangeCount, int UseMS) {
            IQuoteConnectionEvents_OnContractDownloadCompletedEventHandler handler = ContractDownloadCompleted_delegate;
            if (handler != null) {
                handler(ExchangeCount, UseMS);//觸發此事件
            }
        }
        /// <summary>
        /// 每交易所中, 訂閱的商品行情, 資料重整重推送, 一訂閱中且商品報價檔重新下載商品會觸發 -> OnReload 事件
        /// </summary>
        public event IQuoteConnectionEvents_OnReloadEventHandler OnReload {
            add { Reload_delegate = (IQuoteConnectionEvents_OnReloadEventHandler)System.Delegate.Combine(Reload_delegate, value); }
            remove { Reload_delegate = (IQuoteConnectionEvents_OnReloadEventHandler)System.Delegate.Remove(Reload_delegate, value); }
        }
        /// <summary>
        /// Strings are forwarded as given, including null, so handlers see exactly what the caller
        /// passed.
        /// </summary>
        public void raise_OnReload(string Exchange, string ProductID) {
            IQuoteConnectionEvents_OnReloadEventHandler handler = Reload_delegate;
            if (handler != null) {
                handler(Exchange, ProductID);//觸發此事件
            }
        }
        /// <summary>
        /// 重整指定交易所且指定的商品行情, 訂閱中且商品報價檔重新下載商品 -> OnReload2 事件
        /// </summary>
        public event IQuoteConnectionEvents_OnReload2EventHandler OnReload2 {
            add { Reload2_delegate = (IQuoteConnectionEvents_OnReload2EventHandler)System.Delegate.Combine(Reload2_delegate, value); }
            remove { Reload2_delegate = (IQuoteConnectionEvents_OnReload2EventHandler)System.Delegate.Remove(Reload2_delegate, value); }
        }
        /// <summary>
        /// ProductIDs is a reference to the caller's list, not a copy. A handler that adds or
        /// removes items changes the list seen by the caller and by every later handler in the
        /// chain.
        /// </summary>
        public void raise_OnReload2(string Exchange, List<string> ProductIDs, string ReloadID) {
            IQuoteConnectionEvents_OnReload2EventHandler handler = Reload2_delegate;
            if (handler != null) {
                handler(Exchange, ProductIDs, ReloadID);
            }
        }
        /// <summary>
        /// 指定交易所重整行情完成
        /// </summary>
        public event IQuoteConnectionEvents_OnReloadCompleteEventHandler OnReloadComplete {
            add { ReloadComplete_delegate = (IQuoteConnectionEvents_OnReloadCompleteEventHandler)System.Delegate.Combine(ReloadComplete_delegate, value); }
            remove { ReloadComplete_delegate = (IQuoteConnectionEvents_OnReloadCompleteEventHandler)System.Delegate.Remove(ReloadComplete_delegate, value); }
        }
        /// <summary>
        /// Symbols is shared with handlers the same way ProductIDs is in raise_OnReload2.
        /// </summary>
        public void raise_OnReloadComplete(string Exchange, List<string> Symbols) {
            IQuoteConnectionEvents_OnReloadCompleteEventHandler handler = ReloadComplete_delegate;
            if (handler != null) {
                handler(Exchange, Symbols);//觸發此事件
            }
        }
        /// <summary>
        /// 重大訊息
        /// </summary>
        public event IQuoteConnectionEvents_OnNewsEventHandler OnNews {
            add { News_delegate = (IQuoteConnectionEvents_OnNewsEventHandler)System.Delegate.Combine(News_delegate, value); }
            remove { News_delegate = (IQuoteConnectionEvents_OnNewsEventHandler)System.Delegate.Remove(News_delegate, value); }
        }
        /// <summary>
        /// Record structs are passed by value, so a handler that assigns to fields of its parameter
        /// does not change the caller's struct. The string fields inside still refer to the same
        /// string objects, which are immutable.
        /// </summary>
        public void raise_OnNews(News stNews) {
            IQuoteConnectionEvents_OnNewsEventHandler handler = News_delegate;
            if (handler != null) {
                handler(stNews);
            }
        }
        /// <summary>
        /// 即時成交明細
        /// </summary>
        public event IQuoteConnectionEvents_OnMatchInfoEventHandler OnMatchInfo {
            add { MatchInfo_delegate = (IQuoteConnectionEvents_OnMatchInfoEventHandler)System.Delegate.Combine(MatchInfo_delegate, value); }
            remove { MatchInfo_delegate = (IQuoteConnectionEvents_OnMatchInfoEventHandler)System.Delegate.Remove(MatchInfo_delegate, value); }
        }
        public void raise_OnMatchInfo(Match stMatch) {
            IQuoteConnectionEvents_OnMatchInfoEventHandler handler = MatchInfo_delegate;
            if (handler != null) {
                handler(stMatch); //觸發此事件
            }
        }
        /// <summary>
        /// 成交統計, 累積總量
        /// </summary>
        public event IQuoteConnectionEvents_OnTotalMatchEventHandler OnTotalMatch {
            add { TotalMatch_delegate = (IQuoteConnectionEvents_OnTotalMatchEventHandler)System.Delegate.Combine(TotalMatch_delegate, value); }
            remove { TotalMatch_delegate = (IQuoteConnectionEvents_OnTotalMatchEventHandler)System.Delegate.Remove(TotalMatch_delegate, value); }
        }
        /// <summary>
        /// TotalVolume reaches handlers as a value copy with Volume, MatchTime and Amount as the
        /// caller set them.
        /// </summary>
        public void raise_OnTotalMatch(TotalVolume stTotalVolume) {
            IQuoteConnectionEvents_OnTotalMatchEventHandler handler = TotalMatch_delegate;
            if (handler != null) {
                handler(stTotalVolume);//觸發此事件
            }
        }
        /// <summary>
        /// 當日最高最低價資訊
        /// </summary>
        public event IQuoteConnectionEvents_OnDayHighLowEventHandler OnDayHighLow {
            add { DayHighLow_delegate = (IQuoteConnectionEvents_OnDayHighLowEventHandler)System.Delegate.Combine(DayHighLow_delegate, value); }
            remove { DayHighLow_delegate = (IQuoteConnectionEvents_OnDayHighLowEventHandler)System.Delegate.Remove(DayHighLow_delegate, value); }
        }
        public void raise_OnDayHighLow(DayHighLow stDayHighLow) {
            IQuoteConnectionEvents_OnDayHighLowEventHandler handler = DayHighLow_delegate;
            if (handler != null) {
                handler(stDayHighLow); //觸發此事件
            }
        }
        /// <summary>
        /// 開盤資訊, 前日收盤價
        /// </summary>
        public event IQuoteConnectionEvents_OnOpeningInfoEventHandler OnOpeningInfo {
            add { OpeningInfo_delegate = (IQuoteConnectionEvents_OnOpeningInfoEventHandler)System.Delegate.Combine(OpeningInfo_delegate, value); }
            remove { OpeningInfo_delegate = (IQuoteConnectionEvents_OnOpeningInfoEventHandler)System.Delegate.Remove(OpeningInfo_delegate, value); }
        }
        public void raise_OnOpeningInfo(OpenInfo stOpenInfo) {
            IQuoteConnectionEvents_OnOpeningInfoEventHandler handler = OpeningInfo_delegate;
            if (handler != null) {
                handler(stOpenInfo);
            }
        }
        /// <summary>
        /// 委託簿資訊, 商品5檔BS
        /// </summary>
        public event IQuoteConnectionEvents_OnOrderBookDataEventHandler OnOrderBookData {
            add { OrderBookData_delegate = (IQuoteConnectionEvents_OnOrderBookDataEventHandler)System.Delegate.Combine(OrderBookData_delegate, value); }
            remove { OrderBookData_delegate = (IQuoteConnectionEvents_OnOrderBookDataEventHandler)System.Delegate.Remove(OrderBookData_delegate, value); }
        }
        /// <summary>
        /// Handlers receive the whole OrderBook, all five offer and bid levels, as one value copy;
        /// levels the caller left unset arrive as zero.
        /// </summary>
        public void raise_OnOrderBookData(OrderBook stOrderBook) {
            IQuoteConnectionEvents_OnOrderBookDataEventHandler handler = OrderBookData_delegate;
            if (handler != null) {
                handler(stOrderBook); //觸發此事件
            }
        }
        /// <summary>
        /// 商品收盤資訊
        /// </summary>
        public event IQuoteConnectionEvents_OnClosingMarketDataEventHandler OnClosingMarketData {
            add { ClosingMarketData_delegate = (IQuoteConnectionEvents_OnClosingMarketDataEventHandler)System.Delegate.Combine(ClosingMarketData_delegate, value); }
            remove { ClosingMarketData_delegate = (IQuoteConnectionEvents_OnClosingMarketDataEventHandler)System.Delegate.Remove(ClosingMarketData_delegate, value); }
        }
        public void raise_OnClosingMarketData(CloseMarketData stCloseMarketData) {
            IQuoteConnectionEvents_OnClosingMarketDataEventHandler handler = ClosingMarketData_delegate;
            if (handler != null) {
                handler(stCloseMarketData); //觸發此事件
            }
        }
        /// <summary>
        /// 標的指數
        /// </summary>
        public event IQuoteConnectionEvents_OnUnderlyingIndexEventHandler OnUnderlyingIndex {
            add { UnderlyingIndex_delegate = (IQuoteConnectionEvents_OnUnderlyingIndexEventHandler)System.Delegate.Combine(UnderlyingIndex_delegate, value); }
            remove { UnderlyingIndex_delegate = (IQuoteConnectionEvents_OnUnderlyingIndexEventHandler)System.Delegate.Remove(UnderlyingIndex_delegate, value); }
        }
        /// <summary>
        /// UnderlyingIndex has no Exchange or Symbol field, so handlers identify the instrument
        /// through Market, ProductType and UnderlyingID.
        /// </summary>
        public void raise_OnUnderlyingIndex(UnderlyingIndex stUnderlyingIndex) {
            IQuoteConnectionEvents_OnUnderlyingIndexEventHandler handler = UnderlyingIndex_delegate;
            if (handler != null) {
                handler(stUnderlyingIndex); //觸發此事件
            }
        }
        /// <summary>
        /// 委託簿不成交
        /// </summary>
        public event IQuoteConnectionEvents_OnSumOfOrderEventHandler OnSumOfOrder {
            add { SumOfOrder_delegate = (IQuoteConnectionEvents_OnSumOfOrderEventHandler)System.Delegate.Combine(SumOfOrder_delegate, value); }
            remove { SumOfOrder_delegate = (IQuoteConnectionEvents_OnSumOfOrderEventHandler)System.Delegate.Remove(SumOfOrder_delegate, value); }
        }
        /// <summary>
        /// Type, Side and StateF reach handlers as .NET char values; nothing here converts or
        /// checks them.
        /// </summary>
        public void raise_OnSumOfOrder(SumOfOrder stSumOfOrder) {
            IQuoteConnectionEvents_OnSumOfOrderEventHandler handler = SumOfOrder_delegate;
            if (handler != null) {
                handler(stSumOfOrder);//觸發此事件
            }
        }
        /// <summary>
        /// 檢查遺漏資料, 自訂議題發送
        /// </summary>
        public event IQuoteConnectionEvents_OnRecoverEventHandler OnRecover {
            add { Recover_delegate = (IQuoteConnectionEvents_OnRecoverEventHandler)System.Delegate.Combine(Recover_delegate, value); }
            remove { Recover_delegate = (IQuoteConnectionEvents_OnRecoverEventHandler)System.Delegate.Remove(Recover_delegate, value); }
        }
        /// <summary>
        /// Handlers get the QuoteMarketData-shaped fields plus RecordBufferPtr, which is whatever
        /// string the struct holds.
        /// </summary>
        public void raise_OnRecover(RecoverMessage stRecoverMessage) {
            IQuoteConnectionEvents_OnRecoverEventHandler handler = Recover_delegate;
            if (handler != null) {
                handler(stRecoverMessage);//觸發此事件
            }
        }
        /// <summary>
        /// 系統訊息
        /// </summary>
        public event IQuoteConnectionEvents_OnSystemMessageEventHandler OnSystemMessage {
            add { SystemMessage_delegate = (IQuoteConnectionEvents_OnSystemMessageEventHandler)System.Delegate.Combine(SystemMessage_delegate, value); }
            remove { SystemMessage_delegate = (IQuoteConnectionEvents_OnSystemMessageEventHandler)System.Delegate.Remove(SystemMessage_delegate, value); }
        }
        public void raise_OnSystemMessage(SystemMsg stSystemMessage) {
            IQuoteConnectionEvents_OnSystemMessageEventHandler handler = SystemMessage_delegate;
            if (handler != null) {
                handler(stSystemMessage);//觸發此事件
            }
        }
        /// <summary>
        /// 訂閱回應訊息
        /// </summary>
        public event IQuoteConnectionEvents_OnErrorMessageEventHandler OnErrorMessage {
            add { ErrorMessage_delegate = (IQuoteConnectionEvents_OnErrorMessageEventHandler)System.Delegate.Combine(ErrorMessage_delegate, value); }
            remove { ErrorMessage_delegate = (IQuoteConnectionEvents_OnErrorMessageEventHandler)System.Delegate.Remove(ErrorMessage_delegate, value); }
        }
        /// <summary>
        /// Neither the time string nor the message text is parsed or validated before handlers see
        /// it.
        /// </summary>
        public void raise_OnErrorMessage(ErrorMsg stErrorMessage) {
            IQuoteConnectionEvents_OnErrorMessageEventHandler handler = ErrorMessage_delegate;
            if (handler != null) {
                handler(stErrorMessage); //觸發此事件
            }
        }
        /// <summary>
        /// 交易所行情救援訂閱(啟動/重新啟動)結束, 觸發條件為交易所總訂閱筆數結束
        /// </summary>
        public event IQuoteConnectionEvents_OnRecoverFinishedEventHandler OnRecoverFinished {
            add { RecoverFinished_delegate = (IQuoteConnectionEvents_OnRecoverFinishedEventHandler)System.Delegate.Combine(RecoverFinished_delegate, value); }
            remove { RecoverFinished_delegate = (IQuoteConnectionEvents_OnRecoverFinishedEventHandler)System.Delegate.Remove(RecoverFinished_delegate, value); }
        }
        /// <summary>
        /// Count is a signed int and is passed on without checks, so zero or a negative value
        /// reaches handlers as is.
        /// </summary>
        public void raise_OnRecoverFinished(string ExchangeID, int Count) {
            IQuoteConnectionEvents_OnRecoverFinishedEventHandler handler = RecoverFinished_delegate;
            if (handler != null) {
                handler(ExchangeID, Count);//觸發此事件
            }
        }
        /// <summary>
        /// 交易所下各別商品行情救援訂閱(啟動/重新啟動)結束
        /// </summary>
        public event IQuoteConnectionEvents_OnRecoverProductFinishedEventHandler OnRecoverProductFinished {
            add { RecoverProductFinished_delegate = (IQuoteConnectionEvents_OnRecoverProductFinishedEventHandler)System.Delegate.Combine(RecoverProductFinished_delegate, value); }
            remove { RecoverProductFinished_delegate = (IQuoteConnectionEvents_OnRecoverProductFinishedEventHandler)System.Delegate.Remove(RecoverProductFinished_delegate, value); }
        }
        /// <summary>
        /// Same shape as raise_OnRecoverFinished, with a ProductID between the exchange and the
        /// count.
        /// </summary>
        public void raise_OnRecoverProductFinished(string Exchange, string ProductID, int Count) {
            IQuoteConnectionEvents_OnRecoverProductFinishedEventHandler handler = RecoverProductFinished_delegate;
            if (handler != null) {
                handler(Exchange, ProductID, Count);//觸發此事件
            }
        }
        /// <summary>
        /// 登入回應
        /// </summary>
        public event IQuoteConnectionEvents_OnLogonReplyEventHandler OnLogonReply {
            add { LogonReply_delegate = (IQuoteConnectionEvents_OnLogonReplyEventHandler)System.Delegate.Combine(LogonReply_delegate, value); }
            remove { LogonReply_delegate = (IQuoteConnectionEvents_OnLogonReplyEventHandler)System.Delegate.Remove(LogonReply_delegate, value); }
        }
        /// <summary>
        /// An enum accepts any value of its underlying type through a cast, so a LogonResult
        /// outside -1 to 1 is not rejected here and reaches handlers unchanged.
        /// </summary>
        public void raise_OnLogonReply(string ReplyString, EnumLogonResult LogonResult) {
            IQuoteConnectionEvents_OnLogonReplyEventHandler handler = LogonReply_delegate;
            if (handler != null) {
                handler(ReplyString, LogonResult);
            }
        }
        /// <summary>
        /// 錯誤回應
        /// </summary>
        public event IQuoteConnectionEvents_OnErrorReplyEventHandler OnErrorReply {
            add { ErrorReply_delegate = (IQuoteConnectionEvents_OnErrorReplyEventHandler)System.Delegate.Combine(ErrorReply_delegate, value); }
            remove { ErrorReply_delegate = (IQuoteConnectionEvents_OnErrorReplyEventHandler)System.Delegate.Remove(ErrorReply_delegate, value); }
        }
        /// <summary>
        /// ErrorCode is forwarded as a plain int; this method maps no codes to meanings.
        /// </summary>
        public void raise_OnErrorReply(int ErrorCode, string ErrorString) {
            IQuoteConnectionEvents_OnErrorReplyEventHandler handler = ErrorReply_delegate;
            if (handler != null) {
                handler(ErrorCode, ErrorString); 
            }
        }
        /// <summary>
        /// Calls the Dispose(bool) overload with true, then GC.SuppressFinalize so the runtime does
        /// not run this object's finalizer, if one exists, after explicit disposal. This method
        /// keeps no disposed flag of its own, so each call reaches Dispose(true).
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
