/*
 * Declares the managed view of a COM order-routing library: two connection interfaces, their event
 * interfaces, a name/value container, and a family of order and quote request interfaces that
 * share the IOrder member set. Callers build request objects and NameValue containers, pass them
 * to a connection's Connect and Send methods, and get a ConnectResultEnum or SendResultEnum back.
 * IASyncConnection send methods take only the request. IOdrConnection send methods also take a
 * NameValue and an int timeout. The event interfaces and matching delegate types describe the
 * callbacks a connection raises, each of which receives the connection object itself.
 */
namespace DallaTor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// The Guid is the interface identifier the runtime requests from the COM object, so it must
    /// match the registered type library exactly. TypeLibType 0x1040 combines the dual and
    /// dispatchable flags: early-bound calls go through the vtable in declaration order, and
    /// late-bound clients use the DispIds.
    /// </summary>
    [Guid("D39156AA-D3E4-4F7E-B6D7-266521DF836F"), TypeLibType((short) 0x1040)]
    [ComImport]
    public interface IASyncConnection
    {
        /// <summary>
        /// Declaration order fixes the vtable slots, so reordering or inserting members here would
        /// send calls to the wrong native function even though every DispId stayed the same. IP is
        /// marshaled as a BSTR and Port as an unsigned 16-bit value, which limits ports to 0
        /// through 65535.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)]
        int Create([In, MarshalAs(UnmanagedType.BStr)] string IP, [In] ushort Port);
        /// <summary>
        /// Both NameValue arguments are In-marshaled interface pointers, so the call cannot hand
        /// back a different object. Anything returned through LogonResult has to be written into
        /// the instance the caller passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xca)]
        ConnectResultEnum Connect([In, MarshalAs(UnmanagedType.Interface)] NameValue LogonInfo, [In, MarshalAs(UnmanagedType.Interface)] NameValue LogonResult, [In] int TimeoutSec);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcb)]
        bool Disconnect();
        [DispId(0xcc), MethodImpl(MethodImplOptions.InternalCall)]
        bool IsConnected();
        [DispId(0xcd), MethodImpl(MethodImplOptions.InternalCall)]
        void Destroy();
        /// <summary>
        /// Each send method here takes only the request object and returns a SendResultEnum, with
        /// no result container or timeout parameter, unlike the IOdrConnection send methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        SendResultEnum SendNewOrder([In, MarshalAs(UnmanagedType.Interface)] NewOrder NewOrder);
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        SendResultEnum SendCancelOrder([In, MarshalAs(UnmanagedType.Interface)] CancelOrder CancelOrder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)]
        SendResultEnum SendReduceOrder([In, MarshalAs(UnmanagedType.Interface)] ReduceOrder ReduceOrder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd1)]
        SendResultEnum SendQueryOrder([In, MarshalAs(UnmanagedType.Interface)] QueryOrder QueryOrder);
        /// <summary>
        /// DispId 210 is 0xd2, so the dispatch IDs continue without a gap from 0xc9.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(210)]
        SendResultEnum SendQuoteRequest([In, MarshalAs(UnmanagedType.Interface)] QuoteRequest QuoteRequest);
        [DispId(0xd3), MethodImpl(MethodImplOptions.InternalCall)]
        SendResultEnum SendNewQuote([In, MarshalAs(UnmanagedType.Interface)] NewQuote NewQuote);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd4)]
        SendResultEnum SendCancelQuote([In, MarshalAs(UnmanagedType.Interface)] CancelQuote CancelQuote);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd5)]
        SendResultEnum SendQueryQuote([In, MarshalAs(UnmanagedType.Interface)] QueryQuote QueryQuote);
        [DispId(0xd6), MethodImpl(MethodImplOptions.InternalCall)]
        SendResultEnum SendChangePriceOrder([In, MarshalAs(UnmanagedType.Interface)] ChangePriceOrder ChangePriceOrder);
        /// <summary>
        /// CreatePT and DestroyPT hold the last two dispatch IDs, 0xd7 and 0xd8, and CreatePT takes
        /// the same parameters as Create.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd7)]
        int CreatePT([In, MarshalAs(UnmanagedType.BStr)] string IP, [In] ushort Port);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd8)]
        void DestroyPT();
    }

    /// <summary>
    /// InterfaceType 2 makes this a dispatch-only interface, so the event source calls its methods
    /// through IDispatch.Invoke by DispId. Member order does not matter here, but the Guid and the
    /// DispIds must match the source's type library.
    /// </summary>
    [TypeLibType((short) 0x1000), Guid("B48317C9-2BBF-4868-8275-ED05DC12AFF2"), InterfaceType((short) 2)]
    [ComImport]
    public interface IASyncConnectionEvents
    {
        /// <summary>
        /// Every callback receives the connection that raised it as its first argument, so one
        /// handler can serve several connections and still tell them apart.
        /// </summary>
        [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall)]
        void OnDisconnect([In, MarshalAs(UnmanagedType.Interface)] ASyncConnection Connection);
        [DispId(0xca), MethodImpl(MethodImplOptions.InternalCall)]
        void OnOrderAck([In, MarshalAs(UnmanagedType.Interface)] ASyncConnection Connection, [In, MarshalAs(UnmanagedType.Interface)] NameValue AckOrder);
        [DispId(0xcb), MethodImpl(MethodImplOptions.InternalCall)]
        void OnOrderConfirm([In, MarshalAs(UnmanagedType.Interface)] ASyncConnection Connection, [In, MarshalAs(UnmanagedType.Interface)] NameValue ConfirmOrder);
    }

    /// <summary>
    /// The three delegates below copy the event method signatures one for one, marshaling
    /// attributes included, so each one can bind to its matching event method. ComVisible(false)
    /// keeps them out of any type library exported from this assembly.
    /// </summary>
    [ComVisible(false)]
    public delegate void IASyncConnectionEvents_OnDisconnectEventHandler([In, MarshalAs(UnmanagedType.Interface)] ASyncConnection Connection);

    [ComVisible(false)]
    public delegate void IASyncConnectionEvents_OnOrderAckEventHandler([In, MarshalAs(UnmanagedType.Interface)] ASyncConnection Connection, [In, MarshalAs(UnmanagedType.Interface)] NameValue AckOrder);

    [ComVisible(false)]
    public delegate void IASyncConnectionEvents_OnOrderConfirmEventHandler([In, MarshalAs(UnmanagedType.Interface)] ASyncConnection Connection, [In, MarshalAs(UnmanagedType.Interface)] NameValue ConfirmOrder);

    /// <summary>
    /// A ComImport interface does not inherit its base's vtable slots, so ICancelOrder redeclares
    /// all four IOrder members with the same DispIds. Without this, the derived vtable would begin
    /// with the wrong methods.
    /// </summary>
    [ComImport, Guid("6FC25486-E7FA-4040-8A63-D6FD76A22BD9"), TypeLibType((short) 0x1040)]
    public interface ICancelOrder : IOrder
    {
        /// <summary>
        /// The order text comes back as a BSTR, which the marshaler turns into a managed string and
        /// then frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getOrderString();
        [DispId(0xce), MethodImpl(MethodImplOptions.InternalCall)]
        void getInstance(out int Value);
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        void Attach([In] ref int Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)]
        void Detach();
    }

    /// <summary>
    /// Same four-member layout and DispIds as ICancelOrder, redeclared for the same vtable reason;
    /// only the Guid differs.
    /// </summary>
    [TypeLibType((short) 0x1040), Guid("F7EED64C-10DD-46EB-91B9-ADA484DBAB89"), ComImport]
    public interface ICancelQuote : IOrder
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getOrderString();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        void getInstance(out int Value);
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        void Attach([In] ref int Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)]
        void Detach();
    }

    /// <summary>
    /// Same layout as the other IOrder-derived interfaces, distinguished only by its Guid.
    /// </summary>
    [TypeLibType((short) 0x1040), ComImport, Guid("47C479F5-12F2-4133-B8D0-6449FBB27AD1")]
    public interface IChangePriceOrder : IOrder
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getOrderString();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        void getInstance(out int Value);
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        void Attach([In] ref int Value);
        [DispId(0xd0), MethodImpl(MethodImplOptions.InternalCall)]
        void Detach();
    }

    /// <summary>
    /// This is the key/value container used here for logon data, logon results, order results and
    /// event payloads. Every name and value crosses the boundary as a BSTR.
    /// </summary>
    [TypeLibType((short) 0x1040), Guid("721B6740-D9A6-427D-BF8A-0B20A0116B1A"), ComImport]
    public interface INameValue
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetValue([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(0xca), MethodImpl(MethodImplOptions.InternalCall)]
        void SetValue([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Value);
        /// <summary>
        /// DeleteNameValue reports an int result, while IsEmpty below reports a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcb)]
        int DeleteNameValue([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(0xcc), MethodImpl(MethodImplOptions.InternalCall)]
        bool IsEmpty();
        /// <summary>
        /// GetNameValueObject returns an int, and Attach takes an int by reference. This follows
        /// the same int-based pattern as getInstance and Attach on the order interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)]
        int GetNameValueObject();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        void Attach([In] ref int Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcf)]
        void Detach();
    }

    /// <summary>
    /// Same layout as ICancelOrder; callers reach it by this Guid when passing a NewOrder to a
    /// connection.
    /// </summary>
    [TypeLibType((short) 0x1040), Guid("EBD4CF33-D6BA-48FD-A354-B995B91A1D76"), ComImport]
    public interface INewOrder : IOrder
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getOrderString();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        void getInstance(out int Value);
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        void Attach([In] ref int Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)]
        void Detach();
    }

    /// <summary>
    /// Same four redeclared IOrder members; only the Guid separates it from the other request
    /// interfaces.
    /// </summary>
    [Guid("74BEEFA3-5A1C-4413-A393-E4D717756488"), TypeLibType((short) 0x1040), ComImport]
    public interface INewQuote : IOrder
    {
        [DispId(0xcd), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getOrderString();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        void getInstance(out int Value);
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        void Attach([In] ref int Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)]
        void Detach();
    }

    /// <summary>
    /// Create, Connect, Disconnect and IsConnected share signatures and DispIds with
    /// IASyncConnection. Even so, the two connection interfaces are not interchangeable, because
    /// their Guids differ and these send methods take extra parameters.
    /// </summary>
    [Guid("C5BF0605-65E5-4EB3-B9F9-12AF4CD980B4"), TypeLibType((short) 0x1040), ComImport]
    public interface IOdrConnection
    {
        [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall)]
        int Create([In, MarshalAs(UnmanagedType.BStr)] string IP, [In] ushort Port);
        [DispId(0xca), MethodImpl(MethodImplOptions.InternalCall)]
        ConnectResultEnum Connect([In, MarshalAs(UnmanagedType.Interface)] NameValue LogonInfo, [In, MarshalAs(UnmanagedType.Interface)] NameValue LogonResult, [In] int TimeoutSec);
        [DispId(0xcb), MethodImpl(MethodImplOptions.InternalCall)]
        bool Disconnect();
        [DispId(0xcc), MethodImpl(MethodImplOptions.InternalCall)]
        bool IsConnected();
        /// <summary>
        /// Destroy uses DispId 0xce here and leaves 0xcd to SendQuoteRequest, so this interface's
        /// dispatch IDs do not line up with IASyncConnection's. Late-bound callers must use this
        /// interface's own numbers, while the vtable still puts Destroy fifth.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        void Destroy();
        /// <summary>
        /// Each send passes the request, a NameValue and an int timeout. Because the NameValue is
        /// In-marshaled, anything returned through it appears in the caller's own instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcf)]
        SendResultEnum SendNewOrder([In, MarshalAs(UnmanagedType.Interface)] NewOrder NewOrder, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)]
        SendResultEnum SendCancelOrder([In, MarshalAs(UnmanagedType.Interface)] CancelOrder CancelOrder, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd1)]
        SendResultEnum SendReduceOrder([In, MarshalAs(UnmanagedType.Interface)] ReduceOrder ReduceOrder, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
        /// <summary>
        /// Declared after SendReduceOrder, so it occupies the ninth method slot even though its
        /// DispId 0xcd is lower than any other send method's here.
        /// </summary>
        [DispId(0xcd), MethodImpl(MethodImplOptions.InternalCall)]
        SendResultEnum SendQuoteRequest([In, MarshalAs(UnmanagedType.Interface)] QuoteRequest QuoteRequest, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
        [DispId(210), MethodImpl(MethodImplOptions.InternalCall)]
        SendResultEnum SendNewQuote([In, MarshalAs(UnmanagedType.Interface)] NewQuote NewQuote, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd3)]
        SendResultEnum SendCancelQuote([In, MarshalAs(UnmanagedType.Interface)] CancelQuote CancelQuote, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
        /// <summary>
        /// SendQueryOrder is declared after SendCancelQuote here, not in IASyncConnection's order,
        /// so slot positions differ between the two connection interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd4)]
        SendResultEnum SendQueryOrder([In, MarshalAs(UnmanagedType.Interface)] QueryOrder QueryOrder, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
        [DispId(0xd5), MethodImpl(MethodImplOptions.InternalCall)]
        SendResultEnum SendQueryQuote([In, MarshalAs(UnmanagedType.Interface)] QueryQuote QueryQuote, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
        [DispId(0xd6), MethodImpl(MethodImplOptions.InternalCall)]
        SendResultEnum SendChangePriceOrder([In, MarshalAs(UnmanagedType.Interface)] ChangePriceOrder ChangePriceOrder, [In, MarshalAs(UnmanagedType.Interface)] NameValue OrderResult, [In] int TimeoutSec);
    }

    /// <summary>
    /// This is dispatch-only like IASyncConnectionEvents, but it declares only disconnect and
    /// socket-error callbacks, with no order acknowledgements.
    /// </summary>
    [TypeLibType((short) 0x1000), Guid("34C7817C-A79F-4C37-B11E-93587C667D25"), InterfaceType((short) 2), ComImport]
    public interface IOdrConnectionEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)]
        void OnDisconnect([In, MarshalAs(UnmanagedType.Interface)] OdrConnection Connection);
        /// <summary>
        /// ErrCode arrives as a plain int, so handlers see the code exactly as the COM side reports
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xca)]
        void OnSocketError([In, MarshalAs(UnmanagedType.Interface)] OdrConnection Connection, [In] int ErrCode);
    }

    /// <summary>
    /// These two delegates mirror the IOdrConnectionEvents signatures, including the marshaling of
    /// the OdrConnection argument.
    /// </summary>
    [ComVisible(false)]
    public delegate void IOdrConnectionEvents_OnDisconnectEventHandler([In, MarshalAs(UnmanagedType.Interface)] OdrConnection Connection);

    [ComVisible(false)]
    public delegate void IOdrConnectionEvents_OnSocketErrorEventHandler([In, MarshalAs(UnmanagedType.Interface)] OdrConnection Connection, [In] int ErrCode);

    [Guid("E5F34023-E5D1-4396-A5A0-8983E376DD92"), ComImport, TypeLibType((short) 0x1040)]
    public partial interface IOrder
    {
        /// <summary>
        /// IOrder is the base of every order and quote interface declared here. Its DispIds 0xcd
        /// through 0xd0 are repeated unchanged in each derived interface.
        /// </summary>
        [DispId(0xcd), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getOrderString();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)]
        void getInstance(out int Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcf)]
        void Attach([In] ref int Value);
        [DispId(0xd0), MethodImpl(MethodImplOptions.InternalCall)]
        void Detach();
    }

    /// <summary>
    /// Same redeclared IOrder layout; the Guid alone identifies the query-order request.
    /// </summary>
    [TypeLibType((short) 0x1040), ComImport, Guid("DB547383-83F6-479D-93ED-730E90101F32")]
    public interface IQueryOrder : IOrder
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getOrderString();
        [DispId(0xce), MethodImpl(MethodImplOptions.InternalCall)]
        void getInstance(out int Value);
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        void Attach([In] ref int Value);
        [DispId(0xd0), MethodImpl(MethodImplOptions.InternalCall)]
        void Detach();
    }

    /// <summary>
    /// Same redeclared IOrder layout, identified by its own Guid.
    /// </summary>
    [Guid("6A1032D2-EDBD-4B67-B457-83809C46F474"), ComImport, TypeLibType((short) 0x1040)]
    public interface IQueryQuote : IOrder
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getOrderString();
        [DispId(0xce), MethodImpl(MethodImplOptions.InternalCall)]
        void getInstance(out int Value);
        [DispId(0xcf), MethodImpl(MethodImplOptions.InternalCall)]
        void Attach([In] ref int Value);
        /// <summary>
        /// Detach is the fourth slot. Any new member belongs after it so that the first four slots
        /// keep matching IOrder.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)]
        void Detach();
    }
}
