using System;
using BRIVATIX.Order;

namespace BRIVATIX
{
    /// <summary>
    /// Picks the FIX message for an order going to the foreign OMS, and the message object that
    /// parses a message coming back from it.
    /// </summary>
    static class FixFactory
    {
        /// <summary>
        /// A new order goes out as D (new order single). A cancel goes out as F; an amendment or
        /// reduction also goes out as F, and the new leg that OMSHelper.KeepSecondOrder keeps is
        /// sent once the cancel is confirmed.
        /// </summary>
        public static AbstractFix SendFix(YOrder order)
        {
            if (order.UpdtFlag == YOrder.UpdtFlagEnum.新增)
                return new FixNewOrder(order);
            return new FixOrderCancelRequest(order);
        }

        /// <summary>
        /// 8 execution report, 9 order cancel reject, 3 session reject, C order confirmation. Any
        /// other type returns null.
        /// </summary>
        public static AbstractFix CallbackFix(string msgType)
        {
            switch (msgType)
            {
                case "8":
                case "9":
                case "3":
                case "C":
                    return new FixExecutionReport(msgType);
                default:
                    return null;
            }
        }
    }
}
