/*
 * Holds the client's process-wide state as static members of Global, and picks which of several
 * quote feeds drives each symbol. Global keeps flags, login details, cached tables, adapters and
 * queues that other code reads and writes directly, with nested PersonalSetting and Trader classes
 * for user preferences and the signed-in trader. QuoteInfo records, per symbol, the stored L1/L2
 * snapshots, the volume seen so far and the source in use. C多報價整合.mm使用目前報價源 takes each incoming L1
 * update: it remembers each source's price unit, lets the current source through, lets another
 * source take over only when it reports more volume, and on a switch rewrites PriceUnit in the
 * Quote table. 當日虧損限制Info carries one account's daily loss limit.
 */
using C1.Win.C1FlexGrid;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using BRIVATIX.UISetting;
using MelvoTra;
using DallaTor;

namespace BRIVATIX
{
    /// <summary>
    /// Every member here is static or a nested type, so all forms and threads share one copy, and
    /// the initial values below are what the program sees until something assigns them.
    /// </summary>
    public class Global
    {
        public static bool isClosingBRIVATIX = false;
        public static bool is模擬撮合 = false;
        public static bool is下單前檢查價格 = true;
        public static BRIVATIX.MainFrm frmMain;
        public static Form LastMini = null;
        public static McastClntController clsMcastClnt = null;
        public static object BradeRiaQuote = null;
        public static bool isTClient = false;
        public static TClient.Connection TC = null;
        public static Detector xx偵測耗時資訊 = new Detector();
        /// <summary>
        /// Shared quote-source arbiter; mm使用目前報價源 adds symbols it sees for the first time to this
        /// instance's Quote table.
        /// </summary>
        public static C多報價整合 xx多報價整合 = new C多報價整合();
        public static string RemoteUri = "";
        public static bool Is寫入CAlog = false;
        public static bool Is期貨自建7777RA = false;
        public static bool Is今天第一次開啟YMF = false;
        public static string thisServerOrderKind = "";
        public static char thisServerOrder = '0';//0:內訂 1:外訂 2:FIX外訂下單
        public static bool IsYU2 = false;
        public static bool IsDemoMode = false;
        public static int DemoOrderCnt = 0;
        /// <summary>
        /// Keyed by DataRow, which compares by reference, so a lookup needs the very same row
        /// object, not an equal one.
        /// </summary>
        public static System.Collections.Generic.Dictionary<DataRow, DataRow> Push比Socket先收到委託 = new System.Collections.Generic.Dictionary<DataRow, DataRow>();
        public static bool Is國內盤後盤 = false;

        public static YMFMSG BrivatixMsg = new YMFMSG();
        public static PushServer clsPushServer = null;
        /// <summary>
        /// Push report payloads as object arrays; ConcurrentQueue lets producers enqueue from any
        /// thread without taking a lock.
        /// </summary>
        public static ConcurrentQueue<object[]> PushReportQ = new ConcurrentQueue<object[]>();
        /// <summary>
        /// Created unsignaled; an AutoResetEvent releases one waiting thread per Set and then
        /// resets itself, so a waiter should drain the whole queue after each wake rather than
        /// expect one item per signal.
        /// </summary>
        public static AutoResetEvent PushReportQEvent = new AutoResetEvent(false);
        public static Thread ThreadPushReportQ = null;
        public static object _pushreport = new object();
        public static bool is人民幣造市 = false;
        public static bool isLockOrder = false;//是否下單檢核登入者是否有權限
        public static bool is自營VPN登入 = false;
        public static List<Form> FormThreadList = new List<Form>();//要有自己ThreadLoop的Form
        public static bool isMini開啟用獨立Thread = false;
        public static bool isMini開啟報價過瀘L1 = false;
        public static bool isMini開啟報價過瀘L2 = true;
        public static bool UseQuoteBackup = false;
        public static bool CCMIsClientChkMargin = false;
        public static string ChanncelType = "";
        public static List<Thread> ThreadList = new List<Thread>();
        /// <summary>
        /// Delegate shapes for callbacks taking nothing, an object, a DataRow, a string or a
        /// YesClntSymL1.
        /// </summary>
        public delegate void EventHandlerArg0();
        public delegate void EventHandlerArg1(object Arg0);
        public delegate void EventHandlerArg2(DataRow Arg0);
        public delegate void EventHandlerArg3(string Arg0);
        public delegate void EventHandlerArg4(YesClntSymL1 item);

