/*
 * Declares a creatable COM request object whose four members are runtime-supplied interop calls
 * that move a BSTR string and int values between the caller and the component.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace DallaTor{
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("F6155D1C-B46E-407D-A7BF-9CF9CD139845")]
	public partial class ChangePriceOrderClass : DallaTor.IChangePriceOrder, ChangePriceOrder
	{
    /// <summary>
    /// The marshaller converts the returned BSTR into a managed string and then frees the native
    /// one.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		[System.Runtime.InteropServices.DispId(205)]
		public extern virtual string getOrderString();
		/// <summary>
		/// The result comes back through an out int, so the variable passed in needs no initial
		/// value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(206)]
		public extern virtual void getInstance(out int Value);
		/// <summary>
		/// The int is passed by reference yet marked In, which declares it as input to the
		/// component only.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(207)]
		public extern virtual void Attach([In] ref int Value);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(208)]
		public extern virtual void Detach();
	}
}
