/*
 * Builds the text bodies of order-management requests and notices. Each public static method
 * returns one message: either a message-type word and a space, or a tag 35 field, followed by
 * FIX-style tag=value fields that fstr ends with the SOH character (char 1). Tags 20061, 109 and,
 * in several notices, 21053 take their values from SessionIdentity, which reads them once from
 * Global.ConnData. Every builder from AcceptOrder onward also records a key in
 * FIXParser.htUpLoadDataProcessing through ProcessUpLoadData. ProcessUpLoadData_Finish later
 * removes that key, so a key has to be registered before it is finished. The position builders
 * also write a tab-joined trace line to Global.loggerPosTrace.
 */
using System;
using System.Collections.Generic;

namespace FIXOMS
{
    /// <summary>
    /// Holds only static builders, so the public constructor does nothing and callers can use the
    /// class without an instance.
    /// </summary>
    public class FIXBodyMaker
    {

        public FIXBodyMaker()
        {
        }
        /// <summary>
        /// Two-argument form: it passes true, so an empty value leaves out the whole field instead
        /// of sending "code=" with nothing after it.
        /// </summary>
        private static string fstr(string code0, string value0)
        {
            return fstr(code0, value0, true);
        }
        /// <summary>
        /// Returns one field as the trimmed code, "=", the value and char 1 (SOH, the FIX field
        /// delimiter). For example, fstr(" 55 ", "2330", true) gives "55=2330" plus SOH. With
        /// NoValueDiscard true and an empty value it returns "", which is how optional tags drop
        /// out of every builder below. With NoValueDiscard false, an empty value still produces
        /// "55=" plus SOH. Value0.Length is read before the flag is tested, so a null value throws
        /// in either mode.
        /// </summary>
        private static string fstr(string code0, string value0, Boolean NoValueDiscard)
        {
            if (value0.Length <= 0 & NoValueDiscard)
                return "";
            else
                return (code0.Trim() + "=" + value0 + System.Convert.ToChar(1));
        }
        /// <summary>
        /// Static session values shared by every builder. The initializers copy Global.ConnData's
        /// values when the type is initialized, no later than the first access. Later changes to
        /// Global.ConnData do not reach messages built after that point.
        /// </summary>
        public struct SessionIdentity
        {
            public static string BeginString = "FIX.4.2";
            public static string BrokerID = Global.ConnData.ClientBrokerID;
            public static string ClientID = Global.ConnData.ClientID;
            public static string ExecID = Global.ConnData.ExecID;
        }
        #region 用戶相關功能
        /// <summary>
        /// Returns only the bare message-type word, with no tag fields.
        /// </summary>
        public static string U_Login()
        {
            return "U_Login";
        }
        public static string U_Logout()
        {
            return "U_Logout";
        }
        #endregion 用戶相關功能


        #region OM User Request
        #region 用戶取得帳號(多帳號)查詢
        /// <summary>
        /// Queries the accounts of a user. The message starts with "U_QClntAcct " and is followed
        /// by the session broker (20061) and client (109) and then the caller's routing
        /// identifiers. Any empty routing argument is left out of the message.
        /// </summary>
        public static string OMAcctsQuery(string SenderCompID0, string SenderSubID0, string DeliverToCompID0, string DeliverToSubID0)
        {
            return "U_QClntAcct " +
                  fstr("20061", SessionIdentity.BrokerID) +      // TargetSubCompID
                  fstr("109", SessionIdentity.ClientID) +        // ClientID
                  fstr("20082", SenderCompID0) +       // SenderSubCompID
                  fstr("50", SenderSubID0) +      // SenderSubID            
                  fstr("115", DeliverToCompID0) +   // OroDeliverToCompID
                  fstr("116", DeliverToSubID0);     // OroDeliverToSubID        
        }
        #endregion 用戶取得帳號(多帳號)查詢
        #region 用戶更改帳號資訊
        /// <summary>
        /// Asks to move an existing order, identified by ClOrdID (11), AcceptDate (21047) and
        /// OrderID (37), to Account (tag 1). It uses the same routing header as OMAcctsQuery.
        /// </summary>
        public static string OMAcctsUpdate(string SenderCompID, string SenderSubID, string DeliverToCompID, string DeliverToSubID, string ClOrdID, string AcceptDate, string OrderID, string Account)
        {
            return "U_UpdOrdAcct " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("20082", SenderCompID) +
                   fstr("50", SenderSubID) +
                   fstr("115", DeliverToCompID) +
                   fstr("116", DeliverToSubID) +
                   fstr("11", ClOrdID) +
                   fstr("21047", AcceptDate) +
                   fstr("37", OrderID) +
                   fstr("1", Account);
        }

