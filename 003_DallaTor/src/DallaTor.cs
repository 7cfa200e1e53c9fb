/*
 * Declares the .NET interop surface for a COM component: ComImport interfaces and coclass wrappers
 * whose extern InternalCall methods have no C# body, so the runtime forwards each call to the
 * underlying COM object, plus enums whose values cross the boundary as plain integers. Every
 * interface and class here except NameValueClass and OdrConnectionClass declares the same four
 * members with DispIds 205 to 208. OdrConnectionClass takes those objects in its Send methods,
 * together with a NameValue for the result and a timeout in seconds, and returns a SendResultEnum
 * code. NameValueClass instead has ordinary C# bodies that forward to helpers of the same partial
 * class, and three of them throw. Each enum carries a second set of names that alias the first
 * set's numbers.
 */
namespace DallaTor {
    /// <summary>
    /// The GUID is the interface ID used when the runtime calls QueryInterface on a COM object. The
    /// four members repeat IOrder's because C# inheritance between ComImport interfaces does not
    /// carry the base's vtable slots. Each interface must list every method it exposes, in slot
    /// order. Reordering or removing one would send calls to the wrong native method.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("1088B6D0-4E03-43F2-8FA4-917DCACCA3DB")]
    [System.Runtime.InteropServices.TypeLibType((short)4160)]
    public interface IQuoteRequest : IOrder {
        /// <summary>
        /// The native BSTR comes back as a managed string. DispId 205 is the number late-bound
        /// callers dispatch on, so it must stay equal to the identifier the COM object assigns this
        /// member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getOrderString();
        /// <summary>
        /// The int comes back through an out parameter, so the caller need not initialise it.
        /// Whatever the variable held before is overwritten by the value the COM object writes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        void getInstance(out int Value);
        /// <summary>
        /// The int is passed by reference with [In]. The caller must supply an assignable variable;
        /// a literal or constant will not compile here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        void Attach([System.Runtime.InteropServices.In] ref int Value);
        /// <summary>
        /// Declared last, so it fills the fourth slot after getOrderString, getInstance and Attach.
        /// Inserting a member above it would shift its slot and break calls from managed code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        void Detach();
    }

    /// <summary>
    /// Same shape as IQuoteRequest but with its own interface ID. A cast from a COM object to
    /// IReduceOrder succeeds only if the object answers QueryInterface for this GUID, even though
    /// the member lists are identical.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("65836722-9A9B-4180-9379-E00BE5FC2C5F")]
    [System.Runtime.InteropServices.TypeLibType((short)4160)]
    public interface IReduceOrder : IOrder {
        /// <summary>
        /// Marshalling and DispIds match IQuoteRequest member for member; both interfaces number
        /// their four shared members 205 through 208.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getOrderString();
        /// <summary>
        /// As in IQuoteRequest, the value is produced on the native side and returned through the
        /// out parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        void getInstance(out int Value);
        /// <summary>
        /// Passed by reference to the native method. Only a variable can be supplied, so the caller
        /// keeps a local to hand over.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        void Attach([System.Runtime.InteropServices.In] ref int Value);
        /// <summary>
        /// Fourth and final slot of this interface. Its order relative to Attach matters for vtable
        /// dispatch, not just for readability.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        void Detach();
    }

    /// <summary>
    /// Enum values reach the COM object only as integers, so the names are purely C# labels.
    /// Because pairs such as mFutures and FUTURE share a value, ToString may return either name for
    /// that value. Code that compares names rather than values can therefore see a mismatch.
    /// </summary>
    [System.Runtime.InteropServices.Guid("76655317-DACB-45E8-856D-B85BC649FDCE")]
    public enum MarketEnum {
        /// <summary>
        /// Casting any other int, for example (MarketEnum)7, still compiles and runs without error.
        /// Enum.IsDefined is the way to reject values outside 0 and 1.
        /// </summary>
        mFutures = 0,
        mOption = 1,
        // Names the program (008) uses, from the later type library it was written against.
        FUTURE = 0,
        /// <summary>
        /// Same constant as mOption. A switch cannot have case labels for both OPTION and mOption;
        /// the compiler reports them as duplicate labels.
        /// </summary>
        OPTION = 1,
    }

