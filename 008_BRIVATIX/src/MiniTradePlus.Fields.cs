using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    public partial class MiniTradePlus
    {
        #region 商品與報價

        /// <summary>The contract shown; the host sets it before the ladder is built.</summary>
        public TMessagePacket Packet;
        /// <summary>The symbol's row of Global.Ds "Quote", looked up once per symbol.</summary>
        public DataRow rowQuote;

        // Contract fields the order builders read; they follow Packet.
        private string thisCom { get { return Packet.Commodity; } }
        private string thisMonth { get { return Packet.MaturityYearMonth; } }
        private string thisStrikePrice { get { return Packet.StrikePrice.ToString(); } }
        private char thisCP { get { return Packet.CP; } }

        public double 最新報價;
        private double 前次報價;
        private double 上一次報價;
        /// <summary>'+' or '-': the direction of the last price move.</summary>
        private char 報價移動;
        /// <summary>"(size)" of the last trade, appended to the last-price cell.</summary>
        private string 成交量 = "";
        public bool 顯示累積成交量;
        private int 累積成交量;
        public bool 顯示買成賣成;
        private double 當日最高價 = Double.MinValue;
        private double 當日最低價 = Double.MinValue;
        private double bid1;
        private double ask1;
        private int totalSz;
        private int volSz;
        private bool is收到第一筆成交價;
        private bool Is上午盤是否開盤;
        private bool Is下午盤是否開盤;

        #endregion

        #region 價格表

        public DataTable DtOwnBidAsk;
        private DataView DvBestOrder;
        private DataView DvOrder;
        public DataView DvOIReport;

        public double TopmostPrice;
        public double ButtommostPrice;
        internal double xx最小跳動點數;
        internal string 價格格式 = "";
        private bool isCrossFutures;

        private int idxMarketPrice = -1;
        private int idxHighPrice = -1;
        private int idxLowPrice = -1;
        private int idxMinBid;
        private int idxMaxBid;
        private int idxMinAsk;
        private int idxMaxAsk;

        private int intColPrice;
        private int intColPriceMark;
        private int intColOwnBid;
        private int intColOwnAsk;
        private int intColBidTrdCnt;
        private int intColAskTrdCnt;

        private int RowDragOver = -1;
        private int ColDragOver = -1;
        private int lastMiddle = -1;
        private bool is暫停置中;
        private Dictionary<string, HitTestInfo> hitHistory = new Dictionary<string, HitTestInfo>();
        internal Hashtable htChgPriceBatchNo = new Hashtable();

        #endregion

        #region 顯示設定

        private string Avg2 = "AVGPrice";
        public bool AvgMark;
        private bool CustMark;
        private bool HLMark;
        private bool TenMark;
        private int TenMarkNumber = 10;
        private bool MoveColor;
        private int filter最快顯示報價速度 = 50;
        private bool isOffestReLot;
        private int OffestReLot = 1;
        public int DefaultLot;
        /// <summary>Every new trade price re-centres the ladder on it.</summary>
        public bool 成交價永遠置中;
        /// <summary>The ladder re-centres when the trade price leaves the visible rows.</summary>
        public bool 價格移出畫面時自動捲動畫面 = true;

        #endregion

        #region 在倉與觸價

        public double xx在倉均價;
        public double xx在倉部位;
        private int intPosition;
        private int oldPostion;
        private int oldPos;
        private int buyPosCount = 1;
        private int sellPosCount = 1;

        public Dictionary<double, StopOrderInfo> buyList = new Dictionary<double, StopOrderInfo>();
        public Dictionary<double, StopOrderInfo> sellList = new Dictionary<double, StopOrderInfo>();
        private int totalBuy;
        private int totalSell;
        private bool touchPrice;
        private int touchOIlot;
        private bool pauseAutoTouch;
        private ushort LimitLot;

        public Dictionary<double, Queue<CloudOrderInfo>> buyCloudList = new Dictionary<double, Queue<CloudOrderInfo>>();
        public Dictionary<double, Queue<CloudOrderInfo>> sellCloudList = new Dictionary<double, Queue<CloudOrderInfo>>();
        public Queue<CloudOrderInfo> orderCloudList = new Queue<CloudOrderInfo>();
        private Queue<CloudOrderInfo> deleteCloudList = new Queue<CloudOrderInfo>();
        private bool touchPrice_Cloud;

        #endregion

        #region 精靈設定

        public WizardSetting wizardSetting;
        public LegalInfoSetting legalInfoSetting = new LegalInfoSetting();
        public SyncharonizeSetting syncharonizeSetting = new SyncharonizeSetting();
        /// <summary>Cleared while a batch is sent, so only its first order asks for confirmation.</summary>
        private bool FirstConfirm = true;

        #endregion

        #region 人工(CD)委託

        public bool isManualOrder;
        public bool isManualOrderGroup;
        public string ManualOrderGroupListID = string.Empty;
        public string ManualOrderListID = "          ";
        public string ManualOrderAccount = "";
        public string ManualOrderSalesid = "";
        public string ManualOrderBranch = "";
        public string ManualOrderGroup = "";
        /// <summary>"1" buy, "2" sell.</summary>
        public string ManualSide = "";
        public int ManualOrderQty;
        public int ManualCumQty;
        public bool ManualIsOver;
        public string ManualPriceLimit = "";
        public bool ManualIsSendbyPrcLimit;

        #endregion

        #region 報價/回報執行緒

        private bool isMini強制開啟報價過瀘;

        // Threaded mode (Global.isMini開啟用獨立Thread): quotes are stacked on l1Queue and
        // l1Thread posts the newest to the UI.
        private Stack l1Queue = Stack.Synchronized(new Stack());
        private YesClntSymL1 item;
        private int lastTime;
        private AutoResetEvent l1Reset;
        private Thread l1Thread;

        private Global.EventHandlerArg1 QuoteItemChanged;
        private Global.EventHandlerArg1 BestBidAskItemChanged;
        private Global.EventHandlerArg1 OrderItemChanged;
        private Global.EventHandlerArg2 TradeItemChanged;
        private Global.EventHandlerArg1 FailOrderItemChanged;
        private Global.EventHandlerArg1 OIReportItemChanged;

        // Filtered mode (報價過瀘L1/L2): the feed thread only stores the latest item and wakes
        // these threads, which post at most one UI refresh per filter interval.
        private Global.EventHandlerArg1 Quote_UIRefresh;
        private AutoResetEvent Quote_Reset;
        private Thread Quote_Thread;
        private AutoResetEvent Quote_CheckLastFilterItemReset;
        private Thread Quote_CheckLastFilterItemThread;
        private Global.EventHandlerArg1 BestBidAsk_CallChanged;
        private AutoResetEvent BestBidAsk_Reset;
        private Thread BestBidAsk_Thread;

        #endregion
    }
}