        #endregion 用戶更改帳號資訊
        #region 用戶下配對
        /// <summary>
        /// Builds a deal (match) record. It carries execution identity (17), side (54), symbol
        /// (55), broker order id (198), last shares (32) and last price (31). TransactType goes in
        /// tag 40012.
        /// </summary>
        public static string MDealER(string SenderCompID, string ClOrdID, string AcceptDate, string OrderID, string ExecID, string Account, string Side, string Symbol, string BrokerOID, string LastShares, string LastPrice, string TransactType)
        {
            return "U_MDealER " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("20082", SenderCompID) +
                   fstr("11", ClOrdID) +
                   fstr("21047", AcceptDate) +
                   fstr("37", OrderID) +
                   fstr("17", ExecID) +
                   fstr("1", Account) +
                   fstr("54", Side) +
                   fstr("55", Symbol) +
                   fstr("198", BrokerOID) +
                   fstr("32", LastShares) +
                   fstr("31", LastPrice) +
                   fstr("40012", TransactType);         // 20090102 本欄位由outgoing，轉為 incoming           
        }
        #endregion 用戶下配對
        #region 用戶下配對查價
        /// <summary>
        /// Same header and order identity as UDealER_AvgPx, with the same "U_UDealER " type. The
        /// only difference is that the last field is cumulative amount (21067) instead of average
        /// price (6). Which of the two is sent decides how the receiver gets the price.
        /// </summary>
        public static string UDealER_CumDealAmt(string SenderCompID, string ClOrdID, string AcceptDate, string OrderID, string Account, string Side, string Symbol, string CumQty, string CumDealAmt)
        {
            return "U_UDealER " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("20082", SenderCompID) +
                   fstr("11", ClOrdID) +
                   fstr("21047", AcceptDate) +
                   fstr("37", OrderID) +
                   fstr("1", Account) +
                   fstr("54", Side) +
                   fstr("55", Symbol) +
                   fstr("14", CumQty) +
                   fstr("21067", CumDealAmt);     // 累積金額   
        }
        /// <summary>
        /// Average-price counterpart of UDealER_CumDealAmt: tag 6 replaces tag 21067 and every
        /// other field is identical.
        /// </summary>
        public static string UDealER_AvgPx(string SenderCompID, string ClOrdID, string AcceptDate, string OrderID, string Account, string Side, string Symbol, string CumQty, string AvgPx)
        {
            return "U_UDealER " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("20082", SenderCompID) +
                   fstr("11", ClOrdID) +
                   fstr("21047", AcceptDate) +
                   fstr("37", OrderID) +
                   fstr("1", Account) +
                   fstr("54", Side) +
                   fstr("55", Symbol) +
                   fstr("14", CumQty) +
                   fstr("6", AvgPx);     // 平均價格   
        }
        #endregion 用戶下配對查價
        #region 注意股票
        /// <summary>
        /// Asks for the warning-stock list using only the session broker and client fields.
        /// </summary>
        public static string WarnStockQuery()
        {
            return "U_QWStock " +
                  fstr("20061", SessionIdentity.BrokerID) +      // TargetSubCompID
                  fstr("109", SessionIdentity.ClientID);        // ClientID                 
        }
        /// <summary>
        /// Maintains one warning-stock entry. Tag 76 is the caller's BrokerID, which is separate
        /// from the session broker in 20061. The two order-quantity limits go in 21070 (single
        /// order) and 21071 (cumulative), and ActType goes in 40012.
        /// </summary>
        public static string WarnStockT(string BrokerID, string Account, string StockID, string OrderQtyLimit, string CumOrderQtyLimit, string ActType)
        {
            return "U_MWStock_T " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("76", BrokerID) +
                   fstr("1", Account) +
                   fstr("21061", StockID) +
                   fstr("21070", OrderQtyLimit) +   //單筆掛單額度
                   fstr("21071", CumOrderQtyLimit) +   //累積掛單額度
                   fstr("40012", ActType);           // 20090102 本欄位由outgoing，轉為 incoming           
        }
        #endregion 注意股票
        #region 融資限額
        /// <summary>
        /// Sends a margin-limit authorization: level in 21076, AuthID in 21077 and the Password
        /// argument in tag 554. Because fstr drops empty values, an empty Password means tag 554 is
        /// not sent at all.
        /// </summary>
        public static string MCLAuth(string BrokerID, string Account, string MLCLevel, string AuthID, string Password)
        {
            return "U_MLCAuth " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
            // 20090127 所有COM相關都須再加送兩筆TAG (76與1)
                   fstr("76", BrokerID) +
                   fstr("1", Account) +
                   fstr("21076", MLCLevel) +
                   fstr("21077", AuthID) +
                   fstr("554", Password);           //因為JSX登入與FIX 轉碼的隨機數不同,唯有此欄位改成AuthID,後端改用此欄位做解密                  
        }
        #endregion 融資限額審核
        #region 融資限額審核確認
        /// <summary>
        /// Queries margin-limit approvals for a date range (21079 start, 21080 end). Either bound
        /// is omitted when empty.
        /// </summary>
        public static string MCLPass(string StartDate, string EndDate)
        {
            return "U_QMLPass " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("21079", StartDate) +
                   fstr("21080", EndDate);
        }
        #endregion 融資限額審核確認
        #region Request:現股帳號查詢
        /// <summary>
        /// Asks for account margin data using only the session broker and client fields.
        /// </summary>
        public static string MCLAcct()
        {
            return "U_QAcctMargin " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID);
        }
        #endregion Request:現股帳號查詢
        #region 日當沖額度
        /// <summary>
        /// Sets an account's day-trade limit (21082). TransactType goes in 40012, as in the other
        /// maintenance messages.
        /// </summary>
        public static string MCLAcct_M(string BrokerID, string Account, string TransactType, string DayTradeLimit)
        {
            return "U_MAcctMargin " +
                  fstr("20061", SessionIdentity.BrokerID) +
                  fstr("109", SessionIdentity.ClientID) +
                   fstr("76", BrokerID) +
                   fstr("1", Account) +
                   fstr("40012", TransactType) +
                  fstr("21082", DayTradeLimit);

        }
        #endregion 日當沖額度

