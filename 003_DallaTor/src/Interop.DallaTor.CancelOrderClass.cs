/*
 * Declares a creatable COM request object whose four methods are all runtime-supplied interop
 * calls that exchange a BSTR string and int values with the component.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace DallaTor{
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("3FB3340B-9941-4E2E-A9E2-4138853AB894")]
	public partial class CancelOrderClass : DallaTor.ICancelOrder, CancelOrder
	{
    /// <summary>
    /// The marshaller turns the returned BSTR into a managed string and frees the native copy.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    [System.Runtime.InteropServices.DispId(205)]
		public extern virtual string getOrderString();

    /// <summary>
    /// The int arrives through an out parameter, so the caller need not initialise it.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(206)]
    public extern virtual void getInstance(out int Value);
    /// <summary>
    /// Value is passed by reference but marked In, declaring it as input only.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(207)]
		public extern virtual void Attach([In] ref int Value);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(208)]
		public extern virtual void Detach();
	}
}
