/*
 * Holds the data for a two-leg spread trader: per-order state, per-pair settings with separate buy
 * and sell fill counters, and a base class carrying five-level quotes for legs A and B plus the
 * derived spread levels between them. SpreadOrderInfo reads its linked SpreadSetting to cap the
 * lots it sends. SpreadOrderPartBase keeps the buy and sell order maps, the shared quote fields
 * and the events through which order rows are created, repriced and deleted.
 */
namespace BRIVATIX
{
  using System.Collections.Generic;
  using System.Data;
  using System.IO;

  /// <summary>
  /// One entry in a buy or sell order map; spreadSetting must be assigned before mm取得丟單口數 is
  /// called, since that method dereferences it.
  /// </summary>
  public class SpreadOrderInfo
  {
    public decimal 點擊價格;
    public decimal 當時成交金額;
    public ushort 總停損口數;
    // 就是送單口數的集合
    public ushort A已下單口數;
    public enum kind { 積極, 消極 }
    // 預設為消極，如待停損的價格行到一套後可以考慮改為積極。
    public kind 行為 = kind.消極;
    // 一條腿的固定大小，一條腿套數則為總停損口數/此值。
    public ushort A一套基本口數;
    /// <summary>
    /// Returns the smaller of the total stop lots and the setting's SendLotA, so one send never
    /// exceeds the per-send size; for example 5 total with SendLotA 2 gives 2, while 1 total gives
    /// 1. When both are equal the total is returned, which is the same number.
    /// </summary>
    public ushort mm取得丟單口數()
    {
      if (this.總停損口數 > this.spreadSetting.SendLotA)
      { return this.spreadSetting.SendLotA; }
      return this.總停損口數;
    }

    /// <summary>
    /// Typed as DataRow, the same type the order-new events return, so a row they hand back can be
    /// kept here.
    /// </summary>
    public DataRow curAOrder;
    public SpreadSetting spreadSetting;
    // 買或賣，只有在B腳時要用這欄位，A腳單不用，因為等於BOrder上的反向。
    public char BSide;
    // 只有B腳時要用這欄位，去判斷A腳是否要反向。
    public decimal APrice;
    // 這價格是由A腳單決定，但B腳單的成交則會讓它改變
    public decimal BPrice;
    // 相對的最大值。
    // 目前也只有B腳需要使用這欄位。
    public decimal BPriceMax;
    // 相對的最小值，記下它才能知道A腳要不要改單。
    // 目前也只有B腳需要使用這欄位。
    public decimal BPriceMin;
  }

  // 單純只做對比，不具有買賣方向，那是外層處理的地方，內層一切只看A/B腳價差。
  public class DealrRatio {
    /// <summary>
    /// Plain int counters that start at zero; the class does no arithmetic on them itself.
    /// </summary>
    public int A腳成交數;
    // 這裡的A/B腳是指計價的方向，而不是買賣方向
    public int B本次口數;
    public int B腳已下單數;
  }

  public class SpreadSetting
  {
    public bool is停利;
    public bool is補回;
    public decimal xx停利金額 = 10000;

    public string SymbolA;
    public decimal TickA = 1;
    public int xx口數A = 1; // 作為B單的口數使用。
    /// <summary>
    /// Caps the result of SpreadOrderInfo.mm取得丟單口數.
    /// </summary>
    public ushort SendLotA = 1; // 送單口數
    public decimal xx基準價A;
    public decimal TickValue1;

    public string SymbolB;
    public decimal TickB = 1M;
    public int xx口數B = 1; // 作為A單的口數使用。
    public ushort SendLotB = 1; // 送單口數
    public decimal xx基準價B;
    public decimal TickValue2;

    public decimal xx可容忍續掛金額差;
    public int 可容忍續掛委1量;
    public int 可容忍最大偏離金額;

