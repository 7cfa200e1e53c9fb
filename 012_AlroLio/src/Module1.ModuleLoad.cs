/*
 * Runs module loading and the reference-counted resources it needs. LoadModule stores a failure
 * message in the GCHandle whose raw value fills the first 4 bytes of the LanguageSupport struct,
 * raises bp, then calls dv. On any exception it undoes the count through CleanupAfterFailure and
 * throws a ModuleLoadException carrying the current message. The shared-handle counter guards the
 * two exit-list initializers, which each set up a 32-slot callback table behind an encoded
 * pointer.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using b;

internal unsafe partial class Module1
{
    /// <summary>
    /// App-exit callbacks always run here, and dy() also runs when bp drops to zero. An exception
    /// raised during cleanup is rethrown wrapped together with the original, so the first failure
    /// is kept.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static void CleanupAfterFailure(LanguageSupport* t, Exception innerException)
    {
        try
        {
            if (Interlocked.Decrement(ref bp) == 0)
            {
                RunAppExitCallback();
                dy();
            }
            else
            {
                RunAppExitCallback();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [SecurityCritical]
    internal static LanguageSupport* ConstructLanguageSupport(LanguageSupport* t)
    {
        AllocateMessageHandle((r*)t);
        return t;
    }

    [SecurityCritical]
    internal static void DestructLanguageSupport(LanguageSupport* t)
    {
        FreeMessageHandle((r*)t);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LoadModule(LanguageSupport* t)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetMessage((r*)t, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The empty try with its work in finally keeps a thread abort from landing between the
            // increment and setting flag, so the catch blocks undo the count only when it was
            // raised.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref bp);
                flag = true;
            }
            // Any SetMessage call made while dv runs replaces the stored text, so the
            // ModuleLoadException below reports the last stage recorded.
            dv(t);
        }
        catch (Exception innerException)
        {
            if (flag)
            {
                CleanupAfterFailure(t, innerException);
            }
            throw new ModuleLoadException(GetMessage((r*)t), innerException);
        }
        catch
        {
            if (flag)
            {
                CleanupAfterFailure(t, null);
            }
            throw new ModuleLoadException(GetMessage((r*)t), null);
        }
    }

    /// <summary>
    /// Allocates a handle with no target and stores its raw value in 32 bits. SetMessage sets the
    /// target later, and FreeMessageHandle frees the handle and zeroes the field.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static r* AllocateMessageHandle(r* t)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)t = (int)value.ToPointer();
        return t;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeMessageHandle(r* t)
    {
        // A second call finds the field zeroed, and casting zero to GCHandle throws
        // InvalidOperationException.
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)t));
        gCHandle.Free();
        *(int*)t = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static r* SetMessage(r* t, string message)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)t));
        gCHandle.Target = message;
        return t;
    }

    [SecuritySafeCritical]
    internal static string GetMessage(r* t)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)t));
        return (string)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ValueType GetSharedHandle()
    {
        if (sharedHandle != null)
        {
            IntPtr handlePointer = new IntPtr(sharedHandle);
            return GCHandle.FromIntPtr(handlePointer);
        }
        return null;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasSharedHandle()
    {
        return ek() != null;
    }

    /// <summary>
    /// When HasSharedHandle reports none, this clears sharedHandle, passes a new object to ej and
    /// resets the count before the increment. The first acquisition therefore leaves
    /// sharedHandleCount at 1, and later ones only add to it.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AcquireSharedHandle()
    {
        if (!HasSharedHandle())
        {
            sharedHandle = null;
            ej(new object());
            sharedHandleCount = 0;
        }
        sharedHandleCount = sharedHandleCount + 1;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryAcquireSharedHandle()
    {
        AcquireSharedHandle();
        return HasSharedHandle();
    }

    /// <summary>
    /// Each release must match one acquisition. After two acquisitions, the second release brings
    /// the count to zero and calls el().
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseSharedHandle()
    {
        sharedHandleCount = sharedHandleCount - 1;
        if (sharedHandleCount == 0)
        {
            el();
        }
    }

    /// <summary>
    /// 128 bytes hold 32 four-byte function pointers. The encoded start goes into both bx and bz,
    /// 32 into bw, and the result is 1. If the shared handle could not be obtained, nothing is
    /// allocated and 0 is returned.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (TryAcquireSharedHandle() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            bx = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            bz = bx;
            bw = 32u;
            result = 1;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        bool flag = true;
        // Unlike _initatexit_m, this returns 1 whether or not the shared handle was obtained.
        if (TryAcquireSharedHandle() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The pointer value is used as a method metadata token of this module. ResolveMethodHandle
    /// throws if the token does not name a method here.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        RuntimeMethodHandle runtimeMethodHandle = GetThisModuleHandle().ResolveMethodHandle((int)(void*)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