        public static string xx本日交易日期StringF1 = ""; //yyyyMMdd
        public static string xx本日交易日期StringF2; //yyyy/MM/dd
        public static string xx次日交易日期StringF2; //yyyy/MM/dd
        /// <summary>
        /// Starts as the moment this class initializes, time of day included, not a date-only
        /// value.
        /// </summary>
        public static DateTime xx本日交易日期Date = DateTime.Now;
        public static string FunctionGroup = "";
        public static xx使用者分類 UserType = xx使用者分類.外部客戶;

        public static DateTime QuoteTime = DateTime.MinValue;
        public static double tt本機電腦校時差 = 0;
        public static DateTime tt本機校時後時間 { get { return DateTime.Now; } }
        public static int tt交易停止時間;
        public static DateTime tt後台清盤結束時間 = default(DateTime);
        public static DateTime tt後台清盤開始時間 = default(DateTime);
        public static bool 是否使用Tick圖 = false;
        public static bool 是否有個別ACCOUNT當日虧損限制 = false;
        /// <summary>
        /// Per-account daily loss limits keyed by a string; each value also holds that account's
        /// own 國內可下單 switch.
        /// </summary>
        public static Dictionary<string, 當日虧損限制Info> 個別ACCOUNT當日虧損限制 = new Dictionary<string, 當日虧損限制Info>();
        public static double 當日虧損限制 = 0;
        public static double 當日最大獲利金額 = 0;
        public static double 當日獲利拉回限制 = 0;
        public static double 當日可當沖金額 = 0;
        public static bool 國內可當沖 = true;
        public static bool 國內可下單 = true;
        public static bool 國外可下單 = true;
        public static bool 自動大小台互抵 = false;
        public const int acno_length = 7;
        public const int StatusMaxLength = 99;
        public static Dictionary<string, string> TraderStatisticsInfo = new Dictionary<string, string>();
        public static int OrderConnectionMaxCnt = 18;
        public static int OrderConnectionMinCnt = 2;
        /// <summary>
        /// A filter expression that is false for every row, so a DataView or Select given it
        /// returns no rows while the table keeps its schema.
        /// </summary>
        public const string NoDataFilter = "1=2";
        public static TBrivatixForm MainFrmSettig = new TBrivatixForm();
        public static bool 使用元大同步下單 = false;
        public static string 登入Speedy資料 = "";
        public static string 登入Speedy資料II = "";
        public static string 可負值商品清單 = string.Empty;
        public static bool is國外使用Speedy下單 = false;
        public static bool is國內使用大一統下單 = false;
        public static bool is國外使用大一統下單 = false;
        public static bool isSpeedyPushLoadComplete = false;
        public static bool isPushServerLoadComplete = false;
        public static bool IsPushLoadComplete = false;
        public static OMSHelper oms = null;
        public static string OMSKind = "1";
        public static Order.QualeniaComDef clsQualeniaComF00 = null;
        public static Order.QualeniaComDef clsQualeniaCom999 = null;
        public static Order.QualeniaComDef clsQualeniaComSpeedy = null;
        public static Order.QualeniaComDef clsQualeniaComSpeedyII = null;
        public static Order.QualeniaComDef clsQualeniaCom大一統 = null;
        public static Order.SignVerify clsOrderSignVerify = null;
        public static Thread ThreadOrderSignVerify = null;
        /// <summary>
        /// Takes the second character of the two-digit day of month: on day 27 this is "7", on day
        /// 5 ("05") it is "5"; it keeps the value from class initialization for the life of the
        /// process.
        /// </summary>
        public static string PreClOrdID = DateTime.Now.ToString("dd").Substring(1, 1);
        public static Hashtable htCancelOrder = new Hashtable();
        public static ASyncOrderController ASyncController = null;
        public static string 外期交易所黑名單 = "";
        public static string 外期商品黑名單 = "";
        public static int 載入視窗個數 = 0;
        public static int CDItemCount = 0;
        public static bool is自動清空刪單 = false;
        public static bool is不產生空白委託 = false;
        public static bool is切換凌群後台 = false;
        public static bool is鉅額切換凌群後台 = false;
        public static bool is使用逐筆留倉均價 = false;
        public static bool is啟用客製化商品 = false;
        public static bool is啟用個股期夜盤 = false;
        public static bool IsRunStopProfit = false;
        /// <summary>
        /// Starts at -1, a value no zero-based index takes.
        /// </summary>
        public static int StopProfitIndex = -1;
        public static Dictionary<int, string> StopProfitCondition = new Dictionary<int, string>();
        public static Dictionary<string, string> StopProfitOrderList = new Dictionary<string, string>();
        public static string MarketUseHttpHead = "";
        public static string MarketProxyIP = "";
        public static int MarketProxyPort = 8080;
        public static string ReportUseHttpHead = "";
        public static string ReportProxyIP = "";
        public static int ReportProxyPort = 8080;
        /// <summary>
        /// Directory of the running executable with a trailing separator, so file names can be
        /// appended directly; a program in C:\App gives C:\App\.
        /// </summary>
        public static string BRIVATIXPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + System.IO.Path.DirectorySeparatorChar;
        /// <summary>
        /// Static fields initialize in textual order, so BRIVATIXPath must stay declared above this
        /// line; otherwise it would still be null here and the path would become the relative
        /// folder "Log" plus separator.
        /// </summary>
        public static string LogDirectory = BRIVATIXPath + "Log" + System.IO.Path.DirectorySeparatorChar;
        public static System.IO.StreamWriter swLog;
        public static System.IO.StreamWriter swTraceLog;
        public static string MDBFileName = "BRIVATIX.mdb";
        public static int NetworkIdSeq = 0;
        /// <summary>
        /// As a ushort it holds 0 to 65535; an unchecked increment past the top wraps to 0.
        /// </summary>
        public static ushort batch_no_seq = 0;
        public static string MarketMakerDogFilePath = "D:\\";
        public static string MarketMakerDogFileName = "OrderFile.txt";
        public static string CertIdNo;
        public static string CertSN;
        public static bool Is大一統可否下單 = true;
        public static bool IsDMAIP = false;
        public static bool Is要查憑證ConfigMode = false;
        public static string AppConfigMode;
        public static string InternetIp;
        public static string LocalIp;
        /// <summary>
        /// User preferences grouped under Global.PersonalSetting; like Global they are static and
        /// shared process-wide.
        /// </summary>
        public class PersonalSetting
        {
            public static bool is只顯示使用中的72052子視窗 = false;
            public static bool is使用72052全顯示可委託口數 = false;
            public static bool is使用72052全顯示未平倉當沖口數 = false;
            public static bool is使用72052全顯商品名稱最大化 = false;
            public static int MaxCanOrderNumber = 100;
            public static int MouseWheelNumber = 18;
            public static int HighlightSpan = 10;
            public static bool IsUseTiscGateway = true;
            public static decimal TiscGatewayCheckLot = new decimal(11);
            public static bool ChangePriceNewOrderFirst = false;
            public static bool ConfirmOrder = true;
            public static bool ConfirmCancel = true;
            public static bool ConfirmTouch = false;
            public static bool _PromptOrderFail = true;
            /// <summary>
            /// PromptOrderFail only wraps the public _PromptOrderFail field, so writing either one
            /// changes the same value.
            /// </summary>
            public static bool PromptOrderFail { get { return _PromptOrderFail; } set { _PromptOrderFail = value; } }
            public static bool PromptCancelFail = false;
            public static bool WavOrder = false;
            public static bool WavDeal = false;
            public static bool WavFail = false;
            /// <summary>
            /// Order side characters paired with bid size, bid price, ask price and ask size: bid
            /// size and ask price default to 'S', bid price and ask size to 'B'.
            /// </summary>
            public static char BidSzOrderSide = 'S';
            public static char BidPriceOrderSide = 'B';
            public static char AskPriceOrderSide = 'S';
            public static char AskSzOrderSide = 'B';
            public static byte MiniTradeColumn = 0;
            public static float MiniTradeFontSize = 16.0f;
            public static System.Drawing.FontStyle MiniTradeFontBidAskBold = System.Drawing.FontStyle.Regular;
            public static bool DomesticOrderPrompt = false;
            public static bool ForeignOrderPrompt = false;
            public static bool MouseInFocus = false;
            public static bool DomesticSz = false;
            public static bool MiniTradeShowAccumulateSz = true;
            public static bool MiniTradeUseOldMenu = false;
            public static C1.Win.C1FlexGrid.TextAlignEnum PriceTextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            public static enumMiniTradePrcMiddle MiniTradePrcMiddle = enumMiniTradePrcMiddle.RightButton;
            public static bool IsSelectOrderExecCancel = false;
            public static bool IsAutoDecimalPoint = false;
            public static bool IsUseOriginalCurrency = false;
            public static bool is市價以一定範圍市價委託 = false;
            public static bool is檢查委託價是否超過成交價 = true;
            public static bool is多報價即時備援 = false;
            public static bool is不反註冊報價 = false;
        }
        public enum enumMiniTradePrcMiddle { Auto = 0, OutWindow = 1, RightButton = 2 }
        /// <summary>
        /// The signed-in trader's details as static fields; Key and Id keep Base64 companions in
        /// KeyCode and IdCode.
        /// </summary>
        public class Trader
        {
            public static string KeyCode;
            private static string _Key;
            /// <summary>
            /// Setting Key also refreshes KeyCode, so assign through Key; KeyCode is public and
            /// writable, and writing it directly leaves it out of step with Key.
            /// </summary>
            public static string Key
            {
                get
                {
                    return _Key;
                }
                set
                {
                    _Key = value;
                    // KeyCode is the Base64 of the UTF-8 bytes, e.g. "ab" gives "YWI="; assigning
                    // null throws from GetBytes after _Key is already null, leaving KeyCode at its
                    // previous value.
                    KeyCode = Convert.ToBase64String(new UTF8Encoding().GetBytes(_Key));
                }
            }
            public static string IdCode;
            private static string _Id;
            public static string Id
            {
                get
                {
                    return _Id;
                }
                set
                {
                    _Id = value;
                    // Same scheme as Key: IdCode is the Base64 of Id's UTF-8 bytes, and a null Id
                    // throws here after _Id has already been set to null.
                    IdCode = Convert.ToBase64String(new UTF8Encoding().GetBytes(_Id));
                }
            }
            public static string AE;
            public static string Name;
            public static string Account;
            public static string Pwd;
            public static string BRIVATIXLoginText;
            public static string LineToken;
            public static string Type;
            public static string SubType = "";
            public static bool isMultipleSalesId = false;
            public static bool isMarketMaket = false;
            public static bool is群組下單 = false;
            public static bool isYunlin = false;
            public static bool isImrea多PC登入 = false;
            public static bool isValtedor = false;
        }
        public static ColorSetting MyColorSetting = null;
        public static DataTable CombineCommoditySetting = null;
        public static DataTable DtComboBox = null;
        public static DataSet DsAccount;
        public static DataSet DsAccountFee;
        public static DataSet DsGroupKey;
        public static DataSet DsGroupAccount;
        public static DataSet dsGroup7207 = new DataSet();
        public static DataSet dsCommodx7207 = new DataSet();
        public const string TimeSaleFolderName = "TS";
        public static DataSet HotKeyKind = null;
        public static DataSet HotKeySetting = null;
        public static List<GlobalHotKey> GlobalAllHotKey = new List<GlobalHotKey>();
        public static List<BRIVATIX.UISetting.SynchronizeHotKey.ASymbolInfo> ABSyn = new List<BRIVATIX.UISetting.SynchronizeHotKey.ASymbolInfo>();
        public static DataTable OrderTable = null;
        public static DataTable TradeTable = null;
        public static DataTable DtTradeNoOrder = null;

