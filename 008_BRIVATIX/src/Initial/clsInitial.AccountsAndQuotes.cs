/*
 * Loads the signed-in trader's login, account, group and fee data, and opens the push-server
 * connections for quotes and order reports. CheckObberaLogin authenticates through
 * Global.wsRouting, or returns a fixed reply for certain AppConfigMode and ID pairs, then splits
 * the authorized accounts and may validate a certificate by signing and verifying a string. The
 * loaders fill Global.DsAccount, DsGroupKey, DsGroupAccount and DsAccountFee from the routing
 * service, keyed by the trader or by LegalF for one SubType. InitPushServer must create
 * Global.clsPushServer before the connect methods call AddConnect on it. The report connector's
 * default branch reads Global.DsAccount, so the account loader must run first.
 */
using System;
using System.Text;
using System.Data;
using System.Configuration;

using System.Windows.Forms;
using MelvoTra;
using System.Threading;
using BRIVATIX.UISetting;
using System.Diagnostics;

namespace BRIVATIX.Initial {
	/// <summary>
	/// 程式起始
	/// </summary>
	public partial class clsInitial	{
		/// <summary>
		/// Returns an empty string on success, or a user-facing error message on failure;
		/// strAccount is only assigned once the response code is accepted. Certificate problems are
		/// reported through error boxes and Global.CertSN rather than through the return value, so
		/// login still succeeds when the certificate step fails.
		/// </summary>
		public String CheckObberaLogin(String strTraderId,String strPassword,ref String[] strAccount) { //登入元大員工系統檢查
            Logger.TraceLogFlush("CheckObberaLogin");
			// Element 0 of the login reply is a status code and element 1 is a ';'-separated list
			// of comma-separated account records.
			string[] astrLoginAuthorityAccount = null;

		    // Fixed replies for specific AppConfigMode and trader ID pairs bypass the routing
		    // service entirely; the password is ignored on these paths.
		    if(Global.AppConfigMode == "0" && strTraderId == "Z123456789"){
		        astrLoginAuthorityAccount = new string[2] { "00000", "2,F00,900,9999990,Test,000;" };
		    }else if (Global.AppConfigMode == "4" && strTraderId == "Y123456789")
		    {
                astrLoginAuthorityAccount = new string[2] { "00000", "2,F00,900,9999990,Test,000;" };
		    }else if (Global.AppConfigMode == "4" && strTraderId == "U200000001")
            {
                astrLoginAuthorityAccount = new string[2] { "00000", "2,F00,900,9805835,測試員一,000;" };
            }
            else if (Global.AppConfigMode == "4" && strTraderId == "M100000002")
            {
                astrLoginAuthorityAccount = new string[2] { "00000", "2,P00,900,9850902,測試員二,000;" };
            }
            else if (Global.AppConfigMode == "4" && strTraderId == "C100000003")
            {
                astrLoginAuthorityAccount = new string[2] { "00000", "2,P00,900,9850229,測試員三,000;" };
            }
            else if (Global.AppConfigMode == "4" && strTraderId == "N100000004")
            {
                astrLoginAuthorityAccount = new string[2] { "00000", "2,P00,900,9850711,測試員四,000;" };
            }
            else {
				// Any other combination goes to the routing service, which may return null; that
				// case is handled next.
				astrLoginAuthorityAccount = Global.wsRouting.U_Login(strTraderId, strPassword);
		    }

			// A null reply is reported as no futures account found, before the status code is
			// inspected.
			if (astrLoginAuthorityAccount == null){
			    return "查無期貨帳號";
			}

			// Only "00000" and "99999" count as a successful login; any other status code is
			// rejected with the wrong-ID-or-password message.
			if(astrLoginAuthorityAccount[0] != "00000" && astrLoginAuthorityAccount[0] != "99999"){
				Logger.TraceLog("登入 帳號或密碼錯誤 :" + astrLoginAuthorityAccount);
				
			    return "帳號或密碼錯誤";
			}
			// Because each record ends with ';', the split leaves a trailing empty element, e.g.
			// "2,F00,900,9999990,Test,000;" gives the record followed by "".
			strAccount = astrLoginAuthorityAccount[1].Split(';');

			// A server-side membership check on this trader ID sets a global flag; when it is true
			// the whole certificate block below is skipped.
			Global.is人民幣造市 = ByServer.IsExist("Speedy", "人民幣造市", strTraderId);
            Logger.TraceLogFlush("is人民幣造市 " + Global.is人民幣造市.ToString());
            // The certificate path also requires an ID of at least 8 characters.
            if (!Global.is人民幣造市 && strTraderId.Length >= 8){
                // Because && binds tighter than ||, modes 1, 2, 3, V and M check a certificate for
                // every trader, while mode 4 does so only for the three listed test IDs.
                if (Global.AppConfigMode == "1" || Global.AppConfigMode == "2" || Global.AppConfigMode == "3" || Global.AppConfigMode == "V" || Global.AppConfigMode == "M" || Global.AppConfigMode == "4" && (strTraderId == "M100000002" || strTraderId == "N100000004" || strTraderId == "C100000003")){
                

                    Order.SignSignature clsSignSignature = new Order.SignSignature(null, strTraderId);
                    // GetCert returns the certificate serial, or null when none is available; the
                    // serial is stored globally and later handed to the verify thread.
                    Global.CertSN = clsSignSignature.GetCert();

                    if (Global.CertSN == null) {
                        Global.CertSN = null;
                        Logger.TraceLog("[憑證錯誤]取得元大憑證狀態失敗");
                        lib.ShowErrorBox("[憑證錯誤]取得元大憑證狀態失敗");
                    } else {
                        Global.CertIdNo = strTraderId;

                        String strSignedSign = null;
                        // The signed payload is the product name followed by the ID number, and
                        // the network verification below checks this same string.
                        strSignedSign = clsSignSignature.DoSignSignature(Application.ProductName + Global.CertIdNo);
                        clsSignSignature = null;

                        // Signing failures come back as a string with a fixed prefix rather than
                        // as an exception; code 5010 gets a message that shows the first eight
                        // characters of the serial in four two-character groups.
                        if (strSignedSign.StartsWith("簽章失敗:")) {
                            if (strSignedSign == "簽章失敗:5010") {
                                Logger.TraceLog(String.Format("[憑證錯誤]找不到憑證:{0} {1} {2} {3}", Global.CertSN.Substring(0, 2), Global.CertSN.Substring(2, 2), Global.CertSN.Substring(4, 2), Global.CertSN.Substring(6, 2)));
                                lib.ShowErrorBox(String.Format("[憑證錯誤]找不到憑證:{0} {1} {2} {3}", Global.CertSN.Substring(0, 2), Global.CertSN.Substring(2, 2), Global.CertSN.Substring(4, 2), Global.CertSN.Substring(6, 2)));
                            } else {
                                Logger.TraceLog(String.Format("[憑證錯誤]{0}", strSignedSign));
                                lib.ShowErrorBox(String.Format("[憑證錯誤]{0}", strSignedSign));
                            }
                            // Clearing both globals here makes the later null check on CertSN fall
                            // into the error-reporting branch.
                            Global.CertIdNo = null;
                            Global.CertSN = null;
                        }
                        // A verification reply of exactly 23 characters is treated as success. On
                        // any other length, modes 1, 3, V and M clear the serial, while modes 2
                        // and 4 keep it and still start the verify thread.
                        if (Global.wsRouting.SignatureVerify_Network(Global.CertIdNo, Application.ProductName + Global.CertIdNo, strSignedSign, "00000000").Length != 23) {
                            if (Global.AppConfigMode == "1" || Global.AppConfigMode == "3" || Global.AppConfigMode == "V" || Global.AppConfigMode == "M") {
                                Global.CertSN = null;
                            }
                        }
                    }

                    // A usable serial starts a background SignVerify worker at below-normal
                    // priority, so it does not compete with UI work; its references are kept in
                    // Global.
                    if (Global.CertSN != null) {
                        Global.clsOrderSignVerify = new Order.SignVerify(Global.CertSN, Global.CertIdNo);
                        Global.ThreadOrderSignVerify = new Thread(Global.clsOrderSignVerify.Process);
                        Global.ThreadOrderSignVerify.Priority = ThreadPriority.BelowNormal;
                        Global.ThreadOrderSignVerify.Start();
                    } else {
                        // The message depends on the mode: mode 2 only asks the user to check the
                        // certificate, modes 1, 3, V and M say ordering is blocked until restart,
                        // and other modes give a generic error. Every branch ends with the same
                        // extra error box.
                        if (Global.AppConfigMode == "2"){
                            Logger.TraceLog("[憑證錯誤]請檢查憑證狀態");
                            lib.ShowErrorBox("[憑證錯誤]請檢查憑證狀態");
                        } else if (Global.AppConfigMode == "1" || Global.AppConfigMode == "3" || Global.AppConfigMode == "V" || Global.AppConfigMode == "M") {
                            Logger.TraceLog("[憑證錯誤]不可下單，待憑證正確安裝後，重新啟動系統，始可下單");
                            lib.ShowErrorBox("[憑證錯誤]不可下單，待憑證正確安裝後，重新啟動系統，始可下單");
                        } else{
                            Logger.TraceLog("[憑證錯誤]不可下單，憑證錯誤");
                            lib.ShowErrorBox("[憑證錯誤]不可下單，憑證錯誤");
                        }
                        lib.ShowErrorBox("點我連線至>>>元大憑證官網<<<");
                    }
                }
            }
            return "";
		} //登入元大員工系統檢查

