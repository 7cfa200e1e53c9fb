/*
 * Reads and writes server-side setting strings through the routing web service's "ServerControl"
 * service, and caches what it reads in a static dictionary keyed by kind, name and apply mode. Get
 * returns the cached value when present and otherwise calls Load. GetEachTime always calls Load,
 * which overwrites the cache entry. IsExist treats a setting as a comma-delimited list, Set writes
 * with action "S", and GetServerIP reads the ServerIP column of an "SA" query.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BRIVATIX
{
    public class ByServer
    {
        /// <summary>
        /// Evaluated once at type initialization, so a later change to Global.AppConfigMode does
        /// not reach keys or requests.
        /// </summary>
        static string applyMode = Global.AppConfigMode;
        /// <summary>
        /// Cache keyed "kind,name,mode", e.g. kind "FG", name "X", mode "M" gives "FG,X,M"; shared
        /// by all callers.
        /// </summary>
        private static Dictionary<string, string> Setting = new Dictionary<string, string>();
        private static string Load(string key, string kind, string funcationName)
        {
            string funcationContent = "";

            DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "Kind", "FuncationName", "FuncationContent", "ApplyMode" },
                new string[] { "ServerControl", "L", kind, funcationName, "", applyMode });

            // An empty reply leaves "", and that "" is cached like any other value.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                funcationContent = ds.Tables[0].Rows[0]["FuncationContent"].ToString();
            }

            // In demo mode the FG kind is replaced by a fixed list whatever the server returned.
            if (Global.IsDemoMode)
            {
                if (kind == "FG")
                {
                    funcationContent = ",72052,MarketWizard,";
                }
            }

            // The three date/time kinds are never cached, so Get reaches the server on every call
            // for them.
            if (!(kind == "日期時間" || kind == "日期" || kind == "時間"))
            {
                // Overwrites an existing entry so GetEachTime refreshes what Get will later
                // return.
                if (Setting.ContainsKey(key)) { Setting[key] = funcationContent; }
                else { Setting.Add(key, funcationContent); }
            }
            return funcationContent;
        }

        public static string Get(string kind, string funcationName)
        {
            string key = kind + "," + funcationName + "," + applyMode;
            return (Setting.ContainsKey(key)) ? Setting[key] : Load(key, kind, funcationName);
        }

        public static string GetEachTime(string kind, string funcationName)
        {
            string key = kind + "," + funcationName + "," + applyMode;
            return Load(key, kind, funcationName);
        }

        public static bool IsExist(string kind, string funcationName, string inputValue)
        {
            var set = Get(kind, funcationName);
            // Commas on both sides make matching whole-item, e.g. ",A,AB," holds "AB" but not "B";
            // the stored list must start and end with a comma.
            if (set.IndexOf("," + inputValue + ",") > -1)
            {
                return true;
            }
            return false;
        }

        public static void Set(string kind, string funcationName, string funcationContent)
        {
            // Sends an empty ApplyMode and leaves the local cache untouched, so Get keeps
            // returning the earlier value until GetEachTime reloads it.
            Global.wsRouting.InvokeServiceNonReturn(
                new string[] { "ServiceName", "ActionCode", "Kind", "FuncationName", "FuncationContent", "ApplyMode" },
                new string[] { "ServerControl", "S", kind, funcationName, funcationContent, "" });
        }

        public static string GetServerIP(string KIND, string IDIP)
        {
            // When this trader flag is set, returns "" without calling the service.
            if (Global.Trader.isImrea多PC登入)
            {
                return "";
            }
            DataSet ds = Global.wsRouting.InvokeServiceReturnDataSet(
                new string[] { "ServiceName", "ActionCode", "Kind", "FuncationName", "FuncationContent", "ApplyMode" },
                new string[] { "ServerControl", "SA", KIND, IDIP, "", "" });

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["ServerIP"].ToString();
            }
            return "";
        }
    }
}
