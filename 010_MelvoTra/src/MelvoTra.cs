/*
 * Defines two price records, each with identifying strings, open, high, low and close prices and a
 * volume, declared for marshalling and with no behavior of their own; TickInfo adds offer and bid
 * prices and quantities and an open-interest count.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvoTra {
    #region Struct Definition
    /// <summary>
    /// Sequential layout keeps declaration order when marshalled, and CharSet.Ansi makes each
    /// string field marshal as an ANSI string, so reordering or inserting fields changes the layout
    /// produced.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
    public struct MinuteKInfo {
        public string Exchange;
        public string ProductID;
        public string Symbol;
        public string Date;
        public string Time;
        public UInt32 OpenPrice;
        public UInt32 HighPrice;
        public UInt32 LowPrice;
        public UInt32 ClosePrice;
        public UInt32 Volume;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TickInfo {
        public string Exchange;   //交易所
        public string ProductID;  //交易所商品代碼
        public string Symbol; //商品代碼
        public string Date; //日期
        public string Time; //時間
        public UInt32 OpenPrice; //開盤
        public UInt32 HighPrice; //最高
        public UInt32 LowPrice; //最低
        public UInt32 ClosePrice; //收盤價
        public UInt32 OfferPrice; //賣出價
        public UInt32 BidPrice; //買入價
        public int OfferQty; //賣出量
        public int BidQty; //買入量
        public UInt32 Volume; //成交量
        public UInt32 OpenInterest; //留倉量
    }
    #endregion 

    #region Event Interface, C#事件自行宣告
    #endregion 

}
