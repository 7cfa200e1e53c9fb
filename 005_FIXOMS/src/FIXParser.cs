/*
 * Parses one tag=value message at a time, whose fields are separated by char 1 (SOH), into static
 * lookup tables and appends it as a row to one of two global DataTables. InitialObject must run
 * first to fill the tag-to-column-name maps. SetFIXSource then clears the previous message's
 * state, splits and stores the fields, checks the resend sequence number in tag 50301 against the
 * Global counters, and routes the row by tag 35 through ImportFixDataToDT. GetTagValue and
 * GetDataSource read back whatever the latest SetFIXSource call left in the shared static fields,
 * so each call replaces what the previous message stored.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace FIXOMS
{
    /// <summary>
    /// All members are static, so every caller shares one parsed message at a time.
    /// </summary>
    public class FIXParser
    {
        /// <summary>
        /// Raw tag to value for the current message, holding the first occurrence of each tag plus
        /// any "_2" keys for repeated leg tags; GetTagValue and ImportFixDataToDT both read from
        /// it.
        /// </summary>
        private static Hashtable m_hahData = new Hashtable();
        /// <summary>
        /// Raw text of the latest message passed to SetFIXSource. It is set before parsing, so it
        /// keeps that text even when the call returns false.
        /// </summary>
        private static string  DataSource;
        /// <summary>
        /// Filled by InitialObject with tag to column name, for example "38" to "OrderQty". Tags
        /// missing here are stored in m_hahData but never reach a DataTable.
        /// </summary>
        public static Hashtable htTagNameMap = new Hashtable();
        /// <summary>
        /// Reverse of htTagNameMap, column name to tag, filled in the same loop.
        /// </summary>
        public static Hashtable htNameTagMap = new Hashtable();
        /// <summary>
        /// Column name to raw value for the known tags of the current message. Unlike m_hahData, it
        /// keeps the literal "X" for tag 21059.
        /// </summary>
        public static Hashtable htColNameValueMap = new Hashtable();
        public static Hashtable htCheckPendingStatus = new Hashtable();
        public static Hashtable htCheckParkStatus = new Hashtable();
        public static Hashtable htUpLoadDataProcessing = new Hashtable();
        public static DataRow drRow;

        /// <summary>
        /// Known tags of the current message in arrival order, which is the order ImportFixDataToDT
        /// fills the columns in. Initial capacity is 1024 with growth factor 5.
        /// </summary>
        private static Queue queTag = new Queue(1024, 5f);//放Fix Tag
        /// <summary>
        /// The SOH-split fields of the latest message.
        /// </summary>
        private static string[] m_strEachKey;
        
        /// <summary>
        /// Holds no state, because everything lives in the static members.
        /// </summary>
        public FIXParser()
        {
                       
            
        }



        /// <summary>
        /// Must be called before SetFIXSource, since an empty htTagNameMap leaves every tag
        /// unqueued and every row blank. A second call finds each key already present and logs an
        /// error for every entry.
        /// </summary>
        public static void InitialObject()
        {

            // Rows pair a tag with the column name used in the DataTables. Keys such as "600_2"
            // serve the second occurrence of a repeated leg tag. Entries whose key equals their
            // name are columns with no tag, which can only be looked up by name.
            string[,] strParams ={
                {"1"              ,"Account"},
                {"6"              ,"AvgPx"},
                {"11"             ,"ClOrdID"},
                {"14"             ,"CumQty"},
                {"15"             ,"Currency"},
                {"17"             ,"ExecID"},
                {"18"             ,"ExecInst"},
                {"19"             ,"ExecRefID"},
                {"20"             ,"ExecTransType"},
                {"21"             ,"HandlInst"},
                {"22"             ,"IDsource"},
                {"31"             ,"LastPx"},
                {"32"             ,"LastShares"},
                {"35"             ,"MsgType"},
                {"37"             ,"OrderID"},
                {"38"             ,"OrderQty"},
                {"39"             ,"OrdStatus"},
                {"40"             ,"OrdType"},
                {"41"             ,"OrigClOrdID" },
                {"44"             ,"Price"},
                {"48"             ,"SecurityID"},
                {"49"             ,"SenderCompID"},
                {"50"             ,"SenderSubID"},
                {"54"             ,"Side"},
                {"55"             ,"Symbol"},
                {"56"             ,"TargetCompID"},				
                {"57"             ,"SSubID"},   
                {"58"             ,"Text"},
                {"59"             ,"TimeInForce"},
                {"60"             ,"TransactTime"},
                {"76"	          ,"ExecBroker"},
                {"77"             ,"PositionEffect"},
                {"103"	          ,"OrdRejReason"},
                {"115"            ,"OnBehalfOfCompID"},
                {"116"            ,"OnBehalfOfSubID"},                
                {"126"            ,"ExpireTime"},
                {"128"            ,"DeliverToCompID"},
                {"129"            ,"DeliverToSubID"},
                {"150"	          ,"ExecType"},
                {"151"	          ,"LeavesQty"},                  
                {"167"            ,"SecurityType"},
                {"198"            ,"SecOrderID"},
                {"200"            ,"MaturityMY"},
                {"201"            ,"PutOrCall"},
                {"202"            ,"StrikePrice"},
                {"424"	          ,"DayOrderQty"},
                {"425"	          ,"DayCumQty"},
                {"426"	          ,"DayAvgPx"},               
                {"432"	          ,"ExpireDate"},
                {"434"	          ,"CxlRejResponseTo"},
                {"447"            ,"PartyIDSource "},
                {"448"            ,"PartyID"},
                {"452"            ,"PartyRole"},
                {"453"            ,"NoPartyIDs"},
                {"461"            ,"CFICode"},
                {"555"            ,"NoLegs"},
                {"600"            ,"LegSymbol"},
                {"608"            ,"LegCFICode"},
                {"610"            ,"LegMaturityMonthYear"},
                {"624"            ,"LegSide"},
                {"637"            ,"NoHops"},
                {"600_2"            ,"LegSymbol_2"},
                {"608_2"            ,"LegCFICode_2"},
                {"610_2"            ,"LegMaturityMonthYear_2"},
                {"624_2"            ,"LegSide_2"},
                {"637_2"            ,"NoHops_2"},
                {"5047"	          ,"SubAccount"},
                {"5177"            ,"Source"},
		        {"5784"	          ,"ExOrderID"},
                {"20061"          ,"LogonCompID"},
                {"20065"          ,"ExecResult"},
                {"20082"           ,"SecSenderCompID"},
                {"21020"	      ,"IDNo"},
                {"21021"          ,"AcctName"},
                {"21047"          ,"AcceptDate"},
                {"21049"          ,"Instruction"},
                {"21050"          ,"OrigAcceptDate"},
                {"21053"          ,"Trader"},
                {"21054"          ,"CompName"},
                {"21055"          ,"AmendedTag"},
                {"21059"          ,"Dealer"},
                {"21060"          ,"OrigTransactTime"},
                {"21061"          ,"StockID"},
                {"21062"          ,"CIAN"},
                {"21065"          ,"CustTrader"},
                {"21068"          ,"CompID"},
                {"22001"	      ,"OMSOrderID"},
                {"22008"          ,"InitOrderQty"},
                {"22009"          ,"DayDealPercent"},
                {"22010"          ,"DayCumDealAmt"},
                {"26352"          ,"DummyAcct"},
                {"40012"          ,"TransactType"},
                {"40027"          ,"RealAccount"},
                {"50001"          ,"UDD"},
                {"50002"          ,"CliSeqNo"},
                {"50003"          ,"ReturnCode"},
                {"50006"          ,"TradeDate"},
                {"50101"          ,"HandlInstCus"},
                {"50301"          ,"ReSendDataID"},
                {"50302"          ,"SvrResendCnt"},
                {"SmallOrders"    ,"SmallOrders"},        
                {"SeqNoAll"       ,"SeqNoAll"},        
                {"SeqNoRj"        ,"SeqNoRj"}, 
                {"OrderIDSrc"     ,"OrderIDSrc"},
                {"StockName"      ,"StockName"},
                {"IsWarnStock"    ,"IsWarnStock"},
                {"OrigOrderQty"   ,"OrigOrderQty"},
                {"ECode"          ,"ECode"},                
                {"MsgKind"        ,"MsgKind"},
                {"Message"        ,"Message"},                 
                {"AcceptAgain"    ,"AcceptAgain"},
                {"RowStatus"      ,"RowStatus"},
                {"RowStatusID"    ,"RowStatusID"},
                {"Warn"           ,"Warn"},
                {"OrdType_R"      ,"OrdType_R"},
                {"Price_R"        ,"Price_R"},
                {"OrderQty_R"     ,"OrderQty_R"},
                {"Instruction_R"  ,"Instruction_R"},
                {"TimeInForce_R"  ,"TimeInForce_R"},
                {"ExpireDate_R"   ,"ExpireDate_R"},
                {"ExpireTime_R"   ,"ExpireTime_R"},

            };
            
            //註冊欄位
            int iLen = strParams.Length / 2;
            string strKey;
            string strValue;

            // strParams.Length counts every cell of the two-column array, so halving it gives the
            // row count.
            for (int i = 0; i < iLen; i++)
            {
                
                // Trimming matters because the entry for tag 447 has a trailing space in its name,
                // and the trimmed "PartyIDSource" is the name that gets stored.
                strKey = strParams[i, 0].ToString().Trim();
                strValue = strParams[i, 1].ToString().Trim();
                // A repeated or blank key is logged and skipped, so the first entry for a tag
                // wins.
                if (!htTagNameMap.Contains(strKey) && strKey != "" && strValue !="")
                {
                    htTagNameMap.Add(strKey, strValue);
                    // Adding the name as a key requires names to be distinct across entries as
                    // well as tags.
                    htNameTagMap.Add(strValue, strKey);
                }
                else
                {
                    Global.loggerLog.Error("TagName Map錯誤-strKey:" + strKey );
   
                }

            }


        }


        /// <summary>
        /// Returns true once the message is parsed and routed, even if the DataTable import fails
        /// (that failure is only logged). Returns false for a resend ID at or below the last one
        /// received, or when anything throws during parsing, for example a non-numeric 50301.
        /// </summary>
        public static bool SetFIXSource( string FIX)
        {
            int iPos;
            string strKey = "";
            string strValue = "";         
            string strMsgType = "";
            try
            {
                // All three per-message stores are reset together so tags from the previous
                // message cannot leak into this one.
                m_hahData.Clear();
                htColNameValueMap.Clear();
                queTag.Clear();
                DataSource = FIX;
                // Splits on the SOH control character (char 1), the field delimiter of tag=value
                // messages.
                m_strEachKey = FIX.Split(Convert.ToChar(1));
                for (int i = 0; i < m_strEachKey.Length; i++)
                {
                    iPos = m_strEachKey[i].IndexOf("=");
                    // The first field without "=" ends parsing, so the empty piece after a
                    // trailing SOH stops the loop, and any fields after a malformed one are
                    // dropped.
                    if (iPos == -1) break;
                    // The key is cut at the first "=", so the value keeps any later "="
                    // characters. For "58=a=b" the key is "58" and the value is "a=b".
                    strKey = m_strEachKey[i].Substring(0, iPos);
                    if (!m_hahData.Contains(strKey))
                    {

                        strValue = m_strEachKey[i].Substring(iPos + 1);
                        // For tag 21059, "X" is stored as an empty string in m_hahData.
                        // htColNameValueMap still gets "X", and the DataTable row, which is filled
                        // from m_hahData, gets "".
                        if (strKey == "21059" && strValue == "X")
                        {
                            m_hahData.Add(strKey, "");
                        }
                        else
                        {
                            m_hahData.Add(strKey, strValue);
                        }

                        if (htTagNameMap.Contains(strKey))
                        {
                            // A column name already present is logged, and the tag is left out of
                            // queTag.
                            if (!htColNameValueMap.Contains(htTagNameMap[strKey].ToString()))
                            {
                                htColNameValueMap.Add(htTagNameMap[strKey].ToString(), strValue);
                                queTag.Enqueue(strKey);
                            }
                            else
                            {
                                Global.loggerLog.Debug("[SetFIXSource] htColNameValueMap Contains Error: Key[ " + strKey + " ]- " + FIX);
                            }
                             
                        }
                        else
                        {
                             // Unknown tags are only logged at Debug. They stay readable through
                             // GetTagValue but are not queued for the DataTable.
                             Global.loggerLog.Debug("[SetFIXSource] htTagNameMap Contains Error: Key[ " + strKey + " ]- " + FIX);                            
                        }

                    }
                    else
                    {
                        //Duplicate tag的狀況
                        switch (strKey)
                        {
                            // A second occurrence of these leg tags is stored under "<tag>_2", for
                            // example a second 600 becomes "600_2" and fills LegSymbol_2. A third
                            // occurrence finds "_2" already present, so Add throws and the method
                            // returns false through the catch. "603_2" has no entry in
                            // htTagNameMap, so it stays only in m_hahData.
                            case "600":
                            case "603":
                            case "608":
                            case "610":
                            case "624":
                            case "637":                                
                                strValue = m_strEachKey[i].Substring(iPos + 1);
                                strKey += "_2";
                                if (strKey == "21059" && strValue == "X")
                                {
                                    m_hahData.Add(strKey, "");
                                }
                                else
                                {
                                    m_hahData.Add(strKey, strValue);
                                }
                                if (htTagNameMap.Contains(strKey))
                                {
                                    if (!htColNameValueMap.Contains(htTagNameMap[strKey].ToString()))
                                    {
                                        htColNameValueMap.Add(htTagNameMap[strKey].ToString(), strValue);
                                        queTag.Enqueue(strKey);
                                    }
                                    else
                                    {
                                        Global.loggerLog.Debug("[SetFIXSource] htColNameValueMap Contains Error: Key[ " + strKey + " ]- " + FIX);
                                    }

                                }
                                else
                                {
                                    Global.loggerLog.Debug("[SetFIXSource] htTagNameMap Contains Error: Key[ " + strKey + " ]- " + FIX);
                                }
                                break;
                            // Any other repeated tag keeps its first value and drops the later
                            // one.
                            default:
                                Global.loggerLog.Debug("[SetFIXSource] <Normal Status> Duplicate Tag and ignore [ " + strKey + " ]- " + FIX);                          
                                break;
 

                        }
                    }
                }

                // Tag 50301 carries a sequence number that is checked against
                // Global.ReSendDataIDLast.
                if (GetTagValue("50301").Trim() != "")
                {                    
                    long luReSendDataID = long.Parse(GetTagValue("50301").Trim());
                    // In-order case: with Last = 10, an ID of 11 moves Last to 11 and advances
                    // Next by one.
                    if (luReSendDataID - Global.ReSendDataIDLast == 1)
                    {
                        //正確收到順序                        
                        Global.ReSendDataIDLast++;
                        Global.ReSendDataIDNext++;
                    }
                    else if (luReSendDataID > Global.ReSendDataIDLast)
                    {
                       //中間漏單了                        
                        Global.ReSendDataIsDone = false;

                        string strIDs = "";
                        int iCnt = 0;
                        // Gap case: with Last = 10 and an ID of 14, IDs 11, 12 and 13 are queued,
                        // iCnt is 3, and ResumeReSend gets (10, 3). Last is not advanced here, and
                        // the current message is still imported below.
                        for (long i = Global.ReSendDataIDLast + 1; i < luReSendDataID; i++)
                        {
                            Global.queReSendData.Enqueue(i);
                            strIDs = strIDs + i.ToString() + ",";
                            iCnt++;
                        }
                        Global.loggerLog.Error("共遺失資料:" + iCnt.ToString() + "筆，ReSendDataID:" + strIDs);

                        DAL.ResumeReSend(Global.ReSendDataIDLast, iCnt);
                    }
                    else
                    {
                        // An ID at or below Last is treated as already received. The parsed state
                        // is cleared and the message is not imported, though DataSource still
                        // holds its text.
                        Global.loggerLog.Error("重複接收資料! ReSendDataIDNext:" + Global.ReSendDataIDNext.ToString() + " ReSendDataIDLast:" + Global.ReSendDataIDLast.ToString());
                        m_hahData.Clear();
                        htColNameValueMap.Clear();
                        queTag.Clear();
                        return false; 
                    }
               
                }
                strMsgType = GetTagValue("35");

                // Only MsgType "U_Rtn_R" goes to DtOrderManualResp. Every other value, including a
                // missing tag 35, goes to DtOrderManualOrig.
                switch (strMsgType)
                {
                    case "U_Rtn_R"://ResponseToManualOrder
                        if (!ImportFixDataToDT(ref Global.DtOrderManualResp))
                        {
                            Global.loggerLog.Error("ImportDataToDtOrderManualResp Error");
                        }
                        break;
                    default://AcceptToManualOrder
                        if (!ImportFixDataToDT(ref Global.DtOrderManualOrig))
                        {
                            Global.loggerLog.Error("ImportDataToDtOrderManualOrig Error");
                        }
                        break;   
                }
                return true;
       
            }
            catch (Exception e)
            {
                Global.loggerLog.Error("[SetFIXSource]  : " + strKey + "--" + strValue + " : " + e.ToString()); 
                return false;
            }
        }
        /// <summary>
        /// Looks up a raw tag, or a "_2" key, from the latest message. An absent tag and an empty
        /// value both come back as "", so callers cannot tell them apart.
        /// </summary>
        public static string GetTagValue(string KeyName)
        {
            if (m_hahData.Contains(KeyName))
            {
                return m_hahData[KeyName].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Holds null until SetFIXSource has run once.
        /// </summary>
        public static string  GetDataSource()
        {
            
            return DataSource;
       
        }

        /// <summary>
        /// Appends one row built from queTag and m_hahData. Returns false if any assignment throws,
        /// for example when the column name is missing from dt or the column cannot accept the
        /// value. The row stays in the table with whatever columns it had filled by then.
        /// </summary>
        public static bool ImportFixDataToDT(ref DataTable dt )
        {
            try
            {
                {
                    // NewRow returns a detached row, so the row is added to the table before any
                    // value is set.
                    DataRow dr = dt.NewRow();
                    if (dr.RowState == DataRowState.Detached)
                    {
                        dt.Rows.Add(dr);
                    }
                    dr.BeginEdit();
                    string ColName;
                    foreach (string obj in queTag)
                    {
                        if (htTagNameMap[obj.ToString()] != null)
                        {
                            ColName = htTagNameMap[obj.ToString()].ToString();
                            // The type test reads the table's first row, which is the row just
                            // added when the table was empty. It uses the runtime type of the
                            // value held there.
                            switch (dt.Rows[0][ColName].GetType().Name)
                            {
                                case "string":
                                     dr[ColName] = m_hahData[obj.ToString()].ToString();
                                   
                                    break;
                                case "double":
                                    if (m_hahData[obj.ToString()]  == null) dr[ColName] = double.Parse(m_hahData[obj.ToString()].ToString());
                                    break;

                                case "int32":
                                    if (m_hahData[obj.ToString()] == null) dr[ColName] = int.Parse(m_hahData[obj.ToString()].ToString());                               
                                    break;
                                default:
                                    // Assigns the text form and leaves any conversion to the
                                    // column's declared type.
                                    dr[ColName] = m_hahData[obj.ToString()].ToString();                               
                                    break;
                            }
                        }
                        else
                        {
                            // Stops filling the row at the first unmapped tag, so later tags in
                            // the queue are skipped.
                            Global.loggerLog.Error("Fix GetDatarow Error:htTagNameMap 找不到Key:" + obj);
                            break;
                        }
   
                    }


                    dr.EndEdit();
                    // Marks the new row Unchanged, so it does not show up as an added row in the
                    // table's pending changes.
                    dr.AcceptChanges();
                }
            }
            catch (Exception err)
            {
                Global.loggerLog.Error(err.ToString());
                return false;
            }
            return true;
        }




    }
}
