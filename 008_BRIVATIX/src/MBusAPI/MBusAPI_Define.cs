/*
 * Declares the COM event delegate for a received message: subject and key arrive as BSTR strings,
 * and the message arrives as an interface.
 */
using System.Runtime.InteropServices;
namespace MBusAPI
{
	[TypeIdentifier("80657b39-789c-44b3-b6fd-7b1e0eea8dce", "MBusAPI.IMdListenerEvents_OnMessageReceivedEventHandler")]
	public delegate void IMdListenerEvents_OnMessageReceivedEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string Subject, [In] [MarshalAs(UnmanagedType.BStr)] string Key, [In] [MarshalAs(UnmanagedType.Interface)] MdMessage Msg);
}
