/*
 * Runs one TCP client session: it connects, logs in, sends order, message and subscription frames,
 * and raises each received frame as an XML string to TClientEvent handlers. DoConnect begins an
 * async connect, and OnConnect sets conflag and calls DoLogin. The login send completes in OnSend,
 * which starts the single receive loop in Receive/OnReceive. A Login reply with RETC "0004" sets
 * LogonFlag; the public send methods and the heartbeat timer require it. When the server closes
 * the socket or a socket error occurs, both flags are cleared and a reconnect timer calls
 * SetTClientConnect until a connect reaches DoLogin. Public methods report results as XML strings
 * from PublicVariable.GetReturnMsg rather than throwing.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Collections;
using System.Timers;

namespace TClient
{
    #region Connection 連線管理類別

    public class Connection
    {
        /// <summary>
        /// Order keys already accepted by SendOrderF, used to reject duplicates. Nothing in this
        /// class removes entries, so a key is refused for the life of this Connection.
        /// </summary>
        protected System.Collections.Hashtable m_HashtableData = new System.Collections.Hashtable();
        
        #region TCP 相關屬性

        /// <summary>
        /// Travels through BeginReceive: a 1024-byte read buffer, accumulated text that may hold
        /// partial frames, and a stateful Decoder, so a multi-byte character split across two reads
        /// still decodes correctly.
        /// </summary>
        public class StateObject
        {
            public Socket workSocket = null;
            public const int BufferSize = 1024;
            public byte[] buffer = new byte[BufferSize];
            public StringBuilder sb = new StringBuilder();
            public Decoder decoder = Encoding.Default.GetDecoder();
        }

        private Socket clientSocket;
        /// <summary>
        /// Receive swaps this field to ensure only one receive loop runs per socket. OnReceive
        /// clears it after an unexpected exception so the next send can start a new loop.
        /// </summary>
        private Socket receiveSocket;   //已啟動接收迴圈的Socket
        #endregion

        /// <summary>
        /// aTimer sends a heartbeat every 30 s while logged on. rTimer drives reconnect attempts,
        /// first after 5 s and then every 10 s.
        /// </summary>
        private System.Timers.Timer aTimer = new System.Timers.Timer();
        private System.Timers.Timer rTimer = new System.Timers.Timer();

        /// <summary>
        /// conflag becomes true only after EndConnect succeeds, and LogonFlag only after a Login
        /// reply with RETC "0004". Every public send method checks both.
        /// </summary>
        private bool conflag;         //聯線狀態
        private bool LogonFlag;       //登入狀態

        /// <summary>
        /// Kept so OnRConnEvent can reconnect and log in again with the same account, host and
        /// port.
        /// </summary>
        private Account act = new Account();
        private string Host;            //主機IP
        private int Port;               //主機Port

        /// <summary>
        /// Sent as VER in the login XML; built from the assembly's InternalName without ".dll",
        /// plus "_" and the file version.
        /// </summary>
        private string Ver = "";
        public delegate void TClientEventHandler(string strxml);

        private TClientEventHandler _TClientEvent;
        
        /// <summary>
        /// Also published through Config.CTQueue as a synchronized wrapper; this class itself never
        /// enqueues to it.
        /// </summary>
        protected internal Queue TQueue;

        #region Connection 事件

        /// <summary>
        /// The synchronized accessors serialize subscribing and unsubscribing. Handlers may run on
        /// socket callback threads, including inside OnReceive's lock.
        /// </summary>
        public event TClientEventHandler TClientEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _TClientEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _TClientEvent -= value; }
        }
        #endregion

        #region Log 記錄檔

        /// <summary>
        /// Static, so all Connection instances share whichever writer was opened last; each
        /// Connection created with a log path replaces it.
        /// </summary>
        public static StreamWriter swOrderLog;

        private bool LogFlag;
        #endregion

        #region Connection 建構子

        /// <summary>
        /// A blank LogPath turns file logging off. Otherwise the directory is created if missing,
        /// and a Big5 log named with the creation time to the millisecond is opened for append. The
        /// constructor ends by loading the message table, so Config.XMLFileName must name a
        /// readable file or construction throws.
        /// </summary>
        public Connection(string LogPath)
        {
            TQueue = new Queue();
            Config.CTQueue = Queue.Synchronized(this.TQueue);

            if (LogPath.Trim().Length != 0)
            {
                this.LogFlag = true;
                if (!Directory.Exists(LogPath))
                {
                    Directory.CreateDirectory(LogPath);
                }

                swOrderLog = new StreamWriter(LogPath + @"\TClient-_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".log", true, Encoding.GetEncoding("Big5"));
                WriteFileLog("******** TClient Log File Opened. ********");
            }
            else
            {
                this.LogFlag = false;
            }
            
            Ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).InternalName.Replace(".dll", "") + "_" + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion.ToString();

            // Both timers start disabled. DoLogin enables aTimer, and OnReceive enables rTimer
            // after a disconnect.
            aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            aTimer.Interval = 30000;
            aTimer.Enabled = false;

            rTimer.Elapsed += new ElapsedEventHandler(OnRConnEvent);
            rTimer.Interval = 5000;
            rTimer.Enabled = false;

            this.loadmsgxml();
        }

        /// <summary>
        /// Each line gets a millisecond timestamp and is flushed immediately. CRLF pairs are
        /// stripped so an entry stays on one line. IOExceptions are swallowed, while other
        /// exceptions still propagate.
        /// </summary>
        private void WriteFileLog(string text)
        {
            try
            {

                if (Connection.swOrderLog != null && LogFlag)
                {
                    Connection.swOrderLog.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + " " + text.Replace("\r\n", ""));
                    Connection.swOrderLog.Flush();
                }

            }
            catch (IOException ioException)
            {
                ioException.Message.ToString();
            }
        }

        /// <summary>
        /// Puts the first table of the message-list file into Config.msgdt, keyed on its ID column
        /// so GetReturnMsg can look up texts with Rows.Find. The XML is loaded, written back to a
        /// string and reparsed through an XmlReader into a DataSet. Null resolvers keep external
        /// references from being resolved.
        /// </summary>
        private void loadmsgxml()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(xmldoc2str(Config.XMLFileName));
            XmlReader reader = XmlReader.Create(new StringReader(xmldoc.OuterXml));
            DataSet ds = new DataSet();          
            ds.ReadXml(reader);
            Config.msgdt = ds.Tables[0];
            // Setting a primary key throws if the file has duplicate IDs, because key values must
            // be unique.
            Config.msgdt.PrimaryKey = new DataColumn[] { Config.msgdt.Columns["ID"] };
        }

        /// <summary>
        /// Returns the file's XML as one string; load errors are rethrown to loadmsgxml and so to
        /// the constructor.
        /// </summary>
        private string xmldoc2str(string filePath) 
        { 
            XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            try 
            { 
                doc.Load(filePath); 
            } 
            catch (Exception e) 
            { 
                throw e; 
            } 
            
            StringWriter stringWriter = new StringWriter(); 
            XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter); 
            doc.WriteTo(xmlTextWriter); 
            return stringWriter.ToString();
        }
        #endregion

        /// <summary>
        /// 心跳偵測端
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            
            // The timer is disabled during the tick and re-enabled at the end, so a new tick
            // cannot start while this one runs.
            aTimer.Enabled = false;

            // If the client is not connected and logged on, no heartbeat is sent and the tick only
            // keeps the timer running.
            if ((clientSocket != null) && (conflag) && (LogonFlag))
            {
                this.HeartBeat();
            }
            aTimer.Enabled = true;

        }
        private void OnRConnEvent(object source, ElapsedEventArgs e)
        {

            // Same pause-and-resume pattern as the heartbeat, so reconnect attempts do not
            // overlap.
            rTimer.Enabled = false;

            // Reconnects only while disconnected, reusing the saved account, host and port.
            // DoLogin stops this timer once a connect succeeds.
            if (!conflag)
            {
                WriteFileLog(string.Format("斷線重連 [{0}][{1}]" , Host, Port));
                this.SetTClientConnect(this.act, this.Host, this.Port);
            }
            // Only the first attempt waits the 5 s set in the constructor; every later attempt
            // waits 10 s.
            rTimer.Interval = 10000;
            rTimer.Enabled = true;

        }

        /// <summary>
        /// 是否寫Log檔
        /// </summary>
        /// <param name="LogFlag"></param>
        public void SetLogFlag(bool LogFlag)
        {
            // Logged before the flag changes, so switching logging off still records this line,
            // and switching it on does not.
            this.WriteFileLog(string.Format("SetLogFlag [{0}]", LogFlag));
            this.LogFlag = LogFlag;
        }

        #region SetTClientConnect 連線

        /// <summary>
        /// Saves the account and endpoint, then begins an async connect. A "0000" return only means
        /// the attempt started; success or failure arrives later through TClientEvent from
        /// DoConnect or OnConnect. If already connected, it returns "0003" and changes nothing.
        /// </summary>
        public string SetTClientConnect(Account act, string Host, int Port)
        {
            try
            {
                if (conflag)
                {
                    return PublicVariable.GetReturnMsg("0003", Command.Connect, "");
                }
                else
                {
                    this.act = act;
                    this.Host = Host;
                    this.Port = Port;
                    this.DoConnect(this.Host, this.Port);
                    return PublicVariable.GetReturnMsg("0000", Command.Connect, string.Format("連線訊息已傳送"));
                }
            }
            catch (Exception ex)
            {
                return PublicVariable.GetReturnMsg("0001", Command.Connect, string.Format("UnSubscribe_Str Exception [{0}]", ex.Message.ToString()));
            }
        }
        #endregion SetTClientConnect 連線

        #region SetTClientLogout 登出

        /// <summary>
        /// Returns "0006" when not connected. Otherwise it stops the heartbeat and sends a Logout
        /// frame. The finally block clears both flags even if sending throws, so later calls see
        /// the session as ended.
        /// </summary>
        public string SetTClientLogout()
        {
            Data msgToSend = new Data();
            try
            {
                if (!conflag)
                {
                    return PublicVariable.GetReturnMsg("0006", Command.Logout, "");
                }

                aTimer.Enabled = false;
               
                msgToSend.strMessage = "Logout";
                msgToSend.cmdCommand = Command.Logout;
                msgToSend.cmdZip = CommandZip.ZipN;
                byte[] byteData = msgToSend.ToByte();
                Send(clientSocket, byteData);
                // With the reference cleared, OnSend skips EndSend and receiving, and a pending
                // OnReceive does nothing because it checks clientSocket first.
                clientSocket = null;
                
                return PublicVariable.GetReturnMsg("0000", Command.Logout, "登出完成");
            }
            catch (Exception ex)
            {
                return PublicVariable.GetReturnMsg("0001", Command.Logout, string.Format("SetTClientLogout Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                msgToSend = null;
                conflag = false;
                LogonFlag = false;
            }
        }
        #endregion SetTClientLogout 登出

        #region UploadCommand 上傳作業指令

        /// <summary>
        /// Checks run in order: not connected gives "0008", not logged on gives "0006", blank text
        /// gives "0001". Only then is the trimmed text sent as an UploadCommand frame. "0000" means
        /// the async send was started.
        /// </summary>
        public string UploadCommand(string UploadMessage)
        {
            Data a_Msg = new Data();
            if (!conflag)
            {
                return PublicVariable.GetReturnMsg("0008", Command.UploadCommand, "");
            }

            if (!LogonFlag)
            {
                return PublicVariable.GetReturnMsg("0006", Command.UploadCommand, "");
            }

            if (UploadMessage.Trim().Length == 0)
            {
                return PublicVariable.GetReturnMsg("0001", Command.UploadCommand, "上傳作業訊息未輸入");
            }
            try
            {
                a_Msg.strMessage = UploadMessage.Trim();
                a_Msg.cmdCommand = Command.UploadCommand;
                a_Msg.cmdZip = CommandZip.ZipN;
                byte[] byteData = a_Msg.ToByte();
                Send(clientSocket, byteData);
                return PublicVariable.GetReturnMsg("0000", Command.UploadCommand, string.Format("Upload訊息已傳送"));
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("UploadCommand Exception [{0}]", ex.Message.ToString()));
                return PublicVariable.GetReturnMsg("0001", Command.Order, string.Format("UploadCommand Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                a_Msg = null;
            }
        }
        #endregion UploadCommand 上傳作業指令

        #region OrderF 委託(批次)

        /// <summary>
        /// After the connection checks, a key seen before returns "0001". The key is recorded
        /// before the XML is checked, so a key rejected for blank XML, or one whose send throws,
        /// cannot be used again.
        /// </summary>
        public string SendOrderF(string OrderKey, string OrderXml)
        {
            Data a_Msg = new Data();
            if (!conflag)
            {
                return PublicVariable.GetReturnMsg("0008", Command.Order, "");
            }

            if (!LogonFlag)
            {
                return PublicVariable.GetReturnMsg("0006", Command.Order, "");
            }

            if (m_HashtableData.Contains(OrderKey))
            {
                return PublicVariable.GetReturnMsg("0001", Command.Order, string.Format("Order KET重複[{0}]", OrderKey));
            }

            m_HashtableData.Add(OrderKey, OrderKey); 

            if (OrderXml.Trim().Length == 0)
            {
                return PublicVariable.GetReturnMsg("0001", Command.Order, string.Format("無委託資料，Order KET[{0}]" , OrderKey));
            }

            try
            {
                // Frame text is RptFlag|OrderKey|OrderXml; for example, flag "0", key "A001" and
                // XML "<x/>" give "0|A001|<x/>". The server's reply is classified in OnReceive's
                // Order case.
                a_Msg.strMessage = act.RptFlag.Trim() + "|" + OrderKey + "|" + OrderXml;
                a_Msg.cmdCommand = Command.Order;
                a_Msg.cmdZip = CommandZip.ZipN;
                byte[] byteData = a_Msg.ToByte();
                Send(clientSocket, byteData);
                return PublicVariable.GetReturnMsg("0000", Command.Order, string.Format("委託訊息已傳送，Order KET[{0}]" , OrderKey));
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("SendOrderF Exception [{0}]", ex.Message.ToString()));
                return PublicVariable.GetReturnMsg("0001", Command.Order, string.Format("SendOrderF Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                a_Msg = null;
            }
        }
        #endregion OrderF 委託(批次)

        #region Message 自訂傳送訊息

        public string SendMessage(string key, string Message)
        {
            Data a_Msg = new Data();
            if (!conflag)
            {
                return PublicVariable.GetReturnMsg("0008", Command.Message, "");
            }

            if (!LogonFlag)
            {
                return PublicVariable.GetReturnMsg("0006", Command.Message, "");
            }

            if (key.Trim().Length == 0)
            {
                return PublicVariable.GetReturnMsg("0001", Command.Message, string.Format("自訂訊息對象未輸入"));
            }

            if (Message.Trim().Length == 0)
            {
                return PublicVariable.GetReturnMsg("0001", Command.Message, string.Format("自訂訊息未輸入"));
            }
            try
            {
                // The frame text is the trimmed key, "|", and a "0000" reply XML with MFLAG 3
                // wrapping the trimmed message, for example "U1|<?xml
                // ...><Root><MFLAG>3</MFLAG>...". The status returned below echoes this whole
                // text.
                a_Msg.strMessage = key.Trim() + "|" + PublicVariable.GetReturnMsg("0000", Command.Message, Message.Trim());
                a_Msg.cmdCommand = Command.Message;
                a_Msg.cmdZip = CommandZip.ZipN;
                byte[] byteData = a_Msg.ToByte();
                Send(clientSocket, byteData);
                return PublicVariable.GetReturnMsg("0000", Command.Message, string.Format("自訂訊息已傳送[{0}]" , a_Msg.strMessage));
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("SendMessage Exception [{0}]", ex.Message.ToString()));
                return PublicVariable.GetReturnMsg("0001", Command.Message, string.Format("SendMessage Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                a_Msg = null;
            }
        }
        #endregion Message 自訂傳送訊息
        /// <summary>
        /// Sends the trimmed Job inside a "0000" reply XML whose MFLAG is 11, as an SCommand frame.
        /// The status strings returned here use Command.Message (MFLAG 3).
        /// </summary>
        public string ServerSubscribe(string Job)
        {
            Data a_Msg = new Data();
            if (!conflag)
            {
                return PublicVariable.GetReturnMsg("0008", Command.Message, "");
            }

            if (!LogonFlag)
            {
                return PublicVariable.GetReturnMsg("0006", Command.Message, "");
            }

            if (Job.Trim().Length == 0)
            {
                return PublicVariable.GetReturnMsg("0001", Command.Message, string.Format("主機訊息作業未輸入"));
            }
            try
            {
                a_Msg.strMessage = PublicVariable.GetReturnMsg("0000", Command.SCommand, Job.Trim());
                a_Msg.cmdCommand = Command.SCommand;
                a_Msg.cmdZip = CommandZip.ZipN;
                byte[] byteData = a_Msg.ToByte();
                Send(clientSocket, byteData);
                return PublicVariable.GetReturnMsg("0000", Command.Message, string.Format("自訂訊息已傳送[{0}]", a_Msg.strMessage));
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("SendMessage Exception [{0}]", ex.Message.ToString()));
                return PublicVariable.GetReturnMsg("0001", Command.Message, string.Format("SendMessage Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                a_Msg = null;
            }
        }

        #region Subscribe 訂閱

        /// <summary>
        /// Sends the trimmed text as a SubRpt frame. Blank input returns "0013" without sending.
        /// The server's answer is passed on unchanged by OnReceive.
        /// </summary>
        public string SubscribeRpt(string Subscribe_Str)
        {
            Data a_Msg = new Data();
            if (!conflag)
            {
                return PublicVariable.GetReturnMsg("0008", Command.SubRpt, "");
            }

            if (!LogonFlag)
            {
                return PublicVariable.GetReturnMsg("0006", Command.SubRpt, "");
            }

            if (Subscribe_Str.Trim().Length == 0)
            {
                return PublicVariable.GetReturnMsg("0013", Command.SubRpt, "");
            }

            try
            {
                a_Msg.strMessage = Subscribe_Str.Trim();
                a_Msg.cmdCommand = Command.SubRpt;
                a_Msg.cmdZip = CommandZip.ZipN;
                byte[] byteData = a_Msg.ToByte();
                Send(clientSocket, byteData);
                return PublicVariable.GetReturnMsg("0000", Command.SubRpt, string.Format("回報訂閱訊息已傳送[{0}]" , Subscribe_Str));
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("SubscribeRpt Exception [{0}]", ex.Message.ToString()));
                return PublicVariable.GetReturnMsg("0001", Command.SubRpt, string.Format("SubscribeRpt Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                a_Msg = null;
            }
        }
        #endregion Subscribe 訂閱

        #region UnSubscribe 解訂閱

        /// <summary>
        /// Same as SubscribeRpt but with an UnSubRpt frame; blank input returns "0014".
        /// </summary>
        public string UnSubscribeRpt(string UnSubscribe_Str)
        {
            Data a_Msg = new Data();
            if (!conflag)
            {
                return PublicVariable.GetReturnMsg("0008", Command.UnSubRpt, "");
            }

            if (!LogonFlag)
            {
                return PublicVariable.GetReturnMsg("0006", Command.UnSubRpt, "");
            }

            if (UnSubscribe_Str.Trim().Length == 0)
            {
                return PublicVariable.GetReturnMsg("0014", Command.UnSubRpt, "");
            }

            try
            {
                a_Msg.strMessage = UnSubscribe_Str.Trim();
                a_Msg.cmdCommand = Command.UnSubRpt;
                a_Msg.cmdZip = CommandZip.ZipN;
                byte[] byteData = a_Msg.ToByte();
                Send(clientSocket, byteData);
                return PublicVariable.GetReturnMsg("0000", Command.UnSubRpt, string.Format("回報解訂閱訊息已傳送[{0}]" , UnSubscribe_Str));
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("UnSubscribe_Str Exception [{0}]", ex.Message.ToString()));
                return PublicVariable.GetReturnMsg("0001", Command.UnSubRpt, string.Format("UnSubscribe_Str Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                a_Msg = null;
            }
        }
        #endregion UnSubscribe 解訂閱

        #region OnTClientEvent 平台事件觸發

        public virtual void OnTClientEvent(string strxml)
        {
            // Copying to a local first means a handler removed on another thread between the null
            // check and the call cannot cause a NullReferenceException.
            TClientEventHandler tClientEvent = _TClientEvent;
            if (tClientEvent != null)
            {
                tClientEvent(strxml);
            }
        }
        #endregion OnTClientEvent 平台事件觸發

        #region DoConnect 連線程序(Private)

        /// <summary>
        /// If the current socket is already connected, it raises "0003". Otherwise it creates a new
        /// IPv4 TCP socket and begins connecting, with OnConnect receiving the outcome. Host must
        /// be an IP literal, since IPAddress.Parse rejects names; that error is raised as a "0001"
        /// event rather than thrown.
        /// </summary>
        private void DoConnect(string Host, int Port)
        {
            Data a_Msg = new Data();

            try
            {
                if ((clientSocket != null) && (clientSocket.Connected))
                {
                    this.OnTClientEvent(PublicVariable.GetReturnMsg("0003", Command.Connect, ""));
                }
                else
                {
                    Thread.Sleep(100);
                    clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // Turns off Nagle batching so small frames such as heartbeats go out without
                    // delay.
                    clientSocket.NoDelay = true;
                    clientSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, true);
                    clientSocket.ReceiveBufferSize = 8192;
                    IPAddress ipAddress = IPAddress.Parse(Host);
                    IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);
                    clientSocket.BeginConnect(remoteEP, new AsyncCallback(OnConnect), clientSocket);
                }
            }
            catch (Exception ex)
            {
                this.OnTClientEvent(PublicVariable.GetReturnMsg("0001", Command.Connect, ex.Message.ToString()));
            }
        }
        #endregion DoConnect 連線程序

        #region HeartBeat 心跳測試

        private void HeartBeat()
        {
            Data a_Msg = new Data();
            try
            {
                // The text is the local time to the millisecond followed by "[HeartBeat]". Send
                // failures are only logged; a dead connection is detected in OnReceive.
                a_Msg.strMessage = string.Format("{0}[HeartBeat]", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff "));
                a_Msg.cmdCommand = Command.HeartBeat;
                a_Msg.cmdZip = CommandZip.ZipN;
                byte[] byteData = a_Msg.ToByte();
                Send(clientSocket, byteData);
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("HeartBeat Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                a_Msg = null;
            }
        }
        #endregion HeartBeat 心跳測試

        #region DoLogin 帳號登入

        private void DoLogin()
        {
            Data a_Msg = new Data();
            try
            {
                // ID and password are trimmed and XML-escaped before being placed into LoginStr,
                // so characters like "<" or "&" do not break the XML.
                a_Msg.strMessage = string.Format(PublicVariable.LoginStr, System.Security.SecurityElement.Escape(this.act.ID.Trim()) , System.Security.SecurityElement.Escape(this.act.Password.Trim()) , Ver.Trim());
                a_Msg.cmdCommand = Command.Login;
                a_Msg.cmdZip = CommandZip.ZipN;
                byte[] byteData = a_Msg.ToByte();
                Send(clientSocket, byteData);
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("DoLogin Exception [{0}]", ex.Message.ToString()));
            }
            finally
            {
                a_Msg = null;

                // Runs whether or not the send worked: the heartbeat starts and reconnect attempts
                // pause until OnReceive sees the connection close or a socket error.
                aTimer.Enabled = true;
                rTimer.Enabled = false;

            }
        }
        #endregion DoLogin 帳號登入

        #region Send 傳送資料(Private)

        private void Send(Socket client, byte[] byteData)
        {
            // Every send completes in OnSend, and OnSend is what starts receiving, so the login
            // send after connecting begins the receive loop. A null socket throws here; each
            // caller catches it and logs it or returns "0001".
            client.BeginSend(byteData, 0, byteData.Length, SocketFlags.None, new AsyncCallback(OnSend), client);
        }
        #endregion Send 傳送資料

        #region OnConnect 連線回呼(Private)

        /// <summary>
        /// 連線回呼
        /// </summary>
        /// <param name="ar"></param>
        private void OnConnect(IAsyncResult ar)
        {
            Data a_Msg = new Data();

            try
            {
                // EndConnect throws if the connect failed; conflag then stays false and the
                // failure is raised as "0001". On success "0002" is raised, conflag is set, and
                // after a 100 ms pause the login is sent.
                clientSocket.EndConnect(ar);
                this.OnTClientEvent(PublicVariable.GetReturnMsg("0002", Command.Connect, ""));
                conflag = true;
                Thread.Sleep(100);
                DoLogin();
            }
            catch (Exception ex)
            {
                this.OnTClientEvent(PublicVariable.GetReturnMsg("0001", Command.Connect, ex.Message.ToString()));
            }
        }
        #endregion OnConnect

        #region OnSend 發送後Callback _ 要求再次接收(Private)
        /// <summary>
        /// 發送後Callback。
        /// 發送動作完成Callback。
        /// 送出後，使用者端會一直等待伺服器回應，因此需要"再次接收"。 
        /// </summary>
        /// <param name="ar"></param>
        private void OnSend(IAsyncResult ar) //傳送callback
        {
            try
            {
                // Skips the work once the socket has been dropped (clientSocket is set to null by
                // Logout or a rejected login) or is no longer connected.
                if ((clientSocket != null) && (clientSocket.Connected))
                {
                    Socket w_clientSocket = (Socket)ar.AsyncState;
                    w_clientSocket.EndSend(ar);
                    // Runs after every send, but Receive starts a new loop only when this socket
                    // is not already receiving.
                    Receive(w_clientSocket);
                }
            }
            catch (Exception ex)
            {
                this.WriteFileLog(string.Format("OnSend Exception [{0}]", ex.Message.ToString()));
            }
        }
        #endregion OnSend 發送後Callback _ 要求再次接收

        #region Receive 接收資料(Private)

        private void Receive(Socket client)
        {

            try
            {
                if ((clientSocket != null) && (clientSocket.Connected))
                {
                    // Exchange stores client and returns the previous value. If that value was
                    // this same socket, a loop is already running and nothing more is posted.
                    // After a reconnect the new socket differs, so a fresh loop starts.
                    if (Interlocked.Exchange(ref receiveSocket, client) == client)
                    {
                        return;
                    }
                    StateObject state = new StateObject();
                    state.workSocket = client;

                    clientSocket.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(OnReceive), state);

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }
        #endregion Receive 接收資料

        #region OnReceive 接收資料(Private)

        private void OnReceive(IAsyncResult ar)
        {
            // The lock serializes callbacks, so frames are parsed and events raised one at a time
            // for this Connection.
            lock (this)
            {
                int endIndex = 0;
                Data msgReceived = new Data();// 將接收資料轉成byte[]陣列
                try
                {
                    if ((clientSocket != null) && (conflag))
                    {
                        StateObject w_State = (StateObject)ar.AsyncState;
                        Socket client = w_State.workSocket;
                        // Decoding happens before the zero-byte check; a zero-length read appends
                        // nothing.
                        int bytesRead = clientSocket.EndReceive(ar);
                        char[] chars = new char[w_State.decoder.GetCharCount(w_State.buffer, 0, bytesRead)];
                        w_State.decoder.GetChars(w_State.buffer, 0, bytesRead, chars, 0);
                        w_State.sb.Append(chars);
                        // Zero bytes read means the server closed the connection (handled in the
                        // else branch).
                        if (bytesRead > 0)
                        {
                            // Handles every complete frame now in the buffer and leaves any
                            // partial frame for the next read. For example, with text
                            // "AAAAAAAAhello#3#3#3ENDBBB", endIndex is 13, so the frame is 22
                            // characters and "BBB" remains. Text starting with the end mark (index
                            // 0) does not match.
                            while ((endIndex = w_State.sb.ToString().IndexOf("#3#3#3END")) > 0)
                            {
                                msgReceived = new Data(w_State.sb.ToString(0, endIndex + "#3#3#3END".Length));
                                this.WriteFileLog(string.Format("OnReceive msgReceived.strMessage.Trim()[{0}]" , msgReceived.strMessage.Trim()));
                                string w_RETC = "";
                                XmlDocument doc = new XmlDocument();
                                doc.XmlResolver = null;
                                switch (msgReceived.cmdCommand)
                                {
                                    // RETC "0004" marks the session as logged on. Any other code
                                    // clears conflag and the socket reference, but the reply is
                                    // still passed to TClientEvent. A reply without Root/RETC
                                    // throws here and is handled by the general catch.
                                    case Command.Login:
                                        doc.LoadXml(msgReceived.strMessage.Trim());
                                        XmlNode nodedata = doc.SelectSingleNode("Root/DATA");
                                        XmlNode nodemsg = doc.SelectSingleNode("Root/RETC");

                                        w_RETC = nodemsg.InnerText;

                                        if (w_RETC == "0004")
                                        {
                                            this.LogonFlag = true;
                                        }
                                        else
                                        {
                                            conflag = false;
                                            clientSocket = null;                                          
                                        }

                                        OnTClientEvent(msgReceived.strMessage.Trim());
                                        break;
                                    case Command.ORpt:
                                    case Command.DRpt:
                                        OnTClientEvent(msgReceived.strMessage.Trim());
                                        break;
                                    case Command.HeartBeat:// 心跳
                                        OnTClientEvent(msgReceived.strMessage.Trim());
                                        break;
                                    case Command.SubRpt:
                                    case Command.UnSubRpt:
                                        OnTClientEvent(msgReceived.strMessage.Trim());
                                        break;
                                    case Command.Order:
                                        // A server reply containing "|00000000|" after its first
                                        // character is raised as "0015"; any other is raised as
                                        // "0016". In both cases the server text is carried as
                                        // DATA.
                                        if (msgReceived.strMessage.Trim().IndexOf("|00000000|") > 0)
                                        {
                                            OnTClientEvent(PublicVariable.GetReturnMsg("0015", Command.Order, msgReceived.strMessage.Trim()));
                                        }
                                        else
                                        {
                                            OnTClientEvent(PublicVariable.GetReturnMsg("0016", Command.Order, msgReceived.strMessage.Trim()));
                                        }
                                        break;
                                    default:
                                        OnTClientEvent(msgReceived.strMessage.Trim());
                                        break;
                                }
                                // Removing the handled frame lets the loop test the remaining text
                                // for another frame.
                                w_State.sb.Remove(0, endIndex + "#3#3#3END".Length);
                                endIndex = 0;
                            }

                            // Reuses the same state, so partial frames and decoder state carry
                            // into the next read.
                            clientSocket.BeginReceive(w_State.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(OnReceive), w_State);
                        }
                        else
                        {
                            // Server closed: clear both flags, stop heartbeats, close the socket,
                            // start reconnect attempts, and report "0008" with MFLAG 1.
                            conflag = false;
                            LogonFlag = false;
                            this.aTimer.Enabled = false;
                            clientSocket.Close();
                            this.rTimer.Enabled = true;
                            this.OnTClientEvent(PublicVariable.GetReturnMsg("0008", Command.Login, ""));
                            this.WriteFileLog("OnReceive 主機關閉連線");
                        }
                       
                    }
                }
                catch (SocketException soex)
                {
                    // Same recovery as a server close, except the socket is not closed here. The
                    // reason text is placed in DATA.
                    conflag = false;
                    LogonFlag = false;
                    this.aTimer.Enabled = false;
                    this.rTimer.Enabled = true;
                    this.OnTClientEvent(PublicVariable.GetReturnMsg("0008", Command.Login, soex.Message.ToString()));
                    this.WriteFileLog(string.Format("OnReceive SocketException [{0}]" , soex.Message.ToString()));                    
                }
                catch (Exception ex)
                {
                    // No further read has been posted, so the loop has ended. Any text buffered in
                    // this state is lost, and the next send starts a new loop with fresh state.
                    this.WriteFileLog(string.Format("OnReceive Exception [{0}]" , ex.Message.ToString()));
                    receiveSocket = null;   //接收迴圈已中止，下次傳送時重新啟動
                }
                finally
                {
                    msgReceived = null;
                }
            }
        }
        #endregion OnReceive 接收資料(Private)
    }
    #endregion Connection 連線管理類別
}