    [System.Runtime.InteropServices.Guid("2E1F22C5-1750-404B-B6F3-FE062F8D631A")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class NameValueClass : INameValue, NameValue {
        /// <summary>
        /// Passes the name straight to Get and returns its result, marshalled as BSTR for COM
        /// callers. No checking happens here, so null or unknown names are handled entirely by Get.
        /// </summary>
        [System.Runtime.InteropServices.DispId(201)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual string GetValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name) => Get(Name);

        /// <summary>
        /// Forwards both strings to Set in the same order. Whether an existing name is replaced or
        /// added again is decided there.
        /// </summary>
        [System.Runtime.InteropServices.DispId(202)]
        public virtual void SetValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Value) => Set(Name, Value);

        /// <summary>
        /// Returns Delete's int unchanged, so its meaning is whatever Delete reports.
        /// </summary>
        [System.Runtime.InteropServices.DispId(203)]
        public virtual int DeleteNameValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name) => Delete(Name);

        /// <summary>
        /// Derived from Count rather than stored. An instance whose Count returns 0 reports true,
        /// while one whose Count returns 3 reports false.
        /// </summary>
        [System.Runtime.InteropServices.DispId(204)]
        public virtual bool IsEmpty() => Count() == 0;

        /// <summary>
        /// Always throws the exception that NoComObject builds. A caller expecting an int receives
        /// an exception instead.
        /// </summary>
        [System.Runtime.InteropServices.DispId(205)]
        public virtual int GetNameValueObject() => throw NoComObject();

        /// <summary>
        /// Throws before Value is used, so the caller's variable keeps the value it had.
        /// </summary>
        [System.Runtime.InteropServices.DispId(206)]
        public virtual void Attach([System.Runtime.InteropServices.In] ref int Value) => throw NoComObject();

