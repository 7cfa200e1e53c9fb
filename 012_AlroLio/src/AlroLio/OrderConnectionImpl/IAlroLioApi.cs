using System;
using System.Runtime.InteropServices;

namespace AlroLio.OrderConnectionImpl
{
    /// <summary>
    /// The API object that the native library's CreateAlroLioApi would return, written as managed
    /// code: an unmanaged block holding a GCHandle to the ApiSession that does the work (talking to
    /// the stand-in order server, stubs/OrderServer).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IAlroLioApi
    {
        public IntPtr Session;

        internal static unsafe IAlroLioApi* Create(OrderConnection owner)
        {
            IAlroLioApi* api = (IAlroLioApi*)Marshal.AllocHGlobal(sizeof(IAlroLioApi));
            api->Session = GCHandle.ToIntPtr(GCHandle.Alloc(new ApiSession(owner)));
            return api;
        }

        internal static unsafe ApiSession Of(IAlroLioApi* api)
        {
            if (api == null) throw new ObjectDisposedException("OrderConnection");
            return (ApiSession)GCHandle.FromIntPtr(api->Session).Target;
        }

        internal static unsafe void Release(IAlroLioApi* api)
        {
            if (api == null) return;
            GCHandle h = GCHandle.FromIntPtr(api->Session);
            ((ApiSession)h.Target).Disconnect();
            h.Free();
            Marshal.FreeHGlobal((IntPtr)api);
        }
    }
}
