using System.Collections.Generic;


namespace MelvoTra
{
	/// <summary>
	/// Members carry no explicit values, so each value is its declaration position. UnknownMarket
	/// stays last, so a market added before it shifts UnknownMarket's value.
	/// </summary>
	public enum EnumMarket
	{
		/// <summary>
		/// @brief 台灣期貨
		/// </summary>
		TWFutures,
		/// <summary>
		/// @brief 台灣選擇權
		/// </summary>
		TWOptions,
		/// <summary>
		/// @brief 台灣現貨(證券類)
		/// </summary>
		TSE,
		/// <summary>
		/// @brief 台灣櫃買(證券類)
		/// </summary>
		OTC,
		/// <summary>
		/// @brief PATS期貨
		/// </summary>
		PATSFutures,
		/// <summary>
		/// @brief PATS選擇權
		/// </summary>
		PATSOptions,
		/// <summary>
		/// @brief 中國商品期貨
		/// </summary>
		CNFutures,
		/// <summary>
		/// @brief 中國商品選擇權
		/// </summary>
		CNOptions,
		/// <summary>
		/// @brief 標的證券
		/// </summary>
		Underlying,
		/// <summary>
		/// @brief 外匯
		/// </summary>
		FX,
		/// <summary>
		/// @brief PATS期貨 + PATS選擇權
		/// </summary>
		PATSAll,
		/// <summary>
		/// @brief 無效的市場
		/// </summary>
		UnknownMarket

	};

	/// <summary>
	/// Values equal the number of price levels whose changes are delivered, so 0 (meMdNone) means
	/// no level updates, only trades. Code may compare or cast these as counts, so the numbers must
	/// not be renumbered.
	/// </summary>
	public enum EnumMessageEliding
	{
		/// <summary>
		/// @brief 訂閱五檔異動訊息
		/// </summary>
		meMdLevel5 = 5,
		/// <summary>
		/// @brief 訂閱四檔異動訊息
		/// </summary>
		meMdLevel4 = 4,
		/// <summary>
		/// @brief 訂閱三檔異動訊息
		/// </summary>
		meMdLevel3 = 3,
		/// <summary>
		/// @brief 訂閱兩檔異動訊息
		/// </summary>
		meMdLevel2 = 2,
		/// <summary>
		/// @brief 訂閱一檔異動訊息
		/// </summary>
		meMdLevel1 = 1,
		/// <summary>
		/// @brief 訂五檔成交訊息
		/// </summary>
		meMdNone = 0,
		/// <summary>
		/// @brief 不省略訊息(每檔異動皆送)
		/// </summary>
		NO = -1,
	};

	/// <summary>
	/// rtAll is 2 by position, and value 3 is skipped because rtFuturesNear1 is pinned to 4; the
	/// members after it continue 5, 6, 7. A new member placed before rtFuturesNear1 would take 3,
	/// and one placed after it would shift the near-month values.
	/// </summary>
	public enum EnumRecoverType
	{
		/// <summary>
		/// @brief 補期貨所有價格資訊
		/// </summary>
		rtFutures,
		/// <summary>
		/// @brief 補選擇權所有價格資訊
		/// </summary>
		rtOptions,
		/// <summary>
		/// @brief 補所有期貨選擇權資訊
		/// </summary>

		rtAll,
		/// <summary>
		/// @brief 補近期貨 近一個月 所有價格資訊
		/// </summary>
		rtFuturesNear1 = 4,
		/// <summary>
		/// @brief 補近選擇權 近一個月 所有價格資訊
		/// </summary>

		rtOptionsNear1,
		/// <summary>
		/// @brief 補近期貨 近兩個月 所有價格資訊
		/// </summary>
		rtFuturesNear2,
		/// <summary>
		/// @brief 補近選擇權 近兩個月 所有價格資訊
		/// </summary>
		rtOptionsNear2

	};

	/// <summary>
	/// The values are set explicitly and are not in declaration order: Snapshot is 0, so it is the
	/// value of default(EnumSubscribeType) and of any uninitialized field.
	/// </summary>
	public enum EnumSubscribeType
	{
		/// <summary>
		/// @brief 訂閱成交價量
		/// </summary>
		Subscribe = 1,
		/// <summary>
		/// @brief 訂閱成交價量及揭示異動
		/// </summary>
		SnapshotWithUpdate = 2,
		/// <summary>
		/// @brief 訂閱揭示快照
		/// </summary>
		Snapshot = 0,
		/// <summary>
		/// @brief 訂閱揭示快照及成交價量、揭示異動
		/// </summary>
		STANDARD = 3
	};

    /// <summary>
    /// utUndefinedType is 0 and is therefore the default value of the enum.
    /// </summary>
    public enum EnumUnderlyingType
    {
        /// <summary>
        /// @brief 未定義
        /// </summary>
        utUndefinedType,
        /// <summary>
        /// @brief ETF
        /// </summary>
        utETF,
        /// <summary>
        /// @brief 股票
        /// </summary>
        utStock
    };

	/// <summary>
	/// The chart-connection and quote-connection callbacks mirror each other: connect, disconnect,
	/// logon reply, error reply and the Solace connect/disconnect pair.
	/// </summary>
	public delegate void IChartConnectionEvents_OnConnectedEventHandler();
		
	/// <summary>
	/// Day bars arrive as a MinuteKInfoList, the same list type used for minute bars, with the Date
	/// of the request given separately.
	/// </summary>
	public delegate void IChartConnectionEvents_OnDayKBarsEventHandler(string Exchange, string Symbol, string Date, MinuteKInfoList KBars);
		
	public delegate void IChartConnectionEvents_OnDisconnectedEventHandler();
		
	public delegate void IChartConnectionEvents_OnErrorReplyEventHandler(int ErrorCode, string ErrorString);
		