        #region 庫存相關功能
        /// <summary>
        /// Writes a trace line before building the request, so the trace shows the request was
        /// built even if it is never sent.
        /// </summary>
        public static string PositionCTSCD()
        {
            Global.loggerPosTrace.Info("35=U_CTSCD");
            return "U_CTSCD " +
                    fstr("20061", SessionIdentity.BrokerID) +     // TargetSubCompID
                    fstr("109", SessionIdentity.ClientID);        // ClientID
        }
        /// <summary>
        /// Builds a position change (lock or unlock). The log line and the wire message carry the
        /// same data in different forms. The log writes ForceNoLock through bool.ToString
        /// ("True"/"False") while the wire uses "Y"/"N". The log keeps empty values as "tag=" while
        /// fstr drops them, and the log puts 55 and 53 before the channel fields while the wire
        /// puts them last.
        /// </summary>
        public static string PositionM(string LockAction, string ReqCommand, Boolean ForceNoLock, string LockChannel, string SideType, string CompID, string BrokerID, string Account, string Symbol, string Shares)
        {
            // Every field is joined with Global.strTab, with no SOH, so this line is a readable
            // trace and not the wire body.
            Global.loggerPosTrace.Info(
                "35=U_MPos_T" + Global.strTab +
                "21101=" + LockAction + Global.strTab +
                "21102=" + ReqCommand + Global.strTab +
                "21057=" + ForceNoLock.ToString() + Global.strTab +
                "55=" + Symbol + Global.strTab +
                "53=" + Shares + Global.strTab +
                "Channel_21103=" + LockChannel + Global.strTab +
                "Side_21099=" + SideType + Global.strTab +
                "21068=" + CompID + Global.strTab +
                "76=" + BrokerID + Global.strTab +
                "1=" + Account + Global.strTab);
            // Fields are sent in this fixed order, and an empty argument simply removes its tag.
            return "U_MPos_T " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("21101", LockAction) +
                   fstr("21102", ReqCommand) +
                   fstr("21057", ForceNoLock ? "Y" : "N") +
                   fstr("21103", LockChannel) +
                   fstr("21099", SideType) +
                   fstr("21068", CompID) +
                   fstr("76", BrokerID) +
                   fstr("1", Account) +
                   fstr("55", Symbol) +
                   fstr("53", Shares);
        }
        /// <summary>
        /// Builds a position check request with condition 21100, without share count or lock
        /// action.
        /// </summary>
        public static string PositionCheckPos(string ChkPosUnCond, string LockChannel, string SideType, string CompID, string BrokerID, string Account, string Symbol)
        {
            // The bare Global.strTab terms add separators with nothing before them. As a result,
            // "55=" is preceded by four separators and "Channel_21103=" by six, the same counts as
            // in PositionM's trace line. The "ChkUnCond_" label takes a column of its own.
            Global.loggerPosTrace.Info(
                "35=U_CheckPos" + Global.strTab +
                "ChkUnCond_" + Global.strTab +
                "21100=" + ChkPosUnCond + Global.strTab +
                Global.strTab +
                "55=" + Symbol + Global.strTab +
                Global.strTab +
                "Channel_21103=" + LockChannel + Global.strTab +
                "Side_21099=" + SideType + Global.strTab +
                "21068=" + CompID + Global.strTab +
                "76=" + BrokerID + Global.strTab +
                "1=" + Account + Global.strTab);
            return "U_CheckPos " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("21100", ChkPosUnCond) +
                   fstr("21103", LockChannel) +
                   fstr("21099", SideType) +
                   fstr("21068", CompID) +
                   fstr("76", BrokerID) +
                   fstr("1", Account) +
                   fstr("55", Symbol);
        }
        /// <summary>
        /// Builds a position change tied to an order: like PositionM, but with OrderID (37) and
        /// LockID (21044), and without 21102 or 21057.
        /// </summary>
        public static string PositionMOT(string LockAction, string LockChannel, string SideType, string CompID, string BrokerID, string Account, string Symbol, string Shares, string OrderID, string LockID)
        {
            // Six bare separators follow 21101 here, so in this trace 55 comes after eight
            // separators, unlike PositionM where it comes after four.
            Global.loggerPosTrace.Info(
                "35=U_MOPos_T" + Global.strTab +
                "21101=" + LockAction + Global.strTab +
                Global.strTab +
                Global.strTab +
                Global.strTab +
                Global.strTab +
                Global.strTab +
                Global.strTab +
                "55=" + Symbol + Global.strTab +
                "53=" + Shares + Global.strTab +
                "Channel_21103=" + LockChannel + Global.strTab +
                "Side_21099=" + SideType + Global.strTab +
                "21068=" + CompID + Global.strTab +
                "76=" + BrokerID + Global.strTab +
                "1=" + Account + Global.strTab +
                "37=" + OrderID + Global.strTab +
                "LockID_21044=" + LockID + Global.strTab);
            return "U_MOPos_T " +
                   fstr("20061", SessionIdentity.BrokerID) +
                   fstr("109", SessionIdentity.ClientID) +
                   fstr("21101", LockAction) +
                   fstr("21103", LockChannel) +
                   fstr("21099", SideType) +
                   fstr("21068", CompID) +
                   fstr("76", BrokerID) +
                   fstr("1", Account) +
                   fstr("55", Symbol) +
                   fstr("53", Shares) +
                   fstr("37", OrderID) +
                   fstr("21044", LockID);
        }
        #endregion 庫存相關功能
        #region 上傳-Data Processing
        /// <summary>
        /// Records Key as a pending upload in the shared FIXParser.htUpLoadDataProcessing table,
        /// with the message type as its value. If the key is already present, the existing entry is
        /// kept and an error is logged. Building the same notice twice with one ExecID therefore
        /// logs an error, but the returned string is produced either way.
        /// </summary>
        private static void ProcessUpLoadData(string Key, string Value)
        {
            if (!(FIXParser.htUpLoadDataProcessing.ContainsKey(Key)))
            {
                FIXParser.htUpLoadDataProcessing.Add(Key, Value);
            }
            else
            {
                // if Key Exist,write the log.
                Global.loggerLog.Error("Key:" + Key + "已經存在!");
            }
        }
        /// <summary>
        /// Removes Key from the pending-upload table. If the key was never registered, or was
        /// already removed, it only logs an error and leaves the table unchanged.
        /// </summary>
        public static void ProcessUpLoadData_Finish(string Key)
        {
            if (FIXParser.htUpLoadDataProcessing.ContainsKey(Key))
            {
                FIXParser.htUpLoadDataProcessing.Remove(Key);

            }
            else
            {
                // if Key does not exist,write the log.
                Global.loggerLog.Error("Key:" + Key + "不存在!");
            }
        }
        #endregion 上傳-Data Processing

