/*
 * Provides start-up helpers: a check of the recorded native loader reasons before managed
 * initialization, an exception builder for failures during load cleanup, and a field-by-field
 * conversion of a native _GUID into System.Guid.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using b;

internal unsafe partial class Module1
{
    /// <summary>
    /// uint.MaxValue means no reason has been recorded. With no DllMain reason, or with any vcclrit
    /// reason, the result is true. Otherwise it is true only for a DllMain reason other than 0 or
    /// 1: reason 1 with no vcclrit reason gives false.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsManagedInitializationSafe()
    {
        int dllmainReasonSet;
        if (__native_dllmain_reason == uint.MaxValue)
        {
            dllmainReasonSet = 0;
        }
        else
        {
            dllmainReasonSet = 1;
        }
        if (dllmainReasonSet == 0)
        {
            return true;
        }
        int vcclritReasonSet;
        if (__native_vcclrit_reason == uint.MaxValue)
        {
            vcclritReasonSet = 0;
        }
        else
        {
            vcclritReasonSet = 1;
        }
        if (vcclritReasonSet != 0)
        {
            return true;
        }
        int obj;
        if (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u)
        {
            obj = 1;
        }
        else
        {
            obj = 0;
        }
        return (byte)obj != 0;
    }

    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    [SecuritySafeCritical]
    internal unsafe static Guid ToGuid(_GUID* guid)
    {
        byte* bytes = (byte*)guid;
        // Follows the _GUID layout: a 32-bit field, two 16-bit fields in host byte order, then
        // eight bytes copied unchanged.
        Guid result = new Guid((uint)(*(int*)bytes), *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
        return result;
    }
}