        /// <summary>
        /// Throws like the two members above. None of these three ever completes normally on this
        /// class, unlike GetValue, SetValue, DeleteNameValue and IsEmpty.
        /// </summary>
        [System.Runtime.InteropServices.DispId(207)]
        public virtual void Detach() => throw NoComObject();
    }

    [System.Runtime.InteropServices.Guid("4EDD87B6-E282-4C90-8ACF-5E7A8C57D034")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class NewOrderClass : INewOrder, NewOrder {
        /// <summary>
        /// extern with InternalCall: the runtime routes the call to the COM object behind this
        /// instance and converts the returned BSTR to a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string getOrderString();

        /// <summary>
        /// The int is filled in by the COM object through the out parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        public virtual extern void getInstance(out int Value);

        /// <summary>
        /// The caller's int is handed to the native method by reference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        public virtual extern void Attach([System.Runtime.InteropServices.In] ref int Value);

        /// <summary>
        /// Fourth of the same four members. The DispIds 205 to 208 here match those on
        /// IQuoteRequest and IReduceOrder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        public virtual extern void Detach();
    }

    [System.Runtime.InteropServices.Guid("80B2D4CA-50A1-4565-B90D-DFB0E0F24A77")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class NewQuoteClass : INewQuote, NewQuote {
        /// <summary>
        /// Same signature and DispId as NewOrderClass.getOrderString. Late-bound callers can use
        /// either class the same way, but the two have distinct class GUIDs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string getOrderString();

        /// <summary>
        /// Out parameter written by the COM object; no managed code runs in between.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        public virtual extern void getInstance(out int Value);

        /// <summary>
        /// By-reference int passed to the native side unchanged in form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        public virtual extern void Attach([System.Runtime.InteropServices.In] ref int Value);

        /// <summary>
        /// No arguments and no result; any failure on the native side surfaces as an exception from
        /// the interop layer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        public virtual extern void Detach();
    }

    [System.Runtime.InteropServices.Guid("27FE0BC8-58EC-4FA8-AB10-7A5E14831040")]
    [System.Runtime.InteropServices.ComSourceInterfaces("DallaTor.IOdrConnectionEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class OdrConnectionClass : IOdrConnection, OdrConnection, IOdrConnectionEvents_Event {
        /// <summary>
        /// ComSourceInterfaces names IOdrConnectionEvents in a double-null-terminated list, and the
        /// class implements IOdrConnectionEvents_Event so the COM object's outgoing events can be
        /// subscribed to as .NET events. Create takes the IP as a BSTR and the port as a ushort,
        /// limiting it to 0 to 65535. An int must be cast explicitly, and in unchecked code 65536
        /// wraps to 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(201)]
        public virtual extern int Create([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string IP, [System.Runtime.InteropServices.In] ushort Port);

        /// <summary>
        /// Both NameValue arguments go over as COM interface pointers, and TimeoutSec is a plain
        /// int count of seconds. The result is a ConnectResultEnum, not the SendResultEnum the Send
        /// methods return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(202)]
        public virtual extern ConnectResultEnum Connect([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue LogonInfo, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue LogonResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// The bool result comes from the COM object; this wrapper adds no handling of its own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(203)]
        public virtual extern bool Disconnect();

        /// <summary>
        /// DispId 204 sits between Disconnect's 203 and 205. The number 205 belongs to
        /// SendQuoteRequest further down, not to the next member in source order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(204)]
        public virtual extern bool IsConnected();

        /// <summary>
        /// DispId 206 even though it is declared before the Send methods. Late-bound callers use
        /// the number, so source order and DispIds need not line up, but the numbers must stay as
        /// the COM object defines them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        public virtual extern void Destroy();

        /// <summary>
        /// Each Send method follows one pattern. The request object and a NameValue named
        /// OrderResult are passed as interface pointers, TimeoutSec is an int count of seconds, and
        /// the outcome is a SendResultEnum code such as 0 (srSucceed) or -1 (srNotConnected).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        public virtual extern SendResultEnum SendNewOrder([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NewOrder NewOrder, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// The CancelOrder object is marshalled as an interface pointer; the rest follows the same
        /// pattern as SendNewOrder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        public virtual extern SendResultEnum SendCancelOrder([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CancelOrder CancelOrder, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// DispId 209 continues the run that SendNewOrder starts at 207.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(209)]
        public virtual extern SendResultEnum SendReduceOrder([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ReduceOrder ReduceOrder, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// DispId 205 is out of sequence with its neighbours. The fourteen members of this class
        /// use each of the numbers 201 through 214 exactly once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        public virtual extern SendResultEnum SendQuoteRequest([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] QuoteRequest QuoteRequest, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// Quotes go through the same result-object and timeout arguments as orders.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(210)]
        public virtual extern SendResultEnum SendNewQuote([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NewQuote NewQuote, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// DispId 211; the marshalling is identical to SendNewQuote.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(211)]
        public virtual extern SendResultEnum SendCancelQuote([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CancelQuote CancelQuote, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// Queries also return a SendResultEnum rather than data. Any returned fields would have to
        /// come back through the OrderResult object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(212)]
        public virtual extern SendResultEnum SendQueryOrder([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] QueryOrder QueryOrder, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// DispId 213, paired with SendQueryOrder's 212.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(213)]
        public virtual extern SendResultEnum SendQueryQuote([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] QueryQuote QueryQuote, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);

        /// <summary>
        /// DispId 214 is the highest in the class; a new member would need an unused number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(214)]
        public virtual extern SendResultEnum SendChangePriceOrder([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ChangePriceOrder ChangePriceOrder, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NameValue OrderResult, [System.Runtime.InteropServices.In] int TimeoutSec);
    }

    [System.Runtime.InteropServices.Guid("EAE32E69-199B-427D-979E-218543305353")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class OrderClass : IOrder, Order {
        /// <summary>
        /// OrderClass exposes the same four members as the more specific request classes, at the
        /// same DispIds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string getOrderString();

        /// <summary>
        /// The value is produced by the COM object and returned through the out parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        public virtual extern void getInstance(out int Value);

        /// <summary>
        /// The caller supplies a variable passed by reference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        public virtual extern void Attach([System.Runtime.InteropServices.In] ref int Value);

        /// <summary>
        /// Last of the four; its DispId 208 matches every other class here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        public virtual extern void Detach();
    }

    /// <summary>
    /// The native side receives 0, 1 or 2. The second names are aliases, so (OrderTypeEnum)2
    /// compares equal to both otMarketWithProtection and MTL.
    /// </summary>
    [System.Runtime.InteropServices.Guid("006B3467-1F56-4C41-84EF-00486B916F4D")]
    public enum OrderTypeEnum {
        otLimit = 0,
        otMarket = 1,
        /// <summary>
        /// Highest defined value; 3 or above can still be cast in but is not defined.
        /// </summary>
        otMarketWithProtection = 2,
        // Names the program (008) uses, from the later type library it was written against.
        LMT = 0,
        MKT = 1,
        /// <summary>
        /// Alias of otMarketWithProtection; both names compile to the constant 2.
        /// </summary>
        MTL = 2,
    }

    /// <summary>
    /// Values 0 to 4 are defined, but peQuote (3) has no second name. Code written with the second
    /// set of names alone must use peQuote or a cast to reach 3.
    /// </summary>
    [System.Runtime.InteropServices.Guid("5C82B9F6-41CA-4A7C-BD22-D88DAB7B4A4E")]
    public enum PositionEffectEnum {
        peOpen = 0,
        peClose = 1,
        peDayTrade = 2,
        peQuote = 3,
        /// <summary>
        /// 4 is the highest value; AUTO below maps to it.
        /// </summary>
        peAuto = 4,
        // Names the program (008) uses, from the later type library it was written against.
        OPEN = 0,
        CLOSE = 1,
        DAY_TRADE = 2,
        /// <summary>
        /// Same constant as peAuto, so both names give identical results when passed to the COM
        /// object.
        /// </summary>
        AUTO = 4,
    }

    [System.Runtime.InteropServices.Guid("A8211FE2-3A1C-466B-8671-2E8A581C0576")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class QueryOrderClass : IQueryOrder, QueryOrder {
        /// <summary>
        /// QueryOrderClass: same four members and DispIds, with its own class GUID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string getOrderString();

        /// <summary>
        /// Out parameter filled by the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        public virtual extern void getInstance(out int Value);

        /// <summary>
        /// By-reference int handed to the native method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        public virtual extern void Attach([System.Runtime.InteropServices.In] ref int Value);

        /// <summary>
        /// Fourth member at DispId 208.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        public virtual extern void Detach();
    }

    [System.Runtime.InteropServices.Guid("415A865B-0BFB-47C8-966A-C9D7F5491C37")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class QueryQuoteClass : IQueryQuote, QueryQuote {
        /// <summary>
        /// QueryQuoteClass repeats the four-member shape at DispIds 205 to 208.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string getOrderString();

        /// <summary>
        /// Value comes back through the out parameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        public virtual extern void getInstance(out int Value);

        /// <summary>
        /// The int must be an assignable variable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        public virtual extern void Attach([System.Runtime.InteropServices.In] ref int Value);

        /// <summary>
        /// No arguments; the call goes straight to the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        public virtual extern void Detach();
    }

    [System.Runtime.InteropServices.Guid("E6A9130B-3061-41D6-9B29-4EB265B7474C")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class QuoteRequestClass : IQuoteRequest, QuoteRequest {
        /// <summary>
        /// QuoteRequestClass implements IQuoteRequest, whose vtable order these four declarations
        /// follow.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string getOrderString();

        /// <summary>
        /// Matches IQuoteRequest.getInstance at DispId 206.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        public virtual extern void getInstance(out int Value);

        /// <summary>
        /// Matches IQuoteRequest.Attach at DispId 207.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        public virtual extern void Attach([System.Runtime.InteropServices.In] ref int Value);

        /// <summary>
        /// Matches IQuoteRequest.Detach at DispId 208.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        public virtual extern void Detach();
    }

    [System.Runtime.InteropServices.Guid("B0058727-E341-4902-8891-43ACADDCEA3D")]
    [System.Runtime.InteropServices.TypeLibType(2)]
    [System.Runtime.InteropServices.ClassInterface((short)0)]
    public partial class ReduceOrderClass : IReduceOrder, ReduceOrder {
        /// <summary>
        /// ReduceOrderClass implements IReduceOrder, whose member order is the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string getOrderString();

        /// <summary>
        /// Out parameter written by the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        public virtual extern void getInstance(out int Value);

        /// <summary>
        /// By-reference int passed to the native side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        public virtual extern void Attach([System.Runtime.InteropServices.In] ref int Value);

        /// <summary>
        /// Last of the four, at DispId 208.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        public virtual extern void Detach();
    }

    /// <summary>
    /// Codes are mostly zero or negative, with two names for most values. A result of -3 is both
    /// srNoResponse and srServerTimeout, and ToString may show either. A value with no member, such
    /// as 5, prints as "5" and fails Enum.IsDefined.
    /// </summary>
    [System.Runtime.InteropServices.Guid("5BDB8EEB-002D-4D5A-90D0-43218E1C483A")]
    public enum SendResultEnum {
        srSucceed = 0,
        srNotConnected = -1,
        /// <summary>
        /// -2 has no second name, so it always prints as srSocketError.
        /// </summary>
        srSocketError = -2,
        srNoResponse = -3,
        srErrorResponse = -4,
        srAccountNoRights = -5,
        srNotInitialize = -6,
        srInvalidateArgument = -7,
        /// <summary>
        /// The only positive code. A check such as result &lt; 0 does not treat 201 as a failure,
        /// while result != srSucceed does.
        /// </summary>
        srConfirmTimeout = 201,
        // Names the program (008) uses, from the later type library it was written against,
        // paired with the codes above by the messages 008 shows for them.
        srSuccess = 0,
        srConnectionError = -1,
        srServerTimeout = -3,
        srServerError = -4,
        srUnAuthorized = -5,
        srUnknowError = -6,
        srArgeuError = -7,
    }

    /// <summary>
    /// Only 0 and 1 are defined. The second names are aliases, so sBuy == BUY is true.
    /// </summary>
    [System.Runtime.InteropServices.Guid("F0F0B218-CAC9-4050-98A4-5B5C18F5599C")]
    public enum SideEnum {
        sBuy = 0,
        sSell = 1,
        // Names the program (008) uses, from the later type library it was written against.
        BUY = 0,
        SELL = 1,
    }

    /// <summary>
    /// With QWR added, every value from 0 through 4 is defined. Value 3 exists only as
    /// tifAutoDelete and 4 only as QWR.
    /// </summary>
    [System.Runtime.InteropServices.Guid("00631455-64AE-4566-8568-F47BA0B27705")]
    public enum TimeInForceEnum {
        tifROD = 0,
        tifIOC = 1,
        tifFOK = 2,
        /// <summary>
        /// No second name maps to 3.
        /// </summary>
        tifAutoDelete = 3,
        // Names the program (008) uses, from the later type library it was written against.
        // QWR (quote time-in-force) has no counterpart here, so it gets a value of its own.
        ROD = 0,
        ROD_IOC = 1,
        ROD_FOK = 2,
        /// <summary>
        /// The COM object receives just the integer 4; nothing on the managed side translates it.
        /// </summary>
        QWR = 4,
    }
}
