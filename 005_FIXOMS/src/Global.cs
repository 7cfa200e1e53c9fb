using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using FIXOMS533JAS = FIXOMS.FIXOMS533JAS;

using JAS1.Net;
using NLog;
using System.Collections.Generic;
using System.Linq;
using FIXOMS.util;

namespace FIXOMS
{
    /// <summary>
    /// Every field and method here is static, so all forms and threads share one copy. Static field
    /// initializers run once, in textual order, when the class is first touched. A field that
    /// builds on another, such as the P2_* paths on P20_userSetting or P920_DataDir on
    /// P90_LogToday, must therefore stay below the field it reads, or it would see null.
    /// </summary>
    public class Global
    {
        public static string VERSION = "1.2.5 [2021-04-20]";

        /// <summary>
        /// Queue(1024, 5) starts with room for 1024 items and multiplies its capacity by 5 whenever
        /// it fills. The download queues built in SYSStartJAS use the same sizing.
        /// </summary>
        public static System.Collections.Queue queReSendData = new Queue(1024, 5);
        public static long ReSendDataIDLast = 0;
        public static long ReSendDataIDNext = 1;
        /// <summary>
        /// SYSStartJAS sets this to true after it signals areSendMsg_ReSend, so the startup resend
        /// request is raised at most once per process.
        /// </summary>
        public static bool blnReSendAllOnSYSStart = false; //解決HTServer多次重送歷史資訊
        /// <summary>
        /// While this is false, FixMsg_CallBack leaves live messages waiting in queDown and
        /// FixMsg_ReSend_CallBack applies U_ReSend data. Once it is true, the roles swap: live
        /// messages are processed and further U_ReSend data is logged and dropped.
        /// </summary>
        public static bool ReSendDataIsDone = false;//補資料作業是否結束，默認是未執行過       
        public static int ReSendDataStatus = -1;//-1:未Send，0:Send成功但resp未回覆，1:req 回覆為0(補任資料正常完成)，2:req回覆為-1(沒補到任何資料)       

        //Flag
        public static bool FIXOMSIsClosed = false;
        /// <summary>
        /// timerChkBRIVATIXForm_Elapsed latches this the first time it finds the host form missing,
        /// so the logout in that handler runs only once.
        /// </summary>
        public static bool BRIVATIXFormIsClosed = false;
        public static MenuItem menuItem900 = new MenuItem();
        public static string strMsg = "";
        public static bool PlaySound = true;
        /// <summary>
        /// This is set only at the very end of a successful SYSStartJAS. A start that throws part
        /// way leaves it false, so a later call runs the whole startup again. After a full start,
        /// later calls only reopen the main form through OpenFIXOMSForm.
        /// </summary>
        public static bool flagStart = false;

        //特殊字串
        public static char charTab = Convert.ToChar(9);
        public static string strTab = Convert.ToChar(9).ToString();
        /// <summary>
        /// These date strings, and the dated export, log and data paths below, are computed once
        /// when Global is first used. A session that runs past midnight keeps the previous day's
        /// values and file names.
        /// </summary>
        public static string strToday1 = DateTime.Today.ToString("yyyy/MM/dd"); // 目前日期
        public static string strToday2 = DateTime.Today.ToString("yyyy-MM-dd"); // 目前日期

        //Logger
        public static Logger loggerLog = LogManager.GetLogger("loggerLog");
        public static Logger loggerDataIgnoreLog = LogManager.GetLogger("loggerDataIgnoreLog");
        public static Logger loggerRejectOrder = LogManager.GetLogger("loggerRejectOrder");
        public static Logger loggerTraceLog = LogManager.GetLogger("loggerTraceLog");
        public static Logger loggerTimerLog = LogManager.GetLogger("loggerTimerLog");
        public static Logger loggerRemotingLog = LogManager.GetLogger("loggerRemotingLog");
        public static Logger loggerClientActionlog = LogManager.GetLogger("loggerClientActionlog");
        public static Logger loggerPosLongCheck = LogManager.GetLogger("loggerPosLongCheck");
        public static Logger loggerPosShortCheck = LogManager.GetLogger("loggerPosShortCheck");
        public static Logger loggerPosTrace = LogManager.GetLogger("loggerPosTrace");
        
        //目錄/路徑
        public static string IniDir = @".\ini";

        public static string P03_App_OfficeExcel = @"C:\Program Files\Microsoft Office\Office11\EXCEL.EXE";
        public static string P03_App_Notepad = @"C:\WINDOWS\system32\notepad.exe";

        public static string P10_file = @".\files";

        public static string P20_userSetting = @".\userSetting";
        public static string P2_Login_Setting = P20_userSetting + @"\_Setting_Login.bin";
        public static string P2_Main_Setting = P20_userSetting + @"\_Setting_Main.bin";

        public static string P2_AppPath_Setting = P20_userSetting + @"\_Setting_AppPath.bin";

        public static string P2_RejectMsg_Setting = P20_userSetting + @"\Setting_RejectMsg.bin";
        public static string P2_RejectMsg_Style = P20_userSetting + @"\Grid_RejectMsg.bin";
        public static string P2_OrderDMA_Setting = P20_userSetting + @"\Setting_OrderDMA.bin";
        public static string P2_OrderManual_Setting = P20_userSetting + @"\Setting_OrderManual.bin";

        public static string P2_OrderPre_Style = P20_userSetting + @"\Grid_OrderDMAPre.bin";
        public static string P2_OrderDMA_Style = P20_userSetting + @"\Grid_OrderDMA.bin";
        public static string P2_OrderManual_Style = P20_userSetting + @"\Grid_OrderManual.bin";
        public static string P2_OrderER_Style = P20_userSetting + @"\Grid_OrderER.bin";

        public static string P21_OrderPreAutoMark_Setting = P20_userSetting + @"\HTOrderPreAutoMark_Setting.xml";

        public static string P2_PosLong_Setting = P20_userSetting + @"\Setting_PosLong.bin";
        public static string P2_PosLong_Style = P20_userSetting + @"\Grid_PosLong.bin";
        public static string P2_PosShort_Setting = P20_userSetting + @"\Setting_PosShort.bin";
        public static string P2_PosShort_Style = P20_userSetting + @"\Grid_PosShort.bin";

        public static string P21_SoundRejectMsg_Setting = P20_userSetting + @"\HTSoundRejectMsg_Setting.bin";
        public static string P21_SoundOrdPre_Setting = P20_userSetting + @"\HTSoundOrdPre_Setting.bin";        
        public static string P21_SoundOrdDMA_Setting = P20_userSetting + @"\HTSoundOrdDMA_Setting.bin";
        public static string P21_SoundOrdManual_Setting = P20_userSetting + @"\HTSoundOrdManual_Setting.bin";

        public static string P21_SoundPosLong_Setting = P20_userSetting + @"\HTSoundPosLong_Setting.bin";
        public static string P21_SoundPosShort_Setting = P20_userSetting + @"\HTSoundPosShort_Setting.bin";
        public static string P21_SoundMLCWarn_Setting = P20_userSetting + @"\HTSoundMLCWarn_Setting.bin";
        public static string P21_SoundAllocation_Setting = P20_userSetting + @"\HTSoundAllocation_Setting.bin";

        public static string P21_AutoPopRejectMsg_Setting = P20_userSetting + @"\HTAutoPopRejectMsg_Setting.bin";
        public static string P21_AutoPopOrdManual_Setting = P20_userSetting + @"\HTAutoPopOrdManual_Setting.bin";

        public static string P22_OptCompIDSetting = P20_userSetting + @"\OptCompIDSetting.txt";

        /// <summary>
        /// Built with Path.DirectorySeparatorChar, so on Windows this is .\Export, and
        /// P80_ExportToday becomes .\Export\ followed by the yyyyMMdd of the day Global was
        /// initialized.
        /// </summary>
        public static string P80_ExportDir = "." + Path.DirectorySeparatorChar + "Export";
        public static int P80_Export_RemainDays = 2;
        public static string P80_ExportToday = P80_ExportDir + Path.DirectorySeparatorChar + DateTime.Today.ToString("yyyyMMdd");

        public static string P90_LogDir = "." + Path.DirectorySeparatorChar + "log";
        /// <summary>
        /// SYSStartJAS subtracts this many days from now to build the cut-off key for deleting old
        /// dated folders. With the default of 2, the key is the date two days before startup.
        /// </summary>
        public static int P90_Log_RemainDays = 2;
        /// <summary>
        /// This is the daily log folder, named yyyy-MM-dd. P920_DataDir and P920_LogExcel nest
        /// under it, so the DtOrder* data files land in .\log\&lt;day&gt;\Data.
        /// </summary>
        public static string P90_LogToday = P90_LogDir + Path.DirectorySeparatorChar + DateTime.Today.ToString("yyyy-MM-dd");

        public static string P920_DataDir = Global.P90_LogToday + Path.DirectorySeparatorChar + "Data";
        public static string P920_LogExcel = Global.P90_LogToday + Path.DirectorySeparatorChar + "Excel";

        /// <summary>
        /// The file names carry the yyyyMMdd of the day Global was initialized. LogOutJAS writes
        /// DtOrderER and DtOrderER_Sum to the two ER paths.
        /// </summary>
        public static string P92_DtOrderPre = P920_DataDir + Path.DirectorySeparatorChar + "DtOrderPre_" + DateTime.Today.ToString("yyyyMMdd") + @".bin";
        public static string P92_DtOrderER = P920_DataDir + Path.DirectorySeparatorChar + "DtOrderER_" + DateTime.Today.ToString("yyyyMMdd") + @".bin";
        public static string P92_DtOrderER_Sum = P920_DataDir + Path.DirectorySeparatorChar + "DtOrderER_Sum_" + DateTime.Today.ToString("yyyyMMdd") + @".bin";
        /// <summary>
        /// This path is recomputed on every read. It joins the current directory, the ini folder
        /// and ConnData.svrID plus .ini; for example, svrID S1 gives &lt;current dir&gt;\ini\S1.ini
        /// on Windows. ConnData.svrID must therefore be set before the first read, which
        /// SYSStartJAS does before LoadInitial.
        /// </summary>
        public static string P01_Jas1IniName { get { return String.Format("{0}{2}ini{2}{1}.ini",Environment.CurrentDirectory, ConnData.svrID, Path.DirectorySeparatorChar); } }                

        public static TextWriter twOptionCompID;

        //DataSet
        public static DataSet dsDB = new DataSet();
        public static DataTable DtOrderManualResp = new DataTable("OrderManualResp");
        public static DataTable DtOrderManualOrig = new DataTable("OrderManualOrig");
        public static DataTable DtOrderManualPre = new DataTable("OrderManualPre");

        /// <summary>
        /// OrderDeal_DT_JAS keeps at most one row here per SenderCompID and OrderID pair: it
        /// updates the first match instead of adding a second row. The grid button handlers find
        /// rows here by SenderCompID, ClOrdID and AcceptDate.
        /// </summary>
        public static DataTable DtOrderManual = new DataTable("OrderManual");
        public static DataTable DtOrderDone = new DataTable("OrderDone");
        /// <summary>
        /// Pre-order rows, found by SenderCompID, ClOrdID and AcceptDate in the RecvToDT pre-order
        /// handlers. LogOutJAS drops the rows whose OrdStatus is X, Y or 8 before saving.
        /// </summary>
        public static DataTable DtOrderPre = new DataTable("OrderPre");
        /// <summary>
        /// Holds one row per ExecID, the key used by Rows.Find in OrderDeal_ER. ERStatus is 0 for a
        /// live execution and 4 once a later report cancels or corrects it.
        /// </summary>
        public static DataTable DtOrderER = new DataTable("OrderER");
        /// <summary>
        /// Running share totals keyed by OrderID and by price rounded to six decimals. A row is
        /// removed as soon as its total drops to zero or below.
        /// </summary>
        public static DataTable DtOrderER_Sum = new DataTable("OrderER_Sum");

        //Hashtable from DB 對照表
        public static Hashtable HTCompany = new Hashtable();
        public static Hashtable HTCheckLevel = new Hashtable();

        //Hashtable from File
        public static Hashtable HTLogin_Setting = new Hashtable();
        public static Hashtable HTMain_Setting = new Hashtable();

        public static Hashtable HTAppPath_Setting = new Hashtable();

        public static Hashtable HTRejectMsg_Setting = new Hashtable();
        public static Hashtable HTOrderManual_Setting = new Hashtable();
        public static Hashtable HTOrderER_Setting = new Hashtable();
        
        /// <summary>
        /// Keyed by five-character message codes. IsAutoDone treats any code whose entry is
        /// non-null as a reject the system clears by itself, without counting it in DtOrderPRjSum.
        /// </summary>
        public static Hashtable HTOrderPreAutoMark_Setting = new Hashtable();

        public static Hashtable HTPosLong_Setting = new Hashtable();
        public static Hashtable HTPosShort_Setting = new Hashtable();

        public static Hashtable HTSoundRejectMsg_Setting = new Hashtable();
        public static Hashtable HTSoundOrdPre_Setting = new Hashtable();
        public static Hashtable HTSoundOrdManual_Setting = new Hashtable();
        public static Hashtable HTSoundPosLong_Setting = new Hashtable();
        public static Hashtable HTSoundPosShort_Setting = new Hashtable();
        public static Hashtable HTSoundMLCWarn_Setting = new Hashtable();
        public static Hashtable HTSoundAllocation_Setting = new Hashtable();
     
        public static Hashtable HTAutoPopRejectMsg_Setting = new Hashtable();
        public static Hashtable HTAutoPopOrdManual_Setting = new Hashtable();

        public static Queue queForce = new Queue(512, 5);

        /// <summary>
        /// These tables have no initializer here and must be assigned before InitialDB runs.
        /// Tables.Add throws on a null table, and that stops InitialDB from adding any of the
        /// tables that follow.
        /// </summary>
        public static DataTable DtRole;
        public static DataTable DtAcctStatus;
        public static DataTable DtRejectMsgType;
        public static DataTable DtSide;
        public static DataTable DtSource;
        public static DataTable DtOrdType;
        public static DataTable DtOrdStatus;
        public static DataTable DtOrderPreMsgSetting;
        public static DataTable DtLockStatus;
        public static DataTable DtRejectMsg;

        public static DataTable DtOptCompIDSetting;

        public static DataTable DtbCheckLevel;

        public static DataTable DtOrderPRjSum;
        public static DataTable DtOrderRj;
        public static DataTable DtOrderER_Qry;
        public static DataTable DtOrderER_Qry_Sum;
        public static DataTable DtPosLong;
        public static DataTable DtPosLongImp;
        public static DataTable DtPosShort;
        public static DataTable DtPosShortImp;
        public static DataTable DtRejectMsgStyle;
        public static DataTable DtOrderPreStyle;
        public static DataTable DtOrderManualStyle;
        public static DataTable DtPosStyle;
        public static DataTable DtPosShortStyle;

        /// <summary>
        /// Sorted views created in SYSStartJAS over DtOrderPre and DtOrderManual. A DataView.Find
        /// on either view must pass its values in the order of that view's sort columns.
        /// </summary>
        public static DataView dvOrderPre;
        public static DataView dvOrderManual;

        public static DataTable dtOrder;

        /// <summary>
        /// CreateThread creates these objects. Each one wraps a worker whose Process method runs on
        /// a dedicated, named thread stored in ConnJas1Svr.
        /// </summary>
        public static SocketUpLoad sku_order;
        public static SocketDownLoad skd_order;
        public static SocketUpLoad_ReSend sku_order_ReSend;

        public class MsgCodeTables
        {
            public static DataTable STRT_MsgCode;
            public static DataTable DTRT_CompID;
            public static DataTable DTRT_CompID_Blank;
            public static DataTable DTRT_CompIDCompSubID_Blank;
            public static DataTable DTRT_CompIDConfigID_Blank;
        }
        /// <summary>
        /// Counts the Invoke passes made in the current timerRecData tick. It is reset to 0 at the
        /// start of each tick and capped by DataControl.DataProcCount.
        /// </summary>
        public static int Token = 0;
        /// <summary>
        /// A single delegate instance, passed to frm533.Invoke once per queued message and handed
        /// to SocketDownLoad in CreateThread.
        /// </summary>
        public static MethodInvoker EventHandlerFixMsgCallBack = new MethodInvoker(FixMsg_CallBack);
        /// <summary>
        /// Scratch buffer for FixMsg_CallBack, emptied at the start of each call. When the callback
        /// comes through frm533.Invoke, it runs on the form's UI thread.
        /// </summary>
        private static System.Text.StringBuilder strFixMsg = new StringBuilder("", 1024);
        private static string strData = "";

        /// <summary>
        /// Counterpart of Token for the resend timer, with the same reset at the start of each tick
        /// and the same cap.
        /// </summary>
        public static int Token_ReSend = 0;
        public static MethodInvoker EventHandlerFixMsgCallBack_ReSend = new MethodInvoker(FixMsg_ReSend_CallBack);
        private static System.Text.StringBuilder strFixMsg_ReSend = new StringBuilder("", 1024);
        private static string strData_ReSend = "";

        /// <summary>
        /// Set by SetBRIVATIXForm. The five-second check reads a null or disposed reference as
        /// meaning the host has closed.
        /// </summary>
        public static Form BRIVATIXForm = null;
        public static FIXOMS.F500.frmReplaceInfo ReplaceInfo;
        /// <summary>
        /// The main form. Every timer callback is marshaled through frm533.Invoke, and that work is
        /// skipped while the form is null or disposed.
        /// </summary>
        public static FIXOMS533JAS frm533 = null;

        /// <summary>
        /// AutoReset is false, and each tick restarts the timer at its end, so ticks never overlap.
        /// The gap between two batches is the processing time plus DataControl.TimerCheck.
        /// </summary>
        private static System.Timers.Timer timerRecData = null;//定時讀取DataDown
        private static System.Timers.Timer timerRecData_ReSend = null;//補資料時，定時讀取DataDown

        /// <summary>
        /// Repeats every five seconds until it finds the host form closed, then stops itself.
        /// </summary>
        private static System.Timers.Timer timerChkBRIVATIXForm = null;//定時檢查主機OMS是否還在

