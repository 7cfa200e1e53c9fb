/*
 * Defines the frame sent over the socket: a 4-byte command code, a 4-byte zip flag, the message
 * text and the end mark. Data converts between that frame and an object in both directions. ToByte
 * builds outgoing frames. The string constructor parses one complete frame that
 * Connection.OnReceive cuts out of its receive buffer, so the end mark must be included.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace TClient
{
    #region Data 通訊資料物件
    #region CommandMode Enum
    /// <summary>
    /// Each value is written as the first four bytes of a frame and is read back from incoming
    /// frames, so changing a number changes what is exchanged with the server. Null (99) marks a
    /// Data that has not yet been given a command.
    /// </summary>
    public enum Command
    {
        Connect = 0,
        Login,                // 1
        Logout,               // 2
        Message,              // 3
        Order,                // 4
        ORpt,                 // 5
        DRpt,                 // 6
        HeartBeat,            // 7
        SubRpt,               //訂閱回報
        UnSubRpt,             //解除訂閱
        Restart,              // 10
        SCommand,             // 11
        UploadCommand,        // 12
        Null = 99,
    }
    #endregion CommandMode Enum

    #region Command Enum
    public enum CommandZip
    {
        ZipY = 0,
        ZipN = 1,
    }
    #endregion Command Enum

    public class Data
    {
        #region 欄位屬性宣告
        public Command cmdCommand;
        public CommandZip cmdZip;
        public string strMessage;
        public string endMark;
        #endregion 欄位屬性宣告

        public Data()
        {
            cmdCommand   = Command.Null;
            cmdZip       = CommandZip.ZipN;
            strMessage   = null;
            endMark      = PublicVariable.EndMark;
        }

        #region 轉型成Data物件
        /// <summary>
        /// The command and zip flag are read by re-encoding the string with Encoding.Default and
        /// taking Int32 values at byte offsets 0 and 4. The message length is the total length
        /// minus 8 header characters minus the end mark. For example, a 30-character frame with the
        /// 9-character mark gives 13 characters starting at index 8; a result of 0 or less gives an
        /// empty message.
        /// </summary>
        public Data(string data)
        {
            this.cmdCommand = (Command)BitConverter.ToInt32(System.Text.Encoding.Default.GetBytes(data), 0);
            this.cmdZip = (CommandZip)BitConverter.ToInt32(System.Text.Encoding.Default.GetBytes(data), 4);

            int messageLen = data.Length - 8 - PublicVariable.EndMark.Length;
            if (messageLen > 0)
                this.strMessage = data.Substring(8, messageLen);
            else
                this.strMessage = "";                
        }
        #endregion 轉型成Data物件

        #region 轉型成byte()
        /// <summary>
        /// Bytes come out in this order: command as Int32, zip flag as Int32 (both in
        /// BitConverter's machine byte order), the message in Encoding.Default, then the end mark.
        /// </summary>
        public byte[] ToByte()
        {
            System.Collections.Generic.List<Byte> byteData = new System.Collections.Generic.List<Byte>();

            byteData.AddRange(BitConverter.GetBytes((int)this.cmdCommand));
            byteData.AddRange(BitConverter.GetBytes((int)this.cmdZip));
            // A null message adds no bytes, so the frame is only the 8-byte header plus the end
            // mark.
            if (this.strMessage != null)
            {
                byteData.AddRange(System.Text.Encoding.Default.GetBytes(this.strMessage));
            }

            byteData.AddRange(System.Text.Encoding.Default.GetBytes(this.endMark));

            return byteData.ToArray();
        }
        #endregion 轉型成byte()
    }
    #endregion Data 通訊資料物件
}
