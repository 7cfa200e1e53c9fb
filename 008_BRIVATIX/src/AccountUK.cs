/*
 * Reads and saves a per-account "uk" value and its date through Global.wsRouting, using the
 * "Initial" service with the GetAccountUK and SaveAccountUK action codes.
 */
namespace BRIVATIX
{
    public class AccountUK
    {
        public static void Get(string account, out string date, out string uk)
        {
            date = string.Empty;
            uk = string.Empty;
            // Both outputs stay empty when the returned DataSet has no table or the first table
            // has no row. Only the first row's "date" and "uk" columns are read.
            System.Data.DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                new string[] { "Initial", "GetAccountUK", "", "", account });

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                date = ds.Tables[0].Rows[0]["date"].ToString();
                uk = ds.Tables[0].Rows[0]["uk"].ToString();
            }
        }

        public static void Set(string account, string uk)
        {
            // The value to save goes in the TraderKey slot of the same five-key request that Get
            // uses.
            Global.wsRouting.InvokeServiceNonReturn(
                new string[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" },
                new string[] { "Initial", "SaveAccountUK", uk, "", account });

        }
    }
}
