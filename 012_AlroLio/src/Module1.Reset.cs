/*
 * Resets the module's flags and progress states, records a failure message before each load stage,
 * and runs exit callbacks. InitializeDefaultAppDomain and RegisterUnloadEvents first write a
 * stage-specific message through the LanguageSupport message handle, so a failure inside the stage
 * is reported with that text. RegisterUnloadEvents attaches DomainUnload to the module
 * uninitializer. RunExitCallbacks calls _cexit and marks native start-up uninitialized only when
 * bs is set.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using b;

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the handle stored in the first 4 bytes and zeroes them. If the slot is already zero,
    /// the cast throws InvalidOperationException.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeHandleSlot(j* t)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)t));
        gCHandle.Free();
        *(int*)t = 0;
    }

    internal static void ResetModuleInitialized()
    {
        moduleInitialized = 0;
    }

    internal static void ResetModuleUninitialized()
    {
        moduleUninitialized = 0;
    }

    internal static void ResetInitializationFlag()
    {
        initializationFlag = false;
    }

    internal static void ResetNativeProgress()
    {
        nativeProgress = Progress.State.NotStarted;
    }

    internal static void ResetVtableProgress()
    {
        vtableProgress = Progress.State.NotStarted;
    }

    internal static void ResetAppDomainProgress()
    {
        appDomainProgress = Progress.State.NotStarted;
    }

    internal static void ResetInitializationProgress()
    {
        initializationProgress = Progress.State.NotStarted;
    }

    [SecurityCritical]
    internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* t)
    {
        SetMessage((r*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        dg();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void RegisterUnloadEvents(LanguageSupport* t)
    {
        SetMessage((r*)t, "The C++ module failed to load during registration for the unload events.\n");
        EventHandler unloadHandler = new EventHandler(DomainUnload);
        ModuleUninitializer._ModuleUninitializer.AddHandler(unloadHandler);
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal unsafe static int RunExitCallbacks(void* cookie)
    {
        _exit_callback();
        // ShouldRunExitCallbacks reads bm and bo, so clearing them here changes what it returns on
        // later calls.
        bm = false;
        if (bs)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.uninitialized;
            bs = false;
        }
        bo = false;
        return 0;
    }
}