        /// <summary>
        /// From here on, messages start with a tag 35 field instead of a type word. Each one echoes
        /// its identifiers in 50002 and 50001. Registration by ExecID happens while the body is
        /// built, not when it is sent.
        /// </summary>
        public static string AcceptOrder(string SenderCompID, string ClOrdID, string AcceptDate, string ExecID, string OrderID)
        {
            ProcessUpLoadData(ExecID, "U_Accept");
            // Here tag 21053 carries the session ClientID, whereas DoneForDayOrder puts its Trader
            // argument in the same tag.
            return fstr("35", "U_Accept") +     // msgType Accpet
                   fstr("49", SenderCompID) +  // sender length 5 and num only    
                   fstr("11", ClOrdID) +       // what we have to say, length 18, number only 
                   fstr("21047", AcceptDate) + // accept date 
                   fstr("21053", SessionIdentity.ClientID) + // sender length 5 and num only 
                   fstr("50002", ExecID) +
                   fstr("50001", OrderID);
        }

        /// <summary>
        /// Identical to the five-argument AcceptOrder except that it appends SecSenderCompID in tag
        /// 20082, or omits it when empty.
        /// </summary>
        public static string AcceptOrder(string SenderCompID, string ClOrdID, string AcceptDate, string ExecID, string OrderID, string SecSenderCompID)
        {
            ProcessUpLoadData(ExecID, "U_Accept");
            return fstr("35", "U_Accept") +     // msgType Accpet
                   fstr("49", SenderCompID) +  // sender length 5 and num only    
                   fstr("11", ClOrdID) +       // what we have to say, length 18, number only 
                   fstr("21047", AcceptDate) + // accept date 
                   fstr("21053", SessionIdentity.ClientID) + // sender length 5 and num only 
                   fstr("50002", ExecID) +
                   fstr("50001", OrderID) +
                   fstr("20082", SecSenderCompID);
        }