        /// <summary>
        /// Created empty; mm使用目前報價源 looks up its "Quote" table by primary key and touches it only
        /// once that table exists.
        /// </summary>
        public static DataSet Ds = new DataSet();
        public static DataSet DsOptionQuote = null;
        public static DataSet DsBestOrder = null;
        public static DataSet DsTS = null;
        public const string TSMinTableNameExt = "Min";
        public static DataSet DsQuoteInterval = null;
        public static DataSet DsStock = new DataSet();
        public static DataSet DsStockTse = new DataSet();
        public static DataSet DsStockOtc = new DataSet();
        public static DataTable OIReport = null;
        public static DataSet DsOIReportSum = null;
        public static DataSet DsOIlinkReport = null;
        public static DataSet DsTradeNoOrder = null;

        public static SqliteDataAdapter DaOrder = null;
        public static SqliteDataAdapter DaOrderQuote = null;
        public static SqliteDataAdapter DaTrade = null;

        public static DataView dvOrderIm = null;
        public static DataView dvTradeCloseAmt = null;
        public static DataView dvTrade = null;

        public static DataView dvTradeNoOrder = null;
        public static DataTable OrderTableEasy = null;

        public static Queue<string> OIReportRefresh = null;
        public static DataView dvOIReportSymbol = null;
        public static DataView dvOIReportAccountTrader = null;

