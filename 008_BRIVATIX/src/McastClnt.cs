/*
 * Declares P/Invoke entry points into the native McastClntR.dll, together with constants for tick
 * and symbol mask bits, symbol type codes and negative result codes. McastClnt_Start registers a
 * managed callback and a caller-supplied unmanaged buffer for one appId, and McastClnt_Stop ends
 * delivery for that appId.
 */
using System;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Diagnostics.CodeAnalysis;

namespace BRIVATIX {
[SuppressMessage("Microsoft.Style", "CA1401:PInvokesShouldNotBeVisible")]
public class McastClnt
{
    /// <summary>
    /// Mask values are powers of two and can be combined with bitwise OR: Price | Size = 3 selects
    /// both.
    /// </summary>
    public const int TickMaskBitPrice = 1;
    public const int TickMaskBitSize = 2;

    public const int SymTypeRef = 1;
    public const int SymTypeReal = 2;
    public const int SymTypeHbeat = 16;

    public const int SymMaskRefBitRef = 1;
    public const int SymMaskRefBitRise = 2;
    public const int SymMaskRefBitFall = 4;

    /// <summary>
    /// All five real-time bits together give 1 + 2 + 4 + 8 + 16 = 31.
    /// </summary>
    public const int SymMaskRealBitTime = 1;
    public const int SymMaskRealBitBid = 2;
    public const int SymMaskRealBitAsk = 4;
    public const int SymMaskRealBitTrd = 8;
    public const int SymMaskRealBitVol = 16;

    public const int EParam1 = -1;
    public const int EParam2 = -2;
    public const int EParam3 = -3;
    public const int EParam4 = -4;
    public const int EResLog = -10;
    public const int EResToken = -11;
    public const int EResMemory = -12;
    public const int EResMcast = -13;
    public const int EAppIdExisted = -20;
    public const int EAppIdNotFound = -21;
    public const int EAppIdMismatched = -22;
    public const int EAppHint = -23;
    public const int EMsgInfo = -30;
    public const int EMsgPair = -31;

    [DllImport("McastClntR.dll")]
    public static extern int McastClnt_Init();
        
    [DllImport("McastClntR.dll")]
    public static extern void McastClnt_Term();
        
    /// <summary>
    /// Code that passes this delegate to McastClnt_Start has to keep a managed reference to it
    /// while native code may still call it; otherwise the garbage collector can free it.
    /// </summary>
    public delegate void McastClnt_Cbfn(int appId, ref McastClntSym pSym);


    /// <summary>
    /// No CharSet is given, so the string arguments of these imports are marshalled as ANSI.
    /// </summary>
    [DllImport("McastClntR.dll")]
    public static extern int McastClnt_SetAppHint(string symId, IntPtr appHint);

    [DllImport("McastClntR.dll")]
    public static extern IntPtr McastClnt_GetAppHint(string symId);

    /// <summary>
    /// pSym points at unmanaged memory of McastClntSym's size, which must stay allocated until
    /// McastClnt_Stop returns; the native side writes each tick into it before invoking cbfn.
    /// </summary>
    [DllImport("McastClntR.dll")]
    public static extern int McastClnt_Start(
        int appId, string mcastAddr, string ifaceAddr, 
        McastClnt_Cbfn cbfn, IntPtr pSym,
        int isCbWithHint);
    
    [DllImport("McastClntR.dll")]
    public static extern int McastClnt_Stop(int appId, int isWait);
}

}
