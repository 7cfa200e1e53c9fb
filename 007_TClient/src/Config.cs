/*
 * Static settings shared by Connection and PublicVariable: the message-list file name, the message
 * table loaded from it, and a synchronized queue wrapper that each Connection constructor
 * replaces.
 */
using System.Collections;
using System.Data;

namespace TClient
{
    #region Config 連線配置

    public class Config
    {
        /// <summary>
        /// Must be set before a Connection is created, because the constructor loads this file.
        /// </summary>
        private static string m_XMLFileName = "MessageList.xml";

        public static string XMLFileName
        {
            get { return Config.m_XMLFileName; }
            set { Config.m_XMLFileName = value; }
        }

        private static DataTable msg_dt;
        private static Queue m_TQueue;

        public static Queue CTQueue
        {
            get { return Config.m_TQueue; }
            set { Config.m_TQueue = value; }
        }

        public static System.Data.DataTable msgdt
        {
            get { return Config.msg_dt; }
            set { Config.msg_dt = value; }
        }
    }

    #endregion Config 連線配置
}