        /// <summary>
        /// Same layout as AcceptOrder with the reason Text added in tag 58. The pending key is
        /// again the ExecID.
        /// </summary>
        public static string RejectOrder(string SenderCompID, string ClOrdID, string AcceptDate, string ExecID, string OrderID, string Text)
        {
            ProcessUpLoadData(ExecID, "U_Reject");
            return fstr("35", "U_Reject") +     // msgType
                   fstr("49", SenderCompID) +  // sender length 5 and num only      
                   fstr("11", ClOrdID) +       // what we have to say, length 18, number only 
                   fstr("21047", AcceptDate) + // accept date   
                   fstr("21053", SessionIdentity.ClientID) + // sender length 5 and num only        
                   fstr("50002", ExecID) +
                   fstr("50001", OrderID) +
                   fstr("58", Text);
        }

        /// <summary>
        /// Reject with a secondary sender. Tag 20082 is appended after the Text field.
        /// </summary>
        public static string RejectOrder(string SenderCompID, string ClOrdID, string AcceptDate, string ExecID, string OrderID, string Text, string SecSenderCompID)
        {
            ProcessUpLoadData(ExecID, "U_Reject");
            return fstr("35", "U_Reject") +     // msgType
                   fstr("49", SenderCompID) +  // sender length 5 and num only      
                   fstr("11", ClOrdID) +       // what we have to say, length 18, number only 
                   fstr("21047", AcceptDate) + // accept date   
                   fstr("21053", SessionIdentity.ClientID) + // sender length 5 and num only        
                   fstr("50002", ExecID) +
                   fstr("50001", OrderID) +
                   fstr("58", Text) +
                   fstr("20082", SecSenderCompID);
        }

