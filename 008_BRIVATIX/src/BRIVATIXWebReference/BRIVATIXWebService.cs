/*
 * Wraps each operation of one SOAP service in a typed method that passes the operation name and an
 * argument array to the inherited Invoke. Invoke builds the request, posts it to Url and returns
 * the reply's values as an object array, whose first slot is cast to the declared return type. The
 * operations cover generic invoke calls, groups and commodities, hot keys, order-server lookup,
 * withdrawals, signature checks, log uploads and account queries. Four operations also have
 * asynchronous forms: each lazily creates one completion callback, keeps it in a field and hands
 * it to InvokeAsync. Of these, only SybaseQuery_Cps_cust forwards its completion to a public
 * event.
 */
namespace BRIVATIX.BRIVATIXWebReference {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;


    /// <summary>
    /// Client of the program's web service BRIVATIXService.asmx (SOAP 1.1, document/literal, namespace
    /// http://tempuri.org/). WSRouting sets Url to the address it finds alive. The InvokeService*
    /// calls carry a DataSet of Name/Value rows as XML, gzipped and base64-encoded (GZipHelper); the
    /// DataSet reply is two such strings, schema and data, joined by '_'.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BRIVATIXServiceSoap", Namespace="http://tempuri.org/")]
    public partial class BRIVATIXWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// One completion callback per asynchronous operation; each stays null until the first
        /// matching Async call creates it, and that same delegate is then reused for every later
        /// call.
        /// </summary>
        private System.Threading.SendOrPostCallback SybaseQuery_Cps_custOperationCompleted;
        private System.Threading.SendOrPostCallback SybaseQuery_Cps_cust_sumOperationCompleted;
        private System.Threading.SendOrPostCallback Exec_Fitx_Offset_ALLOperationCompleted;
        private System.Threading.SendOrPostCallback UploadPosOperationCompleted;

        /// <summary>
        /// Sets the default endpoint; every call goes to whatever Url holds at the moment it is
        /// made, so reassigning Url redirects later calls without creating a new instance.
        /// </summary>
        public BRIVATIXWebService() {
            this.Url = "https://app.brokerage.example/BRIVATIXWebService/BRIVATIXService.asmx";
        }

