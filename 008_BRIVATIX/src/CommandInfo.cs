/*
 * Plain data holders for the trading forms: a settings record tied to a MiniTradePlus window and
 * its two LegalInfoWizard controls, a packet-based synchronize setup, and two order-tracking
 * records. The order-tracking constructors fill only their price, lot and order-number fields and
 * leave the rest at defaults.
 */
namespace BRIVATIX
{
    /// <summary>
    /// Until assigned, the buy/sell order and trader counts and H and W stay 0, isUse is false and
    /// Text is empty.
    /// </summary>
    public class LegalInfoSetting
    {
        public UserControls.OrderBar.MiniTradePlus.LegalInfoWizard UIFrom;
        public UserControls.OrderBar.MiniTradePlus.LegalInfoWizard2 UIFromCD;
        public MiniTradePlus frm;
        public string Text = "";
        public bool isUse;
        public int BOrderCount;
        public int BTraderCount;
        public int SOrderCount;
        public int STraderCount;
        public int H;
        public int W;
    }

    public class SyncharonizeSetting
    {
        /// <summary>
        /// This packet is created with the object, while Packet further down starts as null until
        /// assigned.
        /// </summary>
        public TMessagePacket SyncharonizePacket = new TMessagePacket();
        /// <summary>
        /// Direction, tick, group number and lot are kept as strings, each starting at "S" or "1".
        /// </summary>
        public string SyncharonizeDirection = "S";
        public Order.YOrder.LimitEnum SyncharonizeKind = Order.YOrder.LimitEnum.市價;
        public string SyncharonizeTick = "1";
        public string SyncharonizeGroupNumber = "1";
        public string SyncharonizeLot = "1";
        public Order.YOrder.LimitEnum MarketKind = Order.YOrder.LimitEnum.市價;
        public string MarketTick = "1";

        public Lib.ucGroupAccount UcGroupAccount;
        public System.Windows.Forms.TextBox txtQty;
        public System.Windows.Forms.ComboBox comOpenClose;
        public bool SyncharonizeRun;
        public TMessagePacket Packet;
    }

    public class StopOrderInfo
    {
        public double 停損所在價格;
        public double 追蹤移動價格;
        public int 總停損口數;
        public int 停損單號;
        public int 自動停損口數;
        public char 停損停利單 = ' ';

        /// <summary>
        /// The short constructor leaves 停損單號 and 自動停損口數 at 0 and 停損停利單 at a space.
        /// </summary>
        public StopOrderInfo(double stopPrice, double followPrice, int lot)
        {
            停損所在價格 = stopPrice;
            追蹤移動價格 = followPrice;
            總停損口數 = lot;
        }

        public StopOrderInfo(double stopPrice, double followPrice, int lot, int poscount, char type)
        {
            停損所在價格 = stopPrice;
            追蹤移動價格 = followPrice;
            總停損口數 = lot;
            停損單號 = poscount;
            // Both lot fields start equal; a lot of 3 sets 總停損口數 and 自動停損口數 to 3.
            自動停損口數 = lot;
            停損停利單 = type;

        }
    }

    public class CloudOrderInfo
    {
        public double 設定觸價價格 = 0;
        public double 建立時成交價 = 0;
        public int 口數 = 0;
        public int 狀態;
        public bool 是否處理;
        public string 單號 = "";
        public bool is刪單 = false;
        public string acnt;
        public string ae;
        public string ib;
        public string broker_id;
        public string exchange;
        public string bs;
        public string cp;
        public string sym;
        public string openclose;
        public bool isForeign = false;

        /// <summary>
        /// Account, broker, exchange and symbol strings stay null until assigned, 狀態 is 0 and 是否處理
        /// false.
        /// </summary>
        public CloudOrderInfo(double stopPrice, double followPrice, int lot, string order_no)
        {
            設定觸價價格 = stopPrice;
            建立時成交價 = followPrice;
            口數 = lot;
            單號 = order_no;
        }
    }
}