        public static DataSet DsOrderSum = null; //國內委託統計
        public static DataSet DsTradeSum = null; //成交統計
        public static System.Timers.Timer timerUpdateDB = null;
        public static bool IsUpdateDBEachTime = false;
        public static DataTable FLastFormShowDataTable = null; //FLast顯示撈Table

        public static bool isForeignTrader = false;
        public static bool UseForeignCrossFuture = false;
        public static DataTable DtForeignCommodity = null;
        public static DataTable DtExchange = null;
        public static DataTable DtForeignCommodityDistinct = null;
        public static DataTable DtForeignStrikePriceDistinct = null;
        /// <summary>
        /// These foreign contract sizes and rates start null, unlike ContractSize below, which
        /// starts as an empty dictionary, so readers need a null check here.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, double> ForeignContractSize = null; //每口商品之標準單位
        public static System.Collections.Generic.Dictionary<string, double> ExchangeRate = null;//外國商品的匯率
        public static System.Collections.Generic.Dictionary<string, double> ExchangeRateFull = null;//全相關商品的匯率
        public static DataTable DtForeignMonthDistinct = null;
        public static DataTable DtForeignQuoteSymbolFutures = null;
        public static DataSet DsCommodity = null;
        public static DataSet DsLastMonthCommodity = null;
        public static DataTable DtSingleStockFutures = null;
        public static DataTable DtFlexSymbol = null;
        public static DataTable DtCrossFutures = null;
        public static string[] strFTCommodityEName = null;
        public static string[] strFTCommodityCName = null;
        public static string[] strOptionCommodityEName = null;
        public static string[] strOptionCommodityCName = null;
        public static string[] strOptionMonth = null;
        public static string[] strFtureMonth = null;
        public static System.Collections.Generic.Dictionary<string, double> ContractSize = new System.Collections.Generic.Dictionary<string, double>(); //每口商品之標準單位


