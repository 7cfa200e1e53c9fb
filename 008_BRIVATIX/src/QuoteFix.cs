/*
 * Scales prices by per-commodity multipliers fetched from the MiniTradeSetting service. The table
 * is loaded on first use into a static field shared by every instance, and a multiplier of 1 is
 * used when no row matches.
 */
using System;
using System.Data;

namespace BRIVATIX
{
    public class QuoteFix
    {
        static DataTable multipleData;

        private DataTable GetMultipleData()
        {
            DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "TraderKey", " Commodity", "Multiple" },
                new string[] { "MiniTradeSetting", "G", "", "", "" });

            if (ds.Tables.Count == 0)
            {
                return null;
            }

            return ds.Tables[0];

        }

        public double Multiple(string commodity)
        {
            double Multiple = 1;
            // Loaded only once per process; later changes on the server are not picked up.
            if (multipleData == null)
            {
                multipleData = GetMultipleData();

            }

            if (multipleData.Rows.Count == 0)
            {
                return Multiple;
            }

            // Quotes are doubled for the filter expression, and a null commodity is searched as
            // "".
            DataRow[] drs = multipleData.Select("Commodity = '" + (commodity ?? "").Replace("'", "''") + "'");

            if (drs.Length == 0)
            {
                return Multiple;
            }
            // Reads the second column by position, not by name.
            lib.ConvertSafe(drs[0][1], ref Multiple);
            return Multiple;
        }

        //小台指報價處理
        public double GetMultiply(string commodity, double price)
        {
            // With multiplier 50, GetMultiply(c, 10) gives 500 and GetDivide(c, 500) gives 10.
            return price * Multiple(commodity);
        }

        //小台指報價處理
        public double GetDivide(string commodity, double price)
        {
            return price / Multiple(commodity);
        }
    }
}
