/*
 * Drains a queue of outgoing strings on a worker thread and sends each one through
 * ConnJas1Svr.SendMsg while the global handle is logged on. When the queue is empty it blocks on
 * an AutoResetEvent, so producers must enqueue and then Set. Sending happens only while
 * Global.ReSendDataIsDone is true. Otherwise each dequeued item is reported through UpError and
 * passed, by its tag-5002 ExecID, to FIXBodyMaker.ProcessUpLoadData_Finish, the same handling a
 * failed send gets.
 */
using System;
using JAS1.Net;
using System.Diagnostics;

using System.Collections;
using System.Threading;
using System.Collections.Generic;

namespace FIXOMS
{
    public class SocketUpLoad
    {
        private Jas1Client m_jasCliHdl;

        /// <summary>
        /// The queue and event are static: each constructor replaces them for all instances,
        /// including the initial empty Queue.
        /// </summary>
        private static Queue m_Que = new Queue();
        private static AutoResetEvent m_Are;

        public event Global.sku_UpErrorDelegate UpError;

        public SocketUpLoad(Jas1Client jasCliHdl, bool IsConnected, Queue Que, AutoResetEvent Are)
        {
            m_jasCliHdl = jasCliHdl;
            m_Que = Que;
            m_Are = Are;
        }

        public Jas1Client jasCliHdl
        {
            get { return m_jasCliHdl; }
            set { m_jasCliHdl = value; }
        }


        #region Public method

        public bool IsConnected
        {
            // No null check: a null global handle throws here, and the general catch then ends
            // Process.
            get { return Global.ConnData.jasCliHdl.IsJas1Logon; }
        }

        public void Process()
        {
            string strUpData = "";
            string strMsgInfo = "";
            bool flgLoop = true;

            try
            {
                while (flgLoop)
                {
                    if (IsConnected)
                    {
                        //*******************************************************************
                        // PS: 使用 WaitOne(), 讓中斷時以 ThreadInterruptedException 回應.
                        //*******************************************************************
                        if (m_Que.Count <= 0)
                            m_Are.WaitOne();

                        // Checked again after waking, since a Set can arrive without a new item;
                        // Count is read outside the lock.
                        if (m_Que.Count > 0)
                        {
                            lock (m_Que)
                            {
                                strUpData = m_Que.Dequeue().ToString();
                            }

                            #region 接受ReSend請求,確認重送資料已處理完成

                            if (Global.ReSendDataIsDone)
                            {
                                switch (strUpData)
                                {
                                    case "U_Logout":
                                        // "U_Logout" is only logged, never sent, and the loop goes
                                        // on.
                                        Global.loggerLog.Debug("Accept U_Logout");
                                        break;
                                    default:
                                        if (ConnJas1Svr.SendMsg(ref m_jasCliHdl, strUpData, ref strMsgInfo, false))
                                        {
                                        }
                                        else //發送失敗
                                        {
                                            if (UpError != null)
                                            {
                                                strMsgInfo = strMsgInfo + "\r\n上傳資料失敗:" + strUpData;
                                                UpError(strMsgInfo);
                                            }
                                            // Even an unsent message is marked finished by its
                                            // tag-5002 ExecID; it is not put back in the queue.
                                            string ExecID = DAL.GetExecIDTag5002(strUpData);
                                            FIXBodyMaker.ProcessUpLoadData_Finish(ExecID);
                                        }
                                        break;
                                }
                            }
                            else //Reset資料尚未發送完畢
                            {
                                if (UpError != null)
                                {
                                    // The count is the number of items left after this dequeue.
                                    strMsgInfo = "ReSend資料優先處理，目前尚有" + m_Que.Count.ToString() + "筆資料尚未處理!" + "\r\n上傳資料失敗:" + strUpData;
                                    UpError(strMsgInfo);
                                }
                                string ExecID = DAL.GetExecIDTag5002(strUpData);
                                FIXBodyMaker.ProcessUpLoadData_Finish(ExecID);
                            }
                            #endregion //接受ReSend請求,確認重送資料已處理完成

                        }
                    }
                    else
                    { Thread.Sleep(500); }

                } // end while

            }
            catch (ThreadInterruptedException) { }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[SocketUpLoad] " + ex.ToString());
            }
        }
        #endregion

    }
}
