/*
 * Declares the managed side of a creatable COM connection object. Every one of its sixteen methods
 * is an extern InternalCall, so COM interop supplies all of the behaviour and no C# body runs.
 * Callers reach the object through its implemented interfaces, because no class interface is
 * generated. Each method has a fixed dispatch id from 201 to 216, so late-bound callers reach the
 * same entry points. Its events come from the asynchronous event interface named in
 * ComSourceInterfaces; that list ends in a double null, as the attribute's format requires, and
 * the event provider in Interop.DallaTor.cs connects those events.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace DallaTor{

	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[System.Runtime.InteropServices.ComSourceInterfaces("DallaTor.IASyncConnectionEvents\0\0")]
	[Guid("A4D949C0-7F18-4AA8-8D7C-E4133BD40088")]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class ASyncConnectionClass : DallaTor.IASyncConnection, ASyncConnection, IASyncConnectionEvents_Event
	{
		/// <summary>
		/// The IP is marshalled as a BSTR and the port as an unsigned 16-bit value, so only 0
		/// through 65535 can be passed. The int result is the component's own status, and nothing
		/// here interprets it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(201)]
		public extern virtual int Create([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string IP, [In] ushort Port);
		/// <summary>
		/// Both NameValue arguments travel as COM interface pointers, so the component works on the
		/// caller's own objects, and anything it puts into LogonResult is visible afterwards.
		/// TimeoutSec is passed through with no range check on this side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(202)]
		public extern virtual DallaTor.ConnectResultEnum Connect([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.NameValue LogonInfo, [In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.NameValue LogonResult, [In] int TimeoutSec);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(203)]
		public extern virtual bool Disconnect();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(204)]
		public extern virtual bool IsConnected();
		/// <summary>
		/// Destroy returns nothing, so teardown gives the caller no status to check, unlike Create.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(205)]
		public extern virtual void Destroy();
		/// <summary>
		/// Each Send method hands a single request object over as an interface pointer and reports
		/// the outcome as a SendResultEnum value rather than a bool.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(206)]
		public extern virtual DallaTor.SendResultEnum SendNewOrder([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.NewOrder NewOrder);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(207)]
		public extern virtual DallaTor.SendResultEnum SendCancelOrder([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.CancelOrder CancelOrder);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(208)]
		public extern virtual DallaTor.SendResultEnum SendReduceOrder([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.ReduceOrder ReduceOrder);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(209)]
		public extern virtual DallaTor.SendResultEnum SendQueryOrder([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.QueryOrder QueryOrder);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(210)]
		public extern virtual DallaTor.SendResultEnum SendQuoteRequest([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.QuoteRequest QuoteRequest);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(211)]
		public extern virtual DallaTor.SendResultEnum SendNewQuote([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.NewQuote NewQuote);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(212)]
		public extern virtual DallaTor.SendResultEnum SendCancelQuote([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.CancelQuote CancelQuote);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(213)]
		public extern virtual DallaTor.SendResultEnum SendQueryQuote([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.QueryQuote QueryQuote);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(214)]
		public extern virtual DallaTor.SendResultEnum SendChangePriceOrder([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] DallaTor.ChangePriceOrder ChangePriceOrder);
		/// <summary>
		/// CreatePT takes the same IP and port types as Create but is a separate dispatch entry
		/// (215), paired by name with DestroyPT (216).
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(215)]
		public extern virtual int CreatePT([In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string IP, [In] ushort Port);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(216)]
		public extern virtual void DestroyPT();
	}
}
