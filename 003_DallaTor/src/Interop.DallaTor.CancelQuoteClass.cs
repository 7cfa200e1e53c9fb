/*
 * Declares a creatable COM request object whose four methods are all runtime-supplied interop
 * calls that pass a BSTR string and int values to and from the component.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace DallaTor{
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("611C319C-05AD-49F1-9BA7-0EDC6F583465")]
	public partial class CancelQuoteClass : DallaTor.ICancelQuote, CancelQuote
	{
    /// <summary>
    /// The BSTR result is copied into a managed string and the native string is freed by the
    /// marshaller.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    [System.Runtime.InteropServices.DispId(205)]
		public extern virtual string getOrderString();
		/// <summary>
		/// The out parameter means any prior value of the caller's variable is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(206)]
		public extern virtual void getInstance(out int Value);
		/// <summary>
		/// By-reference but marked In, so the value is declared as flowing only into the component.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(207)]
		public extern virtual void Attach([In] ref int Value);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(208)]
		public extern virtual void Detach();
	}
}