        /// <summary>
        /// Fills Global.DsAccount with the accounts this trader may order for, rewrites each row's
        /// display text, binds client certificates, and sets several global flags from the row
        /// contents.
        /// </summary>
        public void mm取得Trader可下單Account() { //取得Trader可下單Account
            // The key sent to the service is LegalF for the SubType tested here, the login text
            // when a server-side flag lists this trader key, and the trader key otherwise.
            if(Global.Trader.SubType == "外法") {
                Global.DsAccount = Global.wsRouting.InvokeServiceReturnDataSet(
                    new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "Account", "LegalF", @"", @"" });
            } else {
                if(ByServer.IsExist("lib", "同登入不同下單帳號", Global.Trader.Key)) {
                    Global.DsAccount = Global.wsRouting.InvokeServiceReturnDataSet(
                        new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "Account", Global.Trader.BRIVATIXLoginText, @"", @"" });
                } else {
                    Global.DsAccount = Global.wsRouting.InvokeServiceReturnDataSet(
                         new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "Account", Global.Trader.Key, @"", @"" });
                }
            }

            // The composite key (account, sales_id) lets one account appear once per sales_id.
            // Setting it throws if the returned rows already hold a duplicate pair.
            Global.DsAccount.Tables["Account"].PrimaryKey = new DataColumn[] {
                Global.DsAccount.Tables["Account"].Columns["account"],Global.DsAccount.Tables["Account"].Columns["sales_id"] };
            Global.DsAccount.Tables["Account"].DefaultView.Sort = "Account";

            // Tables[0] is used from here on as the same Account table; the new column receives
            // the serial of a client certificate that passes verification.
            Global.DsAccount.Tables[0].Columns.Add("CertSN", typeof(String)); //憑證序號
            String strCert = null;
            Order.SignSignature clsSignSignature;
            string strSignedSign = null;
            foreach (DataRow dr in Global.DsAccount.Tables[0].Rows) {
                // The flag is set to true on every row before it is tested, and the group loader
                // later reads the same flag.
                Global.Trader.isMultipleSalesId = true;
                if (Global.Trader.isMultipleSalesId) {
                    if (dr["sales_id"].ToString() != "0000" || dr["sales_id"].ToString() != "000") {
                        if (Global.is模擬撮合) {
                            // In simulated matching mode the display text carries a fixed prefix
                            // and suffix instead of the masked name and account.
                            dr["Display"] = "模擬撮合-000" + dr["sales_id"].ToString()+"-0000";
                        } else {
                            // Display becomes the masked name, account and sales_id joined by '-',
                            // e.g. masked name, "1234567" and "0000" give "<masked>-1234567-0000".
                            dr["Display"] = lib.姓名隱中間字其餘明文(dr["Display"].ToString()) + "-" + dr["account"].ToString() + "-" + dr["sales_id"].ToString();
                        }
                    } else {
                        dr["Display"] = lib.姓名隱中間字其餘明文(dr["Display"].ToString()) + "-" + dr["account"].ToString();
                    }
                } else {
                    dr["Display"] = lib.姓名隱中間字其餘明文(dr["Display"].ToString()) + "-" + dr["account"].ToString();
                }

                //客戶憑證序號寫入 
                if (dr["CertID"] != DBNull.Value && Global.AppConfigMode != "K" && Global.AppConfigMode != "0" && Global.AppConfigMode != "4" && Global.AppConfigMode != "7") {
                    clsSignSignature = new Order.SignSignature(null, dr["CertID"].ToString());
                    strCert = clsSignSignature.GetCert();
                    if (strCert != null){
                        strSignedSign = clsSignSignature.DoSignSignature(Application.ProductName + dr["CertID"].ToString());
                        if (!strSignedSign.StartsWith("簽章失敗:") && Global.wsRouting.SignatureVerify_Network(dr["CertID"].ToString(), Application.ProductName + dr["CertID"].ToString(), strSignedSign, "00000000").Length == 23) {
                            // CertSN is set to "*" rather than a real serial; the row's CertSN
                            // column holds the actual value.
                            Global.CertSN = "*";
                            dr["CertSN"] = strCert;
                            // Only the first client certificate that passes starts the verify
                            // worker, and none starts if login already created one, so at most one
                            // SignVerify instance runs.
                            if (Global.clsOrderSignVerify == null) {
                                Global.clsOrderSignVerify = new Order.SignVerify(strCert, dr["CertID"].ToString());
                                Global.ThreadOrderSignVerify = new Thread(Global.clsOrderSignVerify.Process);
                                Global.ThreadOrderSignVerify.Priority = ThreadPriority.BelowNormal;
                                Global.ThreadOrderSignVerify.Start();
                            }
                        }
                    }
                }
                // A single row with optimum_type "N" turns on the global auto-offset flag; later
                // rows never turn it off.
                if (dr["optimum_type"].ToString() == "N") {
                    Global.自動大小台互抵 = true;
                }
                // A 3-character sales_id other than "000" is treated as a foreign sub-account and
                // needs sub_flagForeign "Y". A 4-character one other than "0000" is domestic and
                // needs sub_flag "Y". Otherwise the user is warned that reports may not arrive
                // after restart.
                if (dr["sales_id"].ToString().Length == 3 && dr["sales_id"].ToString() != "000" && dr["sub_flagForeign"].ToString() != "Y") {
                    lib.ShowErrorBox(String.Format("{0,-7}-{1,-4} 國外子帳設定與後台不符，重啟後可能無法收到回報，請與您的營業員確認。",dr["account"],dr["sales_id"]));
                } else if (dr["sales_id"].ToString().Length == 4 && dr["sales_id"].ToString() != "0000" && dr["sub_flag"].ToString() != "Y") {
                    lib.ShowErrorBox(String.Format("{0,-7}-{1,-4} 國內子帳設定與後台不符，重啟後可能無法收到回報，請與您的營業員確認。", dr["account"], dr["sales_id"]));
                }
                // Any exception from building this trace line is swallowed, so logging cannot stop
                // the loop.
                try {
                    Logger.TraceLog(String.Format("[綁]{0,-16} Daytrade:{1,2}  S_Flag:{2,2} / {3,2}  AE:{4,4} / {5,4}", dr["Display"], dr["daytrade_flag"], dr["sub_flag"], dr["sub_flagForeign"], dr["AENO"], dr["AENOF"]));
                } catch (Exception) {

                }
            }
            // Accepting changes marks the rewritten Display and CertSN values as original, so the
            // rows no longer read as modified.
            Global.DsAccount.Tables[0].AcceptChanges();
            // When any of the listed accounts is present, the trader is flagged as a market maker.
            if (Global.DsAccount.Tables["Account"].Select("account = '8888882' or account = '8888811' or account = '8888812' or account = '8888825' or account = '8888838' ").Length != 0){
                Global.Trader.isMarketMaket = true;
            }

            // Any row whose IsClientChkMargin is not 'N' enables client-side margin checking
            // globally.
            if (Global.DsAccount.Tables["Account"].Select("IsClientChkMargin <> 'N'").Length != 0){
                Global.CCMIsClientChkMargin = true;
            }
        }//取得Trader可下單Account

        /// <summary>
        /// Loads group names into Global.DsGroupKey and group members into Global.DsGroupAccount,
        /// adds a placeholder row to each, and sorts members by order_sort.
        /// </summary>
        public void mm取得群組設定() { //取得群組設定
            if (Global.Trader.SubType == "外法") {
                Global.DsGroupKey = Global.wsRouting.InvokeServiceReturnDataSet(new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "Group", "LegalF", @"", @"" });
            } else {
                Global.DsGroupKey = Global.wsRouting.InvokeServiceReturnDataSet(new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "Group", Global.Trader.Key, @"", @"" });
            }
            // The placeholder group row goes in at index 0 only when the service returned at least
            // one group; an empty table stays empty.
            if (Global.DsGroupKey.Tables[0].Rows.Count > 0) {
                DataRow dr = Global.DsGroupKey.Tables[0].NewRow();
                dr["group_name"] = "*******";
                Global.DsGroupKey.Tables[0].Rows.InsertAt(dr, 0);
            }

            if (Global.Trader.SubType == "外法") {
                Global.DsGroupAccount = Global.wsRouting.InvokeServiceReturnDataSet(new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "GroupAccount", "LegalF", @"", @"" });
            } else {
                Global.DsGroupAccount = Global.wsRouting.InvokeServiceReturnDataSet(new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "GroupAccount", Global.Trader.Key, @"", @"" });
            }

            foreach(DataRow dr in Global.DsGroupAccount.Tables[0].Rows) {
                // This reads the flag set by the account loader, so running that loader first
                // decides which display format is used here.
                if (Global.Trader.isMultipleSalesId) {
                    if (dr["sales_id"].ToString() != "0000" || dr["sales_id"].ToString() != "000") {
                        // The display adds the order multiple after " *", e.g. masked name,
                        // "1234567", "0000" and multiple 2 give "<masked>-1234567-0000 *2".
                        dr["Display"] = lib.姓名隱中間字其餘明文(dr["Display"].ToString()) + "-" + dr["account"].ToString() + "-" + dr["sales_id"].ToString() + " *" + dr["order_multiple"].ToString();
                    } else {
                        dr["Display"] = lib.姓名隱中間字其餘明文(dr["Display"].ToString()) + "-" + dr["account"].ToString() + " *" + dr["order_multiple"].ToString();
                    }
                } else {
                    dr["Display"] = lib.姓名隱中間字其餘明文(dr["Display"].ToString()) + "-" + dr["account"].ToString() + " *" + dr["order_multiple"].ToString();
                }
            }
            // Changes are accepted before the placeholder is inserted, so the placeholder remains
            // in the Added state.
            Global.DsGroupAccount.Tables[0].AcceptChanges();

            
            DataRow dr1 = Global.DsGroupAccount.Tables[0].NewRow();
            dr1["group_name"] = "";
            dr1["account"] = "";
            dr1["Display"] = "*******";
            // order_sort 0 and the ascending sort below keep the placeholder at the top of the
            // default view, unless member rows also carry 0 or a lower value.
            dr1["order_sort"] = 0;
            dr1["order_multiple"] = 0;
            Global.DsGroupAccount.Tables[0].Rows.InsertAt(dr1, 0);

            Global.DsGroupAccount.Tables[0].DefaultView.Sort = "order_sort ASC";
        }//取得群組設定

        /// <summary>
        /// Loads fee rates into Global.DsAccountFee, using the same LegalF-or-trader-key choice as
        /// the other loaders.
        /// </summary>
        public void mm取得手續費率() { //取得手續費率
            if (Global.Trader.SubType == "外法") {
                Global.DsAccountFee = Global.wsRouting.InvokeServiceReturnDataSet(new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "AccountFee", "LegalF", @"", @"" });
            } else {
                Global.DsAccountFee = Global.wsRouting.InvokeServiceReturnDataSet(new String[] { "ServiceName", "ActionCode", "TraderKey", "Branch", "Account" }, new String[] { "Initial", "AccountFee", Global.Trader.Key, @"", @"" });
            }
            // The four-column key (account, exchange, commodity, trade_kind) allows one fee row
            // per account, exchange, commodity and trade kind, and a duplicate among returned rows
            // makes this assignment throw.
            Global.DsAccountFee.Tables["AccountFee"].PrimaryKey = new DataColumn[] { 
                Global.DsAccountFee.Tables["AccountFee"].Columns["account"],Global.DsAccountFee.Tables["AccountFee"].Columns["exchange"] ,Global.DsAccountFee.Tables["AccountFee"].Columns["commodity"],Global.DsAccountFee.Tables["AccountFee"].Columns["trade_kind"] };
            Global.DsAccountFee.Tables["AccountFee"].DefaultView.Sort = "Account";

        }//取得手續費率


        /// <summary>
        /// Builds a client identifier of at most 10 characters from the local IP and a configured
        /// user ID, then creates Global.clsPushServer, which every connect method below relies on.
        /// </summary>
        private void InitPushServer() { //初始化PushServer連線
            StringBuilder IPStr = new StringBuilder("", 10);
            string[] hexLocalIp = Global.LocalIp.Split('.');
            try {
                for (int i = 2; i < hexLocalIp.Length; i++) {
                    IPStr.Append(Convert.ToUInt16(hexLocalIp[i]).ToString("X").PadLeft(2, '0'));
                }
            } catch (FormatException) {
                // A non-numeric octet falls back to the last 4 characters of the trimmed IP
                // string, or the whole string if it is shorter.
                IPStr.Append(Global.LocalIp.Trim().Length < 4 ? Global.LocalIp.Trim() : Global.LocalIp.Trim().Substring(Global.LocalIp.Trim().Length - 4));
            }

            object UserId = ConfigurationManager.AppSettings.GetValues("UserId");
            object TraderId = ConfigurationManager.AppSettings.GetValues("TraderId");
            object AccountId = ConfigurationManager.AppSettings.GetValues("AccountId");

            string LoginUserId = "";

            // The first of UserId, TraderId and AccountId found in appSettings supplies the ID; if
            // none exists the ID stays empty.
            if (UserId != null) {
                LoginUserId = ((string[])UserId)[0].ToString();
            } else if (TraderId != null) {
                LoginUserId = ((string[])TraderId)[0].ToString();
            } else if (AccountId != null) {
                LoginUserId = ((string[])AccountId)[0].ToString();
            }

            // The ID is cut from the left so the total fits the builder's capacity of 10, e.g.
            // "0514" plus "ABCDEFGHIJ" keeps only "EFGHIJ", giving "0514EFGHIJ".
            IPStr.Append((IPStr.Length + LoginUserId.Length) <= IPStr.Capacity ? LoginUserId : LoginUserId.Substring(LoginUserId.Length - (IPStr.Capacity - IPStr.Length)));

            // An empty market ID is passed to the PushServer constructor.
            string Marketid = "";


            // Push callbacks go to the main form's PushCallBack.
            Global.clsPushServer = new PushServer(Global.frmMain, new PushServerCallBackFunc(Global.frmMain.PushCallBack), IPStr.ToString(), Marketid);
        } //初始化PushServer連線

        /// <summary>
        /// Chooses the stock-quote server list and registers it as Market connection 11 on the push
        /// server.
        /// </summary>
        private void mm連線元大股票報價11(){ //元大股票報價11
			string[] astrConnAddr;
			int[] aintConnPort = null;
            string strConnPath = "";
            try {
                // The configured TraderId, upper-cased, is the lookup key for a per-user server
                // override; any failure while reading it leaves the key empty.
                object UserId = ConfigurationManager.AppSettings.GetValues("TraderId");
                if (UserId != null) {
                    strConnPath = ((string[])UserId)[0].ToString().ToUpper();
                }
            } catch {
            }

            string strConnPath2 = ByServer.GetServerIP("YQS", strConnPath);
            // An empty override result falls back to lists chosen by AppConfigMode and local IP
            // prefix; otherwise the override's comma-separated addresses are used directly.
            if (strConnPath2 == "") {
                string strAppConfigMode = Global.AppConfigMode;
                switch (strAppConfigMode) {
                    case "1":
                    case "4":
                    case "K":
                    case "R":
                        // In mode 4 on the first listed subnet, list A is always used. The
                        // internal ranges pick list A or B at random, since Next(0, 2) yields 0 or
                        // 1, which spreads clients over both.
                        if (Global.AppConfigMode == "4" && Global.LocalIp.StartsWith("10.220.1")) {
                            astrConnAddr = ByServer.Get("內部大盤報價", "RandomA").Split(',');
                        } else if (Global.LocalIp.StartsWith("10.229.") || Global.LocalIp.StartsWith("10.228.8.") || Global.LocalIp.StartsWith("10.228.9.") || Global.LocalIp.StartsWith("10.228.10.") || Global.LocalIp.StartsWith("10.228.12.") || Global.LocalIp.StartsWith("10.228.33") || Global.LocalIp.StartsWith("10.220.") || Global.LocalIp.StartsWith("10.0.12")) {
                            int ran = new Random().Next(0, 2);
                            if (ran == 0){
                                astrConnAddr = ByServer.Get("內部大盤報價", "RandomA").Split(',');
                            } else {
                                astrConnAddr = ByServer.Get("內部大盤報價", "RandomB").Split(',');
                            }
                        } else if (Global.LocalIp.StartsWith("10.1.5.")) {
                            astrConnAddr = ByServer.Get("內部大盤報價", "SP").Split(',');
                        } else {
                            int ran = new Random().Next(0, 2);
                            if (ran == 0) {
                                astrConnAddr = ByServer.Get("外部大盤報價", "RandomA").Split(',');
                            } else {
                                astrConnAddr = ByServer.Get("外部大盤報價", "RandomB").Split(',');
                            }
                        }
                        break;
                    default:
                        // Outside modes 1, 4, K and R, a host on the listed subnet gets the
                        // external IP list; every other host picks external list A or B at random.
                        if (Global.LocalIp.IndexOf("10.253.134.") > -1) {
                            astrConnAddr = ByServer.Get("外部大盤報價", "IP").Split(',');
                        } else {
                            int ran = new Random().Next(0, 2);
                            if (ran == 0) {
                                astrConnAddr = ByServer.Get("外部大盤報價", "RandomA").Split(',');
                            } else {
                                astrConnAddr = ByServer.Get("外部大盤報價", "RandomB").Split(',');
                            }
                        }
                        break;
                }
            } else {
                astrConnAddr = strConnPath2.Split(',');
            }

            object oValue = ConfigurationManager.AppSettings.GetValues("PushPort");
            // No branch here assigns ports, so every address gets the first PushPort value from
            // appSettings, or 80 when it is missing.
            if (aintConnPort == null) {
                aintConnPort = new int[astrConnAddr.Length];
                for (int i = 0; i < aintConnPort.Length; i++) {
                    aintConnPort[i] = oValue != null ? Convert.ToInt32(((String[])oValue)[0]) : 80;
                }
            }
            Global.clsPushServer.AddConnect(PushServer.ConnectTypeEnum.Market, 11, astrConnAddr, aintConnPort);
        }//元大股票報價11

        /// <summary>
        /// Chooses the domestic futures quote servers and registers them as Market connection 10.
        /// Each branch records its chosen source in ServerStatus.serverStatusList under its own
        /// key.
        /// </summary>
        private void mm連線元大國內期貨報價10() { //元大國內期貨報價10
			string[] astrConnAddr; 
			int[] aintConnPort = null;
            // The per-trader override is looked up by trader key; an empty result means the
            // mode-based selection below is used.
            string strConnPath2 = ByServer.GetServerIP("YQ", Global.Trader.Key);
            if (strConnPath2 == "") {
                string strAppConfigMode = Global.AppConfigMode;
                switch (strAppConfigMode) {
                    case "0":
                        // Mode 0 uses one fixed host, and the random number drawn here is not
                        // used.
                        int ran = new Random().Next(0, 2);
                        astrConnAddr = new string[] { "quote.example" };
                        break;
                    case "4":
                        if (Global.AppConfigMode == "4" && Global.LocalIp.StartsWith("10.220.1")) {
                            astrConnAddr = ByServer.Get("內部國內報價", "測試II").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用3", "內部國內報價,測試II");
                        } else if (Global.LocalIp.StartsWith("10.229.") || Global.LocalIp.StartsWith("10.228.8.") || Global.LocalIp.StartsWith("10.228.9.") || Global.LocalIp.StartsWith("10.228.10.") || Global.LocalIp.StartsWith("10.228.12.") || Global.LocalIp.StartsWith("10.228.33") || Global.LocalIp.StartsWith("10.220.") || Global.LocalIp.StartsWith("10.0.12")) {
                            astrConnAddr = ByServer.Get("內部國內報價", "測試II").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用4", "內部國內報價,測試II");
                        } else {
                            astrConnAddr = ByServer.Get("內部國內報價", "測試II").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用5", "內部國內報價,測試II");
                        }
                        // Mode 4 entries may be written "host:port", e.g. "h:9000" becomes address
                        // "h" with port 9000, and an entry without ':' gets port 80. Because this
                        // fills aintConnPort, the PushPort default below is skipped.
                        aintConnPort = new int[astrConnAddr.Length];
                        for (int i = 0; i < astrConnAddr.Length; i++) {
                            String[] strDetail = astrConnAddr[i].Split(':');
                            if (strDetail.Length > 1) {
                                astrConnAddr[i] = strDetail[0];
                                aintConnPort[i] = Convert.ToInt32(strDetail[1]);
                            } else {
                                aintConnPort[i] = 80;
                            }
                        }
                        break;
                    case "1":
                    case "K":
                    case "R":
                        // Modes 1, K and R choose an internal list by local subnet, checked in
                        // order so the first matching prefix wins; hosts matching none get the IB
                        // list.
                        if (Global.LocalIp.StartsWith("10.229.") || Global.LocalIp.StartsWith("10.228.8.") || Global.LocalIp.StartsWith("10.228.9.") || Global.LocalIp.StartsWith("10.228.10.") || Global.LocalIp.StartsWith("10.228.12.")) {
                            astrConnAddr = ByServer.Get("內部國內報價", "期貨公司").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用6", "內部國內報價,期貨公司");
                        } else if (Global.LocalIp.StartsWith("10.248.10.")) {
                            astrConnAddr = ByServer.Get("內部國內報價", "期貨高雄分公司").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用7", "內部國內報價,期貨高雄分公司");
                        } else if (Global.LocalIp.StartsWith("10.228.33.") || Global.LocalIp.StartsWith("10.220.") || Global.LocalIp.StartsWith("10.0.12") || Global.LocalIp.StartsWith("10.0.22")) {
                            astrConnAddr = ByServer.Get("內部國內報價", "大同大樓").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用8", "內部國內報價,大同大樓");
                        } else { //IB網段
                            astrConnAddr = ByServer.Get("內部國內報價", "IB").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用9", "內部國內報價,IB");
                        }
                        break;
                    default:
                        // Other modes use an external list, a holiday list on Saturday and Sunday
                        // and the regular list otherwise, based on the local date.
                        if (DateTime.Today.DayOfWeek == DayOfWeek.Saturday || DateTime.Today.DayOfWeek == DayOfWeek.Sunday) {
                            astrConnAddr = ByServer.Get("外部國內報價", "假日").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用10", "外部國內報價,假日");
                        } else {
                            astrConnAddr = ByServer.Get("外部國內報價", "一般").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用11", "外部國內報價,一般");
                        }
                        break;
                }
            } else {
                astrConnAddr = strConnPath2.Split(',');
                BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("國內報價使用12", "YQ");
            }
            object oValue = ConfigurationManager.AppSettings.GetValues("PushPort");
            // Only branches that did not parse ports reach this fill: the first PushPort value, or
            // 80.
            if (aintConnPort == null) {
                aintConnPort = new int[astrConnAddr.Length];
                for (int i = 0; i < aintConnPort.Length; i++) {
                    aintConnPort[i] = oValue != null ? Convert.ToInt32(((String[])oValue)[0]) : 80;
                }
            }
            Logger.TraceLog("mm連線元大國內期貨報價10", String.Join(",", astrConnAddr));
            Global.clsPushServer.AddConnect(PushServer.ConnectTypeEnum.Market, 10, astrConnAddr, aintConnPort);
        } //連線元大國內期貨報價10

        /// <summary>
        /// Gives each address the default port 80.
        /// </summary>
        private int[] portArray(string[] Conn) {
            return portArray(Conn, 80);
        }
        /// <summary>
        /// Returns an array as long as the address array, with every element set to the given port.
        /// </summary>
        private int[] portArray(string[] Conn, int defalutPort) {
            int[] aintConnPort = new int[Conn.Length];
            for (int i = 0; i < Conn.Length; i++) {
                aintConnPort[i] = defalutPort;
            }
            return aintConnPort;
        }

        /// <summary>
        /// Chooses the order and fill report servers, sets Global.ChanncelType, and registers the
        /// list as Report connection 20. The default branch queries Global.DsAccount, so the
        /// account loader must already have run.
        /// </summary>
        private void mm連線元大委成回20() { //元大委成回20
            string[] astrConnAddr;
            int[] aintConnPort = null;
            string strConnPath2 = ByServer.GetServerIP("PUSH", Global.Trader.Key);
            if (strConnPath2 == "") {
                string strAppConfigMode = Global.AppConfigMode;
                switch (strAppConfigMode) {
                    case "0":
                    case "4":
                    case "7":
                        // Modes 0, 4 and 7 use the internal test push list with a single port read
                        // from server settings, and set channel type NYF.
                        astrConnAddr = ByServer.Get("內部Push","測試Push").Split(',');
                        aintConnPort = new int[] { Convert.ToInt32(ByServer.Get("內部Push", "測試PushPort")) };
                        Global.ChanncelType = "NYF";
                        BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用1", "內部Push,測試Push");
                        break;
                    case "1":
                    case "K":
                    case "R":
                        // Mode R picks one of two regular lists at random and sets channel type
                        // SYF.
                        if (Global.AppConfigMode == "R") {
                            int ran = new Random().Next(0, 2);
                            if (ran == 0) {
                                astrConnAddr = ByServer.Get("PR內部Regular", "證券自營1").Split(',');
                                BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用2", "PR內部Regular,證券自營1");
                            } else {
                                astrConnAddr = ByServer.Get("PR內部Regular", "證券自營2").Split(',');
                                BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用3", "PR內部Regular,證券自營2");
                            }
                            Global.ChanncelType = "SYF";
                        } else {
                            // The trader key "Legal" picks one of two group lists at random and
                            // sets channel type KYF.
                            if (Global.Trader.Key == "Legal") {
                                int ran = new Random().Next(0, 2);
                                if (ran == 0) {
                                    astrConnAddr = ByServer.Get("PR內部Regular", "法人組1").Split(',');
                                    BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用4", "PR內部Regular,法人組1");
                                } else {
                                    astrConnAddr = ByServer.Get("PR內部Regular", "法人組2").Split(',');
                                    BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用5", "PR內部Regular,法人組2");
                                }
                                Global.ChanncelType = "KYF"; 
                            } else {
                                // For other traders the VPN-login flag is checked first, then the
                                // local subnet. The futures subnets and VPN use FYF, and
                                // everything else uses the securities list with VPN.
                                if (Global.is自營VPN登入) {
                                    astrConnAddr = ByServer.Get("PQ外部Quick", "一般").Split(',');
                                    BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用6", "PQ外部Quick,一般");
                                    Global.ChanncelType = "FYF"; 
                                } else if (Global.LocalIp.StartsWith("10.229.") || Global.LocalIp.StartsWith("10.228.8.") || Global.LocalIp.StartsWith("10.228.9.") || Global.LocalIp.StartsWith("10.228.10.") || Global.LocalIp.StartsWith("10.228.12.") || Global.LocalIp.StartsWith("10.228.12.") || Global.LocalIp.StartsWith("10.248.10.")) {
                                    astrConnAddr = ByServer.Get("PQ內部Quick", "期貨網段").Split(',');
                                    BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用7", "PQ內部Quick,期貨網段");
                                    Global.ChanncelType = "FYF"; 
                                } else {
                                    astrConnAddr = ByServer.Get("PQ內部Quick", "證券網段").Split(',');
                                    BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用8", "PQ內部Quick,證券網段");
                                    Global.ChanncelType = "VYF"; 

                                    // Trader key 10193 then replaces the securities list with one
                                    // of two fixed hosts at random and switches the channel type
                                    // to AYF.
                                    if (Global.Trader.Key == "10193") {
                                        int ran = new Random().Next(0, 2);
                                        if (ran == 0) {
                                            astrConnAddr = new string[] { "10.0.9.198" };
                                        } else {
                                            astrConnAddr = new string[] { "10.0.9.200" };
                                        }
                                        Global.ChanncelType = "AYF";
                                        BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用9", "10193");
                                    }
                                }
                            }
                        }

                        // These two checks run last in modes 1, K and R, so a server flag for this
                        // trader or mode K forces KYF over any value set above.
                        if (ByServer.IsExist("FG", Global.Trader.Key, "KYF")) {
                            Global.ChanncelType = "KYF"; 
                        }
                        if (Global.AppConfigMode == "K"){
                            Global.ChanncelType = "KYF"; 
                        }
                        break;
                    default:
                        // Dedicated lines are chosen from the trader's own accounts, tested in
                        // order so the first match wins.
                        if (Global.DsAccount.Tables[0].Select("account = '8801102'").Length != 0) {
                            astrConnAddr = ByServer.Get("PR外部Regular", "專線1").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用10", "PR外部Regular,專線1");
                        } else if (Global.DsAccount.Tables[0].Select("account in ('8801526','9963816')").Length != 0) {
                            astrConnAddr = ByServer.Get("PR外部Regular", "專線2").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用11", "PR外部Regular,專線2");
                        } else if (Global.DsAccount.Tables[0].Select("account in ('0193931')").Length != 0) {
                            astrConnAddr = ByServer.Get("PR外部Regular", "專線3").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用12", "PR外部Regular,專線3");
                        } else if (thisServerPush == '1' || DateTime.Today.DayOfWeek == DayOfWeek.Saturday || DateTime.Today.DayOfWeek == DayOfWeek.Sunday) {
                            astrConnAddr = ByServer.Get("PQ外部Quick", "一般").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用13", "PQ外部Quick,一般");
                        } else {
                            astrConnAddr = ByServer.Get("PR外部Regular", "一般").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用14", "PR外部Regular,一般");
                        }
                        // A trader on the special-customer list gets the special list, replacing
                        // whatever was chosen above.
                        if (ByServer.IsExist("PQ外部Quick", "特殊客戶", Global.Trader.Key)) {
                            astrConnAddr = ByServer.Get("PQ外部Quick", "特殊").Split(',');
                            BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用16", "PQ外部Quick,特殊");
                        }
                        Global.ChanncelType = "NYF"; 
                        break;
                }
            } else {
                // A server-provided override is split on commas and always uses channel type NYF.
                astrConnAddr = strConnPath2.Split(',');
                Global.ChanncelType = "NYF";
                BRIVATIX.UISetting.ServerStatus.serverStatusList.Add("委成回使用15", "PUSH");
            }
            object oValue = ConfigurationManager.AppSettings.GetValues("PushPort");
            // Ports fall back to the first PushPort value, or 80, unless the test-push branch
            // already set them.
            if (aintConnPort == null) {
                aintConnPort = new int[astrConnAddr.Length];
                for (int i = 0; i < aintConnPort.Length; i++) {
                    aintConnPort[i] = oValue != null ? Convert.ToInt32(((String[])oValue)[0]) : 80;
                }
            }
            Global.clsPushServer.AddConnect(PushServer.ConnectTypeEnum.Report, 20, astrConnAddr, aintConnPort);
        }//元大委成回20

	}
}