        public static DataTable DtCommodityDistinct = null;
        public static DataTable DtMonthDistinct = null;
        public static DataTable DtStrikePriceDistinct = null;
        public static string FITX1stSymbol = null;
        public static string FITX2ndSymbol = null;
        public static string FITE1stSymbol = null;
        public static string FITE2ndSymbol = null;
        public static string FITF1stSymbol = null;
        public static string FITF2ndSymbol = null;
        public static string Fut1stYearMonth = null;
        public static string Fut2ndYearMonth = null;
        public static string Opt1stYearMonth = null;

        public static System.Collections.Generic.List<object> htOIReportSymbol = new System.Collections.Generic.List<object>();

        public static int SetDelta = 0;
        public static string BuyCallStk = "6500";
        public static string SellPutStk = "6500";
        public static string BuyPutStk = "6500";
        public static string SellCallStk = "6500";
        public static string AutoStk = "N";
        public static int BuyCall = 0;
        public static int SellCall = 100;
        public static int BuyPut = 100;
        public static int SellPut = -200;
        public static int NewOrderX = 100;
        public static DataTable DtGoTrade = null;
        public static DataView DvGoTradeSymbol = null;

        //----國內交易
        public static string TopTse = "T";
        public static string TopMsc = "M";

        //----報價使用 天期
        public static double TWT = 0;
        public static double TWTRef = 0;

        public static double TWT13 = 0;
        public static double TWT13Ref = 0;
        public static double TWT17 = 0;
        public static double TWT17Ref = 0;

        public static double TWS = 0;
        public static double TWSRef = 0;

