/*
 * Turns native callbacks into events on an AlroLio.OrderConnection and supplies the string helpers
 * they use. Each Handle method reads the 32-bit value at byte offset 4 of the native TAlroLioSpi
 * struct as a GCHandle. It raises the matching raise_On event only while that handle still has a
 * target, after converting string and struct arguments to managed values. InitAutoStrPtr and
 * FreeAutoStrPtr pair an unmanaged ANSI copy of a string with its length. Utf8ToString and
 * IsValidUtf8 decode and check null-terminated UTF-8 buffers.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using OrderConnectionImpl;

internal unsafe partial class Module1
{
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static void HandleConnected(Native.TAlroLioSpi* t)
    {
        // Casting a zero value to GCHandle throws InvalidOperationException, so this slot must
        // hold an allocated handle for as long as native callbacks can arrive. A null Target makes
        // the callback a no-op.
        nint handlePointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
        GCHandle gCHandle = (GCHandle)handlePointer;
        if (gCHandle.Target != null)
        {
            nint targetPointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
            gCHandle = (GCHandle)targetPointer;
            ((AlroLio.OrderConnection)gCHandle.Target).raise_OnConnected();
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static void HandleDisconnected(Native.TAlroLioSpi* t)
    {
        nint handlePointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
        GCHandle gCHandle = (GCHandle)handlePointer;
        if (gCHandle.Target != null)
        {
            nint targetPointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
            gCHandle = (GCHandle)targetPointer;
            ((AlroLio.OrderConnection)gCHandle.Target).raise_OnDisconnected();
        }
    }

    /// <summary>
    /// The reply is decoded before the handle is checked, so it is converted even when no target
    /// receives it. The native enums are cast directly to the managed ones, so both must keep the
    /// same numbering.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static void HandleLogonReply(Native.TAlroLioSpi* t, sbyte* ReplyString, LogonResultEnum Result, int CID)
    {
        string text = Utf8ToString(ReplyString);
        nint handlePointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
        GCHandle gCHandle = (GCHandle)handlePointer;
        if (gCHandle.Target != null)
        {
            nint targetPointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
            gCHandle = (GCHandle)targetPointer;
            ((AlroLio.OrderConnection)gCHandle.Target).raise_OnLogonReply(text, (AlroLio.LogonResultEnum)Result, CID);
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static void HandleExecutionReport(Native.TAlroLioSpi* t, ExecutionReportMessage* Msg, ExecDupEnum PossDup)
    {
        nint messagePointer = new IntPtr(Msg);
        AlroLio.ExecutionReportMessage executionReportMessage = (AlroLio.ExecutionReportMessage)Marshal.PtrToStructure(messagePointer, typeof(AlroLio.ExecutionReportMessage));
        ExecutionReportMessage* ptr = (ExecutionReportMessage*)((nint)((void*)Msg) + 975);
        // PtrToStructure has already copied the message by the managed struct's layout. Text is
        // replaced from the bytes at offset 975 only when they pass IsValidUtf8; otherwise it
        // keeps the copied value.
        if (IsValidUtf8((sbyte*)ptr))
        {
            executionReportMessage.Text = Utf8ToString((sbyte*)ptr);
        }
        nint handlePointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
        GCHandle gCHandle = (GCHandle)handlePointer;
        if (gCHandle.Target != null)
        {
            nint targetPointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
            gCHandle = (GCHandle)targetPointer;
            ((AlroLio.OrderConnection)gCHandle.Target).raise_OnExecutionReport(executionReportMessage, (AlroLio.ExecDupEnum)PossDup);
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static void HandleRecoverFinished(Native.TAlroLioSpi* t, int Count)
    {
        nint handlePointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
        GCHandle gCHandle = (GCHandle)handlePointer;
        if (gCHandle.Target != null)
        {
            nint targetPointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
            gCHandle = (GCHandle)targetPointer;
            ((AlroLio.OrderConnection)gCHandle.Target).raise_OnRecoverFinished(Count);
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static void HandleCancelWorking(Native.TAlroLioSpi* t, CancelWorkingResultEnum Result, int Count)
    {
        nint handlePointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
        GCHandle gCHandle = (GCHandle)handlePointer;
        if (gCHandle.Target != null)
        {
            nint targetPointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
            gCHandle = (GCHandle)targetPointer;
            ((AlroLio.OrderConnection)gCHandle.Target).raise_OnCancelWorking((AlroLio.CancelWorkingResultEnum)Result, Count);
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static void HandleNews(Native.TAlroLioSpi* t, NewsMessage* Msg)
    {
        nint value = new IntPtr(Msg);
        AlroLio.NewsMessage newsMessage = (AlroLio.NewsMessage)Marshal.PtrToStructure(value, typeof(AlroLio.NewsMessage));
        // Text comes from byte offset 76 and Headline from the start of the message, and both
        // overwrite whatever PtrToStructure put in those fields.
        newsMessage.Text = Utf8ToString((sbyte*)((nint)((void*)Msg) + 76));
        newsMessage.Headline = Utf8ToString((sbyte*)Msg);
        nint handlePointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
        GCHandle gCHandle = (GCHandle)handlePointer;
        if (gCHandle.Target != null)
        {
            nint targetPointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
            gCHandle = (GCHandle)targetPointer;
            ((AlroLio.OrderConnection)gCHandle.Target).raise_OnNews(newsMessage);
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static void HandleRspQuery(Native.TAlroLioSpi* t, int QueryID, sbyte* Result)
    {
        string text = Utf8ToString(Result);
        nint handlePointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
        GCHandle gCHandle = (GCHandle)handlePointer;
        if (gCHandle.Target != null)
        {
            nint targetPointer = new IntPtr(*(int*)((nint)((void*)t) + 4));
            gCHandle = (GCHandle)targetPointer;
            ((AlroLio.OrderConnection)gCHandle.Target).raise_OnRspQuery(QueryID, text);
        }
    }

    /// <summary>
    /// Stores an HGlobal ANSI copy of str in the first field and its byte length at offset 4. The
    /// length is found by scanning to the terminator: for "abc", end stops at start + 3 and 3 is
    /// stored. A null str stores 0 as the pointer and leaves the length field untouched.
    /// </summary>
    internal unsafe static Native.CAutoStrPtr* InitAutoStrPtr(Native.CAutoStrPtr* t, string str)
    {
        if (str != null)
        {
            IntPtr hglobal = Marshal.StringToHGlobalAnsi(str);
            void* buffer = hglobal.ToPointer();
            *(int*)t = (int)buffer;
            void* start = buffer;
            void* end = start;
            if (*(sbyte*)start != 0)
            {
                do
                {
                    end = (void*)((nint)((byte*)end) + 1);
                }
                while (*(sbyte*)end != 0);
            }
            int length = (int)((byte*)end - (byte*)start);
            *(int*)((nint)((void*)t) + 4) = length;
        }
        else
        {
            *(int*)t = 0;
        }
        return t;
    }

    /// <summary>
    /// Frees the buffer only when the pointer field is non-zero, so a struct built from a null
    /// string needs no special case. The field is not cleared, so each struct must be freed once.
    /// </summary>
    internal unsafe static void FreeAutoStrPtr(Native.CAutoStrPtr* t)
    {
        uint address = (uint)(*(int*)t);
        if (address != 0)
        {
            nint hglobal = new IntPtr(address);
            Marshal.FreeHGlobal(hglobal);
        }
    }

    internal unsafe static string Utf8ToString(sbyte* utf8String)
    {
        int length = MultiByteToWideChar(65001u, 0u, utf8String, -1, null, 0);
        if (length > 1)
        {
            int byteCount;
            if ((uint)length <= int.MaxValue)
            {
                byteCount = length << 1;
            }
            else
            {
                byteCount = -1;
            }
            char* ptr = (char*)@new((uint)byteCount);
            MultiByteToWideChar(65001u, 0u, utf8String, -1, ptr, length);
            string result = new string(ptr);
            delete(ptr);
            return result;
        }
        return "";
    }

    /// <summary>
    /// Accepts a null-terminated buffer only if every sequence is well-formed UTF-8. Single bytes
    /// are limited to tab, LF, CR and 32–126, so other control bytes fail. Each continuation test
    /// stops at the first byte outside its range, so a sequence cut short by the terminator fails
    /// without reading past it. Example: C3 A9 00 passes in one 2-byte step, while C0 80 fails
    /// because C0 is below 194.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsValidUtf8(sbyte* @string)
    {
        if (@string == null)
        {
            return false;
        }
        byte* ptr = (byte*)@string;
        while (*ptr != 0)
        {
            byte current = *ptr;
            if (current == 9 || current == 10 || current == 13 || (32 <= current && current <= 126))
            {
                ptr += 1;
            }
            else if (194 <= current && current <= 223 && 128 <= ptr[1] && ptr[1] <= 191)
            {
                ptr += 2;
            }
            else if ((current == 224 && 160 <= ptr[1] && ptr[1] <= 191 && 128 <= ptr[2] && ptr[2] <= 191)
                || (((225 <= current && current <= 236) || current == 238 || current == 239) && 128 <= ptr[1] && ptr[1] <= 191 && 128 <= ptr[2] && ptr[2] <= 191)
                || (current == 237 && 128 <= ptr[1] && ptr[1] <= 159 && 128 <= ptr[2] && ptr[2] <= 191))
            {
                ptr += 3;
            }
            else if ((current == 240 && 144 <= ptr[1] && ptr[1] <= 191 && 128 <= ptr[2] && ptr[2] <= 191 && 128 <= ptr[3] && ptr[3] <= 191)
                || (241 <= current && current <= 243 && 128 <= ptr[1] && ptr[1] <= 191 && 128 <= ptr[2] && ptr[2] <= 191 && 128 <= ptr[3] && ptr[3] <= 191)
                || (current == 244 && 128 <= ptr[1] && ptr[1] <= 143 && 128 <= ptr[2] && ptr[2] <= 191 && 128 <= ptr[3] && ptr[3] <= 191))
            {
                ptr += 4;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}
