/*
 * Declares the native functions the rest of Module1 calls: pointer encoding from KERNEL32, an
 * encoded-null getter from the C runtime, and unmanaged routines for allocation, UTF-8 conversion,
 * API creation, sleeping, runtime shutdown and unwind filtering. None has a managed body.
 * SuppressUnmanagedCodeSecurity skips the security stack walk on each call.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer", CallingConvention = CallingConvention.StdCall)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* DecodePointer(void* Ptr);

    [DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public unsafe static extern void* _encoded_null();

    /// <summary>
    /// The exit-list pointers stored by _initatexit_m and _initatexit_app_domain are encoded with
    /// this, so they must go through DecodePointer before being used as addresses.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer", CallingConvention = CallingConvention.StdCall)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public unsafe static extern void* EncodePointer(void* Ptr);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* pointer);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* @new(uint size);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern OrderConnectionImpl.IAlroLioApi* CreateAlroLioApi();

    /// <summary>
    /// With a null output buffer and zero output length, this returns the number of UTF-16 units
    /// needed, counting the terminator when multiByteLength is -1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int MultiByteToWideChar(uint codePage, uint flags, sbyte* multiByteString, int multiByteLength, char* wideCharString, int wideCharLength);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* _getFiberPtrId();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int messageNumber);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint milliseconds);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);
}
