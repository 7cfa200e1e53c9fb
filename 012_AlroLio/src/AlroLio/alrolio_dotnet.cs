namespace AlroLio
{
public enum OrderTypeEnum
{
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
    rtAll = 2,
    rtFilled = 1,
    rtConfirm = 0
}
public enum SellSideTypeEnum
{
    ssSGCN = 3,
    ssForeignExchange = 2,
    ssTSEOTC = 1,
    ssTAIFEX = 0
}
public enum SideEnum
{
    sSell = 2,
    sBuy = 1,
    sNone = 0
}
public enum TMPExecTypeEnum
{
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
