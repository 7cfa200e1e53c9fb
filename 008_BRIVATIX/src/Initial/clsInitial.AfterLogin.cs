/*
 * Runs the one-time setup after login: it decides from the account table, the login IP and the
 * certificate state whether orders may be sent, then copies per-trader switches and tax rates from
 * server settings (ByServer) into Global. From those settings it classifies the user, picks the
 * domestic and foreign quote sources and opens them through Global.clsPushServer, then loads
 * commodities, positions, fees and finance data, connects the order hosts and registers every
 * account for order and fill reports. The steps run one after another on the calling thread and
 * update the status text as they go. A failed component registration or report registration closes
 * the main form and exits. IsListedIp matches an IP against a free-form list, and InitTC opens the
 * queue-based order client.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using static BRIVATIX.PushServer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BRIVATIX.Initial
{
    public partial class clsInitial
    {
        /// <summary>
        /// 登入後才開始
        /// </summary>
        public void AfterLogin()
        {
            // The flag is set before any work starts, so a second call, even one made while this
            // one is still running, returns at once and the setup runs only once per process.
            if (isRunAfterLogin) return;//防呆後進入
            isRunAfterLogin = true;

            // The filtered rows are used twice: to look for a DMA IP match and, further down, to
            // test whether any tradable account is left. Rows whose account is in this fixed list
            // count for neither purpose.
            DataRow[] dr = Global.DsAccount.Tables[0].Select("account not in ('0000000','8888882','8888811','8888812','8888825','8888838','8000000','8000013')");
            foreach (DataRow d in dr)
            {
                // A null DMAIp cell is skipped. The first row whose list contains the current
                // internet IP sets the flag, and the loop stops there.
                if (d["DMAIp"] != System.DBNull.Value && IsListedIp(d["DMAIp"].ToString(), Global.InternetIp))
                {
                    Global.IsDMAIP = true;

                    Logger.TraceLog("DMAIp", d["DMAIp"].ToString());
                    break;
                }
            }

            // Certificate checking applies in mode "1" only when the trader key has 8 or more
            // characters, and always in modes "3", "V" and "M". For example, mode "1" with a
            // 6-character key gives false.
            Global.Is要查憑證ConfigMode = ((Global.AppConfigMode == "1" && Global.Trader.Key.Length >= 8) || Global.AppConfigMode == "3" || Global.AppConfigMode == "V" || Global.AppConfigMode == "M");

            Logger.TraceLog("是否要查憑證ConfigMode", Global.Is要查憑證ConfigMode);

            #region 無交易帳號則無法登入
            // An empty filtered set blocks ordering. The certificate check in the else branch is
            // skipped in that case, since ordering is already off.
            if (dr.Length == 0)
            {
                Global.Is大一統可否下單 = false;
                Logger.TraceLog("無交易帳號不可下單!!");
            }
            else
            {

                #region 無憑證則無法送單
                // Ordering is blocked only when all three conditions hold together. A matching DMA
                // IP lets a user without a certificate serial keep ordering.
                if (Global.Is要查憑證ConfigMode && Global.CertSN == null && !Global.IsDMAIP)
                {
                    Global.Is大一統可否下單 = false;
                    Logger.TraceLog("無憑證且非DMAIp, 不可下單!!");
                }
                #endregion
            }


            #endregion

            Global.xx偵測耗時資訊.Watch啟動計時("AfterLogin");
            // A 10-character ID is logged with its middle hidden: "A123456789" is logged as
            // "A123_789", from characters 0 to 3 and 7 to 9. IDs of any other length are logged
            // whole.
            if (Global.Trader.Id.Length == 10)
                Logger.TraceLog("登入 " + Global.Trader.Id.Substring(0, 4) + "_" + Global.Trader.Id.Substring(7, 3));
            else
                Logger.TraceLog("登入 " + Global.Trader.Id);


            Global.frmMain.stxfrm.SetStatus("取得盤後資訊");
            // Only the exact string "Y" turns this on. Any other value, including an empty one,
            // leaves it false.
            Global.Is國內盤後盤 = (ByServer.Get("lib", "國內盤後盤") == "Y") ? true : false;
            Logger.TraceLogFlush("國內盤後盤 " + Global.Is國內盤後盤.ToString());

            Global.frmMain.stxfrm.SetStatus("取得設定1");
            // For the 外法 subtype, the lookup key gets an "F" suffix, so key "K123" is checked as
            // "K123F". A miss leaves is群組下單 unchanged; it is never reset to false here.
            if (ByServer.IsExist("lib", "群組下單", Global.Trader.Key + ((Global.Trader.SubType == "外法") ? "F" : "")))
                Global.Trader.is群組下單 = true;

            if (Global.is自營VPN登入)
            {
                // The override comes after the certificate decision above, so that decision was
                // made with the earlier mode. The mode checks further down see "1".
                Global.AppConfigMode = "1";
            }

            Global.frmMain.stxfrm.SetStatus("取得設定2");
            if (ByServer.IsExist("lib", "自動清空刪單", Global.Trader.Key))
                Global.is自動清空刪單 = true;


            Global.frmMain.stxfrm.SetStatus("取得設定3...");
            if (ByServer.IsExist("lib", "不產生空白委託", Global.Trader.Key))
                Global.is不產生空白委託 = true;

            Global.frmMain.stxfrm.SetStatus("取得設定4");
            Global.is切換凌群後台 = (ByServer.Get("lib", "切換凌群後台") == "Y");

            Global.frmMain.stxfrm.SetStatus("取得設定5");
            // For trader type "5", the value read on the line above is replaced by a separate
            // setting.
            if (Global.Trader.Type == "5")
                Global.is切換凌群後台 = (ByServer.Get("lib", "法人切換凌群後台") == "Y");

            Global.is鉅額切換凌群後台 = (ByServer.Get("lib", "鉅額切換凌群後台") == "Y");

            Global.frmMain.stxfrm.SetStatus("取得設定6");
            Global.可負值商品清單 = ByServer.Get("lib", "可負值商品清單");

            Global.frmMain.stxfrm.SetStatus("取得設定7");
            Global.is啟用客製化商品 = (ByServer.Get("lib", "啟用客製化商品") == "Y");

            Global.frmMain.stxfrm.SetStatus("取得設定8");
            Global.is啟用個股期夜盤 = (ByServer.Get("lib", "啟用個股期夜盤") == "Y");

            Global.frmMain.stxfrm.SetStatus("取得設定9");
            // The logic is inverted: being listed under this key turns CA logging off.
            Global.Is寫入CAlog = !ByServer.IsExist("lib", "不寫入CAlog", Global.Trader.Key);

            Global.frmMain.stxfrm.SetStatus("取得設定10");
            // A per-trader listing is tried first. The global "_all" switch is read only when the
            // trader is not listed, so either one can turn the flag on.
            Global.Is期貨自建7777RA = ByServer.IsExist("lib", "Is期貨自建7777RA", Global.Trader.Key);
            if (!Global.Is期貨自建7777RA)
            {
                Global.frmMain.stxfrm.SetStatus("取得設定11");
                Global.Is期貨自建7777RA = ByServer.Get("lib", "Is期貨自建7777RA_all") == "Y";
            }

            UISetting.ServerStatus.serverStatusList.Add("Config", Global.AppConfigMode.ToString());

            Logger.TraceLogFlush("Global.Is期貨自建7777RA " + Global.Is期貨自建7777RA.ToString());

            // Lets pending window messages, such as the status text just set, be processed before
            // the title is changed and the slower work below begins.
            Application.DoEvents();
            Thread.Sleep(1);
            Global.frmMain.Text = "BRIVATIX - " + Global.Trader.Name + " 登入 - 國內委託有效日：" + Global.xx本日交易日期StringF1;



            #region 可交易之商品黑名單篩選            

            Global.frmMain.stxfrm.SetStatus("取得設定12");
            if (ByServer.IsExist("lib", "指定期交稅", Global.Trader.Key))
            {
                Global.TaxFuture = 0.00004;
                Global.TaxOption = 0.001;
            }
            else
            {
                Global.TaxFuture = Convert.ToDouble(ByServer.Get("lib", "期貨交易稅"));
                Global.TaxOption = Convert.ToDouble(ByServer.Get("lib", "選擇權交易稅"));
            }




            Global.frmMain.stxfrm.SetStatus("取得設定13");
            Global.isMini開啟用獨立Thread = ByServer.IsExist("lib", "MT", Global.Trader.Key);
            Logger.TraceLogFlush("開啟用獨立Thread " + Global.isMini開啟用獨立Thread.ToString());

            Logger.TraceLogFlush("報價過瀘L1 " + Global.MainFrmSettig.GetSettingItem<string>("報價過瀘L1", "true"));
            Logger.TraceLogFlush("報價過瀘L2 " + Global.MainFrmSettig.GetSettingItem<string>("報價過瀘L2", "true"));

            Global.frmMain.stxfrm.SetStatus("取得設定14");
            // These group checks run in order and do not exit early, so when a trader is in
            // several groups the last match wins. For example, membership in both FuturesDealer
            // and devt ends as 測試.
            if (ByServer.IsExist("FG", Global.Trader.Key, "FuturesDealer"))
            {
                Global.FunctionGroup = "期貨自營";
                Global.UserType = xx使用者分類.期貨自營;
            }

            Global.frmMain.stxfrm.SetStatus("取得設定15");
            if (ByServer.IsExist("FG", Global.Trader.Key, "StockDealer"))
            {
                Global.FunctionGroup = "證券自營";
                Global.UserType = xx使用者分類.證券自營;
            }
            if (ByServer.IsExist("FG", Global.Trader.Key, "證券法人"))
            {
                Global.FunctionGroup = "證券法人";
                Global.UserType = xx使用者分類.證券法人;
                Global.ChanncelType = "KYF";
            }


            Global.frmMain.stxfrm.SetStatus("取得設定16");
            if (ByServer.IsExist("FG", Global.Trader.Key, "devt"))
            {
                Global.FunctionGroup = "測試";
                Global.UserType = xx使用者分類.測試;
            }

            // The config-mode rules run after the group checks and override them. Server order '1'
            // in mode "1" makes the user internal, and modes "3", "V" and "M" always make the user
            // external.
            if (Global.thisServerOrder == '1' && Global.AppConfigMode == "1")
                Global.UserType = xx使用者分類.內部客戶;

            if (Global.AppConfigMode == "3" || Global.AppConfigMode == "V" || Global.AppConfigMode == "M")
                Global.UserType = xx使用者分類.外部客戶;

            UISetting.ServerStatus.serverStatusList.Add("Type", Global.UserType.ToString());



            // For internal customers, thisServerOrder is reset to '0' unless the backup switch is
            // "Y". That value then picks the else branch of the quote-source selection below.
            if (Global.UserType == xx使用者分類.內部客戶)    //作備援的內部客戶改回YMF
            {
                // ToUpper makes the comparison case-insensitive, so "y" also counts as yes.
                string 內部客戶由元大架構轉大一統 = ByServer.Get("lib", "備援-內部客戶由元大架構轉大一統").ToUpper();

                if (內部客戶由元大架構轉大一統 == "Y")
                {
                    Logger.TraceLogFlush("內部客戶使用『大一統』");
                }
                else
                {
                    Global.thisServerOrder = '0';
                    Logger.TraceLogFlush("內部客戶使用『元大架構』");
                }
            }

            #endregion


            #region 連線報價

            AppConfig ac = new AppConfig();
            ac.ConfigType = (int)AppConfig.EnumConfigType.User;
            Global.frmMain.stxfrm.SetStatus("取得設定17");
            // When the trader ID is listed, the trimmed password is stored in the user config as
            // Base64 of its UTF-8 bytes; "abc" would be stored as "YWJj". Otherwise any stored PWD
            // entry is removed.
            if (ByServer.IsExist("lib", "記憶密碼", Global.Trader.Id))
            {
                string PWD = Convert.ToBase64String(new UTF8Encoding().GetBytes(Global.Trader.Pwd.Trim()));
                ac.SetValue("PWD", PWD);
                Logger.TraceLog("啟動記憶密碼 " + Global.Trader.Id);
            }
            else
            {
                try
                {
                    // The entry is removed only if appSettings holds a PWD value. Any exception
                    // from the check or the removal is ignored, so login continues.
                    if (ConfigurationManager.AppSettings.GetValues("PWD") != null)
                    {
                        ac.removeElement("PWD");
                    }
                }
                catch (Exception)
                { }
            }
            try
            {
                // If reading RemoteUri throws, the catch writes a default. Modes "2", "3", "V" and
                // "M" get "EM", the 期貨自營 group gets "FD" and everyone else gets "IM". The finally
                // block only drops the local reference.
                Logger.TraceLogFlush("RemoteUri " + ac.GetValue("RemoteUri", Type.GetType("System.String")).ToString());
            }
            catch
            {
                if (Global.AppConfigMode == "2" || Global.AppConfigMode == "3" || Global.AppConfigMode == "V" || Global.AppConfigMode == "M")
                    ac.SetValue("RemoteUri", "EM");
                else if (Global.FunctionGroup == "期貨自營")
                    ac.SetValue("RemoteUri", "FD");
                else
                    ac.SetValue("RemoteUri", "IM");
            }
            finally
            {
                ac = null;
            }



            #region 判斷內外部Server狀態  並組成連線字串


            Global.frmMain.stxfrm.SetStatus("設定商品權限");
            //外期商品先行取得
            #region 外期商品
            Global.edsQuery.mm查帳號_外期交易所_外期商品黑名單();


            // The exchange rate and exchange table are loaded for every user. The other foreign
            // tables are loaded only for foreign traders.
            Global.frmMain.stxfrm.SetStatus("取得外期商品");
            ForeignCommodity fc = new ForeignCommodity();
            Global.ExchangeRate = fc.GetExchangeRate();
            Global.DtExchange = fc.GetExchange();

            if (Global.isForeignTrader)
            {
                Global.DtForeignCommodity = fc.GetCommodx();
                Global.DtForeignCommodityDistinct = fc.GetCommodity();
                Global.DtForeignMonthDistinct = fc.GetMonth();
                Global.DtForeignQuoteSymbolFutures = fc.GetSymbolFutures();
                Global.ForeignContractSize = fc.GetContractSize();
                Global.ExchangeRateFull = fc.GetExchangeRateFull();
                // The option table is added only if none with that name exists yet, because adding
                // a second table with the same name to a DataSet throws.
                if (!Global.Ds.Tables.Contains("ForeignQuoteSymbolOption"))
                {
                    Global.Ds.Tables.Add(fc.Get國外選擇權());
                }
                Global.xx偵測耗時資訊.Watch取得細項時間("取得國外商品");
            }

            #endregion


            // Both sources start as YQv2 and are then adjusted by the rules below. The foreign
            // value becomes "" for non-foreign traders, which makes the foreign switch further
            // down match no case, so no foreign quote connection is made.
            String serverType = "YQv2";
            String serverTypeForeign = "YQv2";
            if (Global.thisServerOrder == '1')
            {
                // With server order '1', the default is SW unless YQ is forced globally or for
                // this trader key. The external-customer backup switch below can still turn it
                // back to YQv2.
                if (ByServer.Get("lib", "國內強制YQ報價") == "Y" || ByServer.IsExist("lib", "國內強制YQ報價帳號", Global.Trader.Key))
                {
                    serverType = "YQv2";
                    Logger.TraceLogFlush("SW國內強制使用YQ報價 Y");
                }
                else
                {
                    serverType = "SW";
                    Global.xx偵測耗時資訊.Watch取得細項時間("啟動BradeRia 使用國內報價!!");
                }

                if (Global.UserType == xx使用者分類.外部客戶)
                {
                    if (ByServer.Get("lib", "備援-外部客戶國內報價轉YQ").ToUpper() == "Y")
                    {
                        serverType = "YQv2";
                        Logger.TraceLogFlush("外部客戶國內切換備援，轉為YQ報價");
                    }
                }
            }
            else
            {
                // With any other server order, push mode '3' chooses YQv3. A per-trader listing,
                // or the backup switch for non-internal users in modes "1" and "K", then overrides
                // that with SW.
                if (thisServerPush == '3')
                    serverType = "YQv3";

                if (ByServer.IsExist("lib", "BradeRiaUser加國內", Global.Trader.Key))
                {
                    serverType = "SW";
                    Logger.TraceLogFlush("BradeRiaUser加國內");
                }

                if (Global.UserType != xx使用者分類.內部客戶)
                {
                    if (Global.AppConfigMode == "1" || Global.AppConfigMode == "K")
                    {
                        if (ByServer.Get("lib", "備援-內部員編國內報價轉SW").ToUpper() == "Y")
                        {
                            serverType = "SW";
                            Logger.TraceLogFlush("內部員編國內切換備援轉為sw報價");
                        }
                    }
                }
            }

            if (Global.isForeignTrader)
            {
                // The foreign source becomes SW for server order '1' or for listed traders. The
                // backup switches below are checked in order, so for an external customer the YQ
                // backup wins over any SW choice made above.
                if (Global.thisServerOrder == '1' || ByServer.IsExist("lib", "BradeRiaUser", Global.Trader.Key))
                    serverTypeForeign = "SW";


                if (Global.UserType != xx使用者分類.內部客戶)
                {
                    if (Global.AppConfigMode == "1" || Global.AppConfigMode == "K")
                    {
                        if (ByServer.Get("lib", "備援-內部員編國外報價轉SW").ToUpper() == "Y")
                        {
                            serverTypeForeign = "SW";
                            Logger.TraceLogFlush("內部員編國外切換備援轉為sw報價");
                        }
                    }
                }

                if (Global.UserType == xx使用者分類.外部客戶)
                {
                    if (ByServer.Get("lib", "備援-外部客戶國外報價轉YQ").ToUpper() == "Y")
                    {
                        serverTypeForeign = "YQv2";
                        Logger.TraceLogFlush("外部客戶國外切換備援，轉為YQ報價");
                    }
                }
            }
            else
                serverTypeForeign = "";
            #endregion


            #region 連線國內報價
            Global.frmMain.stxfrm.SetStatus(string.Format("連線國內報價 {0}", serverType));
            Logger.TraceLogFlush("國內報價Type：" + serverType);

            UISetting.ServerStatus.serverStatusList.Add("國內報價1", serverType.ToString());
            // Connection ids used below: 10 for the domestic YQv2 and SW sources and 30 for YQv3.
            // Connection 20 is opened later for order reports.
            switch (serverType)
            {
                case "YQv2":    // 報價 2
                    // Choosing YQ tells an existing BradeRia instance to stop supplying domestic
                    // quotes. The instance is shared with the foreign side, so it is not discarded
                    // here.
                    if (Global.BradeRiaQuote != null)
                        ((BradeRia)Global.BradeRiaQuote).is使用國內報價 = false;
                    mm連線元大國內期貨報價10(); //0:10主機,1:11主機ps看網路狀況
                    Global.clsPushServer.ConnectServer(10);
                    break;

                case "YQv3":    // 報價 3 V3
                    if (Global.BradeRiaQuote != null)
                        ((BradeRia)Global.BradeRiaQuote).is使用國內報價 = false;

                    int[] ports3;
                    string[] Quotes3;

                    // Modes "1", "K" and "R" read the internal host list and pass 8601 to
                    // portArray. All other modes read the external list and call portArray without
                    // it. Both lists are comma-separated.
                    switch (Global.AppConfigMode)
                    {
                        case "1":
                        case "K":
                        case "R":
                            string v3Internal = ByServer.Get("內部國內報價v2", "內網");      // 提供給內部測試用
                            Quotes3 = v3Internal.Split(',');
                            ports3 = portArray(Quotes3, 8601);
                            UISetting.ServerStatus.serverStatusList.Add("國內報價使用1", "內部國內報價v2,內網");
                            break;
                        default:
                            string v3None = ByServer.Get("外部國內報價v2", "外網");
                            Quotes3 = v3None.Split(',');
                            ports3 = portArray(Quotes3);
                            UISetting.ServerStatus.serverStatusList.Add("國內報價使用2", "外部國內報價v2,外網");
                            break;
                    }
                    Logger.TraceLog("mm連線元大國內期貨報價10 YQ2", string.Join(",", Quotes3));
                    // IsYU2 is set only on this path. The YQv2 and SW paths leave it as it was.
                    Global.IsYU2 = true;                    
                    Global.clsPushServer.AddConnect(ConnectTypeEnum.Market2, 30, Quotes3, ports3);   //YQ V2連線方式
                    Global.clsPushServer.ConnectServer(30);
                    break;

                case "SW":      // BradeRia
                    // BradeRia is created lazily by whichever of the domestic or foreign SW paths
                    // runs first. Both then set their own use flag on the same instance.
                    if (Global.BradeRiaQuote == null)
                    {
                        Global.BradeRiaQuote = new BradeRia();
                        Global.xx偵測耗時資訊.Watch取得細項時間("啟動BradeRia");
                    }
                    ((BradeRia)Global.BradeRiaQuote).is使用國內報價 = true;
                    mm連線元大國內期貨報價10(); //0:10主機,1:11主機ps看網路狀況,set動態ip     //BradeRia使用
                    Global.clsPushServer.ConnectServer(10);
                    break;
            }
            #endregion


            #region 連線國外報價
            Global.frmMain.stxfrm.SetStatus(string.Format("連線國外報價 {0}", serverTypeForeign));
            Logger.TraceLogFlush("國外報價Type：" + serverTypeForeign);

            UISetting.ServerStatus.serverStatusList.Add("國外報價2", serverTypeForeign.ToString());
            switch (serverTypeForeign)
            {
                case "YQv2":
                    // Same pattern as the domestic side: YQv2 clears BradeRia's foreign flag if an
                    // instance exists, and SW sets it. Both call the same foreign connection
                    // method.
                    if (Global.BradeRiaQuote != null)
                        ((BradeRia)Global.BradeRiaQuote).is使用國外報價 = false;
                    mm連線國外報價();
                    Global.xx偵測耗時資訊.Watch取得細項時間("連線國外報價 ServerPush" + thisServerPush.ToString());
                    break;

                case "SW":      // BradeRia
                    if (Global.BradeRiaQuote == null)
                    {
                        Global.BradeRiaQuote = new BradeRia();
                        Global.xx偵測耗時資訊.Watch取得細項時間("啟動BradeRia");
                    }
                    ((BradeRia)Global.BradeRiaQuote).is使用國外報價 = true;
                    mm連線國外報價();   //BradeRia使用
                    Global.xx偵測耗時資訊.Watch取得細項時間("連線國外報價 ServerPush" + thisServerPush.ToString());
                    break;
            }
            #endregion


            Global.xx偵測耗時資訊.Watch取得細項時間("連線 期貨報價");
            #endregion

            #region 註冊期貨近月及未平倉
            Global.frmMain.stxfrm.SetStatus("註冊近月報價");
            // The loading steps from here on run one after another on this thread, once the quote
            // connections are open. Each step records its elapsed time under its own label.
            RegistLstFuture();


            Global.xx偵測耗時資訊.Watch取得細項時間("註冊 期貨近月報價");
            #endregion

            #region 網路編號  批次號碼
            Global.frmMain.stxfrm.SetStatus("取得網路編號");
            GetNetworkidBatchnoSeq();
            #endregion

            #region 個人化設定
            Global.frmMain.stxfrm.SetStatus("個人化設定");
            PersonalizationSetting();

            Global.xx偵測耗時資訊.Watch取得細項時間("個人化設定");
            #endregion

            #region 手續費
            Global.frmMain.stxfrm.SetStatus("取得手續費率");
            mm取得手續費率();

            Global.xx偵測耗時資訊.Watch取得細項時間("取得手續費率");
            #endregion


            CreateTradeNoOrderDataSet();


            #region 未平倉
            Global.frmMain.stxfrm.SetStatus("取得未平倉資訊");
            mm取得未平倉();
            Global.xx偵測耗時資訊.Watch取得細項時間("取得未平倉");
            #endregion


            #region 財務
            Global.frmMain.stxfrm.SetStatus("取得財務資訊");
            DataSetSum.CreateDataSetOIReportSum();
            Global.xx偵測耗時資訊.Watch取得細項時間("取得財務");
            #endregion


            #region 註冊未平倉報價

            Global.frmMain.stxfrm.SetStatus("註冊未平倉商品報價");
            mm註冊未平倉商品及大小台互抵();

            Global.xx偵測耗時資訊.Watch取得細項時間("註冊未平倉商品及大小台互抵");
            #endregion

            #region 互抵
            Global.frmMain.stxfrm.SetStatus("取得互抵清單");
            // The offset log is not fetched in config mode "4", but ToOffsetLotsOld still runs in
            // every mode.
            if (Global.AppConfigMode != "4")
                GetFitxOffsetLog();

            ToOffsetLotsOld();   //將舊資料轉換為互抵百分比
            #endregion


            //將EXW TCC之近月期貨報價 加入期貨下拉
            #region 國內期貨近月加期貨/遠月加近月

            if (!ByServer.IsExist("FG", Global.Trader.Key, "StockFutures"))
            {
                // The loop runs backwards because rows are removed inside it. Going forward would
                // shift the next row into the removed index and skip it.
                for (int i = Global.DtCommodityDistinct.Rows.Count - 1; i >= 0; i--)
                {
                    // A row is removed when its Display ends in F, 1, 2, 3 or 4 and its Com is not
                    // one of the listed codes. This pruning happens only for traders outside the
                    // StockFutures group.
                    if (Global.DtCommodityDistinct.Rows[i]["Display"].ToString().EndsWith("F") ||
                        Global.DtCommodityDistinct.Rows[i]["Display"].ToString().EndsWith("1") ||
                        Global.DtCommodityDistinct.Rows[i]["Display"].ToString().EndsWith("2") ||
                        Global.DtCommodityDistinct.Rows[i]["Display"].ToString().EndsWith("3") ||
                        Global.DtCommodityDistinct.Rows[i]["Display"].ToString().EndsWith("4"))
                    {
                        if (Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TX1" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TX2" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TX4" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TX5" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TXU" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TXV" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TXX" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TXY" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "TXZ" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "FIMTX1" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "FIMTX2" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "FIMTX4" &&
                            Global.DtCommodityDistinct.Rows[i]["Com"].ToString() != "FIMTX5")
                        {
                            Global.DtCommodityDistinct.Rows.Remove(Global.DtCommodityDistinct.Rows[i]);
                        }
                    }
                }
            }
            #endregion

            #region Speedy


            Global.使用元大同步下單 = ByServer.IsExist("FG", Global.Trader.Key, "IsSyncSendOrder");


            // A non-empty value here turns on the order-component path below. If the component DLL
            // is missing, the value is cleared again, so later code sees the component as unused.
            Global.登入Speedy資料 = ByServer.Get("Speedy", Global.Trader.Key);

            if (Global.登入Speedy資料 != "")
            {
                Global.is人民幣造市 = ByServer.IsExist("Speedy", "人民幣造市", Global.Trader.Key);
                if (Global.is人民幣造市)
                {
                    // Marks the trader as a market maker, which the comment below ties to
                    // predicting order numbers.
                    Global.Trader.isMarketMaket = true;
                    //才能預估委託書單號
                }

                if (File.Exists(Path.Combine(Environment.CurrentDirectory, "OrderConnection.dll")))
                {
                    try
                    {
                        // regsvr32 is started silently for both DLLs, and Process.Start does not
                        // wait for it to finish. The class key is therefore checked once, then
                        // again after DoEvents. Whether or not the second check finds it, the user
                        // is told to act, and the app closes and returns.
                        Process.Start("regsvr32.exe", " /s " + Path.Combine(Environment.CurrentDirectory, "OrderConnection.dll"));
                        Process.Start("regsvr32.exe", " /s " + Path.Combine(Environment.CurrentDirectory, "OrderMessage.dll"));

                        if (Registry.ClassesRoot.OpenSubKey("OrderConnection.TaifexConnection", false) == null)
                        {
                            Application.DoEvents();
                            if (Registry.ClassesRoot.OpenSubKey("OrderConnection.TaifexConnection", false) == null)
                            {
                                MessageBox.Show("權限不足!!無法註冊Speedy下單元件\n請以管理者身份啟動程式");
                            }
                            else
                            {
                                MessageBox.Show("註冊Speedy下單元件 請重新啟動程式");
                            }

                            Global.frmMain.Close();
                            Application.Exit();
                            return;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.TraceLogFlush(e.ToString());
                        MessageBox.Show("註冊Speedy下單元件失敗\n請以管理者身份啟動程式\n" + e.ToString());
                        Global.frmMain.Close();
                        Application.Exit();
                        return;
                    }
                    // Non-market-maker users of the component get a fixed RemoteUri written under
                    // the current user's BRIVATIX registry key.
                    if (!Global.is人民幣造市)
                    {
                        RegistryHelper reg = new RegistryHelper();
                        reg.SetCurrentUserValue(@"Software\BRIVATIX", "RemoteUri", @"https://update.example/BRIVATIX_Update/FD");
                    }

                }
                else
                {
                    Global.登入Speedy資料 = "";
                    lib.ShowErrorBox("注意現在未使用Speedy下單");
                }
            }

            #endregion

            #region 同步異步下單控制
            // Created before the report and order-host connections below are opened.
            Global.ASyncController = new ASyncOrderController();

            #endregion

            #region 委回
            Global.frmMain.stxfrm.SetStatus("連線委成回");
            mm連線元大委成回20();
            #endregion

            #region 連線下單Server
            Global.frmMain.stxfrm.SetStatus("連線下單主機");
            // Traders listed under 期信 use the queue-based client. Otherwise only trader types 1,
            // 2, 5, 6, V, M and P connect the domestic order host, and other types skip it.
            // Connection 20 is started in every case.
            if (ByServer.IsExist("期信", "User", Global.Trader.Key))
                InitTC();
            else if (Global.Trader.Type == "1" || Global.Trader.Type == "2" ||
                Global.Trader.Type == "5" || Global.Trader.Type == "6" ||
                Global.Trader.Type == "V" || Global.Trader.Type == "M" ||
                Global.Trader.Type == "P")
            {
                mm連線國內下單主機();
            }

            Global.clsPushServer.ConnectServer(20);

            #endregion



            #region 註冊成委回
            Global.frmMain.stxfrm.SetStatus("註冊委成回");
            DataTable dtAcc2 = new DataTable();
            dtAcc2.Columns.Add("broker");
            dtAcc2.Columns.Add("account");
            dtAcc2.Columns.Add("branch_full");

            // One report ID is built for every account row, including the rows filtered out at the
            // start. When Push加分公司 is "N", the branch is sent as three spaces.
            YesClntBrnAcct[] PushId = new YesClntBrnAcct[Global.DsAccount.Tables[0].Rows.Count];
            for (int i = 0; i < Global.DsAccount.Tables[0].Rows.Count; i++)
            {
                if (ByServer.Get("lib", "Push加分公司") == "N")
                {
                    PushId[i] = new YesClntBrnAcct(2, "   ", Global.DsAccount.Tables[0].Rows[i]["account"].ToString(), 0);
                }
                else
                {
                    PushId[i] = new YesClntBrnAcct(2, Global.DsAccount.Tables[0].Rows[i]["branch"].ToString(),
                    Global.DsAccount.Tables[0].Rows[i]["account"].ToString(), 0);
                }

                DataRow drAcc2 = dtAcc2.NewRow();
                drAcc2["broker"] = Global.DsAccount.Tables[0].Rows[i]["branch"].ToString();
                // With OMSKind "1", a sales ID that has 3 characters after trimming and is not
                // "000" is appended to the account: "1234567" with "012" gives "1234567012".
                // OMSKind "0" uses the account alone. Any other kind leaves the account column
                // unset.
                switch (Global.OMSKind)
                {
                    case "0":
                        drAcc2["account"] = Global.DsAccount.Tables[0].Rows[i]["account"].ToString();
                        break;
                    case "1":
                        if (Global.DsAccount.Tables[0].Rows[i]["sales_id"].ToString().Trim().Length == 3
                            && Global.DsAccount.Tables[0].Rows[i]["sales_id"].ToString() != "000")
                        {
                            drAcc2["account"] = Global.DsAccount.Tables[0].Rows[i]["account"].ToString()
                                + Global.DsAccount.Tables[0].Rows[i]["sales_id"].ToString();
                        }    //加員編
                        else
                        {
                            drAcc2["account"] = Global.DsAccount.Tables[0].Rows[i]["account"].ToString();
                        }
                        break;
                }
                drAcc2["branch_full"] = Global.DsAccount.Tables[0].Rows[i]["branch_full"].ToString();
                dtAcc2.Rows.Add(drAcc2);
            }

            // A negative result from RegReport on connection 20 is treated as failure. The app
            // warns, closes and stops the setup here.
            if (Global.clsPushServer.RegReport(20, PushId) < 0)
            {
                MessageBox.Show("成委回註冊失敗", "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Global.frmMain.Close();
                Application.Exit();
                return;
            }
            #endregion


            #region 國外 下單主機
            if (Global.isForeignTrader)
            {
                Global.frmMain.stxfrm.SetStatus("連線國外下單主機");
                // With server order '1', the unified host is used and its connect result becomes
                // is國外使用大一統下單. Otherwise a per-trader lib listing picks the second host variant,
                // and all others use the default host, which gets the account table built above.
                if (Global.thisServerOrder == '1')
                {
                    mm連線大一統Speedy下單主機();
                    Global.is國外使用大一統下單 = is連線大一統Speedy;
                }
                else if (ByServer.IsExist("lib", "SpeedyII", Global.Trader.Key))
                    mm連線國外SpeedyII下單主機();
                else
                    mm連線國外下單主機(dtAcc2);
            }
            #endregion




            //軟體是否今日第一次開啟


            if (Global.Trader.BRIVATIXLoginText == "20140")
            {
                // The key is opened writable, or created if it is missing, so the RunDate write
                // below always has a key to write to.
                string subkey = @"Software\BRIVATIX";
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(subkey, true);
                if (reg == null)
                {
                    reg = Registry.CurrentUser.CreateSubKey(subkey);
                }

                // A missing RunDate reads as "00000000" and so counts as the first run today. That
                // first run sets the first-open flag and locks ordering, and the date is then
                // overwritten with today either way.
                if (reg.GetValue("RunDate", "00000000").ToString() != DateTime.Today.ToString("yyyyMMdd"))
                {
                    Global.Is今天第一次開啟YMF = true;

                    Global.isLockOrder = true;

                }

                reg.SetValue("RunDate", DateTime.Today.ToString("yyyyMMdd"));

            }



            Global.frmMain.stxfrm.SetStatus("載入畫面");
            Global.frmMain.LoadFormShow(1);

            // The second LoadFormShow stage runs only when the process thread of connection 20 was
            // never started.
            if (((clsConnectServer)Global.clsPushServer.listConnectServer[20]).thdProcess == null)
            {
                Global.frmMain.LoadFormShow(2);
            }

            Global.xx偵測耗時資訊.Watch結束計時("AfterLogin");

            // 呈現到期商品報表
            if (Global.OIReport != null && Global.OIReport.Rows.Count > 0)
            {
                // One packet is reused for every row. Setting Symbol fills in the last trading
                // day, full name and commodity read below. Only rows whose last trading day is
                // today are reported.
                TMessagePacket tempP = new TMessagePacket();
                List<string> tempList = new List<string>();
                String strMessage = "";

                foreach (DataRow tempDr in Global.OIReport.Rows)
                {
                    try
                    {
                        tempP.Symbol = tempDr["Symbol"].ToString();
                        if (tempP.x最後交易日.HasValue)
                        {
                            if (tempP.x最後交易日.Value.Date == DateTime.Today)
                            {
                                if (tempDr["CP"].ToString() == "F")
                                {
                                    // Futures are de-duplicated by full name, and options by their
                                    // Com value. Commodities CL, QM, HO, RB and BZ get extra
                                    // wording saying they may also refuse new positions.
                                    if (!tempList.Contains(tempP.SymbolFullName))
                                    {
                                        tempList.Add(tempP.SymbolFullName);
                                        switch (tempP.Commodity)
                                        {
                                            case "CL":
                                            case "QM":
                                            case "HO":
                                            case "RB":
                                            case "BZ":
                                                strMessage += "商品 " + tempP.SymbolFullName + " 於今日到期或不收新倉單\n";
                                                break;
                                            default:
                                                strMessage += "商品 " + tempP.SymbolFullName + " 於今日到期\n";
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    string tempCom = tempDr["Com"].ToString();
                                    if (!tempList.Contains(tempCom))
                                    {
                                        tempList.Add(tempCom);
                                        strMessage += "選擇權商品 " + tempCom + " 於今日到期\n";
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception){ }

                }

                if (!string.IsNullOrEmpty(strMessage))
                {
                    lib.ShowErrorBox(strMessage);
                }
            }

        }


        public void InitTC()
        {
            try
            {
                // QueuePath is split on ':' and the parts are read as a name and a port number.
                // For example, "queue:9000" gives "queue" and 9000. Any failure, including a
                // missing ':' or a port that is not a number, is logged and swallowed.
                string[] msmqStr = ByServer.Get("期信", "QueuePath").Split(':');

                Global.TC = new TClient.Connection(Global.LogDirectory);
                // The flag is set before the connect call, so it stays true even if the connection
                // attempt below throws.
                Global.isTClient = true;

                TClient.Account newAcc = new TClient.Account(Global.Trader.Key, Global.Trader.Key, "1");


                string r = Global.TC.SetTClientConnect(newAcc, msmqStr[0], int.Parse(msmqStr[1]));

                UISetting.ServerStatus.serverStatusList.Add("下單使用1", "InitMSMQ");
                Logger.TraceLog("InitMSMQ " + r);

            }
            catch (Exception e)
            {
                Logger.TraceLog("InitMSMQ", e);
            }
        }

        internal static bool IsListedIp(string list, string ip)
        {
            if (string.IsNullOrEmpty(ip) || ip.Trim().Length == 0) return false;
            foreach (string s in System.Text.RegularExpressions.Regex.Split(list, @"[^0-9A-Fa-f\.:]+"))
            {
                if (s == ip.Trim()) return true;
            }
            return false;
        }
    }
}
