/*
 * Declares the managed view of a COM control: a creatable coclass and a dispatch interface, both
 * listing the same fourteen methods under dispatch IDs -552 and 0 through 12. Every method is
 * extern with no managed body. Each call therefore leaves managed code and is served by the native
 * object, with the runtime converting each string into the form its MarshalAs attribute names.
 * Most calls end with an int ReqType, and the registration calls return an int produced natively.
 * Results that the control pushes back arrive through the separate event interface.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CynoLin
{
	/// <summary>
	/// Runtime-callable wrapper over the broker's quote control; instances are created by COM
	/// through the class GUID, never constructed in managed code, and every member below forwards
	/// to the native object. Events are raised on the _DMelvoTraEvents source interface named
	/// in ComSourceInterfaces, whose string must keep its double null terminator.
	/// </summary>
	[ComImport]
	[DefaultMember("SetMktLogon")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
	[Guid("8E7FB42A-1137-467E-98C6-830C9B02EA82")]
	[ComSourceInterfaces("CynoLin._DMelvoTraEvents\0\0")]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class MelvoTraClass : _DMelvoTra, MelvoTra, _DMelvoTraEvents_Event
	{
		/// <summary>
		/// Dispatch ID -552 is the standard OLE ID reserved for a control's About box, so
		/// containers that look for that ID find this method whatever it is called.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(-552)]
		public virtual extern void AboutBox();

		/// <summary>
		/// Dispatch ID 0 is the default-member ID, and DefaultMember names this same method. A
		/// late-bound call with no member name therefore lands here, and changing one without the
		/// other splits the default. All four strings go out as BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(0)]
		public virtual extern void SetMktLogon([MarshalAs(UnmanagedType.BStr)] string user, [MarshalAs(UnmanagedType.BStr)] string pass, [MarshalAs(UnmanagedType.BStr)] string ip, [MarshalAs(UnmanagedType.BStr)] string port, int ReqType);

		/// <summary>
		/// Same shape as SetMktLogon minus the pass argument, and the three strings are again
		/// marshalled as BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void SetMktConnection([MarshalAs(UnmanagedType.BStr)] string user, [MarshalAs(UnmanagedType.BStr)] string ip, [MarshalAs(UnmanagedType.BStr)] string port, int ReqType);

		/// <summary>
		/// The int result is whatever the native method returns, and nothing here interprets it.
		/// updmode is sent as a BSTR string, whereas the OnRegError event reports updmode back as
		/// an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern int AddMktReg([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string updmode, int ReqType);

		/// <summary>
		/// Unlike AddMktReg, this takes no updmode, only the symbol and ReqType.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern int DelMktReg([MarshalAs(UnmanagedType.BStr)] string symbol, int ReqType);

		/// <summary>
		/// Both arguments are plain ints passed by value, and no managed check runs before the
		/// native call.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void SetLog(int __MIDL___DMelvoTra0000, int __MIDL___DMelvoTra0001);

		/// <summary>
		/// Same two-int shape as SetLog, and nothing beyond the two values is marshalled.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void SetDetailLog(int __MIDL___DMelvoTra0002, int __MIDL___DMelvoTra0003);

		/// <summary>
		/// The two ints reach the native control unchanged, because an extern method has no managed
		/// body in which to validate them.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void SetConnectionTimeOutSec(int __MIDL___DMelvoTra0004, int __MIDL___DMelvoTra0005);

		/// <summary>
		/// Dispatch IDs must stay equal to those in _DMelvoTra, because callers that bind late
		/// resolve members by ID and not by name.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern int AddTickReg([MarshalAs(UnmanagedType.LPWStr)] string strSymbol, [MarshalAs(UnmanagedType.LPWStr)] string updmode, int ReqType);

		/// <summary>
		/// From dispatch ID 7 onward, strings are marshalled as LPWStr, a pointer to a
		/// null-terminated UTF-16 buffer, instead of the length-prefixed BSTR used by IDs 0 to 3.
		/// The native side sees a string with an embedded null character only up to that null.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern int DelTickReg([MarshalAs(UnmanagedType.LPWStr)] string symbol, int ReqType);

		/// <summary>
		/// The start and end times travel as text, so their format is whatever the native control
		/// parses. No DateTime conversion happens on this side.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern int GetTickRangeData([MarshalAs(UnmanagedType.LPWStr)] string strSymbol, [MarshalAs(UnmanagedType.LPWStr)] string strStartTime, [MarshalAs(UnmanagedType.LPWStr)] string strEndTime, int ReqType);

		/// <summary>
		/// Same parameters as AddMktReg, but the strings go out as LPWStr rather than BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(10)]
		public virtual extern int AddMktRegLimit([MarshalAs(UnmanagedType.LPWStr)] string symbol, [MarshalAs(UnmanagedType.LPWStr)] string updmode, int ReqType);

		/// <summary>
		/// Same signature and marshalling as AddTickReg.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(11)]
		public virtual extern int AddTickRegLimit([MarshalAs(UnmanagedType.LPWStr)] string strSymbol, [MarshalAs(UnmanagedType.LPWStr)] string updmode, int ReqType);

		/// <summary>
		/// Returns void, so unlike the registration calls it hands the caller no int to check.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(12)]
		public virtual extern void SetSendTimePack([MarshalAs(UnmanagedType.LPWStr)] string strTradeType, [MarshalAs(UnmanagedType.LPWStr)] string strStatus, int ReqType);
	}

	/// <summary>
	/// Because this is an IDispatch-only interface, calls through it are routed by dispatch ID and
	/// not by vtable slot. Declaration order here is therefore free, but each DispId must match the
	/// native control. DefaultMember again points at the method holding ID 0.
	/// </summary>
	[ComImport]
	[DefaultMember("SetMktLogon")]
	[Guid("48BD1D0C-21D8-4B72-8850-9909A7D8C205")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DMelvoTra
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(-552)]
		void AboutBox();

		/// <summary>
		/// A call made through this interface uses the MarshalAs attributes declared here rather
		/// than the class's. The BStr and LPWStr choices must be kept identical in both places, or
		/// the same method marshals differently depending on the reference type used.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(0)]
		void SetMktLogon([MarshalAs(UnmanagedType.BStr)] string user, [MarshalAs(UnmanagedType.BStr)] string pass, [MarshalAs(UnmanagedType.BStr)] string ip, [MarshalAs(UnmanagedType.BStr)] string port, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(1)]
		void SetMktConnection([MarshalAs(UnmanagedType.BStr)] string user, [MarshalAs(UnmanagedType.BStr)] string ip, [MarshalAs(UnmanagedType.BStr)] string port, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(2)]
		int AddMktReg([MarshalAs(UnmanagedType.BStr)] string symbol, [MarshalAs(UnmanagedType.BStr)] string updmode, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(3)]
		int DelMktReg([MarshalAs(UnmanagedType.BStr)] string symbol, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		void SetLog(int __MIDL___DMelvoTra0000, int __MIDL___DMelvoTra0001);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		void SetDetailLog(int __MIDL___DMelvoTra0002, int __MIDL___DMelvoTra0003);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(6)]
		void SetConnectionTimeOutSec(int __MIDL___DMelvoTra0004, int __MIDL___DMelvoTra0005);

		/// <summary>
		/// The switch to LPWStr at ID 7 is repeated here so that interface calls and class calls
		/// hand the native side the same string form.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(7)]
		int AddTickReg([MarshalAs(UnmanagedType.LPWStr)] string strSymbol, [MarshalAs(UnmanagedType.LPWStr)] string updmode, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(8)]
		int DelTickReg([MarshalAs(UnmanagedType.LPWStr)] string symbol, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(9)]
		int GetTickRangeData([MarshalAs(UnmanagedType.LPWStr)] string strSymbol, [MarshalAs(UnmanagedType.LPWStr)] string strStartTime, [MarshalAs(UnmanagedType.LPWStr)] string strEndTime, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(10)]
		int AddMktRegLimit([MarshalAs(UnmanagedType.LPWStr)] string symbol, [MarshalAs(UnmanagedType.LPWStr)] string updmode, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(11)]
		int AddTickRegLimit([MarshalAs(UnmanagedType.LPWStr)] string strSymbol, [MarshalAs(UnmanagedType.LPWStr)] string updmode, int ReqType);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(12)]
		void SetSendTimePack([MarshalAs(UnmanagedType.LPWStr)] string strTradeType, [MarshalAs(UnmanagedType.LPWStr)] string strStatus, int ReqType);
	}
}
