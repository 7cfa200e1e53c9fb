using System;

namespace BRIVATIX
{
    /// <summary>
    /// Callback that YTCliSocket.fnYTCS_NewConnect / fnYTCS_connect call for every message of the
    /// session: the FIX message type and body (ANSI, msg_len bytes) and the session index. The
    /// delegate passed in must stay referenced for as long as the session runs.
    /// </summary>
    public delegate void fnYTCS_FIX_CallBack(IntPtr msg_type, IntPtr msg, int msg_len, int sess_idx);
}