        /// <summary>
        /// Unlike the accept and reject notices, this carries no ClOrdID (11) or AcceptDate.
        /// OrderID is sent twice, in 37 and in 50001.
        /// </summary>
        public static string DoneForDayOrder(string SenderCompID, string ExecID, string OrderID, string Trader)
        {
            ProcessUpLoadData(ExecID, "U_DFD");
            return fstr("35", "U_DFD") +        //MsgType
                   fstr("37", OrderID) +        // what we have to say. id length 18, number only 
                   fstr("21053", Trader) +      // trader
                   fstr("50002", ExecID) +
                   fstr("50001", OrderID);
        }

        //Update Order Account Request
        public static string U_UpdOrdAcct(string OrderID, string Account, string Trader, string ExecID)
        {
            // This builder registers the pending entry under OrderID, not ExecID, although ExecID
            // is still sent in 50002. Finishing it therefore needs the OrderID as the key.
            ProcessUpLoadData(OrderID, "U_UpdOrdAcct");
            return fstr("35", "U_UpdOrdAcct") +    // msgType
                   fstr("37", OrderID) +           // clordid length 18
                   fstr("1", Account) +            // account
                   fstr("21053", Trader) +         // trader
                   fstr("50002", ExecID) +
                   fstr("50001", OrderID);
        }
        // ReSend Update Order Account Request
        public static string U_UpdOrdAcct_R(string OrderID, string Account)
        {
            // The resend form also registers under OrderID. If the original U_UpdOrdAcct entry for
            // that OrderID is still pending, the add is refused and an error is logged.
            ProcessUpLoadData(OrderID, "U_UpdOrdAcct_R");
            return  fstr("35", "U_UpdOrdAcct_R") +    // msgType
                    fstr("37", OrderID) +           // clordid length 18
                    fstr("1", Account);            // account
        }
        
        //Order Park Request
        public static string U_OrdPark(string OrderID, string ExecID)
        {
            // Registers under ExecID and sends only order and echo identifiers.
            ProcessUpLoadData(ExecID, "U_OrdPark");
            return fstr("35", "U_OrdPark") +    // msgType
                   fstr("37", OrderID) +        // clordid length 18    
                   fstr("50002", ExecID) +
                   fstr("50001", OrderID);
        }

        //Order Park Receive Request
        public static string U_OrdParkRcv(string OrderID, string Trader, string ExecID)
        {
            // The trader travels in tag 21059 here, not 21053 as in DoneForDayOrder and
            // U_UpdOrdAcct.
            ProcessUpLoadData(ExecID, "U_OrdParkRcv");
            return fstr("35", "U_OrdParkRcv") +    // msgType
                   fstr("37", OrderID) +           // clordid length 18
                   fstr("21059", Trader) +         //Trader
                   fstr("50002", ExecID) +
                   fstr("50001", OrderID);
        }

        // 搓合通知
        public static string U_MDealRpt(string TransactType, string OrderID, string ExecID, string LastPx, string LastShares, string TradeDate, string Leg1Px = "", string Leg2Px = "")
        {
            // Registration happens before TransactType is checked. An unknown type therefore still
            // leaves its ExecID pending in the table, even though no deal body is returned.
            ProcessUpLoadData(ExecID, "U_MDealRpt");
            switch (TransactType)
            { 
                // "I" sends price (31) and shares (32) but no tag 17. Leg1Px and Leg2Px default to
                // "", so tags 65003 and 65004 appear only when a caller passes leg prices.
                case "I":
                        return  fstr("35", "U_MDealRpt") +        // MsgType
                                fstr("37", OrderID) +             // what we have to say. id length 18, number only 
                                fstr("31", LastPx) +              // what we have to say
                                fstr("32", LastShares) +          // what we have to say
                                fstr("40012", TransactType) +     // 最後股份(tag32)是否滿足 'incoming' vs 'cumuative'
                                fstr("50002", ExecID) +
                                fstr("50001", OrderID) +
                                fstr("50006",TradeDate) +
                                fstr("65003",Leg1Px)+
                                fstr("65004",Leg2Px);
                // "D" sends no price or shares and includes tag 17 with the ExecID.
                case "D":
                        return fstr("35", "U_MDealRpt") +        // MsgType
                               fstr("37", OrderID) +             // what we have to say. id length 18, number only 
                               fstr("17", ExecID) +              // what we have to say 
                               fstr("40012", TransactType) +     // 最後股份(tag32)是否滿足 'incoming' vs 'cumuative'
                               fstr("50002", ExecID) +
                               fstr("50001", OrderID) +
                               fstr("50006",TradeDate);
                // "M" sends price, shares and tag 17, but no leg prices even if they were passed.
                case "M":
                        return  fstr("35", "U_MDealRpt") +        // MsgType
                                fstr("37", OrderID) +             // what we have to say. id length 18, number only 
                                fstr("31", LastPx) +              // what we have to say
                                fstr("32", LastShares) +          // what we have to say
                                fstr("17", ExecID) +              // what we have to say 
                                fstr("40012", TransactType) +     // 最後股份(tag32)是否滿足 'incoming' vs 'cumuative'                
                                fstr("50002", ExecID) +
                                fstr("50001", OrderID) +
                                fstr("50006",TradeDate);
                // Any other value, such as "X", logs the type and returns the literal "Error".
                // That string contains no tag fields or SOH delimiters.
                default:
                    Global.loggerLog.Error("U_MDealRpt Error! TransactType:" + TransactType);
                    return "Error";     
            }
            
            
        }
        
