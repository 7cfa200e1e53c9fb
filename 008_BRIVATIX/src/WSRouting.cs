/*
 * Routes the client's calls to a SOAP web service through one generated proxy, choosing a
 * reachable endpoint and retrying once on failure. The constructor picks the URL list from
 * Global.AppConfigMode and lets an app setting and a registry value override the built-in
 * addresses. It then tries random entries until a CheckLife call succeeds and caches that URL in
 * static state shared by every instance. Each wrapper calls the proxy, and on any exception runs
 * CheckWS to re-probe or switch endpoints before one retry. The generic Invoke methods pack
 * name/value pairs into a DataSet, serialise it to XML and gzip it into a string. DataSet replies
 * come back as gzip schema and data parts joined by an underscore.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;
using BRIVATIX.BRIVATIXWebReference;
using TGZIP;
using System.IO;

namespace BRIVATIX {

    /// <summary>
    /// Instances share the static URL lists, aliveUrl and connected, so a switch made through one
    /// instance is seen by the next one constructed; each instance owns its own proxy and timeout.
    /// </summary>
    public class WSRouting {
        /// <summary>
        /// The proxy used by every call. GetNewUrl changes its Url in place, so the retry after
        /// CheckWS reaches whatever endpoint was picked.
        /// </summary>
        public BRIVATIXWebReference.BRIVATIXWebService ws;
        #region Web Links

        #region Outer wsUrl
        /// <summary>
        /// Public copy of the service addresses; in this class it is only overwritten, with the
        /// single-URL array from the WebServiceUrl setting.
        /// </summary>
        public static string[] UrlOuter_WebService ={ 
                                                        "https://app.brokerage.example/BRIVATIXWebService/BRIVATIXService.asmx",
                                                        "http://203.0.113.87/BRIVATIXWebService/BRIVATIXService.asmx"
                                                    };
        /// <summary>
        /// Update-server addresses; a registry RemoteUriOuter value replaces them, split on commas,
        /// so "a,b" yields two entries.
        /// </summary>
        public static string[] UrlOuter_Update ={ 
                                                    "https://app.brokerage.example/BRIVATIX_Update/",
                                                    "http://203.0.113.87/BRIVATIX_Update/"
                                                };

        #endregion
        /// <summary>
        /// Candidate endpoints for the service. The constructor replaces the list per config mode,
        /// and IsLift may rewrite a host inside one entry after a failed probe.
        /// </summary>
        public static string[] wsUrl ={
                                        "https://app.brokerage.example/BRIVATIXWebService/BRIVATIXService.asmx",
                                        "http://203.0.113.87/BRIVATIXWebService/BRIVATIXService.asmx"
                                    };

        //record current wsUrl is alive or not
        static private string aliveUrl = "";
        /// <summary>
        /// URLs already tried in the current selection round; GetNewUrl skips them and throws once
        /// this list holds as many entries as wsUrl. aliveUrl above holds the last URL that passed
        /// CheckLife and stays empty until the first success.
        /// </summary>
        static private List<string> connected = new List<string>();
        #endregion

        /// <summary>
        /// Once an earlier instance has found a live URL, later instances reuse it at once and skip
        /// the mode switch, the overrides and the probing. Otherwise construction blocks until a
        /// probe succeeds, or it throws the WebException from GetNewUrl when every candidate has
        /// failed.
        /// </summary>
        public WSRouting() {
            // This is a process-wide setting: later ServicePointManager connections in the
            // application negotiate TLS 1.2, not just this proxy.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            ws = new BRIVATIXWebReference.BRIVATIXWebService();
            ws.Proxy = System.Net.WebRequest.DefaultWebProxy;
            // Each call gets 10 seconds; CheckWS raises this to 20 seconds and nothing here lowers
            // it again for this instance.
            ws.Timeout = 10000;

            if (aliveUrl != "") {
                ws.Url = aliveUrl;
                return;
            }

            // Modes 4 and 7 put the test service path first; every other mode, including unlisted
            // ones, gets the production list.
            switch (Global.AppConfigMode) {
                case "0":
                    wsUrl = new string[] { 
                                            "https://app.brokerage.example/BRIVATIXWebService/BRIVATIXService.asmx",
                                            "http://203.0.113.87/BRIVATIXWebService/BRIVATIXService.asmx"
                                        };
                    break;
                case "4":
                case "7":
                    wsUrl = new string[] {
                                            "https://app.brokerage.example/BRIVATIXWebServiceTest/BRIVATIXService.asmx",
                                            "http://203.0.113.87/BRIVATIXWebService/BRIVATIXService.asmx"
                                        };
                    break;
                case "1":
                case "5":
                case "K":
                case "R":
                default:
                    wsUrl = new string[] { 
                                            "https://app.brokerage.example/BRIVATIXWebService/BRIVATIXService.asmx",
                                            "http://203.0.113.87/BRIVATIXWebService/BRIVATIXService.asmx"
                                        };
                    break;
            }
            // A web service named in BRIVATIX.exe.config comes before the built-in addresses
            string configUrl = System.Configuration.ConfigurationManager.AppSettings["WebServiceUrl"];
            // A non-empty setting leaves exactly one candidate, which also makes CheckWS return at
            // once, so later retries reuse the same URL without probing.
            if (!String.IsNullOrEmpty(configUrl))
                wsUrl = UrlOuter_WebService = new string[] { configUrl };
            // The update server that the updater reads (registry RemoteUriOuter) comes before the built-in addresses
            string updateUrl = new RegistryHelper().GetCurrentUserValue(@"Software\BRIVATIX", "RemoteUriOuter", "");
            // The default passed is empty, so an empty result means the registry value is missing
            // or blank, and the built-in update list stays.
            if (updateUrl != "")
                UrlOuter_Update = updateUrl.Split(',');

            // Starting from an empty tried-list, each pass picks an untried random URL and probes
            // it; the loop ends only on a successful probe or when GetNewUrl throws.
            connected.Clear();
            while (true) {
                GetNewUrl();
                if (IsLift())
                    break;
            }
            // Cached statically so that later instances and CheckWS can start from this URL.
            aliveUrl = ws.Url;
        }

        public void InvokeServiceNonReturn(string[] parameters, string[] values) {
            InvokeServiceNonReturn(CreateInputDataSet(parameters, values));
        }

        public string InvokeServiceReturnString(string[] parameters, string[] values) {
            return InvokeServiceReturnString(CreateInputDataSet(parameters, values));
        }

        /// <summary>
        /// values[0] and values[1] are read here, so at least two values are required; the
        /// compressed reply is decoded into a DataSet by InvokeServiceString2DataSet.
        /// </summary>
        public DataSet InvokeServiceReturnDataSet(string[] parameters, string[] values) {
            string id = values[0] + "." + values[1];
            string outputstring = String.Empty;
            outputstring = InvokeServiceDataSet2GZip(CreateInputDataSet(parameters, values));
            return InvokeServiceString2DataSet(outputstring);
        }

        public void InvokeServiceNonReturnOneWay(string[] parameters, string[] values) {
            InvokeServiceNonReturnOneWay(CreateInputDataSet(parameters, values));
        }

        #region 智邦路丆WS
        /// <summary>
        /// Compression happens once, before the try, so the retry after CheckWS sends the same
        /// payload string; a second failure propagates to the caller.
        /// </summary>
        public void InvokeServiceNonReturnOneWay(DataSet input) {
            string tmpstring = new GZipHelper().Compress(DataSetXmlSerializer(input));
            try {
                ws.InvokeServiceNonReturnOneWay(tmpstring);
            }
            catch {
                CheckWS();
                ws.InvokeServiceNonReturnOneWay(tmpstring);
            }
        }

        /// <summary>
        /// Same compress, call, CheckWS and single-retry sequence, with no reply expected.
        /// </summary>
        public void InvokeServiceNonReturn(DataSet input) {
            string tmpstring = new GZipHelper().Compress(DataSetXmlSerializer(input));
            try {
                ws.InvokeServiceNonReturn(tmpstring);
            }
            catch {
                CheckWS();
                ws.InvokeServiceNonReturn(tmpstring);
            }
        }
        /// <summary>
        /// Returns the service's string reply as received; unlike the DataSet path, nothing here
        /// decompresses it.
        /// </summary>
        public string InvokeServiceReturnString(DataSet input) {

            string tmpstring = new GZipHelper().Compress(DataSetXmlSerializer(input));
            try {
                return ws.InvokeServiceReturnString(tmpstring);
            }
            catch {
                CheckWS();
                return ws.InvokeServiceReturnString(tmpstring);
            }
        }
        public DataSet InvokeServiceReturnDataSet(DataSet input) {
            return InvokeServiceString2DataSet(InvokeServiceDataSet2GZip(input));
        }

        /// <summary>
        /// Returns the still-compressed reply string; InvokeServiceString2DataSet splits and
        /// decompresses it.
        /// </summary>
        private string InvokeServiceDataSet2GZip(DataSet input) {
            GZipHelper ghelper = new GZipHelper();
            string tmpstring = ghelper.Compress(DataSetXmlSerializer(input));

            try {
                return ws.InvokeServiceReturnDataSet(tmpstring);
            }
            catch (Exception ex) {
                // Logs the cached URL plus the Value column of the first two rows, and of the
                // third when present, so the input needs at least two parameter rows for this line
                // to run. Through CreateInputDataSet these are the first values passed, e.g.
                // ServiceName and ActionCode.
                Logger.TraceLog(aliveUrl + " " + input.Tables[0].Rows[0][1] + " " + input.Tables[0].Rows[1][1] + " " + (input.Tables[0].Rows.Count > 2 ? input.Tables[0].Rows[2][1] : "") + " " + ex.ToString());
                CheckWS();
                return ws.InvokeServiceReturnDataSet(tmpstring);
            }
        }
        /// <summary>
        /// Expects the reply as a compressed schema, optionally followed by an underscore and
        /// compressed data; with only the schema part the tables are created empty.
        /// </summary>
        private DataSet InvokeServiceString2DataSet(string outputString) {

            GZipHelper ghelper = new GZipHelper();

            string[] outputStringList = outputString.Split('_');
            DataSet outputDateSet = new DataSet();

            // The schema is read first, so ReadXml fills the declared tables and column types
            // instead of inferring them from the data.
            outputDateSet.ReadXmlSchema(new StringReader(ghelper.Decompress(outputStringList[0])));
            if (outputStringList.Length > 1) {
                outputDateSet.ReadXml(new StringReader(ghelper.Decompress(outputStringList[1])));
            }

            // Marks the loaded rows Unchanged so that later change tracking starts from the
            // server's data; the schema must declare at least one table or this index throws.
            outputDateSet.Tables[0].AcceptChanges();
            return outputDateSet;
        }

        /// <summary>
        /// Builds one Name/Value row per parameter, pairing by index: parameters
        /// {"ServiceName","ActionCode","id"} with values {"OrderSignVerify","GetCert",ID} give
        /// three rows. values must be at least as long as parameters, and extra values are ignored.
        /// </summary>
        private DataSet CreateInputDataSet(string[] parameters, string[] values) {

            DataTable parameterTable = new DataTable();
            parameterTable.Columns.Add("Name", typeof(string));
            parameterTable.Columns.Add("Value", typeof(string));

            DataRow thisRow = null;
            for (int i = 0; i < parameters.Length; i++) {
                thisRow = parameterTable.NewRow();
                thisRow["Name"] = parameters[i];
                thisRow["Value"] = values[i];
                parameterTable.Rows.Add(thisRow);
            }
            return new DataSet() { Tables = { parameterTable } };
        }

        /// <summary>
        /// Serialises the DataSet to XML in memory and decodes it as UTF-8, the encoding WriteXml
        /// uses by default when writing to a stream.
        /// </summary>
        private string DataSetXmlSerializer(DataSet ds) {
            using (MemoryStream memoryStream = new MemoryStream()) {
                ds.WriteXml(memoryStream);
                // GetBuffer returns the whole backing array, which can be longer than the written
                // data, so decoding is bounded by Length.
                return (new string(Encoding.UTF8.GetChars(memoryStream.GetBuffer(), 0, (int)memoryStream.Length)));
            }
        }
        #endregion

        #region webservicec

        /// <summary>
        /// Each wrapper in this region makes one call, and on any exception runs CheckWS and
        /// repeats the call once with the same arguments; a failure of that repeat reaches the
        /// caller.
        /// </summary>
        public string SaveGroup(string traderKey, int groupSn, string groupId, string groupName) {
            try {
                return ws.SaveGroup(traderKey, groupSn, groupId, groupName);
            }
            catch {
                CheckWS();
                return ws.SaveGroup(traderKey, groupSn, groupId, groupName);
            }
        }
        public string DeleteGroup(int groupSn) {
            try {
                return ws.DeleteGroup(groupSn);
            }
            catch {
                CheckWS();
                return ws.DeleteGroup(groupSn);
            }
        }
        public DataSet GetGroupList(string traderKey) {
            try {
                return ws.GetGroupList(traderKey);
            }
            catch {
                CheckWS();
                return ws.GetGroupList(traderKey);
            }
        }
        public string SaveCommodity(int groupSn, int commoditySn, string commodityId,
                                        string commodx, string limitEnum, short lot, decimal price,
                                        string sideEnum, string tmInForceEnum, string fullAccount) {
            try {
                return ws.SaveCommodity(groupSn, commoditySn, commodityId, commodx, limitEnum, lot, price, sideEnum, tmInForceEnum, fullAccount);
            }
            catch {
                CheckWS();
                return ws.SaveCommodity(groupSn, commoditySn, commodityId, commodx, limitEnum, lot, price, sideEnum, tmInForceEnum, fullAccount);
            }
        }
        public string DeleteCommodity(int groupSn, int commoditySn) {
            try {
                return ws.DeleteCommodity(groupSn, commoditySn);
            }
            catch {
                CheckWS();
                return ws.DeleteCommodity(groupSn, commoditySn);
            }
        }
        public DataSet GetCommodityList(int groupSn) {
            try {
                return ws.GetCommodityList(groupSn);
            }
            catch {
                CheckWS();
                return ws.GetCommodityList(groupSn);
            }
        }
        public string GetLastMonthCommodityInfo() {
            try {
                return ws.GetLastMonthCommodityInfo();
            }
            catch {
                CheckWS();
                return ws.GetLastMonthCommodityInfo();
            }
        }
        public string GetLastMonthFuturesCommodity() {
            try {
                return ws.GetLastMonthFuturesCommodity();
            }
            catch {
                CheckWS();
                return ws.GetLastMonthFuturesCommodity();
            }
        }
        public string GetLastMonthOptionCommodity() {
            try {
                return ws.GetLastMonthOptionCommodity();
            }
            catch {
                CheckWS();
                return ws.GetLastMonthOptionCommodity();
            }
        }
        public string GetIndxFutures(string date, string fileName) {
            try {
                return ws.GetIndxFutures(date, fileName);
            }
            catch {
                CheckWS();
                return ws.GetIndxFutures(date, fileName);
            }
        }
        public DataSet GetHotKeyKind() {
            try {
                return ws.GetHotKeyKind();
            }
            catch {
                CheckWS();
                return ws.GetHotKeyKind();
            }
        }
        public DataSet GetHotKeySetting(string traderKey) {
            try {
                return ws.GetHotKeySetting(traderKey);
            }
            catch {
                CheckWS();
                return ws.GetHotKeySetting(traderKey);
            }
        }
        public string SaveHotKey(string formId, string kind, string traderKey, string hotKeyText, string hotKeyValue, string value) {
            try {
                return ws.SaveHotKey(formId, kind, traderKey, hotKeyText, hotKeyValue, value);
            }
            catch {
                CheckWS();
                return ws.SaveHotKey(formId, kind, traderKey, hotKeyText, hotKeyValue, value);
            }
        }
        public string DeleteHotKey(string formId, string kind, string traderKey, string hotKeyValue) {
            try {
                return ws.DeleteHotKey(formId, kind, traderKey, hotKeyValue);
            }
            catch {
                CheckWS();
                return ws.DeleteHotKey(formId, kind, traderKey, hotKeyValue);
            }
        }

        /// <summary>
        /// When Global.Trader.isImrea多PC登入 is set, both tradeId and tradeKey are replaced by
        /// Global.Trader.BRIVATIXLoginText before the call, for the first attempt and the retry
        /// alike.
        /// </summary>
        public DataSet GetOrderServer(string configMode, string IP, string tradeId, string tradeKey, string tradeType, string badOrderServerIP) {
            if (Global.Trader.isImrea多PC登入) {
                tradeId = Global.Trader.BRIVATIXLoginText;
                tradeKey = Global.Trader.BRIVATIXLoginText;
            }

            try {
                return ws.GetOrderServer(configMode, IP, tradeId, tradeKey, tradeType, badOrderServerIP);
            }
            catch {
                CheckWS();
                return ws.GetOrderServer(configMode, IP, tradeId, tradeKey, tradeType, badOrderServerIP);
            }
        }

        public DataSet GetBankAccount(string conStr, string branch, string account) {
            try {
                return ws.GetBankAccount(conStr, branch, account);
            }
            catch {
                CheckWS();
                return ws.GetBankAccount(conStr, branch, account);
            }
        }
        public string Withdrawal(string conStr, string as_apply_id, string as_branch,
                                string as_account, string as_bank_no, string as_bank_accno,
                                string as_currency, string ad_amout, string as_source,
                                string as_apply_source, string as_account_sum, string as_apply_date,
                                string strPlain, string strSignSignature) {
            try {
                return ws.Withdrawal(conStr, as_apply_id, as_branch,
                                as_account, as_bank_no, as_bank_accno,
                                as_currency, ad_amout, as_source,
                                as_apply_source, as_account_sum, as_apply_date,
                                strPlain, strSignSignature);
            }
            catch {
                CheckWS();
                return ws.Withdrawal(conStr, as_apply_id, as_branch,
                                as_account, as_bank_no, as_bank_accno,
                                as_currency, ad_amout, as_source,
                                as_apply_source, as_account_sum, as_apply_date,
                                strPlain, strSignSignature);
            }
        }
        public DataSet GetWithdrawList(string conStr, string branch, string account) {
            try {
                return ws.GetWithdrawList(conStr, branch, account);
            }
            catch {
                CheckWS();
                return ws.GetWithdrawList(conStr, branch, account);
            }
        }
        public string CancelWithdraw(string conStr, string apply_date, string serial_no, string host_id) {
            try {
                return ws.CancelWithdraw(conStr, apply_date, serial_no, host_id);
            }
            catch {
                CheckWS();
                return ws.CancelWithdraw(conStr, apply_date, serial_no, host_id);
            }
        }

        /// <summary>
        /// Void wrappers retry the same way; the caller gets no result, only an exception if the
        /// repeat also fails.
        /// </summary>
        public void UpdateLogFile(string traderKey, string logType, string content) {
            try {
                ws.UpdateLogFile(traderKey, logType, content);
            }
            catch {
                CheckWS();
                ws.UpdateLogFile(traderKey, logType, content);
            }
        }
        public void UpdateNonCompressFile(string traderKey, string fileName, string content) {
            try {
                ws.UpdateNonCompressFile(traderKey, fileName, content);
            }
            catch {
                CheckWS();
                ws.UpdateNonCompressFile(traderKey, fileName, content);
            }
        }

        public void UpdateForeignVerifyInfo(string id, string orderString, string signature, string branch, string account, string networkId, string actionCode) {
            try {
                ws.UpdateForeignVerifyInfo(id, orderString, signature, branch, account, networkId, actionCode);
            }
            catch {
                CheckWS();
                ws.UpdateForeignVerifyInfo(id, orderString, signature, branch, account, networkId, actionCode);
            }
        }
        public string SignatureVerify_Network(string ID, string Data, string Signature, string network_sno) {
            try {
                return ws.SignatureVerify_Network(ID, Data, Signature, network_sno);
            }
            catch {
                CheckWS();
                return ws.SignatureVerify_Network(ID, Data, Signature, network_sno);
            }
        }

        //舊的海外期貨簽章驗證
        public string SignatureVerify(string ID, string Data, string Signature,string branch,string account,string order_no, char action_code) {
            try {
                return ws.SignatureVerify(ID, Data, Signature, branch, account, order_no, action_code);
            }
            catch {
                CheckWS();
                return ws.SignatureVerify(ID, Data, Signature, branch, account, order_no, action_code);
            }
        }
        /// <summary>
        /// Goes through the generic string call of the shared Global.wsRouting instance, which
        /// already has its own retry; this method then adds an outer CheckWS and repeat on this
        /// instance.
        /// </summary>
        public string GetCert(string ID) {
            try {
                return Global.wsRouting.InvokeServiceReturnString(
                        new string[] { "ServiceName", "ActionCode", "id" },
                        new string[] { "OrderSignVerify", "GetCert", ID });
            }
            catch {
                CheckWS();
                return Global.wsRouting.InvokeServiceReturnString(
                        new string[] { "ServiceName", "ActionCode", "id" },
                        new string[] { "OrderSignVerify", "GetCert", ID });
            }
        }

        /// <summary>
        /// Starts the proxy's event-based asynchronous call and returns the proxy at once. Only
        /// failures raised while starting the call reach the catch, and the result is delivered by
        /// the proxy, not returned here.
        /// </summary>
        public BRIVATIXWebService SybaseQuery_Cps_cust(string conStr, string[] parmValue) {
            try {
                ws.SybaseQuery_Cps_custAsync(conStr, parmValue);
                return ws;
            }
            catch {
                CheckWS();
                ws.SybaseQuery_Cps_custAsync(conStr, parmValue);
                return ws;
            }
        }

        public BRIVATIXWebService SybaseQuery_Cps_cust_sum(string conStr, string[] parmValue) {
            try {
                ws.SybaseQuery_Cps_cust_sumAsync(conStr, parmValue);
                return ws;
            }
            catch {
                CheckWS();
                ws.SybaseQuery_Cps_cust_sumAsync(conStr, parmValue);
                return ws;
            }
        }

        /// <summary>
        /// Unlike the two methods above, this query waits for its DataSet result.
        /// </summary>
        public DataSet SybaseQuery_Cps_cust_detail(string conStr, string[] parmValue) {
            try {
                return ws.SybaseQuery_Cps_cust_detail(conStr, parmValue);
            }
            catch {
                CheckWS();
                return ws.SybaseQuery_Cps_cust_detail(conStr, parmValue);
            }
        }

        public DataSet sybaseQueryCusCash(string conStr, string[][] parmBranchAccount) {
            try {
                return ws.sybaseQueryCusCash(conStr, parmBranchAccount);
            }
            catch {
                CheckWS();
                return ws.sybaseQueryCusCash(conStr, parmBranchAccount);
            }
        }

        public string[] U_Login(string LoginID, string Password) {
            try {
                return ws.U_Login(LoginID, Password);
            }
            catch {
                CheckWS();
                return ws.U_Login(LoginID, Password);
            }
        }

        public string Update_BRIVATIX_Login_Log(string trader_key, string LocalIP, string YMFversion) {
            try {
                return ws.Update_BRIVATIX_Login_Log(trader_key, LocalIP, YMFversion);
            }
            catch {
                CheckWS();
                return ws.Update_BRIVATIX_Login_Log(trader_key, LocalIP, YMFversion);
            }
        }

        /// <summary>
        /// Starts Exec_Fitx_Offset_ALLAsync and returns the proxy, as the other asynchronous
        /// wrappers do; the result does not come back through this method.
        /// </summary>
        public BRIVATIXWebService Exec_Fitx_Offset(string conStr, string branch, string account, string sales_id, string month, string bs, int lots, string mode, int serial) {
            try {
                ws.Exec_Fitx_Offset_ALLAsync(conStr, branch, account, sales_id, month, bs, lots, mode, serial);
                return ws;
            }
            catch {
                CheckWS();
                ws.Exec_Fitx_Offset_ALLAsync(conStr, branch, account, sales_id, month, bs, lots, mode, serial);
                return ws;
            }
        }
        
        public DataSet GetFitxOffsetLog(string conStr, string[] branch, string[] account, string date) {
            try {
                return ws.GetFitxOffsetLog(conStr, branch, account, date);
            }
            catch {
                CheckWS();
                return ws.GetFitxOffsetLog(conStr, branch, account, date);
            }
        }

        /// <summary>
        /// Only starts the upload; completion and any later failure are not reported through this
        /// method.
        /// </summary>
        public void UploadPos(string conStr, DataSet ds) {
            try {
                ws.UploadPosAsync(conStr,ds);
            }
            catch {
                CheckWS();
                ws.UploadPosAsync(conStr, ds);
            }
        }
        #endregion

        #region 確認現有的URL是否可以連線，或是換線路
        /// <summary>
        /// With a single candidate there is nothing to switch to, so it returns without probing.
        /// Otherwise it re-probes the cached URL first and keeps it if alive. Only after that fails
        /// does it start a fresh round over all candidates, which blocks until one responds or
        /// throws when all fail.
        /// </summary>
        public void CheckWS() {
            if (wsUrl.Length == 1)
                return;

            // Raised before probing, so the CheckLife call and the retry that follows each get 20
            // seconds.
            ws.Timeout = 20000;

            if (aliveUrl != "") {
                if (IsLift())
                    return;
            }

            connected.Clear();

            while (true) {
                GetNewUrl();
                if (IsLift())
                    break;
            }
            aliveUrl = ws.Url;
        }

        /// <summary>
        /// Probes the current ws.Url with CheckLife. Any exception counts as a dead endpoint and
        /// returns false after the host handling below.
        /// </summary>
        bool IsLift() {
            try {
                Logger.WriteDebug("WS URL " + ws.Url);
                ws.CheckLife();
                Logger.WriteDebug("WS URL " + ws.Url);
                return true;
            }
            catch (Exception ex) {

                // For each of three fixed hosts, when the failed URL contains it, that URL is
                // taken out of connected and the first wsUrl entry holding the host is rewritten
                // to a replacement host. The next round can then try the rewritten address as an
                // untried entry. The proxy's own Url is not changed here.
                if (ws.Url.IndexOf("10.214.10.201") >= 0) {
                    connected.Remove(ws.Url);
                    for (int i = 0; i < wsUrl.Length; i++) {
                        if (wsUrl[i].IndexOf("10.214.10.201") >= 0) {
                            wsUrl[i] = wsUrl[i].Replace("10.214.10.201", "203.0.113.108");
                            break;
                        }
                    }
                }
                // The same rewrite for a second fixed host.
                if (ws.Url.IndexOf("10.214.17.81") >= 0) {
                    connected.Remove(ws.Url);
                    for (int i = 0; i < wsUrl.Length; i++) {
                        if (wsUrl[i].IndexOf("10.214.17.81") >= 0) {
                            wsUrl[i] = wsUrl[i].Replace("10.214.17.81", "203.0.113.63");
                            break;
                        }
                    }
                }
                // The same rewrite for a third fixed host, which maps to the same replacement as
                // the previous one.
                if (ws.Url.IndexOf("10.214.17.82") >= 0) {
                    connected.Remove(ws.Url);
                    for (int i = 0; i < wsUrl.Length; i++) {
                        if (wsUrl[i].IndexOf("10.214.17.82") >= 0) {
                            wsUrl[i] = wsUrl[i].Replace("10.214.17.82", "203.0.113.63");
                            break;
                        }
                    }
                }

                // The exception text is logged before returning false, so each failed candidate
                // leaves a trace.
                Logger.TraceLogFlush("無法連線WebServcie自動更新換url " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Picks a random candidate not yet in connected, sets it on the proxy and records it.
        /// Reaching a count equal to wsUrl.Length is the stop rule, so connected must hold only
        /// distinct current entries of wsUrl: with two URLs, two failed picks make the third call
        /// throw.
        /// </summary>
        void GetNewUrl() {
            Random rnd = new Random();
            do {
                if (wsUrl.Length == connected.Count) {
                    throw new WebException("無法連線網路服務!");
                }
                // A random pick can land on a URL already tried; the loop then draws again, so the
                // number of draws varies, but each call ends once an untried entry comes up.
                ws.Url = wsUrl[rnd.Next(0, wsUrl.Length)];
                // The logged form drops the service file name, keeping the host and path.
                Logger.TraceLogFlush("嘗試連接 " + ws.Url.Replace("/BRIVATIXService.asmx", ".asmx"));
            } while (connected.Contains(ws.Url));
            connected.Add(ws.Url);
        }
        #endregion
    }
}
