using System;
using System.Diagnostics;
using BRIVATIX.Order;
using DallaTor;

namespace BRIVATIX
{
    /// <summary>
    /// A request sent to an order gateway and still waiting for its reply: the screen's order, when
    /// it was sent, and a stopwatch running since then (the time-out checks read it).
    /// </summary>
    public class SendOrdeInfo
    {
        public YOrder OrderData;
        public string BeginTime;
        public Stopwatch StopWatchCOM = new Stopwatch();
        /// <summary>
        /// The request's UserDefineData, the key of ASyncController.OrderList.
        /// </summary>
        public string UDD = "";
        /// <summary>
        /// The host's message id of the reply, handed on to the signature verification.
        /// </summary>
        public string NID;
        public bool isQuote;

        public SendOrdeInfo(string BeginTime, YOrder OrderData)
        {
            this.BeginTime = BeginTime;
            this.OrderData = OrderData;
            this.isQuote = OrderData.TradeKind == YOrder.TradeKindEnum.期貨報價 || OrderData.TradeKind == YOrder.TradeKindEnum.選擇權報價;
            StopWatchCOM.Start();
        }

        public SendOrdeInfo(string BeginTime, IOrder SendData, YOrder OrderData)
            : this(BeginTime, OrderData)
        {
            this.UDD = SendData.UserDefineData;
            this.isQuote = SendData is NewQuoteClass || SendData is CancelQuoteClass;
        }
    }
}
