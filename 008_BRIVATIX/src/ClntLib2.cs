/*
 * Declares, as static extern methods, the functions that the native library ClntDLibR2.dll
 * exports, so managed code can call them directly. Each method binds by name to the export of the
 * same name, with the default Winapi calling convention and ANSI string marshaling. An integer
 * connection id picks the connection in most calls, and YesClntRun hands a managed callback to
 * native code. Incoming messages come in as an IntPtr plus a length and are read through
 * YesClntMsgType and the GetFirst/GetNext pairs, which fill a struct that the caller passes by
 * ref.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;
using DallaTor;

namespace BRIVATIX
{
    public class ClntLib2
    {
        /// <summary>
        /// Flag-like arguments such as logIsAppend are declared as int, not bool, so callers pass
        /// 32-bit integer values and no bool marshaling takes place.
        /// </summary>
        [DllImport("ClntDLibR2.dll")]
        public static extern void YesClntLogSettings(String logMainFname, int logFnameDate, int logUseConnId, int logFiltLevel, int logIsAppend);

        [DllImport("ClntDLibR2.dll")]
        public static extern void YesClntSetIsVerFromString(int isVerFromString);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntInit(int connCnt);

        /// <summary>
        /// The delegate is turned into a native function pointer. If native code keeps that pointer
        /// after the call returns, the caller must hold a reference to the delegate, or the garbage
        /// collector may free it while the pointer is still in use.
        /// </summary>
        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntRun(int connId, YesClntCallBackFunc cbFunc);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntQuit(int connId, int isSync);

        [DllImport("ClntDLibR2.dll")]
        public static extern void YesClntLogReport(int connId);

        [DllImport("ClntDLibR2.dll")]
        public static extern void YesClntLogLevel(int connId, int logLevel);

        /// <summary>
        /// The addr, acct and pswd strings are marshaled as ANSI copies that exist only for the
        /// length of the call.
        /// </summary>
        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntConn(int connId, string addr, int port, int tmout, string acct, string pswd, int hbeatIntv);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntDisc(int connId, int cmdId);

        /// <summary>
        /// The array reaches native code as a bare pointer to its first element, so symCnt is the
        /// only length the native side receives.
        /// </summary>
        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntMarketRegSymL1(int connId, int symCnt, YesClntSym[] symLst, int cmdId);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntMarketUnregSymL1(int connId, int symCnt, YesClntSym[] symLst, int cmdId); 

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntMarketRegSymBest(int connId, int symCnt, YesClntSym[] symLst, int cmdId);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntMarketUnregSymBest(int connId, int symCnt, YesClntSym[] symLst, int cmdId);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntMarketRegSymTS(int connId, int symCnt, YesClntSym[] symLst, int cmdId);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntMarketUnregSymTS(int connId, int symCnt, YesClntSym[] symLst, int cmdId);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntReportRegBrnAcct(int connId, int actCnt, YesClntBrnAcct[] actLst, int cmdId);

        /// <summary>
        /// The msg pointer is passed through unchanged, and nothing in this class dereferences it.
        /// </summary>
        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntMsgType(IntPtr msg);

        /// <summary>
        /// The struct is passed by reference, so the native function writes straight into the
        /// caller's variable, and its managed layout has to match the native one.
        /// </summary>
        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntSymL1GetFirst(IntPtr msg, int msgLen, ref YesClntSymL1 symL1);

        /// <summary>
        /// This takes no message argument, so it can only continue from state that an earlier
        /// YesClntSymL1GetFirst call set up.
        /// </summary>
        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntSymL1GetNext(ref YesClntSymL1 symL1);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntSymL1V2GetFirst(IntPtr msg, int msgLen, ref YesClntSymL1 pSymL1);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntSymL1V2GetNext(ref YesClntSymL1 pSymL1);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntSymBestV2GetFirst(IntPtr msg, int msgLen, ref tmpYesClntSymBestV2 SymBest);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntSymBestV2GetNext(ref tmpYesClntSymBestV2 SymBest);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntSymTSGetFirst(IntPtr msg, int msgLen, ref tmpYesClntSymTS symTS);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntSymTSGetNext(ref tmpYesClntSymTS symTS);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntOrdGetFirst(IntPtr msg, int msgLen, ref YesClntOrd pOrd);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntOrdGetNext(ref YesClntOrd pOrd);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntTrdGetFirst(IntPtr msg, int msgLen, ref YesClntTrd pTrd);

        [DllImport("ClntDLibR2.dll")]
        public static extern int YesClntTrdGetNext(ref YesClntTrd pTrd);
      
    }
}
