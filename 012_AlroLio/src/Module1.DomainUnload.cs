/*
 * Holds the start-up and shutdown state of Module1 and the handler that tears the module down when
 * the domain unloads. DomainUnload acts only after moduleInitialized is set, and the atomic
 * exchange on moduleUninitialized lets only the first caller through. That caller decrements bp,
 * runs the app-exit callbacks, and calls dy() only when the decrement reached zero.
 * ShouldRunExitCallbacks combines the bm, bo and native start-up flags to decide whether exit
 * callbacks are still owed.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using b;

internal unsafe partial class Module1
{
    [FixedAddressValueType]
    internal static int moduleUninitialized;

    [FixedAddressValueType]
    internal static Progress.State initializationProgress;

    [FixedAddressValueType]
    internal static bool initializationFlag;

    [FixedAddressValueType]
    internal static Progress.State vtableProgress;

    [FixedAddressValueType]
    internal static int moduleInitialized;

    [FixedAddressValueType]
    internal static Progress.State nativeProgress;

    [FixedAddressValueType]
    internal static Progress.State appDomainProgress;

    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// The begin and end fields hold encoded pointers into a 32-entry function-pointer table
    /// allocated by _initatexit_app_domain. Both start equal, which means the list is empty.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// The raw value of a GCHandle, turned back into a handle by GetSharedHandle.
    /// AcquireSharedHandle and ReleaseSharedHandle keep sharedHandleCount in step with it.
    /// </summary>
    [FixedAddressValueType]
    internal static void* sharedHandle;

    [FixedAddressValueType]
    internal static int sharedHandleCount;

    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        if (moduleInitialized != 0 && Interlocked.Exchange(ref moduleUninitialized, 1) == 0)
        {
            bool value = Interlocked.Decrement(ref bp) == 0;
            RunAppExitCallback();
            if (value)
            {
                dy();
            }
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldRunExitCallbacks()
    {
        return (dd() && !bm) || (de() && !bo && __native_startup_state == __enative_startup_state.uninitialized);
    }

    [SecuritySafeCritical]
    internal unsafe static int KeepAliveInitializer(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }
}
