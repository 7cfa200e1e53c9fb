/*
 * Wraps a JAS1 client handle for connecting, disconnecting, sending and receiving text messages,
 * and holds the static queues, threads and events other code uses to hand messages to sender
 * threads. Callers lock queUp before enqueuing and then set areSendMsg, as the update form does. A
 * parallel ReSend queue, event and thread sit beside the main ones. The logon-status handler keeps
 * Global.ConnData.IsConnected in step with the client and, on a reconnect, asks DAL to resume
 * retransmission from the last recorded DataID. The send and receive methods turn the client's
 * negative return codes into readable MsgError text and return false instead of throwing.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using FIXOMS;

namespace FIXOMS
{
    public class ConnJas1Svr
    {


        private JAS1.Net.Jas1Client jasClient = null;

        /// <summary>
        /// Shared hand-off state between threads: queUp holds message bodies waiting to be sent and
        /// areSendMsg wakes the sender after an enqueue. Queue is the non-generic, unsynchronized
        /// collection, so every producer and consumer must lock the queue object itself.
        /// </summary>
        public static Thread tup;
        public static Thread tdown;
        public static AutoResetEvent areSendMsg;
        public static Queue queUp;
        public static Queue queDown;

        public static Thread tup_ReSend; // 2016/12/06 重送傳送緒.

        public static AutoResetEvent areSendMsg_ReSend; // 2016/12/06 重送Event.
        public static Queue queUp_ReSend; // 2016/12/06 重送Queue.
        public static Queue queDown_ReSend; // 2016/12/06 重送Queue.

        /// <summary>
        /// Logon-status callback from the client. The previous flag is read before it is
        /// overwritten so that only a false-to-true transition triggers the resume. Example: flag
        /// false and event true logs the reconnection and calls DAL.ResumeReSend with
        /// Global.ReSendDataIDLast; flag already true and event true, or any event false, only
        /// updates the flag.
        /// </summary>
        public static void JasClient_OnJas1LogonStatusChangeEv(JAS1.Net.Jas1Client sender, bool val)
        {
            bool preval = Global.ConnData.IsConnected;
            Global.ConnData.IsConnected = val;
            if (val == true && preval == false)
            {
                Global.loggerLog.Info("重新連線到 Server OK!");
                Global.loggerLog.Debug("進行重新連線回補機制，最後一筆資料DataID:" + Global.ReSendDataIDLast.ToString());

                DAL.ResumeReSend(Global.ReSendDataIDLast);
            }
        }

        public ConnJas1Svr()
        {
        }

        /// <summary>
        /// Connects the handle, retrying up to connFailTimes (5) times. Each attempt calls
        /// jasCliConn with logonTimeOut (30), then polls IsConnected five times at one-second
        /// intervals and returns true at the first success. Besides the time spent inside
        /// jasCliConn, the polling alone can take 5 × 5 = 25 seconds before false is returned. Any
        /// exception is logged and also yields false.
        /// </summary>
        public static bool ConnectToSvr(ref JAS1.Net.Jas1Client jasCliHdl, ref bool IsConnected, string cliID, string svrID, string jas1BasePath)
        {
            string MsgError = "";
            int connFailTimes = 5;
            int logonTimeOut = 30;
         

            try
            {
               
                // An existing connection is torn down first, which also clears the caller's flag,
                // so the retry loop starts from a disconnected handle.
                if (IsConnected == true)
                {
                    DisconnectFromSvr(ref jasCliHdl, ref IsConnected, ref MsgError, false);
                }

                for (int i = 0; i < connFailTimes; i++)
                {
                    jasCliHdl.jasCliConn(cliID, svrID, jas1BasePath, logonTimeOut);
 
                    for (int j = 5; j > 0; j--)
                    {
                        if (jasCliHdl.IsConnected) return true;

                        Global.loggerLog.Debug("[ConnectToSvr] : <jasCliHdl:" + jasCliHdl.ToString() + ">" 
                            + "<cliID:" + cliID + ">" + "<svrID:" + svrID + ">");
                        Thread.Sleep(1000);
                    }

                }
            }
            catch (Exception exc)
            {
                Global.loggerLog.Error("[ConnectToSvr] : " + exc.ToString());
            }
            
            return false;
        }

        /// <summary>
        /// Connects through ConnectToSvr and, only when that succeeds, blocks in 100 ms steps for
        /// as long as jasCliHdl.IsJas1Logon stays true before returning the same result.
        /// </summary>
        public static bool ReConnectToSvr(ref JAS1.Net.Jas1Client jasCliHdl, ref bool IsConnected ,string cliID, string svrID, string jas1BasePath)
        {
            bool rc = ConnectToSvr(ref jasCliHdl, ref IsConnected, cliID, svrID, jas1BasePath);
            if (rc)
            {
                while (jasCliHdl.IsJas1Logon == true){
                    Thread.Sleep(100);
                    System.Diagnostics.Debug.WriteLine("wait logon");
                }
            }
            return rc;
        }


        /// <summary>
        /// Disconnects and clears both the caller's flag and Global.ConnData.IsConnected. The code
        /// from jasCliDisc is only translated into MsgError. Even a negative code still sets
        /// LogoutStatus to 2 and returns true. Only an exception returns false, and then neither
        /// flag is changed.
        /// </summary>
        public static bool DisconnectFromSvr(ref JAS1.Net.Jas1Client jasCliHdl, ref bool IsConnected, ref string MsgError, bool ShowMsgBox)
        {
            MsgError = "";
            int rc = -99;

            try
            {
                rc = jasCliHdl.jasCliDisc(); //忽略斷訊結果

                if (rc < 0)
                {
                    switch (rc)
                    {
                        case -1:
                            MsgError = "[-1] input fixCliHdl is NULL";
                            break;
                        case -2:
                            MsgError = "[-2] fixCliDisconn has been called more than once";
                            break;
                        case -3:
                            MsgError = "[-3] input fixCliHdl is not valid";
                            break;
                        case -4:
                            MsgError = "[-4] error when internally FixDisconnect";
                            break;
                        default:
                            MsgError = "[" + rc.ToString() + "] non-specific error";
                            break;
                    }
                }

                Global.ConnData.LogoutStatus = 2;
                Global.loggerLog.Info("SocketID:" + jasCliHdl.ToString() + "斷線成功! rc:" + rc.ToString());

                IsConnected = false;
                Global.ConnData.IsConnected = false;
                return true;
            }
            catch (Exception exc)
            {
                Global.loggerLog.Info("[DisconnectFromSvr] " + exc.ToString());
            }

            return false;
        }

        // 發送Order資料
        public static bool SendMsg(ref JAS1.Net.Jas1Client jasCliHdl, string MsgInput, ref string MsgError, bool ShowMsgBox)
        {
            // Sends MsgInput with the message type "Order". Any positive return and also zero
            // count as success, and negative codes are mapped to MsgError. A null input is not
            // equal to "", so it reaches GetByteCount, whose exception is logged and gives false.
            MsgError = "";
            string Caption = "SendMsg";
            MessageBoxButtons Button = MessageBoxButtons.OK;
            MessageBoxIcon Icon = MessageBoxIcon.Error;

            try
            {
                if (MsgInput != "")
                {
                    Global.loggerLog.Info("準備傳送(SendMsg)--s- <" + MsgInput + ">");
                    int rc;
                    // The length passed is the byte count under the Default code page, so
                    // multi-byte characters are counted in full.
                    int iMsgInputlength = System.Text.Encoding.Default.GetByteCount(MsgInput);
                   
                    byte[] byteMsgInput;
                   
                    byteMsgInput = System.Text.Encoding.Default.GetBytes(MsgInput);
                    
                    rc = jasCliHdl.jasCliSend("Order", byteMsgInput, iMsgInputlength);
                    if (rc > 0)
                    {
                        Global.loggerLog.Info("傳送成功(SendMsg)! rc=" + rc.ToString());
                        return true;
                    }
                    else if (rc == 0)
                    {
                        Global.loggerLog.Info("rc == 0傳送成功(SendMsg)! rc=" + rc.ToString());
                        return true;
                    }
                    else
                    {
                        switch (rc)
                        {
                            case -1:
                                MsgError = "[-1] jasCliHdl is NULLL";
                                break;
                            case -2:
                                MsgError = "[-2] jasCliHdl is not valid";
                                break;
                            case -3:
                                MsgError = "[-3] error when internally calling FixSendByBody";
                                break;
                            default:
                                MsgError = "[" + rc.ToString() + "] Non-specific error";
                                break;
                        }
                    }
                }
                else
                {
                    MsgError = MsgError = "MsgType not found";
                }

                // Reached only when the send did not succeed, so the box shows either the mapped
                // error code or the empty-input message.
                if (ShowMsgBox)
                {
                    Global.loggerLog.Info("[SendMsg] " + MsgError);
                    System.Windows.Forms.MessageBox.Show(MsgError, Caption, Button, Icon);
                }
                
            }
            catch (Exception exc)
            {
                Global.loggerLog.Info("[SendMsg] " + exc.ToString());
            }
            
            return false;
        }


        /// <summary>
        /// Same flow as SendMsg, but the bytes are sent with the message type "ReSend" instead of
        /// "Order". Its logs use the ReSend prefix, while errors and exceptions are still logged
        /// under [SendMsg].
        /// </summary>
        public static bool SendMsg_ReSend(ref JAS1.Net.Jas1Client jasCliHdl, string MsgInput, ref string MsgError, bool ShowMsgBox)
        {
            MsgError = "";
            string Caption = "SendMsg";
            MessageBoxButtons Button = MessageBoxButtons.OK;
            MessageBoxIcon Icon = MessageBoxIcon.Error;

            try
            {
                if (MsgInput != "")
                {
                    Global.loggerLog.Info("ReSend-準備傳送--s- <" + MsgInput + ">");
                    int rc;
                    int iMsgInputlength = System.Text.Encoding.Default.GetByteCount(MsgInput);
                    byte[] byteMsgInput;
                    byteMsgInput = System.Text.Encoding.Default.GetBytes(MsgInput);
                    rc = jasCliHdl.jasCliSend("ReSend", byteMsgInput, iMsgInputlength);
                    if (rc > 0)
                    {
                        Global.loggerLog.Info("ReSend-傳送成功! rc=" + rc.ToString());
                        return true;
                    }
                    else if (rc == 0)
                    {
                        Global.loggerLog.Info("rc == 0傳送成功(ReSend)! rc=" + rc.ToString());
                        return true;
                    }
                    else
                    {
                        switch (rc)
                        {
                            case -1:
                                MsgError = "[-1] jasCliHdl is NULLL";
                                break;
                            case -2:
                                MsgError = "[-2] jasCliHdl is not valid";
                                break;
                            case -3:
                                MsgError = "[-3] error when internally calling FixSendByBody";
                                break;
                            default:
                                MsgError = "[" + rc.ToString() + "] Non-specific error";
                                break;
                        }
                    }
                }
                else
                {
                    MsgError = MsgError = "MsgType not found";
                }

                if (ShowMsgBox)
                {
                    Global.loggerLog.Info("[SendMsg] " + MsgError);
                    System.Windows.Forms.MessageBox.Show(MsgError, Caption, Button, Icon);
                }
                
            }
            catch (Exception exc)
            {
                Global.loggerLog.Info("[SendMsg] " + exc.ToString());
            }
            
            return false;
        }

        /// <summary>
        /// Waits for one message, passing 1000 as the timeout argument to jasCliRecv. A positive
        /// code means strData holds data. Zero is a timeout: the method sleeps a further second,
        /// clears strData and still returns true, so callers must treat true with an empty string
        /// as nothing received rather than as an error. Negative codes are mapped, logged and
        /// return false.
        /// </summary>
        public static bool RecvMsg(
            ref JAS1.Net.Jas1Client jasCliHdl,
            ref string strData,
            ref string MsgError,
            bool ShowMsgBox)
        {
            MsgError = "";
            try
            {
                //從CS Recv
                int rc = jasCliHdl.jasCliRecv(ref strData, 1000);
                if (rc > 0) //正常
                {
                    return true;
                }
                else if (rc == 0) //Timeout
                {
                    System.Threading.Thread.Sleep(1000);
                    strData = "";
                    return true;
                }
                else
                {
                    switch (rc)
                    {
                        case -1:
                            MsgError = "[-1] fixCliHdl is NULL";
                            break;
                        case -2:
                            MsgError = "[-2] fixCliHdl is not valid";
                            break;
                        case -3:
                            MsgError = "[-3] error when internally calling FixRecv";
                            break;
                        default:
                            MsgError = "[" + rc.ToString() + "] Non-specific error";
                            break;
                    }
                }
                Global.loggerLog.Error("[RecvMsg] " + MsgError);
            }
            catch (ThreadAbortException)
            {
                return false;
            }
            catch (Exception exc)
            {
                Global.loggerLog.Error("[RecvMsg] " + MsgError + " Exception:" + exc.ToString());
            }
            
            return false;
        }

        /// <summary>
        /// Returns the trimmed text before the first NUL character. Only a NUL at index 1 or later
        /// counts: for "AB \0xx" the result is "AB", while a string with no NUL, or one starting
        /// with NUL, gives "". A null Str throws from IndexOf.
        /// </summary>
        public static string TrimNullString(string Str)
        {
            int k;
            string str2 = "";
            k = Str.IndexOf(Convert.ToChar(0));
            if (k > 0)
            {
                str2 = Str.Substring(0, k);
                str2 = str2.Trim();
            }
            return str2;
        }

    } //End Class
} // End Namespace