        // Underlying Price
        public static double S = 0; // 現貨收盤價 使用外國商品報價

        public static double SRef = 0; //外國現貨昨日收盤價

        public static double sigma = 0.1729; //用於計算選擇權理論值
        public static double v = 0.0125; //台灣現金殖利率
        public static double T = 0; //到期日
        public const double LimitUpDown = 0.07;//漲跌幅

        public static double TaxFuture = 0.00002;
        public static double TaxOption = 0.001;

        public static int MAX_TABPAGE_COUNT = 50;
        public static string FORMS_COUNT_OVER_NOTIFY_STRING = "開啟的視窗數量已達上限";

        public static BRIVATIX.WSRouting wsRouting = null;

        public static EDSQuery edsQuery;

        public const string conStrSql = "sql_brivatix";
        public const string conStrOracle = "oracle_brivatix";
        public const string conStrSybase = "sybase_brivatix";

        public static string website = "https://etrade.example/WebEntryServlet";

        public static System.IO.StreamWriter swDogExcel;

        public static bool IsCheckOpenCloseAmount = false;

        public static long QtyCheck_Fitx = 20L;
        public static long QtyCheck_Total = 100L;

        public static string strLegalTRNo = null;

    }
    /// <summary>
    /// Per-symbol state used by C多報價整合: stored L1/L2 snapshots, volume seen so far and which source
    /// currently feeds the symbol.
    /// </summary>
    public class QuoteInfo
    {
        /// <summary>
        /// Latest accumulated volume from the accepted source; a competing source must exceed it to
        /// take over.
        /// </summary>
        public int 總量;
        public int PrcUnit;
        public YesClntSymL1 L1;
        public YesClntSymBestV2 L2;
        public int Count;
        public bool IsStart;
        public bool is外期債券商品 = false;
        public bool is跨月商品 = false;
        public bool isForeign = false;
        public bool is更新開盤價 = false;
        public bool is更新最高低價 = false;
        public string 交易所代碼 = "";
        public string 商品代碼 = "";
        public string Com = "";
        public DateTime 最後報價時間 = DateTime.Now;
        /// <summary>
        /// Starts at xx報價源.無, so the first source that passes the price-unit check becomes the
        /// current one without any takeover test.
        /// </summary>
        public xx報價源 目前使用報價源 = xx報價源.無;

        /// <summary>
        /// Leaves L1 and L2 at their default values; mm使用目前報價源 fills them field by field after
        /// calling this constructor.
        /// </summary>
        public QuoteInfo()
        {

        }

        /// <summary>
        /// Stores the two snapshots as given; every other field keeps its default, including
        /// 目前使用報價源 = 無.
        /// </summary>
        public QuoteInfo(YesClntSymL1 l1, YesClntSymBestV2 l2)
        {
            L1 = l1;
            L2 = l2;
        }
    }
    /// <summary>
    /// Decides, per symbol, which quote source's updates are accepted.
    /// </summary>
    public class C多報價整合
    {
        /// <summary>
        /// Keyed by bare symbol, so all sources for one symbol share one QuoteInfo.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, QuoteInfo> Quote = new System.Collections.Generic.Dictionary<string, QuoteInfo>();
        /// <summary>
        /// Keyed by source name plus symbol, e.g. source Kway and symbol ABC give "KwayABC"; holds
        /// the price unit code each source first reported for that symbol.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, byte> QuotePrcUnit = new System.Collections.Generic.Dictionary<string, byte>();
        public bool is個股期雙報價 = false;
        public bool IsUseMcast = false;