        /// <summary>
        /// Raised when an asynchronous SybaseQuery_Cps_cust call finishes, with its result, error,
        /// cancel flag and user state; if nobody subscribes, the outcome is dropped.
        /// </summary>
        public event SybaseQuery_Cps_custCompletedEventHandler SybaseQuery_Cps_custCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InvokeServiceNonReturnOneWay", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, OneWay=true)]
        public void InvokeServiceNonReturnOneWay(string input) {
            // With OneWay set, Invoke returns once the request is sent and reads no reply body, so
            // a failure while the server processes input does not come back here as an exception.
            this.Invoke("InvokeServiceNonReturnOneWay", new object[] {input});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckLife", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CheckLife() {
            // Sends an empty request and ignores the reply; the only signal is whether Invoke
            // returns or throws, either a SOAP fault or a transport error, which is what makes it
            // usable to test whether the endpoint answers.
            this.Invoke("CheckLife", new object[] {});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InvokeServiceNonReturn", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InvokeServiceNonReturn(string input) {
            // Unlike the one-way variant, this waits for the response, so a fault raised while the
            // server handles input comes back to the caller as an exception.
            this.Invoke("InvokeServiceNonReturn", new object[] {input});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InvokeServiceReturnString", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InvokeServiceReturnString(string input) {
            // Invoke finds this method's SOAP settings by the name string, so the string must stay
            // equal to the C# method name. results[0] holds the return value, and the cast gives
            // null if the reply carries none.
            object[] results = this.Invoke("InvokeServiceReturnString", new object[] {input});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InvokeServiceReturnDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InvokeServiceReturnDataSet(string input) {
            // The reply arrives as a single string; it is turned into a DataSet outside this
            // class.
            object[] results = this.Invoke("InvokeServiceReturnDataSet", new object[] {input});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SaveGroup(string traderKey, int groupSn, string groupId, string groupName) {
            // Invoke pairs the array entries with this method's parameters by position, so the
            // array must list them in signature order; groupSn goes out as an integer.
            object[] results = this.Invoke("SaveGroup", new object[] {traderKey, groupSn, groupId, groupName});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteGroup(int groupSn) {
            // The server's string reply is returned unchanged; nothing here interprets it.
            object[] results = this.Invoke("DeleteGroup", new object[] {groupSn});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGroupList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetGroupList(string traderKey) {
            // The DataSet is rebuilt by XML deserialization from the schema and rows written into
            // the reply, so its tables and columns are whatever the server sends.
            object[] results = this.Invoke("GetGroupList", new object[] {traderKey});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveCommodity", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SaveCommodity(int groupSn, int commoditySn, string commodityId, string commodx, string limitEnum, short lot, decimal price, string sideEnum, string tmInForceEnum, string fullAccount) {
            // lot is a short, so a count outside -32768..32767 cannot be passed; price travels as
            // an xs:decimal and keeps its exact digits. All ten values are paired with the
            // signature by position.
            object[] results = this.Invoke("SaveCommodity", new object[] {groupSn, commoditySn, commodityId, commodx, limitEnum, lot, price, sideEnum, tmInForceEnum, fullAccount});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteCommodity", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteCommodity(int groupSn, int commoditySn) {
            // Both keys are ints, sent in the order groupSn then commoditySn; swapping them still
            // compiles but names a different commodity.
            object[] results = this.Invoke("DeleteCommodity", new object[] {groupSn, commoditySn});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCommodityList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetCommodityList(int groupSn) {
            // The reply is deserialized into a DataSet whose layout is fixed by the server.
            object[] results = this.Invoke("GetCommodityList", new object[] {groupSn});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLastMonthCommodityInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLastMonthCommodityInfo() {
            // Takes no arguments; the reply string is returned as is, and any parsing happens in
            // the caller.
            object[] results = this.Invoke("GetLastMonthCommodityInfo", new object[] {});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLastMonthFuturesCommodity", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLastMonthFuturesCommodity() {
            object[] results = this.Invoke("GetLastMonthFuturesCommodity", new object[] {});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLastMonthOptionCommodity", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLastMonthOptionCommodity() {
            object[] results = this.Invoke("GetLastMonthOptionCommodity", new object[] {});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetIndxFutures", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetIndxFutures(string date, string fileName) {
            // date and fileName go out as plain strings with no format check on this side, so the
            // server receives exactly what the caller passes.
            object[] results = this.Invoke("GetIndxFutures", new object[] {date, fileName});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetHotKeyKind", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetHotKeyKind() {
            // No arguments; the returned DataSet is built from the reply's schema and rows.
            object[] results = this.Invoke("GetHotKeyKind", new object[] {});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetHotKeySetting", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetHotKeySetting(string traderKey) {
            object[] results = this.Invoke("GetHotKeySetting", new object[] {traderKey});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveHotKey", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SaveHotKey(string formId, string kind, string traderKey, string hotKeyText, string hotKeyValue, string value) {
            // Six string parameters are passed by position; swapping two of them compiles but
            // sends values into the wrong fields.
            object[] results = this.Invoke("SaveHotKey", new object[] {formId, kind, traderKey, hotKeyText, hotKeyValue, value});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteHotKey", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteHotKey(string formId, string kind, string traderKey, string hotKeyValue) {
            // Uses the same positional pairing as SaveHotKey, but with four values and without
            // hotKeyText.
            object[] results = this.Invoke("DeleteHotKey", new object[] {formId, kind, traderKey, hotKeyValue});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOrderServer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetOrderServer(string configMode, string IP, string tradeId, string tradeKey, string tradeType, string badOrderServerIP) {
            // All six arguments are strings and are paired with the operation's parameters by
            // position; the DataSet comes from the reply.
            object[] results = this.Invoke("GetOrderServer", new object[] {configMode, IP, tradeId, tradeKey, tradeType, badOrderServerIP});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetBankAccount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetBankAccount(string conStr, string branch, string account) {
            object[] results = this.Invoke("GetBankAccount", new object[] {conStr, branch, account});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Withdrawal", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Withdrawal(string conStr, string as_apply_id, string as_branch, string as_account, string as_bank_no, string as_bank_accno, string as_currency, string ad_amout, string as_source, string as_apply_source, string as_account_sum, string as_apply_date, string strPlain, string strSignSignature) {
            // Fourteen positional strings; ad_amout is a string, so no numeric check happens here,
            // and the array must keep the signature's exact order.
            object[] results = this.Invoke("Withdrawal", new object[] {conStr, as_apply_id, as_branch, as_account, as_bank_no, as_bank_accno, as_currency, ad_amout, as_source, as_apply_source, as_account_sum, as_apply_date, strPlain, strSignSignature});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWithdrawList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetWithdrawList(string conStr, string branch, string account) {
            // Takes the same three arguments as GetBankAccount; the reply DataSet is returned
            // unchanged.
            object[] results = this.Invoke("GetWithdrawList", new object[] {conStr, branch, account});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CancelWithdraw", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CancelWithdraw(string conStr, string apply_date, string serial_no, string host_id) {
            // Four positional strings; the server's string reply is returned unchanged.
            object[] results = this.Invoke("CancelWithdraw", new object[] {conStr, apply_date, serial_no, host_id});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateLogFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateLogFile(string traderKey, string logType, string content) {
            // Returns nothing, yet this is not one-way: Invoke waits for the reply, so a fault
            // still surfaces as an exception.
            this.Invoke("UpdateLogFile", new object[] {traderKey, logType, content});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateNonCompressFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateNonCompressFile(string traderKey, string fileName, string content) {
            // Also waits for the reply; content is sent as the string given, with no compression
            // added here.
            this.Invoke("UpdateNonCompressFile", new object[] {traderKey, fileName, content});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateForeignVerifyInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateForeignVerifyInfo(string id, string orderString, string signature, string branch, string account, string networkId, string actionCode) {
            // Seven strings are sent by position; the call waits for the reply even though it
            // returns nothing.
            this.Invoke("UpdateForeignVerifyInfo", new object[] {id, orderString, signature, branch, account, networkId, actionCode});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SignatureVerify_Network", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SignatureVerify_Network(string ID, string Data, string Signature, string network_sno) {
            // Returns the server's reply string; the verification itself happens on the server.
            object[] results = this.Invoke("SignatureVerify_Network", new object[] {ID, Data, Signature, network_sno});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SignatureVerify", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SignatureVerify(string ID, string Data, string Signature, string branch, string account, string order_no, char action_code) {
            // action_code is a char, which XmlSerializer writes as its numeric code, so 'A' goes
            // out as 65.
            object[] results = this.Invoke("SignatureVerify", new object[] {ID, Data, Signature, branch, account, order_no, action_code});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SybaseQuery_Cps_cust_detail", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet SybaseQuery_Cps_cust_detail(string conStr, string[] parmValue) {
            // Each entry of parmValue becomes one child element of the request, in array order.
            object[] results = this.Invoke("SybaseQuery_Cps_cust_detail", new object[] {conStr, parmValue});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/sybaseQueryCusCash", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet sybaseQueryCusCash(string conStr, string[][] parmBranchAccount) {
            // parmBranchAccount is a jagged array, serialized as nested string arrays, so each
            // inner array travels as its own group of values.
            object[] results = this.Invoke("sybaseQueryCusCash", new object[] {conStr, parmBranchAccount});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/U_Login", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] U_Login(string LoginID, string Password) {
            // Returns the whole string array from the reply; its length and layout are set by the
            // server.
            object[] results = this.Invoke("U_Login", new object[] {LoginID, Password});
            return ((string[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Update_BRIVATIX_Login_Log", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Update_BRIVATIX_Login_Log(string trader_key, string LocalIP, string YMFversion) {
            // Sends three strings and returns the server's string reply.
            object[] results = this.Invoke("Update_BRIVATIX_Login_Log", new object[] {trader_key, LocalIP, YMFversion});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFitxOffsetLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetFitxOffsetLog(string conStr, string[] branch, string[] account, string date) {
            // branch and account are separate arrays sent side by side; the pairing of their
            // entries is left to the server.
            object[] results = this.Invoke("GetFitxOffsetLog", new object[] {conStr, branch, account, date});
            return ((System.Data.DataSet)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SybaseQuery_Cps_cust", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet SybaseQuery_Cps_cust(string conStr, string[] parmValue) {
            // Synchronous form of the query; it blocks until the DataSet arrives or Invoke throws.
            object[] results = this.Invoke("SybaseQuery_Cps_cust", new object[] {conStr, parmValue});
            return ((System.Data.DataSet)(results[0]));
        }

        public void SybaseQuery_Cps_custAsync(string conStr, string[] parmValue) {
            // Overload without a user state; completion still reaches
            // SybaseQuery_Cps_custCompleted, with UserState null.
            this.SybaseQuery_Cps_custAsync(conStr, parmValue, null);
        }

        public void SybaseQuery_Cps_custAsync(string conStr, string[] parmValue, object userState) {
            // The callback is created on first use only, so every async call of this operation
            // shares one delegate.
            if ((this.SybaseQuery_Cps_custOperationCompleted == null)) {
                this.SybaseQuery_Cps_custOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSybaseQuery_Cps_custOperationCompleted);
            }
            // InvokeAsync returns at once. The reply is handled later through the callback, which
            // is posted to the synchronization context current at the start; started from a
            // WinForms UI thread, the handler runs on that thread.
            this.InvokeAsync("SybaseQuery_Cps_cust", new object[] {conStr, parmValue}, this.SybaseQuery_Cps_custOperationCompleted, userState);
        }

        private void OnSybaseQuery_Cps_custOperationCompleted(object arg) {
            // Subscribers are checked first, so no event args are built when nobody listens.
            if ((this.SybaseQuery_Cps_custCompleted != null)) {
                // InvokeAsync passes InvokeCompletedEventArgs as arg, so this cast holds; Results
                // is still the raw object array from the reply.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are passed along, and a handler must check them before
                // reading the result, because a failed or cancelled call carries no reply data.
                this.SybaseQuery_Cps_custCompleted(this, new SybaseQuery_Cps_custCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SybaseQuery_Cps_cust_sum", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet SybaseQuery_Cps_cust_sum(string conStr, string[] parmValue) {
            // Synchronous form; the reply is cast from results[0] to a DataSet.
            object[] results = this.Invoke("SybaseQuery_Cps_cust_sum", new object[] {conStr, parmValue});
            return ((System.Data.DataSet)(results[0]));
        }

        public void SybaseQuery_Cps_cust_sumAsync(string conStr, string[] parmValue) {
            // Forwards with a null user state.
            this.SybaseQuery_Cps_cust_sumAsync(conStr, parmValue, null);
        }

        public void SybaseQuery_Cps_cust_sumAsync(string conStr, string[] parmValue, object userState) {
            // Creates the completion delegate on the first call and reuses it afterwards.
            if ((this.SybaseQuery_Cps_cust_sumOperationCompleted == null)) {
                this.SybaseQuery_Cps_cust_sumOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSybaseQuery_Cps_cust_sumOperationCompleted);
            }
            // Returns at once; completion goes through
            // OnSybaseQuery_Cps_cust_sumOperationCompleted.
            this.InvokeAsync("SybaseQuery_Cps_cust_sum", new object[] {conStr, parmValue}, this.SybaseQuery_Cps_cust_sumOperationCompleted, userState);
        }

        private void OnSybaseQuery_Cps_cust_sumOperationCompleted(object arg) {
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Exec_Fitx_Offset_ALL", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Exec_Fitx_Offset_ALL(string conStr, string branch, string account, string sales_id, string month, string bs, int lots, string mode, int serial) {
            // Returns nothing but is not one-way, so Invoke waits for the reply; lots and serial
            // go out as ints and the rest as strings, all by position.
            this.Invoke("Exec_Fitx_Offset_ALL", new object[] {conStr, branch, account, sales_id, month, bs, lots, mode, serial});
        }

        public void Exec_Fitx_Offset_ALLAsync(string conStr, string branch, string account, string sales_id, string month, string bs, int lots, string mode, int serial) {
            // Forwards all nine values with a null user state.
            this.Exec_Fitx_Offset_ALLAsync(conStr, branch, account, sales_id, month, bs, lots, mode, serial, null);
        }

        public void Exec_Fitx_Offset_ALLAsync(string conStr, string branch, string account, string sales_id, string month, string bs, int lots, string mode, int serial, object userState) {
            // Creates the completion delegate once and reuses it for every later call.
            if ((this.Exec_Fitx_Offset_ALLOperationCompleted == null)) {
                this.Exec_Fitx_Offset_ALLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExec_Fitx_Offset_ALLOperationCompleted);
            }
            // The argument array must list the nine values in signature order, as in the
            // synchronous form.
            this.InvokeAsync("Exec_Fitx_Offset_ALL", new object[] {conStr, branch, account, sales_id, month, bs, lots, mode, serial}, this.Exec_Fitx_Offset_ALLOperationCompleted, userState);
        }

        private void OnExec_Fitx_Offset_ALLOperationCompleted(object arg) {
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadPos", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadPos(string conStr, System.Data.DataSet ds) {
            // ds is serialized with its schema and rows into the request body; nothing is
            // returned.
            this.Invoke("UploadPos", new object[] {conStr, ds});
        }

        public void UploadPosAsync(string conStr, System.Data.DataSet ds) {
            // Forwards with a null user state.
            this.UploadPosAsync(conStr, ds, null);
        }

        public void UploadPosAsync(string conStr, System.Data.DataSet ds, object userState) {
            // Creates the completion delegate once and reuses it for every later call.
            if ((this.UploadPosOperationCompleted == null)) {
                this.UploadPosOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadPosOperationCompleted);
            }
            // Returns at once; the DataSet is serialized when the request is sent.
            this.InvokeAsync("UploadPos", new object[] {conStr, ds}, this.UploadPosOperationCompleted, userState);
        }

        private void OnUploadPosOperationCompleted(object arg) {
        }

        /// <summary>
        /// The inherited cancel is protected, and this public method declared new lets outside
        /// callers cancel a pending call by the userState they passed to its Async method; the
        /// cancelled call then completes with Cancelled set.
        /// </summary>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
