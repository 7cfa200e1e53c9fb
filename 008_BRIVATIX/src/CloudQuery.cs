/*
 * Sends conditional orders, order queries and cancellations to an HTTP service whose base address
 * comes from ByServer.GetEachTime. CLQuery builds a GET query string from the account and agent
 * code, and CLQuery2Table turns its JSON reply into a DataTable. CLOrder and CLDeleteAll2 follow
 * one sequence: fill a request object, serialize it, store that JSON in ca_plain_text, sign it
 * with SignSignature, attach the signature and serial, serialize again and POST. Replies are
 * judged by their "status" field. Foreign symbols are translated by ConvertSym_YU2CLD and symT2Q,
 * which share the static YU2CLD_SymList cache.
 */
using System;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace BRIVATIX
{
    /// <summary>
    /// JSON body for the order endpoint. Newtonsoft serializes the property names as they stand, so
    /// renaming a property changes the JSON key the service receives.
    /// </summary>
    public class Orders               //下單使用
    {
        public int trade_type { get; set; }  // 委託類型 (參考數值定義)
        public int quote_market { get; set; }// 商品行情來源 (參考值定義)
        public string quote_exchange_code { get; set; }//報價交易所代碼  (同ex)
        public string quote_symbol { get; set; }  // 報價商品
        public int condition_type { get; set; }//	條件單觸發條件
        public string @operator { get; set; }   //條件單比較運算子	
        public double condition_vlaue { get; set; }//條件價格
        public string deadline { get; set; }  //	條件單失效日	
        public string side { get; set; }      // 買賣別 buy sell	
        public string account { get; set; }   // 台股時: 帳號+證志(6碼) 		
        public string ae_no { get; set; }     //	證券營業員代號		
        public string broker_id { get; set; } // 	聯絡碼(交易所所屬)			
        public string ib_code { get; set; }   // 代理碼	
        public int trade_market { get; set; } // 交易商品來源(參考公數值定義)
        public string trade_exchange_code { get; set; }//交易交易所代碼 (同ex)	
        public string trade_symbol { get; set; }// 交易商品	
        public string position_effect { get; set; } // 倉別	
        public string time_in_force { get; set; }   // 委託條件ROD	
        public int order_qty { get; set; }//委託量		
        public double trade_price { get; set; } //委託價格	
        public double cost_price { get; set; } //成本價 (TW用) 
        public int profi_tick { get; set; }     //	停損價差	
        public int back_tick { get; set; }      //	回補停損價差	
        public int stop_tick { get; set; }      //	停損價差(TW用) 
        public string event_type { get; set; }  //	PUT or CALL		
        public int strike_price { get; set; }   //	執行價	
        public int order_type { get; set; }//下單別 1 市價 2 限價 3 市價反轉	
        public string ca_signature { get; set; }  //	簽章	
        public string ca_session_id { get; set; } //		識別 (如果有多個登入使用)
        public string ca_plain_text { get; set; } //  voter for trade $OrderJson	
        public string client_ip { get; set; }     //下單訂閱
        public string cnc { get; set; }            //國內碼	
        public string ca_sn { get; set; }  //	簽章序號	
        public int trade_price_add_tick { get; set; }   //成交價加跳價	
    }

    /// <summary>
    /// Holds the account, agent code and dates that CLQuery copies into its query string. The
    /// object itself is never serialized.
    /// </summary>
    public class QueryOrders     // 查詢使用
    {
        public string account {get;set;}	   //    帳號+分公司代號    
        public string start_date{get;set;}    //    搜尋起始日期20xx-xx-xx        
        public string end_date{get;set;}      //    搜尋迄止日期20xx-xx-xx        
        public string ib_code{get;set;}       //    	IB代碼			
        public string cnc{get;set;}           //    	國內碼             
        public string ae_no {get;set;}        //		業務員代號        
        public string broker_id {get;set;}    //		聯絡碼            
    }

    public class DeleteOrders    // 全部刪除委託回報              
    {
        public string side {get;set;}	       //    side   買賣別 buy / sell(全部都刪則傳都一起傳)        
        public string account {get;set;}	   //    帳號+分公司代號       
        public string ae_no {get;set;}	       //    業務員代號        
        public string broker_id {get;set;}	   //    聯絡碼(交易所所屬)       
        public string ib_code {get;set;}	   //    ib代碼        
        public string trade_symbol {get;set;}  //    交易別     
    }

    /// <summary>
    /// One order number inside the nos list of a cancel request.
    /// </summary>
    public class DeleteOrders2 //單筆刪除
    {
       public string trade_no{get;set;}//    委託書號      
    }

    /// <summary>
    /// JSON body for the cancel endpoint. The nos list is serialized with the signing fields, so
    /// the signature covers the order numbers.
    /// </summary>
    public class DeleteOrders3    // 單筆刪除委託回報     
    {
        public string account{get;set;}     // 帳號+分公司代號
        public string ca_sn{get;set;}       // 簽章序號
        public string ca_session_id{get;set;}      //識別(如果有多個登入使用) 
        public string ca_plain_text{get;set;}  //原始文字
        public string ca_signature{get;set;}   //簽章
        public List<DeleteOrders2> nos { get;set;}    // 委託書號                
    }

    public class CloudQuery
    {
        #region 雲端單 查詢 + 多立單
        /// <summary>
        /// Static cache shared by all instances. An original symbol maps to { exchange, converted
        /// symbol, kind char, commodity, strike }, and a converted symbol maps to the two-element {
        /// commodity, original symbol }.
        /// </summary>
        public static Dictionary<string, string[]> YU2CLD_SymList = new Dictionary<string, string[]>();//原商品 → 雲端 排除下面用的字串
        /// <summary>
        /// Returns the raw JSON reply in responseJson. The ae length decides the account form, the
        /// ae_no filter and the market filter, and any failure is logged and leaves responseJson
        /// empty.
        /// </summary>
        public void CLQuery(string acnt, string ae, string ib, string broker_id, bool? isforeign, string start, string end, string status, out string responseJson)  //雲端單條件查詢
        {
            responseJson = string.Empty;
            try
            {
                DateTime dt0 = DateTime.Now;
                QueryOrders oSender = new QueryOrders();
                // A three-digit ae other than "000" is appended to the account, for example
                // "123456" and "001" give "123456001". ae_no is left empty so the URL carries no
                // ae_no, and the market is forced to the foreign one.
                if (ae.Length == 3 && ae != "000")                      // (6+3) 查國內或國外單 
                {
                    oSender.account = acnt + ae;
                    oSender.ae_no = string.Empty;
                    isforeign = true;
                }
                else if (ae.Length == 3)                                        // (6+000) 查全部
                {
                    // For ae "000" the bare account is used and the agent code is looked up in the
                    // account table.
                    oSender.account = acnt;
                    // Only the first matching row is used.
                    DataRow[] dr = Global.DsAccount.Tables["Account"].Select("Account='" + acnt + "'");
                    if (dr.Length != 0)
                    {
                        try
                        {
                            // AENOF is preferred; an empty value falls back to AENO.
                            oSender.ae_no = dr[0]["AENOF"].ToString();
                            if (oSender.ae_no == "")
                            {
                                oSender.ae_no = dr[0]["AENO"].ToString();
                            }
                        }
                        catch
                        {
                            // Reached when reading AENOF throws, for example when the table has no
                            // such column.
                            oSender.ae_no = dr[0]["AENO"].ToString();
                        }
                    }
                    else
                    {
                        // With no matching account row, the empty ae_no keeps the agent filter out
                        // of the URL.
                        oSender.ae_no = "";
                    }
                    isforeign = true;
                }
                else if (ae.Length == 4 && ae != "0000")                // (6+4) 查幾營號 
                {
                    // A four-digit ae other than "0000" is sent as the agent code, with the
                    // domestic market.
                    oSender.account = acnt;  //等同
                    oSender.ae_no = ae;
                    isforeign = false;
                }
                else if (isforeign == null || isforeign == false)
                {
                    // Every remaining case with isforeign null or false uses agent code "0000".
                    // isforeign keeps its value here, so null still means no market filter below.
                    oSender.account = acnt;
                    oSender.ae_no = "0000";
                }
                else
                {
                    oSender.account = acnt; //全部不用ae
                } 
                oSender.start_date = start;
                oSender.end_date = end;

                DateTime dt2 = DateTime.Now;
                Console.WriteLine("準備資料 =" + (dt2 - dt0).TotalSeconds);

                string postUrl = string.Empty;
                // The account goes into the query string exactly as built above.
                postUrl = string.Format("{0}/yuantaCloud/api/query/?account={1}", ByServer.GetEachTime("lib", "雲端單IP"), oSender.account);

                // Market 12 is requested for true and 11 for false. Null adds no market filter.
                if (isforeign == true)                  // 查海外商品
                {
                    postUrl += "&trade_market=12";
                }
                else if (isforeign == false)            // 查國內商品    
                {
                    postUrl += "&trade_market=11";
                }

                if (oSender.ae_no != string.Empty)
                {
                    postUrl += string.Format("&ae_no={0}", oSender.ae_no);
                }
                // An empty start or end date is replaced by the bounds "0001-1-1" and
                // "9999-12-31", so an unset side does not narrow the search.
                if (start != string.Empty)
                {
                    postUrl += string.Format("&start_date={0}", oSender.start_date);
                }
                else
                {
                    postUrl += string.Format("&start_date={0}", "0001-1-1");
                }
                if (end != string.Empty)
                {
                    postUrl += string.Format("&end_date={0}", oSender.end_date);
                }
                else
                {
                    postUrl += string.Format("&end_date={0}", "9999-12-31");
                }

                // The status filter is added only when status is non-empty.
                if (status != string.Empty)
                {
                    postUrl += string.Format("&status={0}", status);
                }

                DateTime dt22 = DateTime.Now;
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(postUrl);   // 第一個url
                // The timeout is in milliseconds, so a reply slower than one second throws. The
                // catch below then leaves responseJson empty.
                httpRequest.Timeout = 1000;
                httpRequest.ContentType = "Application/json";
                httpRequest.Method = "GET";
                // GetResponse throws on an error HTTP status as well as on network failure. Both
                // end in the catch below.
                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                StreamReader responseReader = new StreamReader(httpResponse.GetResponseStream());
                responseJson = responseReader.ReadToEnd();
                responseReader.Close();
                httpResponse.Close();
                DateTime dt4 = DateTime.Now;
                Console.WriteLine("取資料 =" + (dt4 - dt22).TotalSeconds);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[CloudQuery][CLQuery][" + ex.Message + "]" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the reply's "rows" array as a DataTable keyed by trade_no, with trade_price and
        /// condition_vlaue as double columns. Returns null when the query produced nothing or any
        /// conversion step throws.
        /// </summary>
        public DataTable CLQuery2Table(string acnt, string ae, string ib, string broker_id, bool? isforeign, string start, string end, string status)
        {
            string json;

            CLQuery(acnt, ae, ib, broker_id, isforeign, start, end, status, out json);
            // An empty string means CLQuery failed or timed out.
            if (json.Length == 0) { return null; }

            try
            {
                JObject jsonObj = JObject.Parse(json);
                // The rows array is turned back into text so that the DataTable deserializer and
                // the JArray pass below both read the same rows.
                string json2 = ((JToken)jsonObj.SelectToken("rows")).ToString();
                DataTable dt = JsonConvert.DeserializeObject<DataTable>(json2);

                // The two price columns are rebuilt as double so they hold decimal values whatever
                // types the deserializer chose.
                dt.Columns.Add("trade_price_new", typeof(double));
                dt.Columns.Add("condition_vlaue_new", typeof(double));
                // The key on trade_no lets Rows.Find reach each row. Duplicate trade_no values
                // make this assignment throw, and the method then returns null.
                dt.PrimaryKey = new DataColumn[] { dt.Columns["trade_no"] };

                if (dt.Columns.Contains("trade_price")) { dt.Columns.Remove("trade_price"); }
                if (dt.Columns.Contains("condition_vlaue")) { dt.Columns.Remove("condition_vlaue"); }

                // After the old columns are removed, the new ones take their names, so callers
                // still see trade_price and condition_vlaue.
                dt.Columns["trade_price_new"].ColumnName = "trade_price";
                dt.Columns["condition_vlaue_new"].ColumnName = "condition_vlaue";

                // Second pass: each JSON row is matched to its table row by trade_no, and its two
                // prices are copied in.
                foreach (JToken a in JArray.Parse(json2))
                {
                    DataRow dr;
                    if ((dr = dt.Rows.Find(a.SelectToken("trade_no"))) != null)
                    {
                        // The string is converted to the double column type on assignment, for
                        // example "12.5" becomes 12.5. A value that cannot be converted throws,
                        // and the method returns null.
                        dr["trade_price"] = a.SelectToken("trade_price").ToString();
                        dr["condition_vlaue"] = a.SelectToken("condition_vlaue").ToString();
                    }
                }

                return dt;
            }
            catch(Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Builds, signs and posts one conditional order. Returns true with the service's trade_no
        /// in order_no_or_msg, or false with an error message in it.
        /// </summary>
        public bool CLOrder(string acnt, string ae, string ib, string broker_id, string side, bool isforeign,
            string exchange, string cp, string sym, int lot, double condition_value, double 當時成交價, double strike_price,
            Order.YOrder.LimitEnum CloudKind, string tick, DateTime? x最後交易日, string openclose, out string order_no_or_msg)//多立
        {
            order_no_or_msg = string.Empty;
            try
            {
                DateTime dt0 = DateTime.Now;
                Orders oSender = new Orders();
                // The order type and the condition type are both fixed at 1.
                oSender.trade_type = 1;             // 條件單主單默認

                // The market code depends on product kind and origin: options ("C" or "P") use 5
                // foreign and 1 domestic, and other products use 4 foreign and 0 domestic. Quote
                // and trade markets always match.
                if (cp == "C" || cp == "P")
                {
                    if (isforeign)
                    {
                        oSender.quote_market = 5;
                        oSender.trade_market = 5;
                    }
                    else
                    {
                        oSender.quote_market = 1;
                        oSender.trade_market = 1;
                    }
                    oSender.event_type = cp == "C" ? "call" : "put";
                    oSender.strike_price = lib.ConvertSafe<int>(strike_price);
                }
                else
                {
                    if (isforeign)
                    {
                        oSender.quote_market = 4;
                        oSender.trade_market = 4;
                    }
                    else
                    {
                        oSender.quote_market = 0;
                        oSender.trade_market = 0;
                    }
                }

                // The caller's exchange is kept only for domestic orders; the foreign branch below
                // replaces it.
                oSender.quote_exchange_code = exchange;
                oSender.trade_exchange_code = exchange;

                // A foreign symbol is translated: the trade symbol is the converted form, the
                // quote symbol is that form passed through symT2Q, and the exchange comes from the
                // conversion.
                if (isforeign)
                {
                    string commodityT, exchangeT, symT, strikeT;
                    char cpT;                    
                    ConvertSym_YU2CLD(sym, out exchangeT, out symT, out cpT, out commodityT, out strikeT);
                    oSender.trade_symbol = symT;
                    oSender.quote_symbol = symT2Q(symT); 
                    oSender.quote_exchange_code = exchangeT;
                    oSender.trade_exchange_code = exchangeT;
                }
                else
                {
                    oSender.trade_symbol = sym;
                    oSender.quote_symbol = sym;
                }

                oSender.condition_type = 1;    // 條件單主單默認
                oSender.side = side;           // 買賣別

                // The operator points from the current price toward the trigger. For a buy with
                // condition 100 and last price 105, 100 <= 105 gives "<=". With condition 110 it
                // gives ">=". Sells mirror this, and equal prices give "<=" for a buy and ">=" for
                // a sell.
                if (side == "buy")             // 依買賣別設定<= or >=
                {
                    if (condition_value <= 當時成交價)
                    {
                        oSender.@operator = "<=";
                    }
                    else
                    {
                        oSender.@operator = ">=";
                    }
                }
                else
                {
                    if (condition_value >= 當時成交價)
                    {
                        oSender.@operator = ">=";
                    }
                    else
                        oSender.@operator = "<=";
                }

                oSender.condition_vlaue = condition_value;  //觸發價格
                // The deadline is the last trading date when given and today otherwise, always in
                // yyyy-MM-dd form.
                oSender.deadline = x最後交易日 == null ? DateTime.Today.ToString("yyyy-MM-dd") : Convert.ToDateTime(x最後交易日).ToString("yyyy-MM-dd");

                // Foreign orders use the bare account for ae "000" or "0000" and account plus ae
                // otherwise, the same rule CLDeleteAll2 uses. The agent code comes from AENOF or
                // AENO, and stays unset when the account has no row.
                if (isforeign)
                {
                    if (ae == "000" || ae == "0000")
                    {
                        oSender.account = acnt;
                    }
                    else
                    {
                        oSender.account = acnt + ae;    //區分國外和國內
                    }
                    DataRow[] dr = Global.DsAccount.Tables["Account"].Select("Account='" + acnt + "'");
                    if (dr.Length != 0)
                    {
                        try
                        {
                            oSender.ae_no = dr[0]["AENOF"].ToString();
                            if (oSender.ae_no == "")
                            {
                                oSender.ae_no = dr[0]["AENO"].ToString();
                            }
                        }
                        catch
                        {
                            Logger.TraceLog("[CloudQuery][CLOrder]找不到AENOF", acnt);
                            oSender.ae_no = dr[0]["AENO"].ToString();
                        }
                    }
                }
                else
                {
                    oSender.account = acnt;
                    oSender.ae_no = ae;
                }


                oSender.ib_code = ib;               //代理碼
                oSender.broker_id = broker_id;     //聯絡碼
                // Only "2" gives "rolled"; every other value, null included, gives "auto".
                switch (openclose)                  //自動開平 
                {
                    case "0": oSender.position_effect = "auto"; break;
                    case "1": oSender.position_effect = "auto"; break; // d1
                    case "2": oSender.position_effect = "rolled"; break; // roll
                    case "3": oSender.position_effect = "auto"; break;
                    default: oSender.position_effect = "auto"; break;
                }
                // A market order is sent as ioc with price 0 and order type 1. Any other kind is
                // sent as rod, type 2, with a price derived from the condition value and tick by
                // lib.GetTickPriceByHotKey修正邏輯.
                if (CloudKind == Order.YOrder.LimitEnum.市價)
                {
                    oSender.time_in_force = "ioc";
                    oSender.trade_price = 0;
                    oSender.order_type = 1;
                }
                else
                {
                    oSender.time_in_force = "rod";
                    oSender.trade_price = lib.ConvertSafe<double>(lib.GetTickPriceByHotKey修正邏輯(side == "buy" ? Order.YOrder.SideEnum.買 : Order.YOrder.SideEnum.賣, condition_value.ToString(), tick.ToString(), sym));                    
                    oSender.order_type = 2;
                }

                oSender.order_qty = lot;
                oSender.client_ip = Global.InternetIp;

                oSender.ca_session_id = "1";
                oSender.cnc = "NYC";
                // The signing fields are blanked before the first serialization so that the signed
                // text does not carry old values.
                oSender.ca_plain_text = "";
                oSender.ca_signature = "";
                
                // ca_plain_text is set only after this serialization, so the signed text does not
                // contain itself. This JSON, with empty plain text, signature and serial, is
                // exactly what gets signed.
                string strOSender = JsonConvert.SerializeObject(oSender); // 先序列化一次
                oSender.ca_plain_text = strOSender;
                Logger.TraceLog("[CloudQuery][CLOrder][OrderJson]"+ strOSender+" ");

                DateTime dt2 = DateTime.Now;
                Console.WriteLine("塞資料 =" + (dt2 - dt0).TotalSeconds);

                DateTime dt22 = DateTime.Now;
                string signature = ""; string SN = "";
                // When signing fails, nothing is posted and a fixed message is returned.
                if (SignSignature(oSender.ca_plain_text, ref signature, ref SN) == false)     // 有簽到
                {
                    order_no_or_msg = "雲端下單簽章失敗。";
                    Logger.TraceLog("[CloudQuery][CLOrder][簽章失敗]" + oSender.ca_plain_text + " ");
                    return false;
                }
                else
                {
                    // A serial in Global.CertSN takes priority over the one the signer reports.
                    if (Global.CertSN != null && Global.CertSN.Length > 0)
                    {
                        oSender.ca_sn = Global.CertSN;
                    }
                    else
                    {
                        oSender.ca_sn = SN;
                    }

                    oSender.ca_signature = signature;

                    // The second serialization, now carrying the plain text, signature and serial,
                    // is the body that is posted.
                    strOSender = JsonConvert.SerializeObject(oSender, Newtonsoft.Json.Formatting.Indented); // 再序列化一次
                }

                DateTime dt4 = DateTime.Now;
                Console.WriteLine("簽章 =" + (dt4 - dt22).TotalSeconds);


                string postUrl = string.Format("{0}/yuantaCloud/api/order/", ByServer.GetEachTime("lib", "雲端單IP"));
                DateTime dt5 = DateTime.Now;
                // No timeout is set on this request, so the HttpWebRequest default of 100 seconds
                // applies.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(postUrl);     // 第二個url
                httpWebRequest.ContentType = "Application/json";
                httpWebRequest.Method = "POST";

                StreamWriter requestWriter = new StreamWriter(httpWebRequest.GetRequestStream());
                requestWriter.Write(strOSender);
                requestWriter.Flush();
                requestWriter.Close();
                HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                StreamReader responseReader = new StreamReader(httpResponse.GetResponseStream());
                string responseJson = responseReader.ReadToEnd();
                responseReader.Close();
                httpResponse.Close();
                DateTime dt6 = DateTime.Now;
                Console.WriteLine("取資料 =" + (dt6 - dt5).TotalSeconds);

                Logger.TraceLog("[CloudQuery][CLOrder][下單結果]" + responseJson + " ");

                DateTime dt7 = DateTime.Now;

                // A "success" status returns the trade_no. Any other status returns the service's
                // "msg", and a reply without a status returns a fixed message. A missing trade_no
                // or msg makes ToString throw, and the catch returns the exception message.
                JObject jsonObj = JObject.Parse(responseJson);
                JToken status;
                if (jsonObj.TryGetValue("status", out status))
                {
                    if (status.ToString() == "success")
                    {
                        order_no_or_msg = jsonObj.GetValue("trade_no").ToString();
                        
                        return true;
                    }
                    else
                    {
                        order_no_or_msg = jsonObj.GetValue("msg").ToString();
                        
                        return false;
                    }
                }
                else
                {
                    order_no_or_msg = "下單格式不符";
                    
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any network, signing-object or parse exception ends here with its message
                // returned.
                order_no_or_msg = ex.Message;

                Logger.TraceLog("[CloudQuery][CLOrder][Exception][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }
        #endregion

        #region 雲端單 取消

        /// <summary>
        /// Wraps one order number in a DeleteOrders3 and hands it to CLDeleteAll2. A null or empty
        /// account or order number returns false without a request, and the account set here is
        /// replaced there.
        /// </summary>
        public bool CLDelete(string acnt, string ae, bool isforeign, string order_no)//委託單刪除
        {
            try
            {
                if (string.IsNullOrEmpty(acnt) || string.IsNullOrEmpty(order_no) ) { return false; }

                DeleteOrders3 oSender = new DeleteOrders3();
                oSender.account = acnt;
                oSender.nos = new List<DeleteOrders2>();
                DeleteOrders2 subSender = new DeleteOrders2();
                subSender.trade_no = order_no;
                oSender.nos.Add(subSender);

                return CLDeleteAll2(acnt, ae, isforeign, oSender);
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[CloudQuery][CLDelete][Exception][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 雲端單刪除
        /// </summary>
        public bool CLDeleteAll2(string acnt, string ae, bool isforeign, DeleteOrders3 nos)//委託單刪除
        {
            try
            {
                DateTime dt0 = DateTime.Now;
                // A null request or an empty list returns false without contacting the service. A
                // null list throws and also ends in false.
                if (nos == null || nos.nos.Count == 0) { Console.WriteLine("[CloudQuery][CLDeleteAll2]no data"); return false; }

                // The session id and the account rule match those in CLOrder.
                nos.ca_session_id = "1";    
                if (isforeign)
                {
                    if (ae == "000" || ae == "0000")
                    {
                        nos.account = acnt;
                    }
                    else
                    {
                        nos.account = acnt + ae;//區分國外和國內
                    }
                }
                else
                {
                    nos.account = acnt;

                }

                // The same two-pass signing as in CLOrder, except that both serializations here
                // are indented. The signed text includes the nos list.
                string strOSender = JsonConvert.SerializeObject(nos, Newtonsoft.Json.Formatting.Indented); // 先序列化一次
                nos.ca_plain_text = strOSender;

                string signature = ""; string SN = "";
                if (SignSignature(nos.ca_plain_text, ref signature, ref SN) == false)     // 有簽到
                {
                    Logger.TraceLog("[CloudQuery][CLDeleteAll2][簽章失敗]" + nos.ca_plain_text + " ");
                    return false;
                }
                else
                {
                    if (Global.CertSN != null && Global.CertSN.Length > 0)
                    {
                        nos.ca_sn = Global.CertSN;
                    }
                    else
                    {
                        nos.ca_sn = SN;
                    }

                    nos.ca_signature = signature;

                    strOSender = JsonConvert.SerializeObject(nos, Newtonsoft.Json.Formatting.Indented); // 再序列化一次
                }

                Logger.TraceLog("[CloudQuery][CLDeleteAll2][CancelJson]" + strOSender);

                DateTime dt2 = DateTime.Now;
                Console.WriteLine("準備資料 =" + (dt2 - dt0).TotalSeconds);

                // The cancel request is posted with the default HttpWebRequest timeout.
                string postUrl = string.Format("{0}/yuantaCloud/api/cancel/nos/", ByServer.GetEachTime("lib", "雲端單IP"));
                DateTime dt22 = DateTime.Now;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(postUrl);     // 第一個url
                httpWebRequest.ContentType = "Application/json";
                httpWebRequest.Method = "POST";

                StreamWriter requestWriter = new StreamWriter(httpWebRequest.GetRequestStream());
                requestWriter.Write(strOSender);
                requestWriter.Flush();
                requestWriter.Close();

                HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                StreamReader responseReader = new StreamReader(httpResponse.GetResponseStream());
                string responseJson = responseReader.ReadToEnd();
                responseReader.Close();
                httpResponse.Close();
                DateTime dt4 = DateTime.Now;
                Console.WriteLine("取資料 =" + (dt4 - dt22).TotalSeconds);

                Logger.TraceLog("[CloudQuery][CLDeleteAll2][Result]" + responseJson + " ");

                JObject jsonObj = JObject.Parse(responseJson);
                JToken status;
                // True only when the reply's status is "success". Every other outcome returns
                // false, and no message is passed back.
                if (jsonObj.TryGetValue("status", out status))
                {
                    if (status.ToString() == "success")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                    return false;
            }
            catch (Exception ex)
            {
                Logger.TraceLog("[CloudQuery][CLDeleteAll2][Exception][" + ex.Message + "]" + ex.StackTrace);
                return false;
            }
        }
        #endregion

        #region 簽章

        /// <summary>
        /// Signs strPlain with a certificate chosen by ID: Global.CertIdNo when set, otherwise the
        /// trader key when it has at least eight characters. With neither, the method returns false
        /// without touching the ref arguments.
        /// </summary>
        public bool SignSignature(string strPlain, ref string strSignSignature, ref string casn)
        {
            string nID = null;
            if (Global.CertIdNo != null)
            {
                //簽憑
                nID = Global.CertIdNo;
            }
            else if (Global.Trader.Key.Length >= 8) { nID = Global.Trader.Key; }
            else { return false; }         

            BRIVATIX.Order.SignSignature signer = null;
            try
            {
                //簽章
                signer = new BRIVATIX.Order.SignSignature(null, nID);
                // The serial is stored before signing, so casn can be set even when the result is
                // false.
                casn = signer.GetCert();
                strSignSignature = signer.DoSignSignature(strPlain);
                // The signer reports failure through a text prefix rather than an exception, so a
                // signature starting with it counts as failure.
                if (strSignSignature.StartsWith("簽章失敗:"))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // On an exception the message is returned in place of the signature.
                strSignSignature = ex.Message;
                return false;
            }
            finally
            {
                signer = null;
            }
            return true;
        }
        #endregion


        #region 商品
        /// <summary>
        /// 原商品 → 雲端
        /// </summary>
        public static void ConvertSym_YU2CLD(string symY, out string exchangeT, out string symT, out char cpT, out string comT, out string strikeT)
        {
            // A cached symbol returns its stored five fields and skips parsing.
            string[] sA;
            if (YU2CLD_SymList.TryGetValue(symY, out sA))
            {
                exchangeT = sA[0];
                symT = sA[1];
                cpT = Convert.ToChar(sA[2]);
                comT = sA[3];
                strikeT= sA[4];
                return;
            }

            // The packet's Exchange, Commodity, MaturityYearMonth and StrikePrice are read after
            // Symbol is assigned.
            var msg = new TMessagePacket();
            msg.Symbol = symY;
          
            #region 替換名稱
            // Exchange names are first renamed by this table. ExchangeY2CLD then overrides the
            // result for any commodity it lists, so the commodity mapping wins.
            switch (msg.Exchange)
            {
                case "SIMEX": exchangeT = "SGX"; break;
                case "CBOT": exchangeT = "CBT"; break;
                case "TOCOM": exchangeT = "TCE"; break;
                case "HKFE": exchangeT = "HKEx"; break;
                case "NYBOT": exchangeT = "NBT"; break;
                case "LIFFE": exchangeT = "LIF"; break;
                case "EUREX": exchangeT = "EUX"; break;
                case "NYM": exchangeT = "NYMEX"; break;
                default: exchangeT = msg.Exchange; break;
            }
            exchangeT = ExchangeY2CLD(exchangeT, msg.Commodity);

            // The maturity is read by position: for "202403" the year digit is "4" and the month
            // "03" indexes the letter table. Index 0 is a space, so months 1 to 12 map to A to L,
            // and "03" gives "C". The commodity "CL" would then become "CLC4".
            string yr1 = msg.MaturityYearMonth.Substring(3, 1);
            string mon1 = msg.MaturityYearMonth.Substring(4, 2);
            string PrefixForeignEndMonthCode = " ABCDEFGHIJKL";
            mon1 = PrefixForeignEndMonthCode[Int32.Parse(mon1)].ToString();
            symT = msg.Commodity + mon1 + yr1;
            cpT = 'F';

            //轉換差價交易
            if (msg.Symbol.IndexOf("/") > 0)
            {
                var v = msg.Symbol.Split('/');
                yr1 = v[1].Substring(1, 1);
                mon1 = v[1].Substring(2, 2);
                mon1 = PrefixForeignEndMonthCode[Int32.Parse(mon1)].ToString();
                symT += "/" + mon1 + yr1;
                cpT = 'Y';
            }
            comT = msg.Commodity;
            strikeT = msg.StrikePrice.ToString();

            // The result is cached under the original symbol, and the reverse entry is added only
            // if the converted symbol is not already a key.
            YU2CLD_SymList.Add(symY, new string[] { exchangeT, symT, cpT.ToString(), comT, strikeT });
            if (!YU2CLD_SymList.ContainsKey(symT))
                YU2CLD_SymList.Add(symT, new string[] { msg.Commodity, symY });

            #endregion
            
        }

        /// <summary>
        /// 依商品名稱簡單設定交易所
        /// </summary>
        
        public static string ExchangeY2CLD(string Exchange, string Commodity)
        {
            // Each commodity code listed maps to a fixed exchange code. Any other commodity keeps
            // the incoming exchange, and matching is case-sensitive.
            string exchange = Exchange;
            switch (Commodity)
            {
                case ".DJI": //Dow Jones Industrial Avg Index
                case "BO": //Soybean Oil С
                case "C": //Corn  С
                case "DJ": //Dow Jones Industrial Avg Index
                case "FV": //US 5 YR Note  С
                case "O": //Oats  С
                case "RR": //N.American Rough Rice  С
                case "S": //Soybeans  С
                case "SM": //Soybean Meal  С
                case "TU": //US 2 Yr Note  С
                case "TY": //US 10 Yr FUT  С
                case "UB": //US Ultra Bond (CBT) FUT  С
                case "US": //US T-Bond (CBT) FUT  С
                case "UN": //US 10YR ULT BOND  С
                case "W": //Wheat-SRW  С
                case "KW": //Wheat-HRW  С
                case "ZQ": //Fed Fund 30 Day  С
                case "YC": //五年期美国公债之期货。
                case "YG": //美元黄金期货
                case "YI": //道琼斯工业指数。
                case "YK": //日经225股票指数期货向来是日本股市的领头羊的主要指数。
                case "YW": //小麦
                case "YM": //E-mini道琼斯工业指数
                case "MYM":
                case "10Y": //US 10Y LIC
                case "RE":
                case "ZG":
                    exchange = "CBOT";
                    break;
                case "CL": //Crude Oil FUT  С
                case "MCL": //Micro WTI Crude Oil日式小原油
                case "GC": //Gold 100 Oz FUT  С
                case "HG": //Copper High Grade FUT  С
                case "HO": //No.2 HEATING OIL(NY) FUT  С
                case "MGC": //Micro Gold 黄金迷你
                case "MHG":
                case "NG": //Natural Gas--Henry Prjn Hub FUT  С
                case "PA": //Palladium
                case "PL": //Platinum FUT  С
                case "QM": //布蘭特原油 + p + p + p
                case "QG": //纽约商品交易所天然气（小型）期货
                case "RB": //Gasoline-NY RBOB FUT  С
                case "SI": //Silver 5,000 Troy Oz. FUT  С
                case "SIL":
                case "BZ": //布蓝特原油
                    exchange = "NYMEX";
                    break;
                case "ES": //S&P 500 Index
                case "NQ": //E-mini那斯达克100指数
                    exchange = "CME";
                    break;
                case "JAS":
                case "JCR":
                case "JRB":
                    exchange = "JPX";
                    break;
                case "CC": //Cocoa  С
                case "CT": //Cotton 2  С
                case "DX": //US Dollar Index FUT  С
                case "KC": //Coffee C FUT  С
                case "OJ": //Orange Juice  С
                case "SB": //Sugar #11 (World) FUT  С
                    exchange= "IFUS";
                    break;
                case "SSI":
                case "SCN":
                case "STWN":
                    exchange = "SGX";
                    break;
                case "FESX":
                    exchange = "EUX";
                    break;
                case "VX":
                    exchange = "CFE";
                    break;
                case "HMTW":
                    exchange = "HKEx";
                    break;
                case "LCO":
                    exchange = "IFEU";
                    break;
                case "JCA":
                case "JCO":
                case "JGL":
                case "JKE":
                    exchange = "TOCOM";
                    break;case "FEI":
                case "FFI":
                case "FLG":
                case "LCC":
                case "LKD":
                case "LSU":
                    exchange = "IFL";
                    break;
                default:
                    break;
            }
            return exchange;
        }

        /// <summary>
        /// Replaces the last two characters, taken as month letter and year digit, using
        /// lib.ConvertMonth_SP2YU and a second letter table. For "CLC4", if the month converts to
        /// "3", index 3 gives "H" and the result is "CLH4". Only the final two characters are
        /// touched, so a spread such as "CLC4/E4" keeps "CLC4/".
        /// </summary>
        public static string symT2Q(string symT)
        {
            int symTLen = symT.Length;
            string symTNoMon = symT.Substring(0, symTLen - 2);//去年月
            string symTMon = symT.Substring(symTLen - 2, 1);//取月別
            string symTYear = symT.Substring(symTLen - 1, 1);//取年份

            string PrefixForeignEndMonthCode = " FGHJKMNQUVXZ";
            return symTNoMon + PrefixForeignEndMonthCode[Int32.Parse(lib.ConvertMonth_SP2YU(symTMon))].ToString() + symTYear;
        }
        #endregion
    }
}
