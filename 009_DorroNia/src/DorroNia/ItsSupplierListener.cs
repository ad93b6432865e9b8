/*
 * Declares the dual COM callback interface that a listener implements. Every method takes an int
 * Id first, so one listener can tell several subscriptions apart. The Data arguments arrive as
 * VARIANTs, marshalled to object.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DorroNia {
	/// <summary>
	/// ItsSupplierListener interface
	/// </summary>
	[ComImport]
	[Guid("595D6668-198C-4376-8EAD-A1B704E37A4F")]
	[TypeIdentifier]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ItsSupplierListener {
		[DispId(1)]
		void DataChanged([In] int Id, [In, MarshalAs(UnmanagedType.Struct)] object Data);

		[DispId(2)]
		void Update([In] int Id);

		[DispId(3)]
		void Complete([In] int Id);

		/// <summary>
		/// Date and Time come as plain ints rather than a COM DATE, so their encoding is not fixed
		/// by this signature.
		/// </summary>
		[DispId(4)]
		void Status([In] int Id, [In] int Mode, [In] int Date, [In] int Time, [In] int Status);

		[DispId(5)]
		void StatusLine([In] int Id, [In, MarshalAs(UnmanagedType.Struct)] object Data, [In] int Mask);
	}
}