        /// <summary>
        /// Returns true when the caller should use this update and false when it should drop it;
        /// itemL1 is passed by ref because on a source switch its Mask and PrcUnit are rewritten
        /// for the caller.
        /// </summary>
        public bool mm使用目前報價源(xx報價源 source, ref YesClntSymL1 itemL1, bool is盤前)
        {
            QuoteInfo itemQuote;

            // The first update from a source for a symbol fixes that source's price unit; once
            // recorded, this method never changes it.
            if (!QuotePrcUnit.ContainsKey(source.ToString() + itemL1.Sym.Sym))
            {
                Logger.TraceLog($"第一筆 {source} {itemL1.Sym.Sym} {itemL1.PrcUnit}");
                if (source == xx報價源.Yuanta)
                {
                    // A Yuanta update is recorded only when Mask has bit value 2 set; otherwise it
                    // is rejected and nothing is stored, so the next Yuanta update for that symbol
                    // is treated as the first again.
                    if ((itemL1.Mask & 2) > 0)
                    {
                        QuotePrcUnit.Add(xx報價源.Yuanta.ToString() + itemL1.Sym.Sym, itemL1.PrcUnit);
                    }
                    else
                    {
                        Logger.TraceLog(xx報價源.Yuanta.ToString() + itemL1.Sym.Sym + " itemL1.PrcUnit == 0");
                        return false;
                    }
                }
                else
                    QuotePrcUnit.Add(source.ToString() + itemL1.Sym.Sym, itemL1.PrcUnit);
            }

            // A symbol seen for the first time gets a QuoteInfo seeded from the recorded price
            // unit.
            if (!Quote.TryGetValue(itemL1.Sym.Sym, out itemQuote))
            {
                itemQuote = new QuoteInfo();
                itemQuote.商品代碼 = itemL1.Sym.Sym;
                itemQuote.L1.Sym.Sym = itemL1.Sym.Sym;
                itemQuote.L1.PrcUnit = QuotePrcUnit[source.ToString() + itemL1.Sym.Sym];
                itemQuote.L1.Mask = 0;
                // High starts at int.MinValue and low at int.MaxValue so any real price compares
                // above the high and below the low.
                itemQuote.L1.HighPrc = int.MinValue;
                itemQuote.L1.LowPrc = int.MaxValue;
                itemQuote.L2.Sym.Sym = itemL1.Sym.Sym;
                itemQuote.L2.PrcUnit = (char)QuotePrcUnit[source.ToString() + itemL1.Sym.Sym];
                itemQuote.L2.Mask = 0;
                // Both books are sized to five levels.
                itemQuote.L2.BidCnt = 5;
                itemQuote.L2.AskCnt = 5;
                Global.xx多報價整合.Quote.Add(itemL1.Sym.Sym, itemQuote);
            }

            // With IsUseMcast on, each Yuanta update for a symbol listed in MC註冊 is passed to the
            // multicast client before, and whether or not, this source is accepted below.
            if (source == xx報價源.Yuanta
                && IsUseMcast
                && Global.clsMcastClnt.MC註冊.Count > 0
                && Global.clsMcastClnt.MC註冊.Contains(itemL1.Sym.Sym))
                Global.clsMcastClnt.Mcast註冊報價(itemL1);

            // With no current source yet, the takeover checks are skipped and this source is
            // adopted further down.
            if (itemQuote.目前使用報價源 != xx報價源.無)
            {
                // The current source always passes: its timestamp is refreshed, and volume is
                // updated only when positive so a zero-volume update does not reset 總量.
                if (itemQuote.目前使用報價源 == source)
                {
                    itemQuote.最後報價時間 = DateTime.Now;
                    if (itemL1.Vol > 0)
                        itemQuote.總量 = itemL1.Vol;
                    return true;
                }
                else if (itemQuote.目前使用報價源 != source)
                {
                    // A different source can take over only when it reports more volume than
                    // recorded; with 總量 at 1200, an update of 0 or 1200 is dropped and 1250 goes
                    // on.
                    if (itemL1.Vol == 0 || itemL1.Vol <= itemQuote.總量)
                        return false;
                    if (source != xx報價源.Yuanta)
                    {
                        // Kway is the only source with extra checks here; other non-Yuanta sources
                        // go straight to takeover once the volume test passes, and a Yuanta update
                        // that passes it takes over with no further check.
                        if (source == xx報價源.Kway)
                        {
                            // Kway may not replace Mcast while Mcast has quoted within the last
                            // 5000 ms; after 5 seconds without an Mcast quote it can take over.
                            if (itemQuote.目前使用報價源 == xx報價源.Mcast && DateTime.Now.Subtract(itemQuote.最後報價時間).TotalMilliseconds < 5000)
                                return false;
                            // When Kway displaces Yuanta, the symbol is sent through RegSym for
                            // Yuanta with codes 2102 and 2104 (logged as 反註冊), except for a stock
                            // future while is個股期雙報價 is on.
                            if (itemQuote.目前使用報價源 == xx報價源.Yuanta)
                            {
                                TMessagePacket pack = new TMessagePacket();
                                pack.Symbol = itemL1.Sym.Sym;
                                // The packet is built only to read CommodityType, MarketConnId and
                                // Is個股期貨 for this symbol after setting Symbol.
                                if (!is個股期雙報價 || !pack.Is個股期貨)
                                {
                                    Logger.TraceLogFlush(itemL1.Sym.Sym + " 反註冊 Yuanta");
                                    YesClntSym[] mys = new YesClntSym[1];
                                    mys[0] = new YesClntSym(pack.CommodityType, pack.Symbol);
                                    Global.clsPushServer.RegSym(pack.MarketConnId, mys, 2102, xx報價源.Yuanta);
                                    Global.clsPushServer.RegSym(pack.MarketConnId, mys, 2104, xx報價源.Yuanta);
                                }
                            }
                        }
                    }
                }
            }

            // Reached only by an accepted new source: its volume is stored as-is, even zero when
            // there was no current source.
            itemQuote.最後報價時間 = DateTime.Now;
            itemQuote.總量 = itemL1.Vol;

            // Only a change of source rewrites price units; repeated updates from the current
            // source already returned above.
            if (itemQuote.目前使用報價源 != source)
            {
                // Without a Quote table the switch still happens, but no price unit is stamped on
                // the stored snapshots or on the caller's itemL1.
                if (Global.Ds.Tables.Contains("Quote"))
                {
                    {
                        // Rows.Find searches the table's primary key, so the Quote table needs a
                        // key on the symbol column.
                        DataRow drTarget = Global.Ds.Tables["Quote"].Rows.Find(itemL1.Sym.Sym);
                        itemQuote.L1.Mask |= 2;
                        itemQuote.L1.PrcUnit = QuotePrcUnit[source.ToString() + itemL1.Sym.Sym];
                        itemQuote.L2.Mask |= 2;
                        itemQuote.L2.PrcUnit = (char)itemQuote.L1.PrcUnit;

                        // Because itemL1 is by ref, the caller's update comes back with Mask bit 2
                        // set and the new source's recorded price unit.
                        itemL1.Mask |= 2;
                        itemL1.PrcUnit = itemQuote.L1.PrcUnit;

                        // Codes 10 to 18 map to 10 raised to (code - 10), e.g. 13 gives 1000; code
                        // 1 maps to 1 like 10.
                        switch (itemQuote.L1.PrcUnit)
                        {
                            case 1:
                            case 10: drTarget["PriceUnit"] = 1; break;
                            case 11: drTarget["PriceUnit"] = 10; break;
                            case 12: drTarget["PriceUnit"] = 100; break;
                            case 13: drTarget["PriceUnit"] = 1000; break;
                            case 14: drTarget["PriceUnit"] = 10000; break;
                            case 15: drTarget["PriceUnit"] = 100000; break;
                            case 16: drTarget["PriceUnit"] = 1000000; break;
                            case 17: drTarget["PriceUnit"] = 10000000; break;
                            case 18: drTarget["PriceUnit"] = 100000000; break;
                            // Any other code keeps an existing non-zero PriceUnit and writes 1
                            // only when the column is DBNull or 0; the cast expects the column to
                            // hold a double.
                            default: if (drTarget["PriceUnit"] == DBNull.Value || (double)drTarget["PriceUnit"] == 0) drTarget["PriceUnit"] = 1; break;
                        }
                    }
                }
                // Set last, so a source becomes current only after the price-unit stamping above.
                itemQuote.目前使用報價源 = source;
                Logger.TraceLog(itemQuote.商品代碼 + " 使用報價 " + itemQuote.目前使用報價源);
            }
            return true;
        }
    }
    /// <summary>
    /// One account's daily loss limit together with its own domestic order switch.
    /// </summary>
    public class 當日虧損限制Info
    {
        public double 當日虧損限制;
        public bool 國內可下單 = true;
        /// <summary>
        /// Takes the limit; 國內可下單 starts true.
        /// </summary>
        public 當日虧損限制Info(double p)
        {
            this.當日虧損限制 = p;
        }
    }
}