	public delegate void IChartConnectionEvents_OnLastKBarEventHandler(string Exchange, string Symbol, MinuteKInfo KBar);
		
	public delegate void IChartConnectionEvents_OnLastSumOfOrderEventHandler(string Exchange, string Symbol, SumOfOrderData SumOfOrderData);
		
	public delegate void IChartConnectionEvents_OnLastTickEventHandler(string Exchange, string Symbol, TickInfo Tick);
		
	public delegate void IChartConnectionEvents_OnLogonReplyEventHandler(string ReplyString, EnumLogonResult LogonResult);
		
	public delegate void IChartConnectionEvents_OnModifyKBarEventHandler(string Exchange, string Symbol, MinuteKInfo KBar);
		
	public delegate void IChartConnectionEvents_OnModifyTickEventHandler(string Exchange, string Symbol, TickInfo Tick);
		
	public delegate void IChartConnectionEvents_OnRecoverKBarsEventHandler(string Exchange, string Symbol, MinuteKInfoList KBars);
		
	public delegate void IChartConnectionEvents_OnRecoverSumOfOrdersEventHandler(string Exchange, string Symbol, SumOfOrderDataList SumOfOrders);
		
	/// <summary>
	/// The first parameter plays the same role as Exchange in the other chart callbacks; only its
	/// spelling differs.
	/// </summary>
	public delegate void IChartConnectionEvents_OnRecoverTicksEventHandler(string Excange, string Symbol, TickInfoList Ticks);
		
	public delegate void IChartConnectionEvents_OnRemoveKBarEventHandler(string Exchange, string Symbol, MinuteKInfo KBar);
		
	public delegate void IChartConnectionEvents_OnRemoveTickEventHandler(string Exchange, string Symbol, TickInfo Tick);
		
	public delegate void IChartConnectionEvents_OnSolaceConnectedEventHandler();
		
	public delegate void IChartConnectionEvents_OnSolaceDisconnectedEventHandler();
		
#region MarketDataConnection
	
	public delegate void IQuoteConnectionEvents_OnBullBearInfoEventHandler(BullBear BullBearInfo);
		
	/// <summary>
	/// bAutoReSubscribe is passed by reference, so a handler can change the value the caller sees
	/// after the event returns; with several handlers attached, each one sees the value the
	/// previous one left.
	/// </summary>
	public delegate void IQuoteConnectionEvents_OnChannelMessageEventHandler(ChannelMsg ChannelMessage, ref bool bAutoReSubscribe);
		
	public delegate void IQuoteConnectionEvents_OnClosingMarketDataEventHandler(CloseMarketData ClosingMarketData);
		
	public delegate void IQuoteConnectionEvents_OnConnectedEventHandler();
		
	public delegate void IQuoteConnectionEvents_OnContractDownloadCompletedEventHandler(int ExchangeCount, int UseMS);
		
	public delegate void IQuoteConnectionEvents_OnDayHighLowEventHandler(DayHighLow DayHighLow);
		
	public delegate void IQuoteConnectionEvents_OnDisconnectedEventHandler();
		
	public delegate void IQuoteConnectionEvents_OnErrorMessageEventHandler(ErrorMsg ErrorMessage);
		
	public delegate void IQuoteConnectionEvents_OnErrorReplyEventHandler(int ErrorCode, string ErrorString);
		
	public delegate void IQuoteConnectionEvents_OnIEPxInfoEventHandler(IEPxInfo IEPxInfo);
		
	public delegate void IQuoteConnectionEvents_OnLogonReplyEventHandler(string ReplyString, EnumLogonResult LogonResult);
	
	public delegate void IQuoteConnectionEvents_OnMatchInfoEventHandler(Match MatchInfo);
		
	public delegate void IQuoteConnectionEvents_OnNewsEventHandler(News News);
		
	public delegate void IQuoteConnectionEvents_OnOpeningInfoEventHandler(OpenInfo OpeningInfo);
		
	public delegate void IQuoteConnectionEvents_OnOrderBookDataEventHandler(OrderBook OrderBookData);
		
	public delegate void IQuoteConnectionEvents_OnRecoverEventHandler(RecoverMessage Recover);
		
	public delegate void IQuoteConnectionEvents_OnRecoverFinishedEventHandler(string Exchange, int Count);
		
	public delegate void IQuoteConnectionEvents_OnRecoverProductFinishedEventHandler(string Exchange, string ProductID, int Count);
		
	/// <summary>
	/// Unlike OnReload, this callback carries several product IDs at once together with a ReloadID.
	/// </summary>
	public delegate void IQuoteConnectionEvents_OnReload2EventHandler(string Exchange, List<string> ProductIDs, string ReloadID);
		
	public delegate void IQuoteConnectionEvents_OnReloadCompleteEventHandler(string Exchange, List<string> Symbols);
		
	public delegate void IQuoteConnectionEvents_OnReloadEventHandler(string Exchange, string ProductID);
		
	public delegate void IQuoteConnectionEvents_OnSolaceConnectedEventHandler();
		
	public delegate void IQuoteConnectionEvents_OnSolaceDisconnectedEventHandler();
		
	public delegate void IQuoteConnectionEvents_OnSumOfOrderEventHandler(SumOfOrder SumOfOrder);
		
	public delegate void IQuoteConnectionEvents_OnSystemMessageEventHandler(SystemMsg SystemMessage);
	
	public delegate void IQuoteConnectionEvents_OnTotalMatchEventHandler(TotalVolume TotalMatch);
	
	public delegate void IQuoteConnectionEvents_OnUnderlyingIndexEventHandler(UnderlyingIndex UnderlyingIndex);
	
#endregion MarketDataConnection
}