    public bool IsUS;
    /// <summary>
    /// Defaults to a space character rather than the char default of '\0'.
    /// </summary>
    public char BBuyPos = ' ';
    public char BSellPos = ' ';
    public bool IsOnlyDiff;
    public bool IsShowCalc;
    public bool IsNoCalcTickPrice;
    public bool Selected;
    public bool IsRun; // 可以隨時在策略畫面暫停某個標的Spread使用。
    public int A續掛委1量 = 1;
    public int A要成交B追1量 = 1;
    public int A改追委1量 = 1;
    public int B市價轉掛價追量 = 1;
    public int B市價轉掛價掛量 = 1;
    public int A調整續掛 = 1;
    public int A預掛檔數 = 1;
    public decimal Tick = 1;
    public int TickCount = 1000;
    public decimal Reference;

    public int xx作均價 = 1;
    /// <summary>
    /// Declaration order gives 委2 the underlying value 0, so a field of this type without an
    /// initializer would default to 委2; the two fields below set 委1 explicitly.
    /// </summary>
    public enum mm買賣價 { 委2, 委1, 追2, 追1, 賣買價, 最新價n1 }
    public mm買賣價 xxA買賣價 = mm買賣價.委1;
    public mm買賣價 xxB買賣價 = mm買賣價.委1;

    /// <summary>
    /// 是否採用追單的方式給出B腳，而對岸出A腳。
    /// </summary>
    public bool is追B市價;
    public bool isA開盤;
    public bool isB開盤;
    /// <summary>
    /// Created together with the setting, so neither counter is null on a new instance, and buy and
    /// sell keep separate objects.
    /// </summary>
    public DealrRatio Buy成交比 = new DealrRatio();
    public DealrRatio Sell成交比 = new DealrRatio();
  }

  /// <summary>
  /// Shared market state for one spread: the quotes of both legs and the derived A-to-B and B-to-A
  /// spread levels are held as individual named fields rather than arrays.
  /// </summary>
  public class SpreadOrderPartBase {
    public StreamWriter swLog;
    public SpreadSetting spreadSetting;
    /// <summary>
    /// Keys are decimals compared by numeric value, so 100M and 100.00M reach the same entry;
    /// neither map is created here, and both stay null until assigned.
    /// </summary>
    public Dictionary<decimal, SpreadOrderInfo> buyList;
    public Dictionary<decimal, SpreadOrderInfo> sellList;
    #region A 腳 tick價格與量
    /// <summary>
    /// Prices and sizes start at zero, which is also the default the runtime would give.
    /// </summary>
    public decimal A_Ask1_Price = 0.0M;
    public decimal A_Ask2_Price = 0.0M;
    public decimal A_Ask3_Price = 0.0M;
    public decimal A_Ask4_Price = 0.0M;
    public decimal A_Ask5_Price = 0.0M;
    public decimal A_Price = 0.0M;
    public decimal A_Bid1_Price = 0.0M;
    public decimal A_Bid2_Price = 0.0M;
    public decimal A_Bid3_Price = 0.0M;
    public decimal A_Bid4_Price = 0.0M;
    public decimal A_Bid5_Price = 0.0M;

    public int A_Ask1_Size = 0;
    public int A_Ask2_Size = 0;
    public int A_Ask3_Size = 0;
    public int A_Ask4_Size = 0;
    public int A_Ask5_Size = 0;
    public int A_Size = 0;
    public int A_Bid1_Size = 0;
    public int A_Bid2_Size = 0;
    public int A_Bid3_Size = 0;
    public int A_Bid4_Size = 0;
    public int A_Bid5_Size = 0;
    #endregion A 腳 tick價格與量

