/*
 * Turns the order enums into the short codes of the order text and hands a request's verb and
 * fields to DallaTorStandIn.OrderSession.Format. Each code map falls back to one code for any
 * value it does not name.
 */
namespace DallaTor
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Shared glue between the coclasses and the stand-in for the COM server (stubs/DallaTor):
    /// the text of the enum values on the wire, and the order string.
    /// </summary>
    internal static class StandIn
    {
        /// <summary>
        /// Only mOption and sSell are tested, so every other market gives "F" and every other side
        /// gives "B".
        /// </summary>
        internal static string Market(MarketEnum m) => m == MarketEnum.mOption ? "O" : "F";
        internal static string Side(SideEnum s) => s == SideEnum.sSell ? "S" : "B";

        internal static string OrderType(OrderTypeEnum t)
        {
            switch (t)
            {
                case OrderTypeEnum.otMarket: return "MKT";
                case OrderTypeEnum.otMarketWithProtection: return "MTL";
                // Any order type other than the two above, limit included, is written as "LMT".
                default: return "LMT";
            }
        }

        internal static string TimeInForce(TimeInForceEnum t)
        {
            switch (t)
            {
                case TimeInForceEnum.tifIOC: return "IOC";
                case TimeInForceEnum.tifFOK: return "FOK";
                case TimeInForceEnum.tifAutoDelete: return "AUTODEL";
                case TimeInForceEnum.QWR: return "QWR";
                // Any value not listed maps to "ROD".
                default: return "ROD";
            }
        }

        internal static string OrderString(IStandInRequest r) => DallaTorStandIn.OrderSession.Format(r.Verb, r.Fields());

        /// <summary>
        /// This only creates the exception; the caller has to throw it.
        /// </summary>
        internal static Exception NoComObject() => new NotSupportedException("DallaTor stand-in: no COM object behind this member");

        /// <summary>
        /// Null passes through as null; any other NameValue must be a NameValueClass, or the cast
        /// throws InvalidCastException.
        /// </summary>
        internal static Dictionary<string, string> Values(NameValue v) => v == null ? null : ((NameValueClass)v).values;
    }
}
