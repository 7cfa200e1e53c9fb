/*
 * Wraps either a synchronous or an asynchronous DallaTor connection, chosen once in the
 * constructor, and forwards each call to that one. Only the chosen field is created and the other
 * stays null, so code that reads SyncConn or ASyncConn directly must match the mode.
 */
using DallaTor;
namespace BRIVATIX
{
    public class OrderConnectController
    {
        /// <summary>
        /// Fixed at construction and read by every method to pick the backing connection.
        /// </summary>
        private bool isSync;
        public OdrConnection SyncConn;
        public ASyncConnection ASyncConn;
        public OrderConnectController(bool IsSynchronization)
        {
            this.isSync = IsSynchronization;
            if (isSync)
            {
                SyncConn = new OdrConnectionClass();
            }
            else
            {
                ASyncConn = new ASyncConnectionClass();
            }
        }

        public ConnectResultEnum Connect(NameValue LogonInfo, NameValue LogonResult, int TimeoutSec)
        {
            if (isSync)
                return SyncConn.Connect(LogonInfo,LogonResult, TimeoutSec);
            else
                return ASyncConn.Connect(LogonInfo, LogonResult, TimeoutSec);
        }

        /// <summary>
        /// The asynchronous side uses CreatePT and DestroyPT in place of Create and Destroy.
        /// </summary>
        public int Create(string IP, ushort Port)
        {
            if (isSync)
                return SyncConn.Create(IP, Port);
            else
                return ASyncConn.CreatePT(IP, Port);
        }

        public void Destroy()
        {
            if (isSync)
                SyncConn.Destroy();
            else
                ASyncConn.DestroyPT();
        }

        public bool Disconnect()
        {
            if (isSync)
                return SyncConn.Disconnect();
            else
                return ASyncConn.Disconnect();
        }

        public bool IsConnected()
        {
            if (isSync)
                return SyncConn.IsConnected();
            else
                return ASyncConn.IsConnected();
        }
    }
}
