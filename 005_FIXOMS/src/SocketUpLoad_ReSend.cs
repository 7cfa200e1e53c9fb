/*
 * Same drain pattern as SocketUpLoad, but for resend requests. While the global handle is logged
 * on, it waits on its event, dequeues one string and sends it with SendMsg_ReSend. Success is
 * logged at debug level and failure raises UpError_ReSend. There is no ReSendDataIsDone gate and
 * no ThreadInterruptedException handler, so an interrupt during WaitOne reaches the general catch
 * and is logged as an error.
 */
using System;
using JAS1.Net;
using System.Diagnostics;

using System.Collections;
using System.Threading;
using System.Collections.Generic;

namespace FIXOMS
{
    public class SocketUpLoad_ReSend
    {
        private Jas1Client m_jasCliHdl;

        /// <summary>
        /// Static queue and event, replaced by each constructor for every instance.
        /// </summary>
        private static Queue m_Que = new Queue();
        private static AutoResetEvent m_Are;

        public event Global.sku_UpErrorDelegate UpError_ReSend;

        public SocketUpLoad_ReSend(Jas1Client jasCliHdl, bool IsConnected, Queue Que, AutoResetEvent Are)
        {
            m_jasCliHdl = jasCliHdl;
            m_Que = Que;
            m_Are = Are;
        }

        public void Process()
        {
            string strUpData = "";
            string strMsgInfo = "";

            try
            {
                // Ends only through an exception.
                while (true)
                {
                    // Reads the global handle without a null check; a NullReferenceException ends
                    // the thread through the general catch.
                    if (Global.ConnData.jasCliHdl.IsJas1Logon)
                    {
                        if (m_Que.Count <= 0)
                            m_Are.WaitOne();

                        if (m_Que.Count > 0)
                        {
                            lock (m_Que)
                            {
                                strUpData = m_Que.Dequeue().ToString();
                            }

                            // A failed request is reported and dropped, not re-queued.
                            if (ConnJas1Svr.SendMsg_ReSend(ref m_jasCliHdl, strUpData, ref strMsgInfo, false))
                            {
                                Global.loggerLog.Debug("送出ReSend請求-" + strUpData);
                            }
                            else
                            {
                                if (UpError_ReSend != null)
                                {
                                    UpError_ReSend(strMsgInfo);
                                }
                            }
                        }
                    }
                    else
                    { Thread.Sleep(500); }

                } // end while

            }
            catch (ThreadAbortException)
            { Global.loggerLog.Error("[SocketUpLoad] : Threading has Closed"); }
            catch (Exception ex)
            {
                Global.loggerLog.Error("[SocketUpLoad] " + ex.ToString());
            }
        }
    }
}