        #region 事件
        public delegate void dlgOrderPark(string OrderID);
        public delegate void dlgUIManualOrder_CurOrderID(string OrderID);
        public delegate void dlgBRIVATIXOrder(DataRow dr, string MsgFlag);
        public delegate void EventHandlerSwitchSellChange(DataRow rowChange);

        public delegate void skd_BrokenDelegate();
        public delegate void skd_BrokenDelegate_ReSend();
        public delegate void skd_DownErrorDelegate(string ErrorMessage, string ErrorMsgType);
        public delegate void skd_DownErrorDelegate_ReSend(string ErrorMessage);
        public delegate void sku_UpErrorDelegate(string ErrorMessage);
        public delegate void sku_UpErrorDelegate_ReSend(string ErrorMessage);

        /// <summary>
        /// These static events have no default subscriber. The three methods that raise them treat
        /// an empty invocation list differently from one another.
        /// </summary>
        public static event dlgUIManualOrder_CurOrderID evnUIManualOrder_CurOrderID;
        public static event dlgBRIVATIXOrder evnCallBRIVATIXOrder;
        public static event dlgOrderPark evnOrderPark;

        /// <summary>
        /// Raises evnOrderPark and swallows any exception without logging it. That includes the
        /// NullReferenceException when no handler is attached, and an error thrown by one handler,
        /// which also stops the handlers after it from running.
        /// </summary>
        public static void EventOrderPark(string OrderID)
        {
            try
            {
                evnOrderPark.Invoke(OrderID);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike EventOrderPark, nothing guards this call. With no handler attached, invoking the
        /// null event throws NullReferenceException to the caller, and any exception a handler
        /// throws also reaches the caller.
        /// </summary>
        public static void CallUIUpdate(string OrderID)
        {
            evnUIManualOrder_CurOrderID.Invoke(OrderID);
        }

        /// <summary>
        /// Handlers receive a copy rather than the live row. The copy is a new detached row of the
        /// same table with a cloned ItemArray, so edits a handler makes do not reach the table. A
        /// null dr is forwarded as null.
        /// </summary>
        public static void CallBRIVATIXOrde(DataRow dr, string MsgFlag)
        {
            DataRow drCopy = null;
            if (dr != null)
            {
                // NewRow creates a detached row with the table's schema and column defaults; it is
                // never added to dr.Table.
                drCopy = dr.Table.NewRow();
                drCopy.ItemArray = (object[])dr.ItemArray.Clone();
            }
            try
            {
                // With no subscribers, this throws NullReferenceException, which is caught and
                // logged at Debug level just like an error from a handler.
                evnCallBRIVATIXOrder.Invoke(drCopy, MsgFlag);
            }
            catch (Exception ex)
            {
                loggerLog.Debug(string.Format("[CallBRIVATIXOrde] {0}", ex.ToString()));
            }
        }
        #endregion

        public enum Type : int
        {
            System = 0,
            OrdManual = 1,
            Pos = 2,
        }

        // 1.4.6. Customized Data Control, 客製化資料控制的結構
        public struct DataControl
        {
            /// <summary>
            /// TimerCheck is the millisecond interval of both receive timers, and DataProcCount
            /// caps the Invoke passes per tick. With the defaults of 1000 ms and 500, each download
            /// queue drains at most about 500 messages per second.
            /// </summary>
            public static int TimerCheck = 1000;
            public static int DataProcCount = 500;
        }

        #region JAS變數-連線行為用
        /// <summary>
        /// 連線行為用
        /// </summary>
        public struct ConnData
        {
            /// <summary>
            /// ConnectToSvr and DisconnectFromSvr receive this field by ref and update it.
            /// CreateThread passes the current value to the worker constructors by value, so each
            /// worker keeps the value it had at creation time.
            /// </summary>
            public static bool IsConnected = false;
            public static bool IsLogin = false;
            /// <summary>
            /// LogOutJAS sets this to 1 before logging out, then polls for the value 2 for up to
            /// ten seconds.
            /// </summary>
            public static int LogoutStatus = 0;           
            /// <summary>
            /// SYSStartJAS creates the client and attaches the logon-status handler before
            /// ConnectToSvr runs. ConnectToSvr and DisconnectFromSvr receive it by ref.
            /// </summary>
            public static JAS1.Net.Jas1Client jasCliHdl = null;

            /// <summary>
            /// The full path of the current directory, with a trailing separator, taken when
            /// ConnData is first used. The old-folder cleanup in SYSStartJAS scans below it.
            /// </summary>
            public static string jas1BasePath = Path.GetFullPath("." + Path.DirectorySeparatorChar);
            /// <summary>
            /// P01_Jas1IniName reads this field, so it must be set before LoadInitial runs.
            /// </summary>
            public static string svrID = "";
            public static string svcID = "";
            public static string GWDesc = "";
            public static string Group = "";
            public static string SenderID = "";
            public static bool SenderID_Mapping = true;
            public static string TargetID = "";
            public static string Host = "";
            public static int Port = 0;
            public static int FixVer = 42;
            public static int HeartBeat = 30;
            public static string BasePath = "";
            public static string BaseFullPath = "";
            public static int BasePath_RemainDays = 2;   //原先產出Server檔案時，刪除Base Dir起算日                              
            public static string Location = "";//要求改站台別

            public static string[] RemotingIP = { "", "" };

            public static string ClientBrokerID = "";
            /// <summary>
            /// Holds the trimmed user ID. Rows whose Trader equals it count as this client's own in
            /// the grid handlers and in the RowStatusID rules.
            /// </summary>
            public static string ClientID = "";
            public static string ClientRole = "";
            public static string ClientEmployeeFlag = "";
            public static string ClientConfigFlag = "";
            public static string ClientPassADCheck = "";
            public static string ClientADServer = "";
            public static string ClientADDomain = "";
            public static string ExecID = "";
        }
        #endregion

        #region 變數-UI控制
        /// <summary>
        /// UI控制用
        /// </summary>
        public struct UICtlConfig
        {
            public static int TimerCheck = 1000;
            public static int ShowRec = 1000;
            public static int StopData = 2;
            public static int StopData_DMA = 2;
            public static int StopData_Pre = 2;

            public static double DMA_ShowRec = 30000;
        }
        #endregion

        #region UI變數-資料指標
        /// <summary>
        /// UI資料指標
        /// </summary>
        public struct UIControl
        {
            //DataRow - DMA - Order
            public static double DMA_SNCeil = -1;
            public static string DMA_SNCeilstr = "-1";
            public static double DMA_SNCeilPrev = -1;
            public static double DMA_SNFloor = 0;

            //DataRow - DMA - Position
            public static double Position_SN = 0;
            public static double Position_SNCeil = -1;
            public static string Position_SNCeilstr = "-1";            
            public static double Position_SNCeilPrev = -1;

            //DataRow - DMA - Position_Short
            public static double PosShort_SN = 0;
            public static double PosShort_SNCeil = -1;
            public static string PosShort_SNCeilstr = "-1";
            public static double PosShort_SNCeilPrev = -1;

            public static double WarnStock_SN;

            //DataRow - Preorder - Main
            public static double MLCPass_SN = 0;
            public static double MLCPass_SNCeil = -1;
            public static string MLCPass_SNCeilstr = "-1";
            public static double MLCPass_SNCeilPrev = -1;

            //DataRow - Preorder - MLCAcct
            public static double MLCAcct_SN = 0;
            public static double MLCAcct_SNCeil = -1;
            public static string MLCAcct_SNCeilstr = "-1";
            public static double MLCAcct_SNCeilPrev = -1;

            //DataRow - Allocation
            public static double Alloc_SN = 0;

            //DataRow - Cashier
            public static double User_SN = 0;

            //DataRow - PreClone
            public static double Acct_SN = 0;
            public static double Acct_SNCeil = -1;
            public static string Acct_SNCeilstr = "-1";
            public static double Acct_SNCeilPrev = -1;

            public static double Company_SN = 0;
            public static double Company_SNCeil = -1;
            public static string Company_SNCeilstr = "-1";
            public static double Company_SNCeilPrev = -1;

            public static double CIAN_SN = 0;
            public static double CIAN_SNCeil = -1;
            public static string CIAN_SNCeilstr = "-1";
            public static double CIAN_SNCeilPrev = -1;

            public static double RejectDK_SN = 0;
            public static double RejectDK_SNCeil = -1;
            public static string RejectDK_SNCeilstr = "-1";
            public static double RejectDK_SNCeilPrev = -1;
        }
        #endregion

        #region 變數-任務執行程序的狀態
        /// <summary>
        /// 任務執行程序
        /// </summary>
        public struct Task
        {
            public static int TimerCheck = 5000;
        }
        #endregion

        #region MLC暫存用
        public struct MLCtemp
        {
            /// <summary>
            /// Both paths are built from IniDir the first time MLCtemp is used.
            /// </summary>
            public static string path = Global.IniDir + @"\MLCtemp.ini";
            public static string pathConfig = Global.IniDir + @"\MLCConfigtemp.ini";
            public static string Doflag = "N";  //N:表示沒有動作   Y:表示有動作
            public static int DoTotal = 1;    //要執行總次數
            public static int DoWhich = 0;    //1表示母帳戶，+表示第幾個帳戶
            public static string var1A = "";
            public static string var1B = "";
            public static string var2A = "";
            public static string var2B = "";
            public static string var3A = "";
            public static string var3B = "";
        }
        #endregion

        #region 變數-修改儲存格顏色

        public struct ColorGroupCurrent
        {
            public static System.Drawing.Color Color1 = System.Drawing.SystemColors.Control;
            public static System.Drawing.Color Color2 = System.Drawing.SystemColors.Control;
            public static System.Drawing.Color Color3 = System.Drawing.SystemColors.Control;
        }

        /// <summary>
        /// 變數-儲存格顏色結構
        /// </summary>
        public struct ColorGroup
        {            
            public static System.Drawing.Color UAT1 = System.Drawing.Color.FromArgb(220, 220, 220);
            public static System.Drawing.Color UAT2 = System.Drawing.Color.FromArgb(192, 192, 192);
            public static System.Drawing.Color UAT3 = System.Drawing.Color.FromArgb(200, 200, 200);

            public static System.Drawing.Color TW1 = System.Drawing.Color.FromArgb(215, 231, 245);
            public static System.Drawing.Color TW2 = System.Drawing.Color.FromArgb(163, 193, 225);
            public static System.Drawing.Color TW3 = System.Drawing.Color.FromArgb(169, 208, 245);
        }

        /// <summary>
        /// 變數-儲存格顏色結構
        /// </summary>
        public struct Color
        {            
            public static System.Drawing.Color _Normal_F = System.Drawing.Color.Black;
            public static System.Drawing.Color _Normal_B = System.Drawing.Color.White;
            public static System.Drawing.Color Error_F = System.Drawing.Color.Pink;
            public static System.Drawing.Color Error_B = System.Drawing.Color.Red;
            public static System.Drawing.Color Warn_F = System.Drawing.Color.White;
            public static System.Drawing.Color Warn_B = System.Drawing.Color.OrangeRed;
            public static System.Drawing.Color Buy_F = System.Drawing.Color.Red;
            public static System.Drawing.Color Sell_F = System.Drawing.Color.Blue;

            public static System.Drawing.Color SellShort_F = System.Drawing.Color.Indigo;
            public static System.Drawing.Color SellShort_B = System.Drawing.Color.Lavender;

            public static System.Drawing.Color Normal_F = System.Drawing.Color.Black;
            public static System.Drawing.Color Rising_F = System.Drawing.Color.Red;
            public static System.Drawing.Color Decline_F = System.Drawing.Color.Green;
            public static System.Drawing.Color TopPrc_F = System.Drawing.Color.White;
            public static System.Drawing.Color BtmPrc_F = System.Drawing.Color.White;
            public static System.Drawing.Color Normal_B = System.Drawing.Color.White;
            public static System.Drawing.Color Rising_B = System.Drawing.Color.White;
            public static System.Drawing.Color Decline_B = System.Drawing.Color.White;
            public static System.Drawing.Color TopPrc_B = System.Drawing.Color.Red;
            public static System.Drawing.Color BtmPrc_B = System.Drawing.Color.Green;
            public static System.Drawing.Color FieldChanged = System.Drawing.Color.Gold;

            public static System.Drawing.Color ColAct = System.Drawing.Color.FromArgb(210, 180, 140);
        }
        /// <summary>
        /// 變數-自動彈出 - 委託單拒絕
        /// </summary>
        public struct AutoPopRj
        {
            public static bool DK = true;
            public static bool DMA = true;
            public static bool EDA = true;
        }

        /// <summary>
        /// 變數-自動彈出 - 手動委託書
        /// </summary>
        public struct AutoPopM
        {
            public static bool S_A_PN = true;
            public static bool S_6_PC = true;
            public static bool S_E_PR = true;
            public static bool S_8_Rj = true;
        }
        #endregion

        #region 變數-Log flag
        //Debug Log
        public struct DebugLogConfig
        {
            public static bool All = true;

            public static bool DLL1_rc = true;
            public static bool DLL2_strTmp = true;
            public static bool DLL3_strData = true;
            public static bool DLL4_strDataLenG0 = true;

            public static bool Down1_rc = true;
            public static bool Down2_Logout = true;
            public static bool Down3_Enqueue = true;
            public static bool Down4_LenE0 = true;
            public static bool Down5_rcFalse = true;
            public static bool Down6_ConnFalse = true;

            public static bool timer1 = true;

            public static bool CallBack1_All = true;
            public static bool CallBack2_Speed = true;
            public static bool CallBack3_End = true;

            public static bool OrderDeal1_Start = true;
            public static bool OrderDeal2_DelPre = true;
            public static bool OrderDeal3_Exec = true;
            public static bool OrderDeal4_Filter = true;
            public static bool OrderDeal5_drCols = true;
            public static bool OrderDeal6_End = true;

            public static bool OrderErr1_Start = true;
            public static bool OrderErr2_DelPre = true;
            public static bool OrderErr3_Exec = true;
            public static bool OrderErr4_Filter = true;
            public static bool OrderErr5_drCols = true;
            public static bool OrderErr6_End = true;

            public static bool OrderPre1_Start = true;
            public static bool OrderPre2_Exec = true;
            public static bool OrderPre3_Filter = true;
            public static bool OrderPre4_drCols = true;
            public static bool OrderPre5_End = true;

            public static bool OrdPrErr1_Start = true;
            public static bool OrdPrErr2_Exec = true;
            public static bool OrdPrErr3_Filter = true;
            public static bool OrdPrErr4_drCols = true;
            public static bool OrdPrErr5_End = true;

        }
        #endregion

        #region 變數-儲存計數器
        /// <summary>
        /// Each counter hands out 1, 2, 3 and so on in call order. A property returns the current
        /// value and then increments it, so the first read of OrdPreAllAutoCount yields 1 and
        /// leaves OrdPreAll at 2.
        /// </summary>
        public class SeqNo
        {
            internal static int OrdPreAll = 1;
            internal static int OrdPreAllAutoCount
            {
                get
                {
                    return OrdPreAll++; ;
                }
            }

            internal static int OrdPreRj = 1; 
            internal static int OrdPreRjAutoCount
            {
                get
                {
                    return OrdPreRj++; ;
                }
            }

            internal static int OrdRejected = 1;
            internal static int OrdRejectedAutoCount
            {
                get
                {
                    return OrdRejected++; ;
                }
            }

            /// <summary>
            /// Uses the same post-increment scheme as the counters above. AddOrderPRjSum calls Next
            /// once for each new DtOrderPRjSum row to fill its RecNo.
            /// </summary>
            internal class OrdPRjSum
            {
                internal static int OrdPRjSumNo = 1;
               
                internal static int Next()
                {
                    return OrdPRjSumNo++; ;
                }
            }
        }
        #endregion

        #region 方法-讀取、執行與結束
        /// <summary>
        /// Creates and shows a new main form when none exists or the old one has been disposed;
        /// otherwise it shows the existing form and focuses it. It returns false only when showing
        /// throws, after logging the error.
        /// </summary>
        public static bool OpenFIXOMSForm()
        {
            try
            {
                if (frm533 == null || frm533.IsDisposed)
                {
                    frm533 = new FIXOMS533JAS();
                    frm533.Show();
                }
                else
                {
                    frm533.Show();
                    frm533.Focus();

                }
                return true;
            }
            catch (Exception ex)
            {
                loggerLog.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs the one-time startup in a fixed order. ConnData.svrID is set before LoadInitial
        /// because the ini path depends on it. The tables are created before InitialDB and the
        /// DataViews. The queues come before ConnectToSvr and CreateThread because the workers
        /// capture them. The receive timers start after frm533 exists because every tick marshals
        /// through it. If any step throws, it logs, shows an error box, attempts Logout and returns
        /// false, with flagStart still false.
        /// </summary>
        public static bool SYSStartJAS(string UserID, string ServerID)
        {
            bool rc = true;
            string MsgError = "";

            try
            {
                //1.17.20. Thread，把主程式 MainThread，改名，方便之後監控
                if (!flagStart)
                {
                    // A thread's Name can be set only once, so the null check keeps a second call
                    // from throwing InvalidOperationException.
                    if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "JASMain";

                    ConnData.svrID = ServerID;
                    loggerLog.Info("====================================================================================");
                    loggerLog.Info("Version : " + VERSION);
                    loggerLog.Info("01 -JAS start -- MachineName:" + FIXOMS.util.Common.GetLocalMachineName() + "--IP:" + FIXOMS.util.Common.GetLocalIP());
                    loggerLog.Info("UserID:" + UserID + "--ServerID:" + ConnData.svrID);

                    // Later comparisons against Trader tag values use this trimmed form, so an ID
                    // passed in with surrounding spaces still matches.
                    ConnData.ClientID = UserID.Trim();           
                    // The logon-status handler is attached before any connection exists, so the
                    // first status change already reaches ConnJas1Svr.
                    ConnData.jasCliHdl = new JAS1.Net.Jas1Client(10240);
                    ConnData.jasCliHdl.OnJas1LogonStatusChangeEv += new Jas1Client.dlgJas1<Jas1Client, bool>(ConnJas1Svr.JasClient_OnJas1LogonStatusChangeEv);

                    loggerLog.Info("02 - Load ini & Connect to JAS Server");
                    // A failure here returns before any folder, table, queue, thread or timer has
                    // been created, and flagStart stays false.
                    if (!LoadInitial(ref MsgError, UserID))
                    {
                        loggerLog.Info("Fail to Login!! Fail to load initial file." + MsgError);
                        MessageBox.Show("Fail to load initial file." + MsgError);
                        return false;
                    }                                        
                    loggerLog.Info("03 - 建立目錄，初始 Log 檔案");
                    // When the configured BasePath or a log path is empty, the folder is created
                    // at a fixed relative default instead.
                    FIXOMS.util.LogUtil.DirCreate(ConnData.BasePath.Length == 0 ? @".\logOrder" : ConnData.BasePath);
                    FIXOMS.util.LogUtil.DirCreate(P20_userSetting);
                    FIXOMS.util.LogUtil.DirCreate(P80_ExportToday);
                    FIXOMS.util.LogUtil.DirCreate(P90_LogDir.Length == 0 ? @".\log" : P90_LogDir);
                    FIXOMS.util.LogUtil.DirCreate(Global.P920_DataDir.Length == 0 ? @".\log\Data" : Global.P920_DataDir);

                    loggerLog.Info("04 - 載入預設/使用者設定 (檔案 to HT/Global.變數)");
                    // Settings are read into HTMain_Setting before FormConfigLoad reads that
                    // table.
                    FIXOMS.util.PersistenceHelper.LoadFrFile_Setting();
                    FIXOMS.util.PersistenceHelper.LoadFrFile_AppPath();
                                        
                    loggerLog.Info("[Main] 05 - 載入使用者設定 (此表單)");
                    try
                    {
                        // frm533 is passed as it stands at this point in startup. A throw here is
                        // only logged, and startup continues.
                        FIXOMS.util.PersistenceHelper.FormConfigLoad(HTMain_Setting, frm533);
                    }
                    catch (Exception ex)
                    {
                        loggerLog.Info("[Main]" + ex.ToString());
                    }

                    loggerLog.Info("06 - 建立 DataTable，載入 Data");
                    // The parser and all tables are set up here, because InitialDB and the two
                    // DataViews below work on these tables.
                    FIXParser.InitialObject();                    
                    Store.CreateDt_ALL();                    

                    loggerLog.Info("07 - 建立 DataView，增快搜尋速度 DtOrderPre、DtOrderManual");
                    // DataView.Find on these views must pass values in sort-column order:
                    // SenderCompID, ClOrdID and OrigClOrdId for pre-orders, and the eight listed
                    // columns for manual orders.
                    dvOrderPre = new DataView(DtOrderPre, "", "SenderCompID,ClOrdID,OrigClOrdId", DataViewRowState.CurrentRows);
                    dvOrderManual = new DataView(DtOrderManual, "", "OrderID,SenderCompID,ClOrdID,AcceptDate,OrigClOrdId,OrigAcceptDate,OrdStatus,ExecType", DataViewRowState.CurrentRows);

                    loggerLog.Info("[Main] 08 - 載入預設/使用者設定 Sound/AutoPop (檔案 to HT/Global.變數)");
                    FIXOMS.util.PersistenceHelper.LoadDefault2Global_Sound();
                    FIXOMS.util.PersistenceHelper.LoadFrFile_Sound();
                    FIXOMS.util.PersistenceHelper.LoadFrFile_AutoPop();

                    loggerLog.Info("09 - 清除舊的目錄");

                    try
                    {
                        #region 實際刪除
                        // Two passes run over the same base folder. The first matches folder names
                        // against DATE_YYYY_MM_DD, the second against DATE_YYYYMMDD, each with the
                        // cut-off key. The list is cleared and rebuilt between passes, because
                        // folders deleted in the first pass no longer exist. Any failure here is
                        // logged, and startup continues.
                        List<string> lstFolders = new List<string>();
                        string strKeyDay;
                        DateTime tmpDateTime = DateTime.Now;
                        // Adding a negated count moves the date back; with P90_Log_RemainDays = 2
                        // the key is the date two days before now, in yyyy-MM-dd form.
                        tmpDateTime = tmpDateTime.AddDays(P90_Log_RemainDays * -1);
                        strKeyDay = tmpDateTime.ToString("yyyy-MM-dd");
                        FIXOMS.util.LogUtil.FindFolderList(ref lstFolders, ConnData.jas1BasePath);
                        FIXOMS.util.LogUtil.DeleteFolderByRegex(ref lstFolders, strKeyDay, FIXOMS.util.LogUtil.DATE_YYYY_MM_DD);

                        lstFolders.Clear();
                        FIXOMS.util.LogUtil.FindFolderList(ref lstFolders, ConnData.jas1BasePath);
                        FIXOMS.util.LogUtil.DeleteFolderByRegex(ref lstFolders, strKeyDay, FIXOMS.util.LogUtil.DATE_YYYYMMDD);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        loggerLog.Info("7 - " + ex.ToString());
                    }
                                        
                    // Runs after Store.CreateDt_ALL and before connecting, so the shared tables
                    // are in dsDB before any message can arrive.
                    InitialDB();

                    loggerLog.Info("11 - 建立 Queue (Data Up/Down)");
                    // The queues are created here, before CreateThread, because the workers
                    // receive these queue and event objects themselves. Assigning new objects to
                    // these fields later would leave the running workers on the old ones.
                    ConnJas1Svr.queDown = new System.Collections.Queue(1024, 5);
                    ConnJas1Svr.queUp = new System.Collections.Queue(512, 5);
                    // An AutoResetEvent starts unsignaled, and each Set releases one waiting
                    // thread before it resets. Producers therefore enqueue first and call Set
                    // afterwards.
                    ConnJas1Svr.areSendMsg = new AutoResetEvent(false);
                    ConnJas1Svr.queDown_ReSend = new System.Collections.Queue(1024, 5);
                    ConnJas1Svr.queUp_ReSend = new System.Collections.Queue(512, 5);
                    ConnJas1Svr.areSendMsg_ReSend = new AutoResetEvent(false);

                    // On failure the queues already exist, but no worker thread or timer has been
                    // started.
                    if (!ConnJas1Svr.ConnectToSvr(ref ConnData.jasCliHdl, ref ConnData.IsConnected, ConnData.ClientID, ConnData.svrID, ConnData.jas1BasePath))
                    {
                        loggerLog.Info("Connect to JAS Server Fail");
                        MessageBox.Show("Connect to JAS Server Fail");
                        return false;
                    }                  

                    loggerLog.Info("12 - 建立 Thread (ConnJas1Svr.tup/ConnJas1Svr.tdown)，負責處理上下傳程序的 class");
                    CreateThread();

                    loggerLog.Info("10 - 開啟預設表單 533JAS");
                    // The receive timers below depend on this form: every tick marshals through
                    // frm533.Invoke and does nothing while the form is null.
                    frm533 = new FIXOMS533JAS();
                    frm533.Show();

                    loggerLog.Info("007 - 建立 Timer (timerRecData_g)，處理 Queue (ConnJas1Svr.tdown)");
                    timerRecData = new System.Timers.Timer();
                    // A one-shot timer that the tick handler restarts, so the interval counts from
                    // the end of one batch to the start of the next. The resend timer below is set
                    // up the same way.
                    timerRecData.AutoReset = false;
                    timerRecData.Interval = Global.DataControl.TimerCheck;
                    timerRecData.Elapsed += new ElapsedEventHandler(timerRecData_Tick);
                    timerRecData.Start();

                    timerRecData_ReSend = new System.Timers.Timer();
                    timerRecData_ReSend.AutoReset = false;
                    timerRecData_ReSend.Interval = Global.DataControl.TimerCheck;
                    timerRecData_ReSend.Elapsed += new ElapsedEventHandler(timerRecData_ReSend_Tick);
                    timerRecData_ReSend.Start();

                    loggerLog.Info("008 - 建立 Timer (timerFlowRate)，每秒決定 UI 顯示的資料");

                    timerChkBRIVATIXForm = new System.Timers.Timer();
                    timerChkBRIVATIXForm.AutoReset = true;
                    // 5 * 1000 ms means the host form is checked every five seconds.
                    // SetBRIVATIXForm must therefore be called within five seconds of startup, or
                    // the first check finds BRIVATIXForm null and logs out.
                    timerChkBRIVATIXForm.Interval = 5 * 1000;
                    timerChkBRIVATIXForm.Elapsed += new ElapsedEventHandler(timerChkBRIVATIXForm_Elapsed);
                    timerChkBRIVATIXForm.Start();

                    loggerLog.Debug("開始處理ReSend資料");
                   
                    //觸發重送
                    if (!blnReSendAllOnSYSStart)
                    {
                        ConnJas1Svr.areSendMsg_ReSend.Set();
                        blnReSendAllOnSYSStart = true;                     
                    }

                    loggerLog.Info("13 - finish");
                    // Set last, so only a start that reaches this point makes later calls reopen
                    // the form instead of starting again.
                    flagStart = true;
                }
                else
                {
                    loggerLog.Info("FIXOMSFO已開啟，開啟母單畫面！");
                    OpenFIXOMSForm();
                }
            }
            catch (Exception ex)
            {
                // Both error log lines carry the same exception. Logout is attempted so that a
                // connection opened before the failure is dropped, and any failure of Logout
                // itself is only logged.
                loggerLog.Error("[Global][frmMain_Activated] " + ex.ToString());
                MessageBox.Show("Error(1). FIXOMS will be closed . Please re-try again. ",
                                  "Error",
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
                loggerLog.Error("[Global][LoginAfter] " + ex.ToString());
                try
                {
                    string strLogoutError = "";
                    Logout(ref strLogoutError);
                }
                catch (Exception ex2)
                {
                    loggerLog.Error("[Global][LoginAfter] Logout " + ex2.ToString());
                }
                return false;
            }
            // rc is never changed after its initialization, so a start that completes returns
            // true.
            return rc;
        }

        /// <summary>
        /// 讀取 INI 設定
        /// </summary>
        public static bool LoadInitial(ref string MsgError, string UserID)
        {
            // Checks that the ini file named by P01_Jas1IniName exists, renames its user section
            // to the logging-in UserID when they differ, saves the file, and then reads the Order
            // section through LoadJASGW. It returns false with MsgError filled when the file is
            // missing or any step throws.
            bool rc = false;
            string strIniPath = "";
            try
            {
                // IsConnected is reset before anything else, so even a failed load leaves the
                // client marked as disconnected.
                ConnData.IsConnected = false;
                strIniPath = P01_Jas1IniName;
                if (!File.Exists(strIniPath))
                {
                    MsgError = "please check the INI file [" + strIniPath + "] , the file is not exist";
                    return false;
                }
                FIXOMS.util.IniFile ini;
                NuDotNet.NuIniFile nuIni = new NuDotNet.NuIniFile();
                nuIni.Open(P01_Jas1IniName);
                nuIni.Load();
                string strUserSection = "";
                // Every section other than Setting, Order and Remoting is taken as the user
                // section. When there are several, the last one listed wins; for example, sections
                // Setting, A, Order, B give B.
                foreach (string strSection in nuIni.GetSections())
                {
                    switch (strSection)
                    {
                        case "Setting":
                        case "Order":
                        case "Remoting":
                            break;
                        default:
                            strUserSection = strSection;
                            break;
                    }
                }
                // Keeps the user section named after the current user. For example, with UserID U
                // and user section B, the section is renamed to U and the file is saved before it
                // is reopened.
                if (strUserSection != UserID)
                {
                    nuIni.ModifySection(strUserSection, UserID);
                    nuIni.Save();
                }
                // The file is closed here before IniFile opens it again to read the Order values.
                nuIni.Close();
                ini = new FIXOMS.util.IniFile(strIniPath);
                LoadJASGW(ref ini);
                rc = true;
            }
            catch (Exception ex)
            {
                MsgError = "[LoadInitial] Fail to get from INI File , " + ex.Message;
                loggerLog.Info(MsgError);
                return false;
            }
            return rc;
        }

        /// <summary>
        /// Reads GWDesc, Group and BasePath from the Order section. BaseFullPath resolves BasePath
        /// against the current directory; for example, logOrder becomes &lt;current
        /// dir&gt;\logOrder.
        /// </summary>
        public static void LoadJASGW(ref FIXOMS.util.IniFile ini)
        {
            ConnData.GWDesc = ini.ReadString("Order", "GWDesc");
            ConnData.Group = ini.ReadString("Order", "Group");
            ConnData.BasePath = ini.ReadString("Order", "BasePath");
            ConnData.BaseFullPath = Path.GetFullPath(ConnData.BasePath);
        }
        #endregion

        #region 方法-建立Thread
        
        /// <summary>
        /// 建立 Thread
        /// </summary>
        public static void CreateThread()
        {
            // Starts three workers, each on its own named thread at normal priority. The order
            // upload worker gets queUp and areSendMsg. The order download worker gets
            // FixMsg_CallBack. The resend upload worker gets queUp_ReSend and areSendMsg_ReSend. A
            // throw is logged, and any worker already started keeps running.
            try
            {
                #region 建立DataUp,DownThread,Order使用
                sku_order = new SocketUpLoad(ConnData.jasCliHdl, ConnData.IsConnected, ConnJas1Svr.queUp, ConnJas1Svr.areSendMsg);
                // The download worker receives FixMsg_CallBack and the value frm533 has at the
                // moment this line runs.
                skd_order = new SocketDownLoad(ConnData.jasCliHdl, ConnData.IsConnected, new SocketDownLoad.CallBack(Global.FixMsg_CallBack), Global.frm533);
                ConnJas1Svr.tup = new Thread(sku_order.Process);
                ConnJas1Svr.tup.Name = "skUp_order";
                ConnJas1Svr.tup.Priority = ThreadPriority.Normal;
                ConnJas1Svr.tup.Start();
                sku_order.UpError += new sku_UpErrorDelegate(Global.sku_UpError);

                ConnJas1Svr.tdown = new Thread(skd_order.Process);
                ConnJas1Svr.tdown.Name = "skDown_order";
                ConnJas1Svr.tdown.Priority = ThreadPriority.Normal;
                ConnJas1Svr.tdown.Start();
                // DownError and Broken are static events on SocketDownLoad, so calling
                // CreateThread a second time would attach each handler twice.
                SocketDownLoad.DownError += new skd_DownErrorDelegate(Global.skd_DownError);
                SocketDownLoad.Broken += new skd_BrokenDelegate(Global.skd_Broken);

                //重送池
                sku_order_ReSend = new SocketUpLoad_ReSend(ConnData.jasCliHdl, ConnData.IsConnected, ConnJas1Svr.queUp_ReSend, ConnJas1Svr.areSendMsg_ReSend);                
                ConnJas1Svr.tup_ReSend = new Thread(sku_order_ReSend.Process);
                ConnJas1Svr.tup_ReSend.Name = "skUp_order_ReSend";
                ConnJas1Svr.tup_ReSend.Priority = ThreadPriority.Normal;
                ConnJas1Svr.tup_ReSend.Start();
                sku_order_ReSend.UpError_ReSend += new sku_UpErrorDelegate(Global.sku_UpError_ReSend);
                #endregion                
            }
            catch (Exception e)
            {
                loggerLog.Info("[Global][CreateThread] " + e.ToString());
            }
        }
        #region Error Delegate

        //請發送程序發生異的Delegate
        private static void sku_UpError(string ErrorMessage)
        {
            // Upload errors are only logged: no dialog is shown and no logout follows.
            string strErrorMsg = "UpLoad Error!! \r\n\r\n";
            strErrorMsg += "[skd_UpLoadError]" + ErrorMessage;
            loggerLog.Info("[Main][skd_DownError] " + strErrorMsg);
        }

        private static void skd_DownError(string ErrorMessage, string ErrorMsgType)
        {
            // The error is logged at Error level, and the longer text is logged at Info level. The
            // text says the program will close, but nothing here closes it or logs out.
            loggerLog.Error("skd_DownError : " + ErrorMessage);
            string strErrorMsg = "Disconnected(2)!! \r\n\r\nFIXOMS will be closed.  Please Relogin!! \r\n\r\n";
            strErrorMsg += "[skd_DownError]" + ErrorMessage;
            loggerLog.Info("[Main][skd_DownError] " + strErrorMsg);
        }

        private static void skd_Broken()
        {
            // Only logs, at Error and Info level. The connection and threads are left as they are.
            loggerLog.Error("skd_Broken Error ");
            string strErrorMsg = "Disconnected(3)!! \r\n\r\nFIXOMS will be closed.  Please Relogin!! \r\n\r\n";
            strErrorMsg += "[skd_Broken]";
            loggerLog.Info("[Main][skd_BrokenDelegate] " + strErrorMsg);
        }

        //請發送重送程序發生異的Delegate
        private static void sku_UpError_ReSend(string ErrorMessage)
        {
            // Only logs the resend upload error. The resend worker is not stopped here.
            string strErrorMsg = "Disconnected(2)!! \r\n\r\nFIXOMS will be closed.  Please Relogin!! \r\n\r\n";
            strErrorMsg += "[skd_DownError]" + ErrorMessage;
            loggerLog.Info("[Main][skd_DownError] " + strErrorMsg);
        }

        private static void skd_DownError_ReSend(string ErrorMessage)
        {
            // Builds and logs the resend download error text. Nothing else happens.
            string strErrorMsg = "Disconnected(2)!! \r\n\r\nFIXOMS will be closed.  Please Relogin!! \r\n\r\n";
            strErrorMsg += "[skd_DownError_ReSend]" + ErrorMessage;
            loggerLog.Info("[Main][skd_DownError_ReSend] " + strErrorMsg);
        }

        private static void skd_Broken_ReSend()
        {
            // The only handler here that shows a dialog. MessageBox.Show blocks the calling thread
            // until the user dismisses it.
            string strErrorMsg = "Disconnected(3)!! \r\n\r\nFIXOMS will be closed.  Please Relogin!! \r\n\r\n";
            strErrorMsg += "[skd_Broken_ReSend]";
            MessageBox.Show(strErrorMsg, "Warn",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            loggerLog.Info("[Main][skd_BrokenDelegate] " + strErrorMsg);
        }
        #endregion
        #endregion

        #region Timer

        public static void timerRecData_Tick(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread. Each pass marshals one FixMsg_CallBack onto frm533's
            // UI thread through the blocking Invoke, for at most DataControl.DataProcCount passes,
            // and the queue count is read again on each pass. While frm533 is missing, passes are
            // still counted without invoking. While ReSendDataIsDone is false, each callback
            // dequeues nothing, so the tick ends after 500 passes with the queue unchanged.
            try
            {
                Token = 0;
                while (ConnJas1Svr.queDown.Count > 0 && Token < Global.DataControl.DataProcCount)
                {
                    try
                    {
                        if (frm533 != null && !frm533.IsDisposed)
                        {
                            // Invoke waits for the UI thread to finish the callback. An
                            // InvalidOperationException, such as one from a form whose handle is
                            // not available, is logged, and the loop moves on to the next pass.
                            frm533.Invoke(EventHandlerFixMsgCallBack);
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        loggerLog.Info(ex.ToString());
                    }
                    Token++;
                }

                Application.DoEvents();

                // Restarting the timer only after the batch is done keeps two batches from running
                // at the same time.
                timerRecData.Start();
            }
            catch (Exception ex)
            {
                loggerLog.Info(ex.ToString());
            }
        }

        /// <summary>
        /// 解析DataDown queue資料
        /// </summary>
        private static void FixMsg_CallBack()
        {   
            // Handles one live message per call. It dequeues under a lock on queDown, trims the
            // text, reads its type from tag 35 and dispatches it through
            // DAL.ProcRecvDataByMsgType. A message that trims to empty is dequeued and then
            // dropped.
            try
            {
                strFixMsg.Remove(0, strFixMsg.Length);

                // Live messages stay queued until ReSendDataIsDone is set, so no live update is
                // applied before the resend pass ends.
                if (ConnJas1Svr.queDown.Count > 0 && Global.ReSendDataIsDone == true)
                {
                    lock (ConnJas1Svr.queDown)
                    {
                        // Dequeue runs under the same queue lock that other code uses around this
                        // queue, so a concurrent producer cannot change it mid-operation.
                        strFixMsg.Append(ConnJas1Svr.queDown.Dequeue().ToString());
                    }

                    strData = strFixMsg.ToString().Trim();

                    if (strData.Length > 0)
                    {
                        string MsgType = DAL.CheckMsgTypeTag35(strData);
                        DAL.ProcRecvDataByMsgType(strData, MsgType);
                    }
                }
            }
            catch (Exception e)
            {
                loggerLog.Error("[Global][FixMsg_CallBack] "+e.ToString());
            }
        }

        //為因應重送池機制，故新增Timer處理重送機制
        public static void timerRecData_ReSend_Tick(object sender, ElapsedEventArgs e)
        {
            // Uses the same one-shot batching as timerRecData_Tick, over queDown_ReSend, with its
            // own counter and the same cap of DataControl.DataProcCount passes per tick.
            try
            {
                Token_ReSend = 0;
                while (ConnJas1Svr.queDown_ReSend.Count > 0 && Token_ReSend < Global.DataControl.DataProcCount)
                {
                    try
                    {
                        if (frm533 != null && !frm533.IsDisposed)
                        {
                            frm533.Invoke(EventHandlerFixMsgCallBack_ReSend);
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        loggerLog.Info(ex.ToString());
                    }
                    Token_ReSend++;
                }

                Application.DoEvents();

                timerRecData_ReSend.Start();
            }
            catch (Exception ex)
            {
                loggerLog.Info(ex.ToString());
            }
        }

        /// <summary>
        /// 解析DataDown queue資料
        /// </summary>
        private static void FixMsg_ReSend_CallBack()
        {
            try
            {
                // Handles one resend message per call. Only messages whose type comes back as
                // U_ReSend are used; every other type is logged as an error and dropped.
                strFixMsg_ReSend.Remove(0, strFixMsg_ReSend.Length);

                if (ConnJas1Svr.queDown_ReSend.Count > 0)
                {
                    lock (ConnJas1Svr.queDown_ReSend)
                    {
                        strFixMsg_ReSend.Append(ConnJas1Svr.queDown_ReSend.Dequeue().ToString());
                    }

                    strData_ReSend = strFixMsg_ReSend.ToString().Trim();

                    if (strData_ReSend.Length > 0)
                    {
                        int MsgSeq = 0;
                        // The ref overload also returns the message's sequence number, which is
                        // passed on to DAL.ProDataU_ReSend and used in the drop log.
                        string MsgType_ReSend = DAL.CheckMsgTypeTag35(strData_ReSend, ref MsgSeq);
                        switch (MsgType_ReSend)
                        {
                            case "U_ReSend":
                                // Resend data is applied only while the resend pass is open. Once
                                // ReSendDataIsDone is true, it is logged with its sequence number
                                // and dropped.
                                if (ReSendDataIsDone == false)
                                {
                                    DAL.ProDataU_ReSend(strData_ReSend, MsgSeq);
                                }
                                else
                                {
                                    loggerLog.Error("無ReSend要求，過濾資料筆數:" + MsgSeq.ToString());
                                }
                                break;
                            default:
                                loggerLog.Error("FixMsg_ReSend_CallBack Error! MsgType_ReSend:" + MsgType_ReSend + " strData_ReSend:" + strData_ReSend);                               
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                loggerLog.Error("[Global][FixMsg_CallBack] " + e.ToString());
            }
        }

        private static MethodInvoker EventHandlerFlowRateCallBack = null;

        private static void timerFlowRate_Tick(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (frm533 != null && !frm533.IsDisposed)
                {
                    frm533.Invoke(EventHandlerFlowRateCallBack);
                }
            }
            catch (Exception ex)
            {
                loggerLog.Error(ex.ToString());
            }

        }

        private static MethodInvoker EventHandlerTaskCallBack = null;

        private static void timerTask_Tick(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (frm533 != null && !frm533.IsDisposed)
                {
                    frm533.Invoke(EventHandlerTaskCallBack);
                }
            }
            catch (Exception ex)
            {
                loggerLog.Error(ex.ToString());
            }
        }
        #endregion

        #region BRIVATIXForm
        /// <summary>
        /// 存取子YMF主機Form no Show()
        /// </summary>
        /// <param name="Arg0"></param>
        public delegate void EventHandlerArg1(object Arg0);

        /// <summary>
        /// 存取子YMF主機Form no Show()
        /// </summary>
        /// <param name="BRIVATIXMainForm"></param>
        public static void SetBRIVATIXForm(Form BRIVATIXMainForm)
        {
            // Only stores the reference. timerChkBRIVATIXForm_Elapsed reads it every five seconds,
            // so passing null or a disposed form leads to logout at the next check.
            BRIVATIXForm = BRIVATIXMainForm;
        }

        /// <summary>
        /// 檢查YMF主機是否仍在操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void timerChkBRIVATIXForm_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Null and disposed mean the same here: either one means the host form is gone.
            if (BRIVATIXForm == null || BRIVATIXForm.IsDisposed)
            {
                // BRIVATIXFormIsClosed latches so LogOutJAS runs once even though the timer repeats.
                if (!BRIVATIXFormIsClosed)
                {
                    BRIVATIXFormIsClosed = true;
                    loggerLog.Debug("BRIVATIX is closed!");
                    // LogOutJAS works with frm533, so it runs on the form's UI thread when the
                    // form is alive, and directly on this timer thread otherwise.
                    if (frm533 != null && !frm533.IsDisposed)
                    {
                        frm533.Invoke(new MethodInvoker(LogOutJAS));
                    }
                    else
                    {
                        LogOutJAS();
                    }
                    timerChkBRIVATIXForm.Stop();
                }

                // This runs on every tick that finds the host gone, not only the first. The upload
                // and download threads are aborted and then joined, so the tick returns only after
                // they have ended.
                if (ConnJas1Svr.tup != null && ConnJas1Svr.tup.IsAlive)
                {
                    ConnJas1Svr.tup.Abort();
                    ConnJas1Svr.tup.Join();
                }
                if (ConnJas1Svr.tdown != null && ConnJas1Svr.tdown.IsAlive)
                {
                    ConnJas1Svr.tdown.Abort();
                    ConnJas1Svr.tdown.Join();
                }
            }
        }
        #endregion


        /// <summary>
        /// 登出JAS Server
        /// </summary>
        public static void LogOutJAS()
        {
            string MsgError = "";
            // Shuts the session down in order. It shows a notice, logs out and waits, disconnects,
            // closes two timers, aborts the worker threads, and then saves the form settings and
            // the day's execution tables. Any exception stops the remaining steps and is logged.
            try
            {
                loggerLog.Info("[Global][Closed] 01 - start");

                if (Global.frm533 != null && !Global.frm533.IsDisposed)
                {
                    Global.frm533.Invk_Message("Logging out ..... , please wait awhile.");
                }

                if (Global.frm533 != null && !Global.frm533.IsDisposed)
                {
                    Global.frm533.Invk_Message("Logging out ..... , please wait awhile.");
                }

                loggerLog.Info("[Global][Closed] 02 - Logout");
                ConnData.LogoutStatus = 1;
                // Logout itself calls DisconnectFromSvr. The loop then polls up to 20 times with
                // 500 ms sleeps, about 10 seconds at most, and leaves early once LogoutStatus is
                // 2. The wait blocks whichever thread called LogOutJAS, and it runs only when
                // Logout returned true.
                if (Logout(ref MsgError))
                {
                    for (int i = 0; i < 20; i++)
                    {
                        loggerLog.Info("[Global][Closed] 02 - Wait U_Logout_R : " + i.ToString());
                        if (ConnData.LogoutStatus == 2)
                        {
                            break;
                        }
                        Thread.Sleep(500);
                    }
                }

                // A second disconnect after the wait. Its result only decides which line is
                // logged.
                if (ConnJas1Svr.DisconnectFromSvr(ref ConnData.jasCliHdl, ref ConnData.IsConnected, ref MsgError, false))
                {
                    loggerLog.Info("[Global][Closed] 03 - DisconnectFromSvr OK");
                }
                else
                {
                    loggerLog.Info("[Global][Closed] 03 - DisconnectFromSvr Error");
                }

                loggerLog.Info("[Global][Closed] 04 - Close Timer");
                timerRecData.Close();
                timerChkBRIVATIXForm.Close();

                loggerLog.Info("[Global][Closed] 04 - Abort Thread (tup/tdown)");

                //開始關掉Thread
                if (ConnJas1Svr.tup != null)
                {
                    loggerLog.Info("ConnJas1Svr.tup.ThreadState:" + ConnJas1Svr.tup.ThreadState.ToString());
                    ConnJas1Svr.tup.Abort();
                }
                if (ConnJas1Svr.tdown != null)
                {
                    loggerLog.Info("ConnJas1Svr.tdown.ThreadState:" + ConnJas1Svr.tdown.ThreadState.ToString());                    
                    ConnJas1Svr.tdown.Abort();
                }

                if (ConnJas1Svr.tup_ReSend != null)
                {
                    loggerLog.Info("ConnJas1Svr.tup_ReSend.ThreadState:" + ConnJas1Svr.tup_ReSend.ThreadState.ToString());
                    ConnJas1Svr.tup_ReSend.Abort();
                }

                loggerLog.Info("[Global][Closed] 05 - 儲存使用者設定");
                // The form layout is written into HTMain_Setting first, so SaveToFile_Setting runs
                // with the current layout.
                FIXOMS.util.PersistenceHelper.FormConfigStore(Global.HTMain_Setting, Global.frm533);
                FIXOMS.util.PersistenceHelper.SaveToFile_Setting();

                loggerLog.Info("[Global][Closed] DtOrderManual.Rows.Count = " + Global.DtOrderManual.Rows.Count.ToString());
                loggerLog.Info("[Global][Closed] DtOrderER.Rows.Count = " + Global.DtOrderER.Rows.Count.ToString());

                loggerLog.Info("[Global][Closed] 06 - 儲存 DateTable、系統值 ExecID/SN");                         
                
                // AcceptChanges commits all pending edits in DtOrderManual, so every row is left
                // Unchanged.
                DtOrderManual.AcceptChanges();
                #region 移除 X Y 8
                //刪除第2次Pending 或 8，儲存
                string strPre = "OrdStatus='X' or OrdStatus='Y' or OrdStatus='8'";
                // Select returns a separate array, so rows can be removed from the table while the
                // array is walked. X and Y are the statuses GetV.Tag434 gives for tag 434 values 1
                // and 2.
                DataRow[] dxPRjCase = DtOrderPre.Select(strPre);
                for (int i = dxPRjCase.Length - 1; i >= 0; i--)
                {
                    Global.DtOrderPre.Rows.Remove(dxPRjCase[i]);
                }
                #endregion
                // Execution rows and their per-price sums are written to the dated files named by
                // P92_DtOrderER and P92_DtOrderER_Sum.
                FIXOMS.util.PersistenceHelper.binStore(Global.P92_DtOrderER, Global.DtOrderER);
                FIXOMS.util.PersistenceHelper.binStore(Global.P92_DtOrderER_Sum, Global.DtOrderER_Sum);

                loggerLog.Info("[Global][Closed] 07 - Application.DoEvents");
                Application.DoEvents();

                loggerLog.Info("[Global][Closed] 08 - Finish");
            }
            catch (Exception ex)
            {
                loggerLog.Error("[Global][frmMain_Closed] " + ex.ToString());
            }
        }

        public static void InitialDB()
        {
            // Adds the shared tables to dsDB in a fixed order. Each table must already exist and
            // belong to no other DataSet. The first Add that throws, for a null table, a duplicate
            // name or a table already in a set, ends the method after logging, and the tables
            // after it are not added. Calling this a second time throws on the first table.
            try
            {
                dsDB.Tables.Add(DtOrderManualResp);
                dsDB.Tables.Add(DtOrderManualPre);
                dsDB.Tables.Add(DtOrderManualOrig);

                dsDB.Tables.Add(DtOrderManual);
                dsDB.Tables.Add(DtOrderManualStyle);
                dsDB.Tables.Add(DtOrdStatus);
                dsDB.Tables.Add(DtOrdType);
                dsDB.Tables.Add(DtSide);                        
                dsDB.Tables.Add(FIXOMS533JAS.dtTimeInForce);
                dsDB.Tables.Add(Global.DtOrderER);
                dsDB.Tables.Add(Global.DtOrderER_Sum);
                dsDB.Tables.Add(Global.DtOrderPre);

                dsDB.Tables.Add(Global.DtRole);
                dsDB.Tables.Add(Global.DtAcctStatus);
                dsDB.Tables.Add(Global.DtRejectMsgType);
                dsDB.Tables.Add(Global.DtSource);
                dsDB.Tables.Add(Global.DtOrderPreMsgSetting);
                dsDB.Tables.Add(Global.DtLockStatus);
                dsDB.Tables.Add(Global.DtRejectMsg);
                dsDB.Tables.Add(Global.DtOptCompIDSetting);
                dsDB.Tables.Add(Global.DtbCheckLevel);

                dsDB.Tables.Add(DtOrderDone);
                dsDB.Tables.Add(DtOrderPRjSum);
                dsDB.Tables.Add(DtOrderRj);
                dsDB.Tables.Add(DtOrderER_Qry);
                dsDB.Tables.Add(DtOrderER_Qry_Sum);

                dsDB.Tables.Add(DtPosLong);
                dsDB.Tables.Add(DtPosLongImp);
                dsDB.Tables.Add(DtPosShort);
                dsDB.Tables.Add(DtPosShortImp);
                dsDB.Tables.Add(DtRejectMsgStyle);
                dsDB.Tables.Add(DtOrderPreStyle);
                dsDB.Tables.Add(DtPosStyle);
                dsDB.Tables.Add(DtPosShortStyle);
            }
            catch (Exception ex)
            {
                loggerLog.Error(ex.ToString());                
            }
        }

        /// <summary>
        /// 登出JAS Server
        /// </summary>
        public static bool Logout(ref string MsgError)
        {            
            // Logging out here is just a DisconnectFromSvr call. The result is true when the
            // disconnect reports success, and false when it fails or throws.
            bool rc = false;
            try
            {                
                if (ConnJas1Svr.DisconnectFromSvr(ref ConnData.jasCliHdl, ref ConnData.IsConnected, ref MsgError, false))
                {
                    rc = true;
                }
            }
            catch (Exception ex)
            {
                loggerLog.Info("[Logout] " + ex.ToString());
            }
            return rc;
        }

        #region 表單按鈕處理
        private static void LogClientActionRow(C1.Win.C1FlexGrid.Row row)
        {
            // Writes one tab-separated line per grid row to loggerClientActionlog: OrderID and
            // StockID in brackets, then OrdStatus, ExecType, SenderCompID, ClOrdID, OrigClOrdID
            // and AcceptDate.
            loggerClientActionlog.Info("[533][Accept] [ " + row["OrderID"].ToString() + " ] [ " + row["StockID"].ToString() + " ]" + charTab.ToString() +
                row["OrdStatus"].ToString() + " , " + row["ExecType"].ToString() + " , " + row["SenderCompID"].ToString() + charTab.ToString() +
                ", " + row["ClOrdID"].ToString() + charTab.ToString() +
                ", " + row["OrigClOrdID"].ToString() + charTab.ToString() +
                ", " + row["AcceptDate"].ToString());
        }

        private static DataRow FindManualOrder(C1.Win.C1FlexGrid.Row row)
        {
            // Looks up DtOrderManual by the SenderCompID, ClOrdID and AcceptDate values of the
            // grid row, passed in that order. Callers index the result directly, so every grid row
            // they pass needs a matching table row.
            return DtOrderManual.Rows.Find(new object[] { row["SenderCompID"].ToString(), row["ClOrdID"].ToString(), row["AcceptDate"].ToString() });
        }

        public static void ProcessRowBClick(string ButtonType, TabPage tbpPage, ref C1.Win.C1FlexGrid.RowCollection Rows)
        {
            // Only the DoneForDay button does anything. For each row with ExecType 6, E, A, 0 or 5
            // whose Trader is this client, a DoneForDay message is queued and the upload worker is
            // woken. Rows of those types owned by someone else are skipped silently, and every row
            // in another state shows a message box of its own.
            switch (ButtonType)
            {
                case "DoneForDay":
                    int iCount = Rows.Count;
                    for (int i = 0; i < iCount; i++)
                    {
                        LogClientActionRow(Rows[i]);
                        DataRow dr = FindManualOrder(Rows[i]);
                        string strTrader = dr["Trader"].ToString();
                        switch (dr["ExecType"].ToString())
                        {
                            case "6":
                            case "E":
                            case "A":
                            case "0":
                            case "5":
                                if (strTrader == ConnData.ClientID)
                                {
                                    // Every producer in this class takes the same lock on queUp.
                                    // Set is called after the lock is released, so the woken
                                    // worker does not block on it.
                                    lock (ConnJas1Svr.queUp)
                                    {
                                        ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.DoneForDayOrder(dr["SenderCompID"].ToString(), dr["ExecID"].ToString(), dr["OrderID"].ToString(), ConnData.ClientID));
                                    }
                                    ConnJas1Svr.areSendMsg.Set();
                                }
                                break;
                            default:
                                MessageBox.Show("非Pending狀況，不能Accept!");
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private static void ProcessRowBClick_TabPage(string ButtonType, TabPage tbpPage, ref C1.Win.C1FlexGrid.RowCollection Rows)
        {
            // The action depends on the tab. The All tab is view-only and only shows a message.
            // The Park tab queues a park-receive message for every row with no Trader. On other
            // tabs, ExecType 6 or E owned by this client, or A with no Trader, queues an accept; 0
            // or 5 with no Trader queues a park-receive; any other type shows a message.
            switch (tbpPage.Name)
            {
                case "tabPageAll":
                    MessageBox.Show("ALL畫面只能看資料!", "Message");
                    return;
                case "tabPagePark":
                    int iParkCount = Rows.Count;
                    for (int i = 0; i < iParkCount; i++)
                    {
                        LogClientActionRow(Rows[i]);
                        DataRow dr = FindManualOrder(Rows[i]);
                        string strTrader = dr["Trader"].ToString();
                        if (strTrader == "")
                        {
                            lock (ConnJas1Svr.queUp)
                            {
                                ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_OrdParkRcv(dr["OrderID"].ToString(), ConnData.ClientID, dr["ExecID"].ToString()));
                            }
                            ConnJas1Svr.areSendMsg.Set();
                        }
                    }
                    return;
                default:
                    int iCount = Rows.Count;
                    for (int i = 0; i < iCount; i++)
                    {
                        LogClientActionRow(Rows[i]);
                        DataRow dr = FindManualOrder(Rows[i]);
                        string strTrader = dr["Trader"].ToString();
                        switch (dr["ExecType"].ToString())
                        {
                            case "6":
                            case "E":
                                if (strTrader == ConnData.ClientID)
                                {
                                    EnqueueAcceptOrder(dr);
                                    ConnJas1Svr.areSendMsg.Set();
                                }
                                break;
                            case "A":
                                if (strTrader == "")
                                {
                                    EnqueueAcceptOrder(dr);
                                    ConnJas1Svr.areSendMsg.Set();
                                }
                                break;
                            case "0":
                            case "5":
                                if (strTrader == "")
                                {
                                    lock (ConnJas1Svr.queUp)
                                    {
                                        ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_OrdParkRcv(dr["OrderID"].ToString(), ConnData.ClientID, dr["ExecID"].ToString()));
                                    }
                                    ConnJas1Svr.areSendMsg.Set();
                                }
                                break;
                            default:
                                MessageBox.Show("非Pending狀況，不能Accept!");
                                break;
                        }
                    }
                    break;
            }
        }

        private static void EnqueueAcceptOrder(DataRow dr)
        {
            // Chooses between the two AcceptOrder overloads: SecSenderCompID is passed only when
            // that column is non-empty. The caller sets areSendMsg after this returns.
            lock (ConnJas1Svr.queUp)
            {
                if (dr["SecSenderCompID"].ToString() == "")
                {
                    ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.AcceptOrder(dr["SenderCompID"].ToString(), dr["ClOrdID"].ToString(), dr["AcceptDate"].ToString(), dr["ExecID"].ToString(), dr["OrderID"].ToString()));
                }
                else
                {
                    ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.AcceptOrder(dr["SenderCompID"].ToString(), dr["ClOrdID"].ToString(), dr["AcceptDate"].ToString(), dr["ExecID"].ToString(), dr["OrderID"].ToString(), dr["SecSenderCompID"].ToString()));
                }
            }
        }
        #endregion
      
        #region 接收資料解析處理程序
        /// <summary>
        /// Holds the handlers that turn the message FIXParser currently holds into table rows.
        /// Every method reads its tags through FIXParser.GetTagValue, so each one must run while
        /// its message is still the parser's current one.
        /// </summary>
        public class RecvToDT
        {

            public static void PopError(string Msg, string MsgWhichRec)
            {
                // Prefixes the text with Error. and, when MsgWhichRec is non-empty, appends it in
                // brackets between blank lines; for example, bad with R gives Error. bad, then
                // [R]. The raw message from GetDataSource is logged before the text is shown in
                // the log window.
                Msg = "Error. " + Msg;
                if (MsgWhichRec.Length > 0)
                {
                    Msg = Msg + "\n\n[" + MsgWhichRec + "]\n\n";
                }

                Global.loggerLog.Warn(Msg + "\r\n" + FIXParser.GetDataSource());
                FIXOMS.util.LogUtil.Msg.MsgWinLog(Msg, true);
            }

            public static void PopErrOrder(string Msg, string MsgWhichRec)
            {
                // Builds the same text as PopError, but shows it through Orders.MsgShowWin instead
                // of the log window.
                Msg = "Error. " + Msg;
                if (MsgWhichRec.Length > 0)
                {
                    Msg = Msg + "\n\n[" + MsgWhichRec + "]\n\n";
                }
                Global.loggerLog.Warn(Msg + "\r\n" + FIXParser.GetDataSource());
                FIXOMS.F500.Orders.MsgShowWin(Msg);
            }
            /// <summary>
            /// 訊息8處理程序
            /// </summary>
            public class Order
            {
                #region 主處理 - Appl._8
                /// <summary>
                /// Message 8 - Order
                /// </summary>
                /// <returns></returns>
                public static bool OrderDeal(string OrderID, char OrderStatus, char ExecType, string ExecID)
                {

                    bool
                        rc = false;

                    DataRow dr = null;

                    // Applies one execution report to DtOrderManual, then drives the popups,
                    // sound, reject window and pre-order clone from the resulting row. The result
                    // is true when no step threw. The side given to the UI helpers is the fixed
                    // value Covt_Char returns for the string 3, not tag 54.
                    try
                    {
                        float fPrice = Common.Covt_Single(FIXParser.GetTagValue("31"));
                        int iShares = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                        var iExecSide = Common.Covt_Char("3");
                        var strSource = FIXParser.GetTagValue("5177");

                        // dr comes back by ref, so the calls below see the row that was just
                        // created or updated.
                        OrderDeal_DT_JAS(ref dr, ref Global.DtOrderManual, OrderID, OrderStatus, ExecType, ExecID);
                        FIXOMS.F500.Orders.OpenfrmManual(iExecSide, ExecType);
                        FIXOMS.F500.Orders.ChkManualPending(iExecSide, OrderStatus);
                        FIXOMS.F500.Orders.SoundPlayOrder(iExecSide, OrderStatus, ExecType);
                        F100.RejectMsg.OpenfrmRejectMsg(dr);

                        DAL.ProOrderManualPreClone(dr, OrderID, OrderStatus);
                        rc = true;
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString() + "\r\n" + FIXParser.GetDataSource());
                    }
                    return rc;
                }

                private static void OrderDeal_DT_JAS(ref DataRow dr, ref DataTable dt, string OrderID, char OrdStatus, char ExecType, string ExecID)
                {
                    try
                    {
                        // Tag 49 and OrderID select the row. Single quotes are doubled because
                        // Select parses the filter as an expression; for example, OrderID O'1
                        // becomes O''1.
                        string intSenderCompID = FIXParser.GetTagValue("49");
                        string strWhere = "";

                        strWhere = "SenderCompID='" + intSenderCompID.Replace("'", "''") + "' and OrderID='" + (OrderID ?? "").Replace("'", "''") + "'";
                        DataRow[] dxs = dt.Select(strWhere, "");
                        // With no match, a new row is built from the current message. Otherwise
                        // the first match is updated in place by DAL.UpdateGVRowDataByStatus.
                        if (dxs.Length == 0)
                        {
                            dr = dt.NewRow();
                            OrderColsByPNew(ref dr, ref dt, OrderID, OrdStatus, ExecType, ExecID);
                        }
                        else
                        {
                            dr = dxs[0];

                            DAL.UpdateGVRowDataByStatus(ref dt, ref dr, strWhere, OrderID, OrdStatus, ExecType, ExecID);
                        }
                        // Every report, whether it created or updated the row, then goes to
                        // OrderDeal_ER with the row's TradeDate and AcceptDate, which adds or
                        // retracts execution rows.
                        OrderDeal_ER(dr["TradeDate"].ToString(), dr["AcceptDate"].ToString(), OrderID, OrdStatus, ExecType, ExecID);
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString());
                    }

                }

                /// <summary>
                /// 新 Order 的欄位填入
                /// </summary>
                /// <param name="dr"></param>
                /// <param name="dt"></param>
                /// <param name="OrderID"></param>
                /// <param name="OrdStatus"></param>
                /// <param name="ExecType"></param>
                /// <param name="ExecID"></param>                                
                private static void OrderColsByPNew(ref DataRow dr, ref DataTable dt, string OrderID, char OrdStatus, char ExecType, string ExecID)
                {
                    // Conversion helpers named Common.C* record their errors in strMsg instead of
                    // throwing. Any errors recorded are appended to Message with a [UI] prefix and
                    // logged together with the raw message.
                    string strMsg = "";

                    try
                    {
                        // BeginEdit holds back constraint checks and change events until EndEdit.
                        // The row is still detached at this point.
                        dr.BeginEdit();
                        dr["SmallOrders"] = "View";
                        // TradeDate is the local date at the time the row is created, not a value
                        // taken from the message.
                        dr["TradeDate"] = DateTime.Now.ToString("yyyy-MM-dd");

                        // Account falls back from tag 1 to tag 448 when tag 1 is empty.
                        // AddOrderPRjSum uses the same rule for its key and row.
                        if (FIXParser.GetTagValue("1").ToString() != "")
                        {
                            dr["Account"] = FIXParser.GetTagValue("1");
                        }
                        else
                        {
                            dr["Account"] = FIXParser.GetTagValue("448");
                        }

                        // Rows built here always get HandlInst 3. OrdersPre_dr reads tag 21
                        // instead.
                        dr["HandlInst"] = "3";
                        dr["AvgPx"] = Common.CDouble(FIXParser.GetTagValue("6").Trim(), "AvgPx", ref strMsg);
                        dr["ClOrdID"] = FIXParser.GetTagValue("11");
                        dr["CumQty"] = Common.CInt32(FIXParser.GetTagValue("14").Trim(), "CumQty", ref strMsg);
                        dr["ExecID"] = FIXParser.GetTagValue("17");
                        dr["ExecInst"] = FIXParser.GetTagValue("18");
                        dr["ExecTransType"] = FIXParser.GetTagValue("20");
                        dr["IDSource"] = FIXParser.GetTagValue("22");
                        dr["LastPx"] = Common.CSingle(FIXParser.GetTagValue("31").Trim(), "LastPx", ref strMsg);
                        dr["LastShares"] = Common.CInt32(FIXParser.GetTagValue("32").Trim(), "LastShares", ref strMsg);
                        dr["MsgType"] = FIXParser.GetTagValue("35");
                        dr["OrderID"] = FIXParser.GetTagValue("37");
                        dr["OrderIDSrc"] = FIXParser.GetTagValue("37");
                        dr["OrderQty"] = Common.CInt32(FIXParser.GetTagValue("38").Trim(), "OrderQty", ref strMsg);
                        dr["OrdStatus"] = Common.CChar(FIXParser.GetTagValue("39").Trim(), "OrdStatus", ref strMsg);
                        dr["OrdType"] = Common.CChar(FIXParser.GetTagValue("40").Trim(), "OrdType", ref strMsg);
                        dr["OrigClOrdID"] = FIXParser.GetTagValue("41");
                        dr["Price"] = Common.CSingle(FIXParser.GetTagValue("44").Trim(), "Price", ref strMsg);
                        dr["SecurityID"] = FIXParser.GetTagValue("48");
                        dr["SenderCompID"] = FIXParser.GetTagValue("49");
                        dr["Side"] = Common.CChar(FIXParser.GetTagValue("54").Trim(), "Side", ref strMsg);
                        dr["Symbol"] = FIXParser.GetTagValue("55");
                        dr["SSubID"] = FIXParser.GetTagValue("57");
                        dr["SenderSubID"] = FIXParser.GetTagValue("57");
                        dr["ECode"] = FIXParser.GetTagValue("58");
                        // Message joins tag 58 and its mapped name with no separator, unlike
                        // drTag58, which puts " : " between them.
                        dr["Message"] = FIXParser.GetTagValue("58") + FIXOMS.util.Mapping.MsgCode_Info(FIXParser.GetTagValue("58")).Name;
                        dr["TimeInForce"] = FIXParser.GetTagValue("59");
                        dr["TransactTime"] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60"));
                        dr["ExecBroker"] = FIXParser.GetTagValue("76");
                        dr["PositionEffect"] = FIXParser.GetTagValue("77");
                        dr["OrdRejReason"] = FIXParser.GetTagValue("103");
                        dr["ExpireTime"] = FIXParser.GetTagValue("126");
                        dr["DeliverToCompID"] = FIXParser.GetTagValue("128");
                        dr["DeliverToSubID"] = FIXParser.GetTagValue("129");
                        dr["ExecType"] = Common.CChar(FIXParser.GetTagValue("150").Trim(), "ExecType", ref strMsg);
                        dr["LeavesQty"] = Common.CInt32(FIXParser.GetTagValue("151").Trim(), "LeavesQty", ref strMsg);
                        dr["SecOrderID"] = FIXParser.GetTagValue("198");
                        dr["MaturityMY"] = FIXParser.GetTagValue("200");

                        if (FIXParser.GetTagValue("202").Trim() != "")
                            dr["StrikePrice"] = Convert.ToDouble(FIXParser.GetTagValue("202").Trim());

                        dr["DayOrderQty"] = Common.CInt32(FIXParser.GetTagValue("424").Trim(), "DayOrderQty", ref strMsg);
                        dr["DayCumQty"] = Common.CInt32(FIXParser.GetTagValue("425").Trim(), "DayCumQty", ref strMsg);
                        dr["DayAvgPx"] = Common.CDouble(FIXParser.GetTagValue("426").Trim(), "DayAvgPx", ref strMsg);
                        dr["SubAccount"] = FIXParser.GetTagValue("5047");
                        dr["Source"] = FIXParser.GetTagValue("5177");
                        dr["ExOrderID"] = FIXParser.GetTagValue("5784");
                        dr["LogonCompID"] = FIXParser.GetTagValue("20061");
                        dr["ExecResult"] = FIXParser.GetTagValue("20065");
                        dr["SecSenderCompID"] = FIXParser.GetTagValue("20082");
                        dr["IDNo"] = FIXParser.GetTagValue("21020");
                        dr["AcctName"] = FIXParser.GetTagValue("21021");
                        dr["AcceptDate"] = FIXParser.GetTagValue("21047");
                        dr["AcceptAgain"] = FIXParser.GetTagValue("21048");
                        dr["Instruction"] = FIXParser.GetTagValue("21049");
                        dr["OrigAcceptDate"] = FIXParser.GetTagValue("21050");
                        //session
                        dr["Trader"] = FIXParser.GetTagValue("21053");
                        dr["CompName"] = FIXParser.GetTagValue("21054");
                        dr["AmendedTag"] = FIXParser.GetTagValue("21055");
                        dr["OrigTransactTime"] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("21060"));
                        dr["StockID"] = FIXParser.GetTagValue("21061");
                        dr["CIAN"] = FIXParser.GetTagValue("21062");
                        dr["CustTrader"] = FIXParser.GetTagValue("21065");
                        dr["CompID"] = FIXParser.GetTagValue("21068");

                        dr["OMSOrderID"] = FIXParser.GetTagValue("22001");

                        if (FIXParser.GetTagValue("22008") != "")
                            dr["InitOrderQty"] = FIXOMS.util.Common.Covt_Int32(FIXParser.GetTagValue("22008"));

                        dr["DayDealPercent"] = Common.CDouble(FIXParser.GetTagValue("22009").Trim(), "DayDealPercent", ref strMsg);
                        dr["DayCumDealAmt"] = Common.CDouble(FIXParser.GetTagValue("22010").Trim(), "DayCumDealAmt", ref strMsg);

                        //訊息
                        if (FIXParser.GetTagValue("26334").Trim().Length > 0) //委託來源
                        {
                            dr["TargetCompID"] = FIXParser.GetTagValue("26334").Trim();
                        }


                        dr["DummyAcct"] = FIXParser.GetTagValue("26352");
                        dr["RealAccount"] = FIXParser.GetTagValue("40027");
                        
                        // Int32.Parse throws when tag 50301 is empty or not a number. The catch
                        // then logs the error, and the row never reaches dt.
                        dr["ReSendDataID"] = Int32.Parse(FIXParser.GetTagValue("50301").ToString());

                        // A Trader tag that names another client first marks the row -1. The
                        // status block below derives the final value from that.
                        if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                        {
                            dr["RowStatusID"] = -1;
                        }

                        dr["ExpireDate"] = FIXOMS.F500.Orders.G_ExpireDate(FIXParser.GetTagValue("432"), FIXParser.GetTagValue("126"));
                        dr["OrigOrderQty"] = Common.CInt32(FIXParser.GetTagValue("40003").Trim(), "OrigOrderQty", ref strMsg);

                        dr["IsWarnStock"] = FIXOMS.F500.Orders.IsWarnStock(dr["StockID"].ToString());
                        dr["StockName"] = FIXOMS.F500.Orders.StockName(dr["StockID"].ToString());

                        if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                        {
                            dr["RowStatusID"] = -1;
                        }
                        // The final RowStatusID is chosen here. OrdStatus A forces 0. Otherwise an
                        // empty value becomes 0 and a set value rises by one, so a row marked -1
                        // for another trader ends at 0.
                        if (dr["OrdStatus"].ToString() == "A")
                        {
                            dr["RowStatusID"] = 0;
                        }
                        else
                        {
                            if (dr["RowStatusID"].ToString() == "")
                            {
                                dr["RowStatusID"] = "0";
                            }
                            else
                            {
                                dr["RowStatusID"] = Int32.Parse(dr["RowStatusID"].ToString()) + 1;
                            }
                        }

                        if (strMsg.Trim().Length > 0)
                        {
                            strMsg = "[UI]" + strMsg;
                            dr["Message"] += strMsg;
                            Global.loggerLog.Error(strMsg);
                            Global.loggerLog.Error(FIXParser.GetDataSource());
                        }

                        // Column names for the leg tags come from FIXParser.htTagNameMap. Tag 555,
                        // the leg count, is stored on every row. Only when it is 2 are the fields
                        // of both legs copied, the second leg from the keys ending in _2.
                        dr[FIXParser.htTagNameMap["555"].ToString()] = FIXParser.GetTagValue("555").ToString();

                        if (dr[FIXParser.htTagNameMap["555"].ToString()].ToString() == "2")
                        {
                            dr[FIXParser.htTagNameMap["600"].ToString()] = FIXParser.GetTagValue("600").ToString();
                            dr[FIXParser.htTagNameMap["608"].ToString()] = FIXParser.GetTagValue("608").ToString();
                            dr[FIXParser.htTagNameMap["610"].ToString()] = FIXParser.GetTagValue("610").ToString();
                            dr[FIXParser.htTagNameMap["624"].ToString()] = FIXOMS.util.Common.CChar(FIXParser.GetTagValue("624").Trim());
                            dr[FIXParser.htTagNameMap["637"].ToString()] = FIXParser.GetTagValue("637").ToString();

                            dr[FIXParser.htTagNameMap["600_2"].ToString()] = FIXParser.GetTagValue("600_2").ToString();
                            dr[FIXParser.htTagNameMap["608_2"].ToString()] = FIXParser.GetTagValue("608_2").ToString();
                            dr[FIXParser.htTagNameMap["610_2"].ToString()] = FIXParser.GetTagValue("610_2").ToString();
                            dr[FIXParser.htTagNameMap["624_2"].ToString()] = FIXOMS.util.Common.CChar(FIXParser.GetTagValue("624_2").Trim()); 
                            dr[FIXParser.htTagNameMap["637_2"].ToString()] = FIXParser.GetTagValue("637_2").ToString();
                        }

                        // The row is added to dt only after all columns are set, so a throw above
                        // keeps a half-filled row out of the table.
                        if (dr.RowState == DataRowState.Detached)
                        {
                            dt.Rows.Add(dr);
                        }

                        // EndEdit and AcceptChanges commit the row as Unchanged before
                        // DAL.ProhtCheckPendingStatus_Add sees it.
                        dr.EndEdit();
                        dr.AcceptChanges();
                        //Pendding狀態處理
                        DAL.ProhtCheckPendingStatus_Add(dr);

                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString() + "\r\n" + FIXParser.GetDataSource());
                    }
                }



                /// <summary>
                /// 依標籤 150(ExecType), 39(OrderStatus) 及 17(ExecID)、 記錄 來決定如何處理
                /// 并己處理結果送至DT   
                /// </summary>
                public static void OrderDeal_ER(string TradeDate, string AcceptDate, string OrderID, char OrderStatus, char ExecType, string ExecID)
                {
                    // Keeps DtOrderER and DtOrderER_Sum in step with the executions a report
                    // carries. The first switch adds a new execution for ExecType 1, 2, F, G or D
                    // when tag 20 is 0 or 2. The second switch retracts the execution named by tag
                    // 19 when tag 20 is 1 or 2. A report with tag 20 equal to 2 therefore does
                    // both: for example, 150 at 10.6 replacing an earlier 100 at 10.5 adds 150 to
                    // the 10.6 sum and takes 100 from the 10.5 sum.
                    try
                    {
                        string refExecID = FIXParser.GetTagValue("19").Trim();
                        string execTransType = FIXParser.GetTagValue("20").Trim(); //ExecTransType
                        string execRestatementReason = FIXParser.GetTagValue("21").Trim();
                        // Tag 32 gives this execution's shares and tag 31 its price. The leg
                        // prices come from tag 637 and its second-leg key 637_2.
                        int shares = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                        double price = Common.Covt_Double(FIXParser.GetTagValue("31"));
                        double tag637ExecPx = Common.Covt_Double(FIXParser.GetTagValue("637"));
                        double tag637_2ExecPx = Common.Covt_Double(FIXParser.GetTagValue("637_2"));

                        DataTable dt = Global.DtOrderER;
                        DataTable dtSum = Global.DtOrderER_Sum;
                        DataRow dr = null;
                        switch (ExecType)
                        {
                            case '0':
                            case 'A':
                                break;
                            case '1':
                            case '2':
                                if (execTransType == "0" || execTransType == "2")
                                {
                                    // ExecID is the row key, so a report that was already applied
                                    // adds nothing the second time and its shares are not counted
                                    // twice.
                                    dr = dt.Rows.Find(ExecID);
                                    //已加過不再加
                                    if (dr == null)
                                    {                                    
                                        dr = dt.NewRow();
                                        dr["TradeDate"] = TradeDate;
                                        dr["AcceptDate"] = AcceptDate;
                                        dr["OrderID"] = OrderID;
                                        dr["ExecID"] = ExecID;
                                        dr["RefExecID"] = refExecID;
                                        dr["SecOrderID"] = FIXParser.GetTagValue("198");
                                        dr["Shares"] = shares;
                                        dr["Price"] = price;
                                        dr["ERStatus"] = '0';
                                        dr["Message"] = FIXParser.GetTagValue("58");
                                        dr["TransactTime"] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60"));
                                        if (dr.RowState == DataRowState.Detached)
                                        {
                                            dt.Rows.Add(dr);
                                        }

                                        //有成交才加整併部份
                                        if (price > 0)
                                        {
                                            DataRow drERS = dtSum.Rows.Find(new object[] { OrderID, Common.Covt_Double(price.ToString("#,###.000000")) });
                                            if (drERS == null)
                                            {
                                                // A new summary row starts at 0 shares and then
                                                // receives this execution's shares. For example,
                                                // fills of 100 and 200 at 10.5 end as one row of
                                                // 300.
                                                drERS = dtSum.NewRow();
                                                drERS["OrderID"] = OrderID;
                                                drERS["Shares"] = 0;
                                                drERS["Price"] = Common.Covt_Double(price.ToString("#,###.000000"));
                                                if (drERS.RowState == DataRowState.Detached)
                                                {
                                                    dtSum.Rows.Add(drERS);
                                                }
                                            }
                                            drERS["Shares"] = FIXOMS.util.Common.Covt_Int32(drERS["Shares"].ToString().Trim()) + shares;
                                        }

                                    }
                                }


                                break;
                            // F and G add rows exactly as 1 and 2 do, and also store the two leg
                            // prices.
                            case 'F':
                            case 'G':
                                if (execTransType == "0" || execTransType == "2")
                                {
                                    dr = dt.Rows.Find(ExecID);
                                    //已加過不再加
                                    if (dr == null)
                                    {
                                        dr = dt.NewRow();
                                        dr["TradeDate"] = TradeDate;
                                        dr["AcceptDate"] = AcceptDate;
                                        dr["OrderID"] = OrderID;
                                        dr["ExecID"] = ExecID;
                                        dr["RefExecID"] = refExecID;
                                        dr["SecOrderID"] = FIXParser.GetTagValue("198");
                                        dr["Shares"] = shares;
                                        dr["Price"] = price;
                                        dr["ERStatus"] = '0';
                                        dr["Message"] = FIXParser.GetTagValue("58");
                                        dr["TransactTime"] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60"));
                                        dr["Leg1Price"] = tag637ExecPx;
                                        dr["Leg2Price"] = tag637_2ExecPx;
                                        if (dr.RowState == DataRowState.Detached)
                                        {
                                            dt.Rows.Add(dr);
                                        }

                                        //有成交才加整併部份
                                        if (price > 0)
                                        {
                                            DataRow drERS = dtSum.Rows.Find(new object[] { OrderID, Common.Covt_Double(price.ToString("#,###.000000")) });
                                            if (drERS == null)
                                            {
                                                drERS = dtSum.NewRow();
                                                drERS["OrderID"] = OrderID;
                                                drERS["Shares"] = 0;
                                                drERS["Price"] = Common.Covt_Double(price.ToString("#,###.000000"));
                                                if (drERS.RowState == DataRowState.Detached)
                                                {
                                                    dtSum.Rows.Add(drERS);
                                                }
                                            }
                                            drERS["Shares"] = FIXOMS.util.Common.Covt_Int32(drERS["Shares"].ToString().Trim()) + shares;
                                        }
                                    }
                                }
                                break;
                            // D adds rows exactly as 1 and 2 do. It is also the only type that
                            // OrderDeal_ER_Update adds.
                            case 'D':
                                if (execTransType == "0" || execTransType == "2")
                                {
                                    dr = dt.Rows.Find(ExecID);
                                    //已加過不再加
                                    if (dr == null)
                                    {
                                        dr = dt.NewRow();
                                        dr["TradeDate"] = TradeDate;
                                        dr["AcceptDate"] = AcceptDate;
                                        dr["OrderID"] = OrderID;
                                        dr["ExecID"] = ExecID;
                                        dr["RefExecID"] = refExecID;
                                        dr["SecOrderID"] = FIXParser.GetTagValue("198");
                                        dr["Shares"] = shares;
                                        dr["Price"] = price;
                                        dr["ERStatus"] = '0';
                                        dr["Message"] = FIXParser.GetTagValue("58");
                                        dr["TransactTime"] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60"));
                                        if (dr.RowState == DataRowState.Detached)
                                        {
                                            dt.Rows.Add(dr);
                                        }

                                        //有成交才加整併部份
                                        if (price > 0)
                                        {
                                            DataRow drERS = dtSum.Rows.Find(new object[] { OrderID, Common.Covt_Double(price.ToString("#,###.000000")) });
                                            if (drERS == null)
                                            {
                                                drERS = dtSum.NewRow();
                                                drERS["OrderID"] = OrderID;
                                                drERS["Shares"] = 0;
                                                drERS["Price"] = Common.Covt_Double(price.ToString("#,###.000000"));
                                                if (drERS.RowState == DataRowState.Detached)
                                                {
                                                    dtSum.Rows.Add(drERS);
                                                }
                                            }
                                            drERS["Shares"] = FIXOMS.util.Common.Covt_Int32(drERS["Shares"].ToString().Trim()) + shares;
                                        }
                                    }
                                }
                                break;
                            // H adds nothing in this switch; it is handled only by the retraction
                            // switch below.
                            case 'H':
                                break;
                            // Any ExecType not listed in this switch is logged at Error level. The
                            // manual order row has already been updated by then.
                            default:
                                Global.loggerLog.Error("OrderDeal_ER Error! ExecType:" + ExecType.ToString());
                                break;
                        }

                        switch (ExecType)
                        {
                            case '0':
                            case 'A':
                                break;
                            case '1':
                            case '2':
                            case 'F':
                            case 'G':
                            case 'H':
                                // A retraction marks the referenced row with ERStatus 4 and the
                                // Message from tag 58. It then subtracts that row's own shares at
                                // that row's price, both read back from the table rather than from
                                // this message. A summary row left at zero or below is removed.
                                // For example, with a sum of 300 at 10.5, retracting a 100 fill
                                // leaves 200, and retracting the 200 fill as well removes the row.
                                if (execTransType == "1" || execTransType == "2")
                                {
                                    if (refExecID.Length > 0)
                                    {
                                        dr = dt.Rows.Find(refExecID);
                                        if (dr != null)
                                        {
                                            dr["ERStatus"] = "4";
                                            dr["Message"] = FIXParser.GetTagValue("58");
                                            // The stored price goes through the same six-decimal
                                            // formatting as when it was added, so it matches the
                                            // summary key.
                                            price = Common.Covt_Double(Common.Covt_Double(dr["Price"].ToString().Trim()).ToString("#,###.000000"));
                                            shares = Common.Covt_Int32(dr["Shares"].ToString().Trim());
                                            DataRow drERS = dtSum.Rows.Find(new object[] { OrderID, price });
                                            if (drERS != null)
                                            {
                                                drERS["Shares"] = Common.Covt_Int32(drERS["Shares"].ToString().Trim()) - shares;
                                                if (!(Common.Covt_Int32(drERS["Shares"].ToString()) > 0))
                                                {
                                                    dtSum.Rows.Remove(drERS);
                                                }
                                            }
                                            else
                                            {
                                                System.Diagnostics.Debug.Write("drERS = null");
                                            }
                                        }
                                    }
                                }
                                break;
                            case 'D':
                                if (execTransType == "1" || execTransType == "2")
                                {
                                    if (refExecID.Length > 0)
                                    {
                                        dr = dt.Rows.Find(refExecID);
                                        if (dr != null)
                                        {
                                            dr["ERStatus"] = "4";
                                            dr["Message"] = FIXParser.GetTagValue("58");
                                            price = Common.Covt_Double(Common.Covt_Double(dr["Price"].ToString().Trim()).ToString("#,###.000000"));
                                            shares = Common.Covt_Int32(dr["Shares"].ToString().Trim());
                                            DataRow drERS = dtSum.Rows.Find(new object[] { OrderID, price });
                                            if (drERS != null)
                                            {
                                                drERS["Shares"] = Common.Covt_Int32(drERS["Shares"].ToString().Trim()) - shares;
                                                if (!(Common.Covt_Int32(drERS["Shares"].ToString()) > 0))
                                                {
                                                    dtSum.Rows.Remove(drERS);
                                                }
                                            }
                                            else
                                            {
                                                System.Diagnostics.Debug.Write("drERS = null");
                                            }
                                        }
                                    }
                                }
                                break;
                            // B, C and E change nothing here, and types missing from this switch
                            // pass through silently.
                            case 'B':
                                break;
                            case 'C':
                                break;
                            case 'E':
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString());
                    }
                }

                public static void OrderDeal_ER_Update(string AcceptDate, string OrderID, char OrderStatus, char ExecType, string ExecID)
                {
                    // A narrower form of OrderDeal_ER. It adds an execution only for ExecType D,
                    // leaves TradeDate unset on new rows, and applies the tag 19 retraction for
                    // tag 20 values 1 or 2 whatever the ExecType.
                    try
                    {
                        string execIDTag = FIXParser.GetTagValue("17").Trim();
                        string refExecID = FIXParser.GetTagValue("19").Trim();
                        string execTransType = FIXParser.GetTagValue("20").Trim();
                        string execRestatementReason = FIXParser.GetTagValue("21").Trim();
                        int shares = Common.Covt_Int32(FIXParser.GetTagValue("32"));
                        double price = Common.Covt_Double(FIXParser.GetTagValue("31"));

                        DataTable dt = Global.DtOrderER;
                        DataTable dtSum = Global.DtOrderER_Sum;
                        DataRow dr = null;
                        if (ExecType == 'D')
                        {
                            if (execTransType == "0" || execTransType == "2")
                            {
                                dr = dt.Rows.Find(ExecID);
                                //已加過不再加
                                if (dr == null)
                                {
                                    dr = dt.NewRow();
                                    dr["AcceptDate"] = AcceptDate;
                                    dr["OrderID"] = OrderID;
                                    dr["ExecID"] = ExecID;
                                    dr["RefExecID"] = refExecID;
                                    dr["SecOrderID"] = FIXParser.GetTagValue("198");
                                    dr["Shares"] = shares;
                                    dr["Price"] = price;
                                    dr["ERStatus"] = '0';
                                    dr["Message"] = FIXParser.GetTagValue("58");
                                    dr["TransactTime"] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60"));
                                    if (dr.RowState == DataRowState.Detached)
                                    {
                                        dt.Rows.Add(dr);
                                    }

                                    //有成交才加整併部份
                                    if (price > 0)
                                    {
                                        DataRow drERS = dtSum.Rows.Find(new object[] { OrderID, Common.Covt_Double(price.ToString("#,###.000000")) });

                                        if (drERS == null)
                                        {
                                            drERS = dtSum.NewRow();
                                            drERS["OrderID"] = OrderID;
                                            drERS["Shares"] = 0;
                                            drERS["Price"] = Common.Covt_Double(price.ToString("#,###.000000"));
                                            if (drERS.RowState == DataRowState.Detached)
                                            {
                                                dtSum.Rows.Add(drERS);
                                            }
                                        }
                                        drERS["Shares"] = Common.Covt_Int32(drERS["Shares"].ToString().Trim()) + shares;
                                    }
                                }
                            }
                        }

                        // Unlike in OrderDeal_ER, the retraction here is not limited to particular
                        // ExecType values.
                        if (execTransType == "1" || execTransType == "2")
                        {
                            if (refExecID.Length > 0)
                            {
                                dr = dt.Rows.Find(refExecID);
                                if (dr != null)
                                {
                                    dr["ERStatus"] = "4";
                                    dr["Message"] = FIXParser.GetTagValue("58");
                                    price = Common.Covt_Double(Common.Covt_Double(dr["Price"].ToString().Trim()).ToString("#,###.000000"));
                                    shares = Common.Covt_Int32(dr["Shares"].ToString().Trim());
                                    DataRow drERS = dtSum.Rows.Find(new object[] { OrderID, price });
                                    if (drERS != null)
                                    {
                                        drERS["Shares"] = Common.Covt_Int32(drERS["Shares"].ToString().Trim()) - shares;
                                        if (!(Common.Covt_Int32(drERS["Shares"].ToString()) > 0))
                                        {
                                            dtSum.Rows.Remove(drERS);
                                        }
                                    }
                                    else
                                    {
                                        System.Diagnostics.Debug.Write("drERS = null");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString());
                    }
                }
                #endregion

                #region 錯誤處理 - Appl._8
                /// <summary>
                /// 訊息9處理：還原被拒絕的改單/刪單，記錄拒絕訊息
                /// </summary>
                /// <returns></returns>
                public static bool OrderDealErr(string OrderID, char OrderStatus, char ExecType, string ExecID)
                {

                    bool
                        rc = false;

                    // Handles a rejected replace or cancel for an order in DtOrderManual. Exactly
                    // one row matching tag 49 and OrderID must exist, and its current OrdStatus
                    // picks the action. For E or 6, the row is rolled back to the reject's status,
                    // its ClOrdID is restored from tag 41 and its OrigClOrdID cleared; any other
                    // status is only logged. The method returns false on every path, so callers
                    // learn the outcome only from the table and the logs.
                    string strMsg = "Got Order [9]";
                    string MsgError = "";
                    string Tag58;
                    Logger LoggerW = Global.loggerLog;

                    try
                    {
                        #region Info
                        string strCompID = FIXParser.GetTagValue("49");
                        string tag434 = FIXParser.GetTagValue("434");
                        //msg
                        Tag58 = FIXParser.GetTagValue("58");
                        string ECode = Tag58 + " : " + FIXOMS.util.Mapping.MsgCode_Info(Tag58).Name;
                        MsgError = strMsg + ECode;
                        #endregion

                        // The filter is built the same way as in OrderDeal_DT_JAS, with single
                        // quotes doubled in both values.
                        string strWhere = "SenderCompID='" + strCompID.Replace("'", "''") + "' and OrderID='" + (OrderID ?? "").Replace("'", "''") + "'";

                        DataRow[] dxs = Global.DtOrderManual.Select(strWhere, "");
                        int intMatch = dxs.Length;
                        // Zero matches and several matches are both treated as not found and only
                        // logged. The reject logging and sound below still run.
                        if (intMatch == 1)
                        {
                            DataRow dr = dxs[0];
                            string strMsg_Reject = "";
                            switch (dr[FIXParser.htTagNameMap["39"].ToString()].ToString())
                            {
                                case "E":  //pending replace == replace reject=>retun to new
                                    #region Ereplace 與 Eamend 被拒絕 會回報新委託，所以尚是留再委託頁；而6則列為歷史委託

                                    // ExecType and OrdStatus both take tag 39 of the reject, and
                                    // ClOrdID takes tag 41. For example, a reject carrying tag 41
                                    // A sets ClOrdID to A and leaves OrigClOrdID empty.
                                    dr[FIXParser.htTagNameMap["150"].ToString()] = FIXParser.GetTagValue("39").ToString();
                                    dr[FIXParser.htTagNameMap["39"].ToString()] = FIXParser.GetTagValue("39").ToString();
                                    dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("41").ToString();
                                    dr[FIXParser.htTagNameMap["17"].ToString()] = FIXParser.GetTagValue("17").ToString();
                                    dr[FIXParser.htTagNameMap["41"].ToString()] = "";
                                    dr[FIXParser.htTagNameMap["37"].ToString()] = FIXParser.GetTagValue("37").ToString();
                                    dr[FIXParser.htTagNameMap["58"].ToString()] = FIXParser.GetTagValue("58").ToString();
                                    dr[FIXParser.htTagNameMap["434"].ToString()] = FIXParser.GetTagValue("434").ToString();

                                    dr[FIXParser.htTagNameMap["21053"].ToString()] = FIXParser.GetTagValue("21053").ToString();
                                    dr[FIXParser.htTagNameMap["21055"].ToString()] = FIXParser.GetTagValue("21055").ToString();
                                    if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                                    {
                                        dr["RowStatusID"] = -1;
                                    }

                                    strMsg_Reject = "Client Rejected:" + FIXParser.GetTagValue("58").ToString();
                                    // A row just set to -1 for another trader becomes 0; any other
                                    // value rises by one. Int32.Parse throws on an empty value,
                                    // and the outer catch logs it.
                                    dr["RowStatusID"] = Int32.Parse(dr["RowStatusID"].ToString()) + 1;
                                    DAL.ProcAmendedTag(ref dr);
                                    dr.EndEdit();
                                    dr.AcceptChanges();

                                    #endregion
                                    break;
                                case "6":  //originl pending rplace == amend => return to new

                                    #region 非Ereplace 與 Eamend 回報新委託則換為失敗，變更8
                                    dr[FIXParser.htTagNameMap["150"].ToString()] = FIXParser.GetTagValue("39").ToString();
                                    dr[FIXParser.htTagNameMap["39"].ToString()] = FIXParser.GetTagValue("39").ToString();
                                    dr[FIXParser.htTagNameMap["11"].ToString()] = FIXParser.GetTagValue("41").ToString();
                                    dr[FIXParser.htTagNameMap["17"].ToString()] = FIXParser.GetTagValue("17").ToString();
                                    dr[FIXParser.htTagNameMap["41"].ToString()] = "";
                                    dr[FIXParser.htTagNameMap["37"].ToString()] = FIXParser.GetTagValue("37").ToString();
                                    dr[FIXParser.htTagNameMap["58"].ToString()] = FIXParser.GetTagValue("58").ToString();
                                    dr[FIXParser.htTagNameMap["434"].ToString()] = FIXParser.GetTagValue("434").ToString();

                                    dr[FIXParser.htTagNameMap["21053"].ToString()] = FIXParser.GetTagValue("21053").ToString();
                                    dr[FIXParser.htTagNameMap["21055"].ToString()] = FIXParser.GetTagValue("21055").ToString();
                                    if (FIXParser.GetTagValue("21053") != Global.ConnData.ClientID && FIXParser.GetTagValue("21053") != "")
                                    {
                                        dr["RowStatusID"] = -1;
                                    }

                                    strMsg_Reject = "Client Rejected:" + FIXParser.GetTagValue("58").ToString();
                                    dr["RowStatusID"] = Int32.Parse(dr["RowStatusID"].ToString()) + 1;
                                    DAL.ProcAmendedTag(ref dr);
                                    dr.EndEdit();
                                    dr.AcceptChanges();
                                    //Pendding狀態處理
                                    DAL.ProhtCheckPendingStatus_Remove(dr);
                                    #endregion
                                    break;
                                default:
                                    LoggerW.Error("OrderDealErr_DT_JAS Tag Error:" + dr[FIXParser.htTagNameMap["150"].ToString()]);
                                    break;
                            }

                            // Runs after the switch for every single match, whatever its status
                            // was.
                            DAL.ProhtCheckPendingStatus_Remove(dr);
                        }
                        else
                        {
                            Global.loggerLog.Error("找不到母單資料:" + strWhere);
                        }

                        // The reject line is written when the OrderStatus or ExecType argument is
                        // 8, or when tag 434 is 1 or 2.
                        if( OrderStatus == '8' ||
                            ExecType == '8' ||
                            tag434 == "1" || tag434 == "2" )
                        {
                            Global.loggerRejectOrder.Info(OrdersRj_ExcelLine(ExecType.ToString(), ECode));
                        }
                        // As in OrderDeal, the side argument to the sound helper is the fixed
                        // character 3.
                        FIXOMS.F500.Orders.SoundPlayOrder('3', OrderStatus, ExecType);
                        Global.loggerLog.Info(MsgError);
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString() + "\r\n" + FIXParser.GetDataSource());
                    }

                    return rc;
                }
                /// <summary>
                /// Acts only when tag 58 begins with one of the four listed five-character codes;
                /// shorter text returns at once. It then appends the original OrderID and ClOrdID
                /// to Tag58Desc, and makes sure dt holds a row keyed by Tag20082, Rj- plus Tag11,
                /// and Tag21047, creating it when missing; for example, Tag11 C7 gives ClOrdID
                /// Rj-C7. dr is left pointing at that row.
                /// </summary>
                private static void Order_OriginalLive(ref DataTable dt, ref DataRow dr, ref string Tag58Desc, DataRow drOrig, char Tag21, string Tag58, string Tag20082, string Tag11, string Tag21047)
                {
                    if (Tag58.Length < 5)
                        return;

                    switch (Tag58.Substring(0, 5))
                    {
                        case "31013":
                        case "32012":
                        case "32003":
                        case "32001":
                            break;
                        default:
                            return;
                    }

                    Tag58Desc = Tag58Desc + " ( OrderID=" + drOrig["OrderID"].ToString() + " | ClOrderID = " + drOrig["ClOrdID"].ToString() + " )";
                    string ClOrdID = "Rj-" + Tag11;

                    dr = dt.Rows.Find(new object[] { Tag20082, ClOrdID, Tag21047 });
                    if (dr == null)
                    {
                        dr = dt.NewRow();
                        dr["SenderCompID"] = Tag20082;
                        dr["ClOrdID"] = ClOrdID;
                        dr["AcceptDate"] = Tag21047;
                        if (dr.RowState == DataRowState.Detached)
                        {
                            dt.Rows.Add(dr);
                        }
                    }
                }
                #endregion

                #region 預先委託處理
                /// <summary>
                /// Applies a pre-order report of MsgType 8 to DtOrderPre. The row is found by tags
                /// 49, 11 and 21047, or failing that by tags 49, 41 and 21050, the key of the order
                /// being replaced. Rejects are logged, may be cleared automatically through
                /// IsAutoDone, and are otherwise counted in DtOrderPRjSum. The key columns are then
                /// rewritten from tags 49, 11 and 21047, so a row found through the original key
                /// moves to the new ClOrdID. The result is true only on the automatic-clear path;
                /// every other path, including a normal update, returns false.
                /// </summary>
                public static bool OrderDealPre_JAS()
                {
                    bool rc = false;

                    string MsgType;
                    string strMsg = "Got PreOrder [8]";
                    string MsgError = "";
                    string Tag58;

                    try
                    {
                        #region Info
                        MsgType = FIXParser.GetTagValue("35");
                        string tag20065 = FIXParser.GetTagValue("20065");
                        Tag58 = FIXParser.GetTagValue("58");
                        string ECode = Tag58 + " : " + FIXOMS.util.Mapping.MsgCode_Info(Tag58).Name;

                        string tag49 = FIXParser.GetTagValue("49");
                        string tag11 = FIXParser.GetTagValue("11");
                        string tag21047 = FIXParser.GetTagValue("21047");
                        string tag41 = FIXParser.GetTagValue("41");
                        string tag21050 = FIXParser.GetTagValue("21050");

                        char tag150 = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("150"));
                        char tag39 = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("39"));
                        string tag434 = FIXParser.GetTagValue("434").Trim();
                        string tag17 = FIXParser.GetTagValue("17");
                        string tag37 = FIXParser.GetTagValue("37");

                        MsgError = strMsg + ECode;

                        // Any other message type pops an error window and returns false before the
                        // table is touched.
                        if (MsgType != "8")
                        {
                            RecvToDT.PopErrOrder(MsgError, "");
                            return false;
                        }
                        #endregion

                        #region trap filter
                        // Tag 21047 pairs with ClOrdID as AcceptDate, and tag 21050 pairs with
                        // OrigClOrdID as OrigAcceptDate, matching the columns written below.
                        DataRow dr = Global.DtOrderPre.Rows.Find(new object[] { tag49, tag11, tag21047 });
                        #endregion

                        if (dr != null)
                        {
                            Global.loggerTraceLog.Trace("[OrderPre3_Filter (1 Found)]\t"+FIXParser.GetDataSource());
                        }
                        else
                        {
                            Global.loggerTraceLog.Trace("[OrderPre3_Filter (2 None)]\t" + FIXParser.GetDataSource());
                            dr = Global.DtOrderPre.Rows.Find(new object[] { tag49, tag41, tag21050 });
                            if (dr != null)
                            {
                                Global.loggerTraceLog.Trace("[OrderPre3_Filter (2 Found)]\t" + FIXParser.GetDataSource());
                            }
                            else
                            {
                                Global.loggerTraceLog.Trace("[OrderPre3_Filter (2 None)]\t" + FIXParser.GetDataSource());
                            }
                        }

                        // The status is X or Y when tag 434 is 1 or 2, and tag 39 otherwise. This
                        // is the value that OrdersPre_dr stores on the row.
                        string OrdStatus = RecvToDT.Order.GetV.OrdStatus();


                        if (tag39 == '8' ||
                            tag150 == '8' ||
                            tag434 == "1" || tag434 == "2"
                            )
                        {
                            Global.loggerRejectOrder.Info(OrdersRj_ExcelLine(OrdStatus, ECode));

                            // Rejects that are cleared automatically are logged but not counted in
                            // DtOrderPRjSum. An existing row is deleted; when there is no row,
                            // nothing is added.
                            if (IsAutoDone(ECode))  //單獨希望由系統處理的錯誤代碼
                            {
                                if (dr != null)
                                {
                                    dr.Delete();
                                }
                                return true;
                            }

                            AddOrderPRjSum();
                        }

                        // A new row gets its three key columns before Rows.Add, so its key is set
                        // when it enters the table.
                        if (dr == null)
                        {
                            dr = Global.DtOrderPre.NewRow();
                            dr["SenderCompID"] = FIXParser.GetTagValue("49");
                            dr["ClOrdID"] = FIXParser.GetTagValue("11");
                            dr["AcceptDate"] = FIXParser.GetTagValue("21047");
                            if (dr.RowState == DataRowState.Detached)
                            {
                                Global.DtOrderPre.Rows.Add(dr);
                            }

                        }

                        dr["SenderCompID"] = FIXParser.GetTagValue("49");
                        dr["ClOrdID"] = FIXParser.GetTagValue("11");
                        dr["AcceptDate"] = FIXParser.GetTagValue("21047");
                        dr["OrigClOrdID"] = FIXParser.GetTagValue("41");
                        dr["OrigAcceptDate"] = FIXParser.GetTagValue("21050");

                        // OrdersPre_dr fills the remaining columns and commits the row; the sound
                        // and the reject window then react to it.
                        OrdersPre_dr(ref dr, OrdStatus);
                        FIXOMS.F500.Orders.SoundPlayOrderPre(tag39, tag150);
                        F100.RejectMsg.OpenfrmRejectMsg(dr);
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString() + "\r\n" + FIXParser.GetDataSource());
                    }
                    return rc;
                }

                /// <summary>
                /// Follows the same steps and gives the same results as OrderDealPre_JAS; only the
                /// way the log text is built differs.
                /// </summary>
                public static bool OrderDealPre()
                {
                    bool rc = false;

                    string MsgType;
                    string strMsg = "Got PreOrder [8]";
                    string MsgError = "";
                    string Tag58;

                    try
                    {
                        #region Info
                        MsgType = FIXParser.GetTagValue("35");
                        string tag20065 = FIXParser.GetTagValue("20065");
                        Tag58 = FIXParser.GetTagValue("58");
                        string ECode = Tag58 + " : " + FIXOMS.util.Mapping.MsgCode_Info(Tag58).Name;

                        string tag49 = FIXParser.GetTagValue("49");
                        string tag11 = FIXParser.GetTagValue("11");
                        string tag21047 = FIXParser.GetTagValue("21047");
                        string tag41 = FIXParser.GetTagValue("41");
                        string tag21050 = FIXParser.GetTagValue("21050");

                        char tag150 = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("150"));
                        char tag39 = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("39"));
                        string tag434 = FIXParser.GetTagValue("434").Trim();
                        string tag17 = FIXParser.GetTagValue("17");
                        string tag37 = FIXParser.GetTagValue("37");

                        strMsg += ECode;
                        MsgError = strMsg;

                        if (MsgType != "8")
                        {
                            RecvToDT.PopErrOrder(MsgError, "");
                            return false;
                        }
                        #endregion

                        #region trap filter
                        DataRow dr = Global.DtOrderPre.Rows.Find(new object[] { tag49, tag11, tag21047 });
                        #endregion

                        if (dr != null)
                        {
                            Global.loggerTraceLog.Trace("[OrderPre3_Filter (1 Found)]\t"+FIXParser.GetDataSource());
                        }
                        else
                        {
                            Global.loggerTraceLog.Trace("[OrderPre3_Filter (2 None)]\t" + FIXParser.GetDataSource());
                            dr = Global.DtOrderPre.Rows.Find(new object[] { tag49, tag41, tag21050 });
                            if (dr != null)
                            {
                                Global.loggerTraceLog.Trace("[OrderPre3_Filter (2 Found)]\t" + FIXParser.GetDataSource());
                            }
                            else
                            {
                                Global.loggerTraceLog.Trace("[OrderPre3_Filter (2 None)]\t" + FIXParser.GetDataSource());
                            }
                        }

                        string OrdStatus = RecvToDT.Order.GetV.OrdStatus();


                        if (tag39 == '8' ||
                            tag150 == '8' ||
                            tag434 == "1" || tag434 == "2"
                            )
                        {
                            Global.loggerRejectOrder.Info(OrdersRj_ExcelLine(OrdStatus, ECode));

                            if (IsAutoDone(ECode))  //單獨希望由系統處理的錯誤代碼
                            {
                                if (dr != null)
                                {
                                    dr.Delete();
                                }
                                return true;
                            }

                            AddOrderPRjSum();
                        }

                        if (dr == null)
                        {
                            dr = Global.DtOrderPre.NewRow();
                            dr["SenderCompID"] = FIXParser.GetTagValue("49");
                            dr["ClOrdID"] = FIXParser.GetTagValue("11");
                            dr["AcceptDate"] = FIXParser.GetTagValue("21047");
                            if (dr.RowState == DataRowState.Detached)
                            {
                                Global.DtOrderPre.Rows.Add(dr);
                            }                            

                        }

                        dr["SenderCompID"] = FIXParser.GetTagValue("49");
                        dr["ClOrdID"] = FIXParser.GetTagValue("11");
                        dr["AcceptDate"] = FIXParser.GetTagValue("21047");
                        dr["OrigClOrdID"] = FIXParser.GetTagValue("41");
                        dr["OrigAcceptDate"] = FIXParser.GetTagValue("21050");                        

                        OrdersPre_dr(ref dr, OrdStatus);                        
                        FIXOMS.F500.Orders.SoundPlayOrderPre(tag39, tag150);
                        F100.RejectMsg.OpenfrmRejectMsg(dr);
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString() + "\r\n" + FIXParser.GetDataSource());
                    }
                    return rc;

                }
                /// <summary>
                /// Handles a pre-order reject of MsgType 9 in the same way as OrderDealPre, with
                /// three differences. Only the key of tags 49, 11 and 21047 is tried. The key
                /// columns are written only on a new row. The sound call passes the row's stored
                /// OrdStatus for both of its arguments.
                /// </summary>
                public static bool OrderDealPreErr()

                {
                    bool rc = false;

                    string MsgType;
                    string strMsg = "Got PerOrder [9]";
                    string MsgError = "";
                    string Tag58;

                    try
                    {
                        #region Info
                        MsgType = FIXParser.GetTagValue("35");
                        string tag20065 = FIXParser.GetTagValue("20065");
                        Tag58 = FIXParser.GetTagValue("58");
                        string ECode = Tag58 + " : " + FIXOMS.util.Mapping.MsgCode_Info(Tag58).Name;

                        strMsg += ECode;
                        MsgError = strMsg;

                        string tag49 = FIXParser.GetTagValue("49");
                        string tag11 = FIXParser.GetTagValue("11");
                        string tag21047 = FIXParser.GetTagValue("21047");
                        string tag41 = FIXParser.GetTagValue("41");
                        string tag21050 = FIXParser.GetTagValue("21050");

                        char tag150 = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("150"));
                        char tag39 = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("39"));
                        string tag434 = FIXParser.GetTagValue("434").Trim();
                        string tag21 = FIXParser.GetTagValue("21");
                        string tag17 = FIXParser.GetTagValue("17");
                        string tag37 = FIXParser.GetTagValue("37");

                        if (MsgType != "9")
                        {
                            RecvToDT.PopErrOrder(MsgError, "");
                            return false;
                        }
                        #endregion

                        #region trap filter
                        DataRow dr = Global.DtOrderPre.Rows.Find(new object[] { tag49, tag11, tag21047 });
                        #endregion

                        if (dr != null)
                        {
                            Global.loggerTraceLog.Trace("[OrdPrErr3_Filter (1 Found)]\t" + FIXParser.GetDataSource());
                        }
                        else
                        {
                            Global.loggerTraceLog.Trace("[OrdPrErr3_Filter (2 None)]\t" + FIXParser.GetDataSource());
                        }
                        string OrdStatus = RecvToDT.Order.GetV.OrdStatus();


                        if (tag39 == '8' ||
                            tag150 == '8' ||
                            tag434 == "1" || tag434 == "2"
                            )
                        {
                            Global.loggerRejectOrder.Info(OrdersRj_ExcelLine(OrdStatus, ECode));

                            if (IsAutoDone(ECode))  //單獨希望由系統處理的錯誤代碼
                            {
                                if (dr != null)
                                {
                                    dr.Delete();
                                }
                                return true;
                            }

                            AddOrderPRjSum();
                        }

                        if (dr == null)
                        {
                            dr = Global.DtOrderPre.NewRow();
                            dr["SenderCompID"] = tag49;
                            dr["ClOrdID"] = tag11;
                            dr["AcceptDate"] = tag21047;
                            
                            if (dr.RowState == DataRowState.Detached)
                            {
                                Global.DtOrderPre.Rows.Add(dr);
                            }

                        }

                        dr["OrigClOrdID"] = FIXParser.GetTagValue("41");
                        dr["OrigAcceptDate"] = FIXParser.GetTagValue("21050");
                        OrdersPre_dr(ref dr, OrdStatus);                        
                        FIXOMS.F500.Orders.SoundPlayOrderPre(Common.Covt_Char(dr["OrdStatus"].ToString()), Common.Covt_Char(dr["OrdStatus"].ToString()));
                        F100.RejectMsg.OpenfrmRejectMsg(dr);
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString() + "\r\n" + FIXParser.GetDataSource());
                    }
                    return rc;

                }

                /// <summary>
                /// Counts rejected pre-orders by their identifying values. A repeat with the same
                /// 13 key values raises RecCount on the existing row, so three identical rejects
                /// give one row with RecCount 3. A first occurrence gets the next RecNo and starts
                /// at 0 before it is raised to 1.
                /// </summary>
                private static void AddOrderPRjSum()
                {
                    string OrdStatus = RecvToDT.Order.GetV.OrdStatus();

                    // Find takes the key values in the table's primary-key column order; the value
                    // for Account is tag 1, or tag 448 when tag 1 is empty, as a new row stores it.
                    DataRow drTmp = Global.DtOrderPRjSum.Rows.Find(new object[] { OrdStatus,
                        FIXParser.GetTagValue("21068"),
                        FIXParser.GetTagValue("49"),
                        FIXParser.GetTagValue("57"),
                        FIXParser.GetTagValue("128"),
                        FIXParser.GetTagValue("129"),
                        FIXParser.GetTagValue("1").ToString() != "" ? FIXParser.GetTagValue("1") : FIXParser.GetTagValue("448"),
                        FIXParser.GetTagValue("21061"),
                        FIXParser.GetTagValue("54"),
                        FIXParser.GetTagValue("38"), FIXParser.GetTagValue("40"),
                        FIXParser.GetTagValue("44"),
                        FIXParser.GetTagValue("58")
                    });

                    if (drTmp == null)
                    {
                        drTmp = Global.DtOrderPRjSum.NewRow();
                        drTmp["OrdStatus"] = OrdStatus;
                        drTmp["CompID"] = FIXParser.GetTagValue("21068");

                        drTmp["SenderCompID"] = FIXParser.GetTagValue("49");
                        drTmp["SenderSubID"] = FIXParser.GetTagValue("57");
                        drTmp["DeliverToCompID"] = FIXParser.GetTagValue("128");
                        drTmp["DeliverToSubID"] = FIXParser.GetTagValue("129");

                        if (FIXParser.GetTagValue("1").ToString() != "")
                        {
                            drTmp["Account"] = FIXParser.GetTagValue("1");
                        }
                        else
                        {
                            drTmp["Account"] = FIXParser.GetTagValue("448");
                        }

                        drTmp["StockID"] = FIXParser.GetTagValue("21061");
                        drTmp["Side"] = FIXParser.GetTagValue("54");
                        drTmp["OrderQty"] = FIXParser.GetTagValue("38");
                        drTmp["OrdType"] = FIXParser.GetTagValue("40");
                        drTmp["Price"] = FIXParser.GetTagValue("44");
                        drTmp["Message"] = FIXParser.GetTagValue("58");
                        drTmp["RecNo"] = SeqNo.OrdPRjSum.Next();
                        drTmp["RecCount"] = 0;
                        drTmp["IsWarnStock"] = FIXOMS.F500.Orders.IsWarnStock(drTmp["StockID"].ToString());
                        drTmp["StockName"] = FIXOMS.F500.Orders.StockName(drTmp["StockID"].ToString());

                        if (drTmp.RowState == DataRowState.Detached)
                        {
                            Global.DtOrderPRjSum.Rows.Add(drTmp);
                        }
                    }
                    drTmp["RecCount"] = FIXOMS.util.Common.Covt_Int32(drTmp["RecCount"].ToString()) + 1;
                    string tmpBack = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60"));
                    // When the time string is 17 characters long, only the 8 characters from index
                    // 9 are kept; for a value shaped yyyyMMdd-HH:mm:ss that is the HH:mm:ss part.
                    // Strings of any other length are stored as they are.
                    if (tmpBack.Length == 17)
                    {
                        tmpBack = tmpBack.Substring(9, 8);
                    }
                    drTmp["LastTransTime"] = tmpBack;
                    // LastRecvTime is this machine's clock at processing time, in HH:mm:ss form.
                    drTmp["LastRecvTime"] = System.DateTime.Now.ToString("HH:mm:ss");
                }

                /// <summary>
                /// Fills a pre-order row from the current message between BeginEdit and EndEdit,
                /// then commits it with AcceptChanges; a null row is ignored. A throw while filling
                /// is logged, and the row is still committed with the columns that were set before
                /// the throw.
                /// </summary>
                private static void OrdersPre_dr(ref DataRow dr, string OrdStatus)
                {

                    string strMsg = "";

                    if (dr != null)
                    {
                        dr.BeginEdit();
                        try
                        {
                            drTag58(ref dr);

                            // Every call draws a new SeqNoAll. SeqNoRj is drawn only for rejects
                            // and is 0 otherwise; for example, a reject followed by an acceptance
                            // gives SeqNoAll 1 and 2 with SeqNoRj 1 and 0.
                            dr["SeqNoAll"] = SeqNo.OrdPreAllAutoCount;
                            if (FIXParser.GetTagValue("39") == "8" ||
                                FIXParser.GetTagValue("150") == "8" ||
                                FIXParser.GetTagValue("434") == "1" ||
                                FIXParser.GetTagValue("434") == "2"
                                )
                            {
                                dr["SeqNoRj"] = SeqNo.OrdPreRjAutoCount;
                            }
                            else
                            {
                                dr["SeqNoRj"] = 0;
                            }

                            dr["TransactTime"] = FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60"));

                            FIXOMS.F500.Orders.dr_Cols_Session(ref dr);
                            FIXOMS.F500.Orders.dr_Cols_Acct(ref dr);


                            dr["ExecID"] = FIXParser.GetTagValue("17");
                            dr["OrderID"] = FIXParser.GetTagValue("37");
                            dr["OMSOrderID"] = FIXParser.GetTagValue("22001");
                            dr["SecOrderID"] = FIXParser.GetTagValue("198");
                            dr["ExOrderID"] = FIXParser.GetTagValue("5784");

                            //訊息
                            if (FIXParser.GetTagValue("26334").Trim().Length > 0) //委託來源
                            {
                                dr["TargetCompID"] = FIXParser.GetTagValue("26334").Trim();
                            }

                            // HandlInst here is taken from tag 21, while OrderColsByPNew always
                            // sets it to 3.
                            dr["HandlInst"] = FIXParser.GetTagValue("21");

                            dr["ExecType"] = FIXOMS.util.Common.Covt_Char(FIXParser.GetTagValue("150"));
                            dr["OrdStatus"] = OrdStatus;


                            dr["StockID"] = FIXParser.GetTagValue("21061");
                            dr["Symbol"] = FIXParser.GetTagValue("55");
                            dr["IDSource"] = FIXParser.GetTagValue("22");
                            dr["SecurityID"] = FIXParser.GetTagValue("48");
                            dr["Side"] = FIXOMS.util.Common.CChar(FIXParser.GetTagValue("54").Trim(), "Side", ref strMsg);
                            dr["OrderQty"] = FIXParser.GetTagValue("38").Trim();
                            dr["OrigOrderQty"] = FIXParser.GetTagValue("40003").Trim();
                            dr["OrdType"] = FIXOMS.util.Common.CChar(FIXParser.GetTagValue("40").Trim(), "OrdType", ref strMsg);
                            dr["Price"] = FIXParser.GetTagValue("44").Trim();

                            dr["IsWarnStock"] = FIXOMS.F500.Orders.IsWarnStock(dr["StockID"].ToString());
                            dr["StockName"] = FIXOMS.F500.Orders.StockName(dr["StockID"].ToString());

                            dr["AcceptAgain"] = FIXParser.GetTagValue("21048");
                            dr["AmendedTag"] = FIXParser.GetTagValue("21055");
                            dr["Source"] = FIXParser.GetTagValue("5177");

                            if (strMsg.Trim().Length > 0)
                            {
                                strMsg = "[UI]" + strMsg;
                                dr["Message"] += strMsg;
                                Global.loggerLog.Error(strMsg);
                                Global.loggerLog.Error(FIXParser.GetDataSource());
                            }
                        }
                        catch (Exception ex)
                        {
                            Global.loggerLog.Error(ex.ToString() + "\r\n" + FIXParser.GetDataSource());
                        }

                        dr.EndEdit();
                        dr.AcceptChanges();

                    }
                }
                internal static void drTag58(ref DataRow dr)
                {
                    // ECode starts as tag 58 and is then replaced by the first five characters of
                    // Message, which begins with tag 58; for example, tag 58 12345xyz gives ECode
                    // 12345. MsgKind is 1 when Message contains Gateway, 2 when it contains Pre
                    // trade rejection, and 0 otherwise. Because the test is IndexOf > 0, a match
                    // at the very start of Message does not count.
                    dr["ECode"] = FIXParser.GetTagValue("58");
                    dr["Message"] = FIXParser.GetTagValue("58") + " : " + FIXOMS.util.Mapping.MsgCode_Info(FIXParser.GetTagValue("58")).Name;

                    if (dr["Message"].ToString().Length >= 5)
                        dr["ECode"] = dr["Message"].ToString().Substring(0, 5);

                    if (dr["Message"].ToString().IndexOf("Gateway") > 0)
                        dr["MsgKind"] = "1";
                    else if (dr["Message"].ToString().IndexOf("Pre trade rejection") > 0)
                        dr["MsgKind"] = "2";
                    else dr["MsgKind"] = "0";
                }

                static string OrdersRj_ExcelLine(string OrdStatus, string Tag58Desc)
                {
                    // Builds one line from fixed columns, each wrapped by Common.Exl_fOrig: local
                    // time, transaction time, mapped HandlInst, mapped status, the message text,
                    // then the IDs, account, side, stock, quantity, type, price and order keys.
                    // Any throw while building leaves the result empty, because strData is
                    // assigned only after the whole expression succeeds.
                    string strData = "";
                    try
                    {
                        strData = (
                        Common.Exl_fOrig(DateTime.Now.ToString("HH:mm:ss.fff")) +
                        Common.Exl_fOrig(FIXOMS.F500.Orders.G_TransactTime(FIXParser.GetTagValue("60"))) +
                        Common.Exl_fOrig(FIXOMS.util.Mapping.HandlInst_Info(FIXParser.GetTagValue("21")).Name) +

                        Common.Exl_fOrig(FIXOMS.util.Mapping.OrdStatus_Info(OrdStatus).Name) +
                        Common.Exl_fOrig(Tag58Desc) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("37")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("21068")) +

                        Common.Exl_fOrig(FIXParser.GetTagValue("49")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("57")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("128")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("129")) +

                        Common.Exl_fOrig(FIXParser.GetTagValue("1")) +

                        Common.Exl_fOrig(FIXOMS.util.Mapping.Side_Info(FIXParser.GetTagValue("54").Trim()).Name) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("21061")) +

                        Common.Exl_fOrig(FIXParser.GetTagValue("38").Trim()) +
                        Common.Exl_fOrig(FIXOMS.util.Mapping.OrdType_Info(FIXParser.GetTagValue("40").Trim()).Name) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("44").Trim()) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("26334")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("55")) +

                        Common.Exl_fOrig(FIXOMS.util.Mapping.IDSourse_Info(FIXParser.GetTagValue("22")).Name) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("48")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("11")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("41")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("21047")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("21050")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("17")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("22001")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("198")) +
                        Common.Exl_fOrig(FIXParser.GetTagValue("5784")));
                    }
                    catch (Exception ex)
                    {
                        Global.loggerLog.Error(ex.ToString());
                    }
                    return strData;
                }

                static internal bool IsAutoDone(string strMessage)
                {
                    // Uses the first five characters of the message as the key into
                    // HTOrderPreAutoMark_Setting, and any non-null entry means the system clears
                    // the reject itself. Substring throws when the message is shorter than five
                    // characters. Callers pass tag 58 followed by " : " and a mapped name.
                    if (Global.HTOrderPreAutoMark_Setting[strMessage.Substring(0, 5)] != null)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                #endregion

                /// <summary>
                /// Derives the status shown for pre-orders. Tag 434, when present, takes precedence
                /// over tag 39.
                /// </summary>
                internal class GetV
                {
                    internal static string OrdStatus()
                    {
                        if (FIXParser.GetTagValue("434").Trim().Length != 0)
                            return Tag434(FIXParser.GetTagValue("434").Trim());
                        else
                            return FIXParser.GetTagValue("39");
                    }

                    /// <summary>
                    /// Maps 1 to X and 2 to Y after trimming. Any other value, for example 3, gives
                    /// an empty status.
                    /// </summary>
                    public static string Tag434(string input)
                    {
                        switch (input.Trim())
                        {
                            case "1":
                                return "X";
                            case "2":
                                return "Y";
                            default:
                                return "";
                        }
                    }
                }
            }
        }
        #endregion

        #region 自動委託相關訂制
        public struct SoundM
        {
            public static util.sound.SoundKind S_A_PN;
            public static util.sound.SoundKind S_6_PC;
            public static util.sound.SoundKind S_E_PR;
            public static util.sound.SoundKind S_3_Done;
            public static util.sound.SoundKind S_1_PF;
            public static util.sound.SoundKind S_2_Fill;
            public static util.sound.SoundKind S_8_Rjd;
            public static util.sound.SoundKind S_CRRjd;
        }

        public struct SoundD
        {
            public static util.sound.SoundKind S_1_PF;
            public static util.sound.SoundKind S_2_Fill;
            public static util.sound.SoundKind S_8_Rjd;
            public static util.sound.SoundKind S_CRRjd;
        }

        public struct SoundRj
        {
            public static util.sound.SoundKind DK;
        }
        #endregion

        #region Sound Pos
        public struct SoundPosLong
        {
            public static util.sound.SoundKind S_Modify;
        }
        public struct SoundPosShort
        {
            public static util.sound.SoundKind S_Modify;
        }
        #endregion
        
        #region PreOrder SoundPlay
        public struct SoundPre
        {
            public static util.sound.SoundKind S_8_Rjd;
            public static util.sound.SoundKind S_CRRjd;

        }
        #endregion
        #region 風險指標-結構
        public struct SoundMLCWarn
        {
            public static FIXOMS.util.sound.SoundKind S_NewData;
        }

        public struct SoundAllocation
        {
            public static FIXOMS.util.sound.SoundKind S_NewData;
        }

        #endregion

    }
}
