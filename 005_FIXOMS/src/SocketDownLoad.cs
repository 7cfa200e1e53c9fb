/*
 * Runs a receive loop on a JAS1 client connection and routes each received message into the shared
 * ConnJas1Svr queues. A message whose tag-35 type is "U_ReSend" goes to queDown_ReSend and any
 * other message goes to queDown. A failed receive raises DownError and reconnects. When the global
 * handle is not logged on, the loop waits for the handle and retries reconnecting. If a message
 * arrives while LogoutStatus is 1, the loop clears queDown, puts a U_Logout message on queUp,
 * signals areSendMsg for the upload side and ends. Process blocks until then, so it needs its own
 * thread.
 */
using System;
using JAS1.Net;
using System.Windows.Forms;
using System.Diagnostics;

using System.Threading;

namespace FIXOMS
{
    public class SocketDownLoad
    {
        public delegate void CallBack();

        private CallBack m_CallBackMethod;
        private Form m_FormInvoke;
        /// <summary>
        /// Static, so every instance shares the last message; RecvMsg overwrites it by ref on each
        /// call.
        /// </summary>
        private static string m_strData;
        /// <summary>
        /// Static: each constructor call replaces the handle used by every instance.
        /// </summary>
        private static Jas1Client m_jasCliHdl;

        /// <summary>
        /// Both events are static, so handlers attach to the class rather than to one instance.
        /// </summary>
        public static event Global.skd_DownErrorDelegate DownError;
        public static event Global.skd_BrokenDelegate Broken;

        public SocketDownLoad(Jas1Client jasCliHdl, bool IsConnected, CallBack iptCallBackMethod, Form iptFormInvoke)
        {
            m_jasCliHdl = jasCliHdl;
            m_CallBackMethod = iptCallBackMethod;
            m_FormInvoke = iptFormInvoke;
        }

