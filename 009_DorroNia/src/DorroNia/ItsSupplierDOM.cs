/*
 * Declares a dual COM interface, fixed by its GUID, through which a caller registers a sink object
 * with an SDOMRequest and later cancels by transaction id.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DorroNia {

	[ComImport]
	[Guid("71F9504C-CEE2-4B58-8D70-40C4EE12574D")]
	[TypeIdentifier]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ItsSupplierDOM {
		[DispId(1)]
		void SubscribeDOM([In, MarshalAs(UnmanagedType.IUnknown)] object pSink, [In] SDOMRequest DOMRequest);

		[DispId(2)]
		void UnsubscribeDOM([In] int TransactionId);
	}
}
