/*
 * Declares the delegates for the transport's connect, disconnect and error events. Each passes the
 * transport as a COM interface, and only the error event adds a BSTR message.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace MBusAPI
{
	[TypeIdentifier("80657b39-789c-44b3-b6fd-7b1e0eea8dce", "MBusAPI.IMdTransportEvents_OnConnectedEventHandler")]
	public delegate void IMdTransportEvents_OnConnectedEventHandler([In] [MarshalAs(UnmanagedType.Interface)] MdTransport Transport);

	[TypeIdentifier("80657b39-789c-44b3-b6fd-7b1e0eea8dce", "MBusAPI.IMdTransportEvents_OnDisconnectedEventHandler")]
	public delegate void IMdTransportEvents_OnDisconnectedEventHandler([In] [MarshalAs(UnmanagedType.Interface)] MdTransport Transport);

	/// <summary>
	/// Takes the same transport parameter as the other two events, plus the error text marshalled
	/// as a BSTR.
	/// </summary>
	[TypeIdentifier("80657b39-789c-44b3-b6fd-7b1e0eea8dce", "MBusAPI.IMdTransportEvents_OnErrorEventHandler")]
	public delegate void IMdTransportEvents_OnErrorEventHandler([In] [MarshalAs(UnmanagedType.Interface)] MdTransport Transport, [In] [MarshalAs(UnmanagedType.BStr)] string ErrorMessage);
}
