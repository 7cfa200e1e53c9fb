using System;
using System.Collections.Generic;

namespace BRIVATIX.UISetting.SynchronizeHotKey
{
    /// <summary>
    /// One A/B synchronised set: the A leg (account, symbol, hot key) and its B legs. The sets are
    /// kept in Global.ABSyn and saved with XmlSerializer to FormSetting\ABSyn.xml.
    /// </summary>
    [Serializable]
    public class ASymbolInfo
    {
        public string Group = "";
        public string Account = "";
        public string SalesID = "";
        public string Broker = "";
        public string GroupB = "";
        public string AccountB = "";
        public string SalesIDB = "";
        public string BrokerB = "";
        public string Symbol = "";
        public string Commodity = "";
        public bool IsForeign;
        public string HotKey = "";
        public bool IsRun;
        public List<BSymbolInfo> BInfo = new List<BSymbolInfo>();
    }
}