        //Un Solicited Cancel Notice
        public static string U_UnsolicitedCancel(string OrderID,string ExecID)
        {
            // Builds an unsolicited-cancel notice carrying only OrderID and the echo tags,
            // registered by ExecID.
            ProcessUpLoadData(ExecID, "U_UCxl");
            return fstr("35", "U_UCxl") +     // msgType
                   fstr("37", OrderID) +       // what we have to say, length 18, number only 
                 fstr("50002", ExecID) +
                 fstr("50001", OrderID);
        }

        // Resend request
        public static string U_ReSendReqALL()
        {
            // The key is minutes, seconds and the first four fractional-second digits of the local
            // time. For example, 10:07:42.12345 gives "07_42_1234-ReSendALL". The hour is not
            // included, and two calls in the same ten-thousandth of a second produce the same key,
            // so the second registration logs a duplicate error.
            string UploadKey = System.DateTime.Now.ToString("mm_ss_ffff") + "-ReSendALL";
            string UploadValue = "U_ReSendReqALL";
            ProcessUpLoadData(UploadKey, UploadValue);
            // Cleared here before the request leaves, so Global.ReSendDataIsDone reads false until
            // other code sets it again.
            Global.ReSendDataIsDone = false;
            // Sequence number "0" in tag 50004 is what distinguishes resend-all from U_ReSendReq.
            // The generated key and the constant value are echoed in 50002 and 50001 so that the
            // reply can be matched to the pending entry.
            return fstr("35", "U_ReSendReq") +
                   fstr("50004", "0") +
                   fstr("50002", UploadKey) +
                   fstr("50001", UploadValue);
        }
        // Resend request
        public static string U_ReSendReq(string LastRcvSeqNo)
        {
            // Same time-based key as U_ReSendReqALL, with LastRcvSeqNo appended. For example,
            // 10:07:42.12345 with sequence 150 gives "07_42_1234-150".
            string UploadKey = System.DateTime.Now.ToString("mm_ss_ffff") + "-" + LastRcvSeqNo;
            string UploadValue = "U_ReSendReq";
            ProcessUpLoadData(UploadKey, UploadValue);
            Global.ReSendDataIsDone = false;
            return fstr("35", "U_ReSendReq") +
                   fstr("50004", LastRcvSeqNo) +
                   fstr("50002", UploadKey) +
                   fstr("50001", UploadValue);
        }

        /// <summary>
        /// Adds ReSendCnt both to the key, for example "07_42_1234-150_3", and to tag 50005.
        /// Everything else matches the one-argument form, including clearing
        /// Global.ReSendDataIsDone.
        /// </summary>
        public static string U_ReSendReq(string LastRcvSeqNo, string ReSendCnt)
        {
            string UploadKey = System.DateTime.Now.ToString("mm_ss_ffff") + "-"+LastRcvSeqNo+"_"+ReSendCnt;
            string UploadValue = "U_ReSendReq";
            ProcessUpLoadData(UploadKey, UploadValue);
            Global.ReSendDataIsDone = false;
            return fstr("35", "U_ReSendReq") +
                   fstr("50004", LastRcvSeqNo) +
                   fstr("50005", ReSendCnt) +
                   fstr("50002", UploadKey) +
                   fstr("50001", UploadValue);
        }
        #endregion OM User Request

    }
}
