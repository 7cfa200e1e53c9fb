namespace BRIVATIX.WebReference_Normal {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FutureSoap", Namespace="http://tempuri.org/")]
    public partial class Future : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback BRIVATIX_Gateway_CheckOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        #region 
        /// <summary>
        /// Welcome Function_網路喚醒
        /// </summary>
        public static void Wakening() {
            Future present_Object = new Future();
            present_Object.BRIVATIX_Gateway_Check("", "", "", "", "", "", "", "", "", "");
        }
        #endregion

        /// <remarks/>
        public Future() {
            this.Url = "http://203.0.113.74/FPD_WebService/Future.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event BRIVATIX_Gateway_CheckCompletedEventHandler BRIVATIX_Gateway_CheckCompleted;

        #region
        /// <summary>
        /// 檢查器_交易所閘道
        /// </summary>
        /// <param name="通行碼">由服務提供者給定</param>
        /// <param name="母帳號">交易人之母帳號</param>
        /// <param name="子帳號">交易人之子帳號</param>
        /// <param name="商品代號">Ex:TXO</param>
        /// <param name="契約月份">格式為(年/月)</param>
        /// <param name="數量">委託數量</param>
        /// <param name="價格">若為市價請填零</param>
        /// <param name="買賣別">空字串為後台自動依價格判斷,或是填B、S</param>
        /// <param name="履約價">若非選擇權請填零</param>
        /// <param name="買賣權別">零字串為後台自動依價格判斷,或是填C、P</param>
        /// <returns></returns>
        #endregion
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BRIVATIX_Gateway_Check", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] BRIVATIX_Gateway_Check(string 通行碼, string 母帳號, string 子帳號, string 商品代號, string 契約月份, string 數量, string 價格, string 買賣別, string 履約價, string 買賣權別) {
            object[] results = this.Invoke("BRIVATIX_Gateway_Check", new object[] {
                    通行碼,
                    母帳號,
                    子帳號,
                    商品代號,
                    契約月份,
                    數量,
                    價格,
                    買賣別,
                    履約價,
                    買賣權別});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBRIVATIX_Gateway_Check(string 通行碼, string 母帳號, string 子帳號, string 商品代號, string 契約月份, string 數量, string 價格, string 買賣別, string 履約價, string 買賣權別, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BRIVATIX_Gateway_Check", new object[] {
                        通行碼,
                        母帳號,
                        子帳號,
                        商品代號,
                        契約月份,
                        數量,
                        價格,
                        買賣別,
                        履約價,
                        買賣權別}, callback, asyncState);
        }

        /// <remarks/>
        public string[] EndBRIVATIX_Gateway_Check(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }

        /// <remarks/>
        public void BRIVATIX_Gateway_CheckAsync(string 通行碼, string 母帳號, string 子帳號, string 商品代號, string 契約月份, string 數量, string 價格, string 買賣別, string 履約價, string 買賣權別) {
            this.BRIVATIX_Gateway_CheckAsync(通行碼, 母帳號, 子帳號, 商品代號, 契約月份, 數量, 價格, 買賣別, 履約價, 買賣權別, null);
        }
        
        /// <remarks/>
        public void BRIVATIX_Gateway_CheckAsync(string 通行碼, string 母帳號, string 子帳號, string 商品代號, string 契約月份, string 數量, string 價格, string 買賣別, string 履約價, string 買賣權別, object userState) {
            if ((this.BRIVATIX_Gateway_CheckOperationCompleted == null)) {
                this.BRIVATIX_Gateway_CheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBRIVATIX_Gateway_CheckOperationCompleted);
            }
            this.InvokeAsync("BRIVATIX_Gateway_Check", new object[] {
                        通行碼,
                        母帳號,
                        子帳號,
                        商品代號,
                        契約月份,
                        數量,
                        價格,
                        買賣別,
                        履約價,
                        買賣權別}, this.BRIVATIX_Gateway_CheckOperationCompleted, userState);
        }
        
        private void OnBRIVATIX_Gateway_CheckOperationCompleted(object arg) {
            if ((this.BRIVATIX_Gateway_CheckCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BRIVATIX_Gateway_CheckCompleted(this, new BRIVATIX_Gateway_CheckCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BRIVATIX_Gateway_CheckCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal BRIVATIX_Gateway_CheckCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
}