        /// <summary>
        /// Reads the logon state of Global.ConnData.jasCliHdl, not m_jasCliHdl; it is false while
        /// the global handle is still null.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (Global.ConnData.jasCliHdl == null)
                    return false;
                else
                    return Global.ConnData.jasCliHdl.IsJas1Logon;
            }
        }

        public void Process()
        {
            bool flg;
            string strMsgInfo = "";
            bool flgLoop = true;
            // Number of reconnect attempts made in one disconnected pass before the outer loop
            // starts over.
            int numRetryConnect = 5;
            string strMsgType = "";

            try
            {
                // flgLoop is never cleared, so the loop ends only through the logout break or an
                // exception.
                while (flgLoop)
                {
                    //使用live的連線. 才使用背景的重連機制..
                    if (IsConnected)
                    {

                        // A true result with an empty m_strData means no message; a false result
                        // means a receive error and leads to the reconnect branch.
                        flg = ConnJas1Svr.RecvMsg(ref m_jasCliHdl, ref m_strData, ref strMsgInfo, false);
                        //收到訊息..
                        if (flg)
                        {
                            //處理收到的內容.
                            if (m_strData.Length > 0)
                            {
                                //收到Logout
                                if (Global.ConnData.LogoutStatus == 1)
                                {
                                    // The message received at this point is discarded, not queued.
                                    Global.ConnData.LogoutStatus = 2;
                                    //清除queue
                                    lock (ConnJas1Svr.queDown)
                                    {
                                        // Cleared under the same lock the enqueue below takes,
                                        // since other threads read queDown.
                                        ConnJas1Svr.queDown.Clear();
                                    }
                                    //發送訊號給上傳模組，應將U_Logout傳回
                                    Global.loggerLog.Info("送 message 給上傳的 thread, 讓其知道要跳離開 while loop");
                                    lock (ConnJas1Svr.queUp)
                                    {
                                        ConnJas1Svr.queUp.Enqueue(FIXBodyMaker.U_Logout());
                                    }
                                    // Wakes a thread blocked on areSendMsg so it sees the queued
                                    // U_Logout; without the Set such a thread would keep waiting.
                                    ConnJas1Svr.areSendMsg.Set();
                                    break;
                                }

                                //判斷資料型態
                                strMsgType = DAL.CheckMsgTypeTag35(m_strData);
                                // Routing example: a message with tag-35 type "U_ReSend" goes to
                                // queDown_ReSend, and any other value, including an empty one,
                                // goes to queDown.
                                switch (strMsgType)
                                {
                                    case "U_ReSend":
                                        lock (ConnJas1Svr.queDown_ReSend)
                                        {
                                            ConnJas1Svr.queDown_ReSend.Enqueue(m_strData);
                                        }
                                        break;
                                    default:
                                        lock (ConnJas1Svr.queDown)
                                        {
                                            ConnJas1Svr.queDown.Enqueue(m_strData);
                                        }
                                        break;
                                }


                            }
                            else //無訊息
                            {
                                // Short pause on an empty read so the loop does not spin.
                                Thread.Sleep(50);
                            }
                        }
                        else //有異常, 準備中斷, 進行重新連線
                        {
                            //傳訊息給系統本身, 通知現在是異常狀態.

                            if (DownError != null)
                            {
                                //'* 錯誤訊息[CliSendMessage] ： E1 連線錯誤
                                //'* 錯誤訊息[CliSendMessage] ： E6 元件尚未啟動
                                //'* 錯誤訊息[CliSendMessage] ： E2 資料傳送錯誤
                                DownError(
                                    "[SocketDownLoad] [" + strMsgInfo + "]" + m_strData,
                                    strMsgInfo);
                            }

                            // This path passes the static m_jasCliHdl by ref, so a reconnect may
                            // replace the handle that every instance shares.
                            Global.loggerLog.Info("連線狀況下，執行重新連線!");

                            // Snapshot of the current logon state, handed to ReConnectToSvr by
                            // ref.
                            bool flgIsLogin = Global.ConnData.jasCliHdl.IsJas1Logon;

                            //使用原本程式後段的自動重連機制..
                            ConnJas1Svr.ReConnectToSvr(ref m_jasCliHdl,
                                ref flgIsLogin, Global.ConnData.ClientID,
                                Global.ConnData.svrID,
                                Global.ConnData.jas1BasePath);

                        }
                    }
                    else //進行中斷連線時的連線動作.
                    {
                        // The handle may still be being created, so wait for it before checking.
                        if (Global.ConnData.jasCliHdl == null)
                        {
                            // A null handle does not count as a reconnect attempt; the pass just
                            // waits 50 ms.
                            Thread.Sleep(50);
                            continue;
                        }
                        // A socket that is still connected but not logged on restarts the pass
                        // without reconnecting. The cast throws InvalidCastException unless the
                        // handle is a NuSocketClient, and the general catch then ends Process.
                        if (((NuDotNet.Net.NuSocketClient)Global.ConnData.jasCliHdl).IsConnected)
                            continue;
                        //判斷已無連線..
                        Global.loggerLog.Info("斷線狀況下，執行重新連線!");

                        // Up to 5 attempts 500 ms apart; if all fail, the outer loop repeats and a
                        // new round begins.
                        for (int j = 0; j < numRetryConnect; j++)
                        {
                            bool flgIsLogin = Global.ConnData.jasCliHdl.IsJas1Logon;

                            //使用原本程式後段的自動重連機制..
                            if (ConnJas1Svr.ReConnectToSvr(ref Global.ConnData.jasCliHdl,
                                ref flgIsLogin,
                                Global.ConnData.ClientID,
                                Global.ConnData.svrID,
                                Global.ConnData.jas1BasePath))
                            {
                                // Setting j to the limit ends the for loop after this pass, like a
                                // break.
                                j = numRetryConnect;
                                Global.loggerLog.Info("斷線狀況下，執行重新連線 OK!");
                            }
                            else
                            {
                                Thread.Sleep(500);
                            }
                        }
                    }

                } //end while

                // Reached only through the logout break.
                Global.loggerLog.Info("SocketDownLoadJAS.Process is Finished");
            }
            catch (ThreadInterruptedException) { }
            catch (ThreadAbortException)
            {
                // An aborted thread is only logged; other exceptions below are logged with their
                // stack trace, and Process returns in every case.
                Global.loggerLog.Error("[SocketDownLoad] Threading has Closed");
            }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[SocketDownLoad] " + ex.ToString());
            }
        }

    }
}