    #region 兩腳 tick 的差
    #region Bid 追1級：指A腳對B腳委買的最高那一價格
    public decimal rmBid追1 = 0.0M;
    public decimal rmBid成x追1 = 0.0M;
    public decimal rmBid委5 = 0.0M;
    public decimal rmBid委4 = 0.0M;
    public decimal rmBid委3 = 0.0M;
    public decimal rmBid委2 = 0.0M;
    public decimal rmBid委1 = 0.0M;
    #endregion
    public decimal rm成x成 = 0.0M;
    #region Ask 追1級：指A腳對B腳委賣的最低那一價格
    public decimal rmAsk委1 = 0.0M;
    public decimal rmAsk委2 = 0.0M;
    public decimal rmAsk委3 = 0.0M;
    public decimal rmAsk委4 = 0.0M;
    public decimal rmAsk委5 = 0.0M;
    public decimal rmAsk成x追1 = 0.0M;
    public decimal rmAsk追1 = 0.0M;
    #endregion
    #endregion
    #region B 腳 tick價格與量
    public decimal B_Ask1_Price = 0.0M;
    public decimal B_Ask2_Price = 0.0M;
    public decimal B_Ask3_Price = 0.0M;
    public decimal B_Ask4_Price = 0.0M;
    public decimal B_Ask5_Price = 0.0M;
    public decimal B_Price = 0.0M;
    public decimal B_Bid1_Price = 0.0M;
    public decimal B_Bid2_Price = 0.0M;
    public decimal B_Bid3_Price = 0.0M;
    public decimal B_Bid4_Price = 0.0M;
    public decimal B_Bid5_Price = 0.0M;

    public int B_Ask1_Size = 0;
    public int B_Ask2_Size = 0;
    public int B_Ask3_Size = 0;
    public int B_Ask4_Size = 0;
    public int B_Ask5_Size = 0;
    public int B_Size = 0;
    public int B_Bid1_Size = 0;
    public int B_Bid2_Size = 0;
    public int B_Bid3_Size = 0;
    public int B_Bid4_Size = 0;
    public int B_Bid5_Size = 0;
    #endregion B 腳 tick 值與 tick 量
    #region Bid 追1級：指B腳對A腳委買的最高那一價格
    public decimal vmBid追1 = 0.0M;
    public decimal vmBid成x追1 = 0.0M;
    public decimal vmBid委5 = 0.0M;
    public decimal vmBid委4 = 0.0M;
    public decimal vmBid委3 = 0.0M;
    public decimal vmBid委2 = 0.0M;
    public decimal vmBid委1 = 0.0M;
    #endregion
    public decimal vm成x成 = 0.0M;
    #region Ask 追1級：指B腳對A腳委賣的最低那一價格
    public decimal vmAsk委1 = 0.0M;
    public decimal vmAsk委2 = 0.0M;
    public decimal vmAsk委3 = 0.0M;
    public decimal vmAsk委4 = 0.0M;
    public decimal vmAsk委5 = 0.0M;
    public decimal vmAsk成x追1 = 0.0M;
    public decimal vmAsk追1 = 0.0M;
    #endregion
    public decimal vm委6 = 0.0M;
    public decimal vm委5 = 0.0M;
    public decimal vm委4 = 0.0M;
    public decimal vm委3 = 0.0M;
    public decimal vm委2 = 0.0M;
    public decimal vm委1 = 0.0M;
    public decimal vm成x追1 = 0.0M;
    public decimal vm追1 = 0.0M;

    #region 事件
    public bool is符合B委託的A丟單口數;
    /// <summary>
    /// Prices cross these delegates as strings while quantities are ushort, so a decimal price has
    /// to be turned into text to be passed.
    /// </summary>
    public delegate void Order_Change_Evnet(DataRow row, string newPrice, ushort qty);
    public delegate void Order_Delete_Evnet(DataRow row);
    /// <summary>
    /// Because this delegate returns a DataRow, raising an event of this type with several handlers
    /// yields only the last handler's row.
    /// </summary>
    public delegate DataRow Order_New_Evnet(string symbol, char iptSide, string iprPrice, ushort BaseQty);
    /// <summary>
    /// The three creation events share one signature but keep separate subscriber lists, so which
    /// one is raised decides which handlers receive the request.
    /// </summary>
    public event Order_New_Evnet Order_New;
    public event Order_New_Evnet OrderA_New;
    public event Order_New_Evnet OrderB_New;
    public event Order_Change_Evnet Order_Change;
    public event Order_Delete_Evnet Order_Delete;
    #endregion
    public decimal Calc(decimal price1, decimal price2)
    {
      return decimal.Zero;
    }

    public void LogicA()
    {
      return;
    }

    public void LogicB(DataRow DrTrade)
    {
      return;
    }
  }
}
