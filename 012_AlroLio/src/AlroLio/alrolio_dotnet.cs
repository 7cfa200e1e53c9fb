namespace AlroLio
{
public enum OrderTypeEnum
{
    // Names the program (008) uses, from the version of the API it was written against.
    Limit = 2,
    Market = 1,
    MarketOnCall = 3,
    Stop = 4,
    StopLimit = 5,
    otLimitOnClose = 8,
    otMarketOnClose = 7,
    otMLtoLimit = 6,
    otStopLimit = 5,
    otStop = 4,
    otMarketWithProtection = 3,
    otLimit = 2,
    otMarket = 1,
    otNone = 0
}
/// <summary>
/// Values 6 and 8 are skipped. An unset field defaults to 0, which is peOpen rather than a "none"
/// value.
/// </summary>
public enum PositionEffectEnum
{
    // Names the program (008) uses, from the version of the API it was written against.
    // AutoBuy, AutoSell and NONE have no counterpart here and get values of their own.
    Buy = 0,
    Sell = 1,
    DayTrade = 3,
    Auto = 4,
    AutoBuy = 11,
    AutoSell = 12,
    NONE = 13,
    peTAIFEXAuto = 10,
    peMarketMaker = 9,
    peForceClose = 7,
    peAutoToday = 5,
    peAuto = 4,
    peDayTradeOpen = 3,
    peRolled = 2,
    peClose = 1,
    peOpen = 0
}
public enum PriceBaseEnum
{
    /// <summary>
    /// No member is 0, so an unset PriceBaseEnum field holds 0, which matches no named value;
    /// pbNone is 1.
    /// </summary>
    pbBase256 = 256,
    pbBase128 = 128,
    pbBase64 = 64,
    pbBase32 = 32,
    pbBase16 = 16,
    pbBase8 = 8,
    pbBase4 = 4,
    pbNone = 1
}
public enum RecoverMarketEnum
{
    // Names the program (008) uses, from the version of the API it was written against.
    All = 4,
    rmForeignStock = 7,
    rmForeignOptions = 6,
    rmForeignFutures = 5,
    rmAll = 4,
    rmOTC = 3,
    rmTSE = 2,
    rmOption = 1,
    /// <summary>
    /// The zero default of an unset field is rmFutures, not rmAll.
    /// </summary>
    rmFutures = 0
}
public enum RecoverSessionEnum
{
    rsAll = 2,
    rsOffHour = 1,
    rsNormal = 0
}
public enum RecoverTypeEnum
{
    // Names the program (008) uses, from the version of the API it was written against.
    // Recover everything after a given client order number; no counterpart here.
    AfterClntOrdNo = 3,
    rtAll = 2,
    rtFilled = 1,
    rtConfirm = 0
}
public enum SellSideTypeEnum
{
    // Names the program (008) uses, from the version of the API it was written against.
    TwStockOnly = 1,
    ssSGCN = 3,
    ssForeignExchange = 2,
    ssTSEOTC = 1,
    ssTAIFEX = 0
}
public enum SideEnum
{
    // Names the program (008) uses, from the version of the API it was written against.
    Buy = 1,
    Sell = 2,
    sSell = 2,
    sBuy = 1,
    sNone = 0
}
public enum TMPExecTypeEnum
{
    // Names the program (008) uses, from the version of the API it was written against.
    Replaced = 2,
    tetNewAndFilled = 6,
    tetOrderStatus = 5,
    tetPxReplaced = 4,
    tetFilled = 3,
    tetReplaced = 2,
    tetCanceled = 1,
    tetNew = 0
}
/// <summary>
/// Values 6 and 7 are skipped, and an unset field is tifNone.
/// </summary>
public enum TimeInForceEnum
{
    // Names the program (008) uses, from the version of the API it was written against.
    ROD = 1,
    IOC = 2,
    FOK = 3,
    Quote = 8,
    tifTFXQ = 8,
    tifGTD = 5,
    tifGTC = 4,
    tifFOK = 3,
    tifIOC = 2,
    tifROD = 1,
    tifNone = 0
}
public enum TradingSessionIDEnum
{
    tsIntradayOdd = 9,
    tsAuto = 8,
    tsNegotiatePx = 7,
    tsTenderEx = 6,
    tsTender = 5,
    tsLend = 4,
    tsAuction = 3,
    tsOffHour = 2,
    tsOddLot = 1,
    tsNormal = 0
}
}
