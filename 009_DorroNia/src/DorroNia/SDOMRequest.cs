/*
 * Carries the parameters of a DOM subscription across COM as a sequential struct packed to 4
 * bytes, with its strings marshalled as BSTRs. Field order and types must therefore stay matched
 * to the native layout.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace DorroNia
{
	/// <summary>
	/// SDOMRequest Structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	[Guid("24B0945E-753E-44AF-BB80-CC81007A11E9")]
	[TypeIdentifier("98267ebf-4ed1-4966-a24d-23ce9bca3d83", "DorroNia.SDOMRequest")]
	public struct SDOMRequest
	{
		public int TransactionId;

		[MarshalAs(UnmanagedType.BStr)]
		public string SymbolName;

		[MarshalAs(UnmanagedType.BStr)]
		public string Description;
		public int Category;

		[MarshalAs(UnmanagedType.BStr)]
		public string ExchangeName;

		[MarshalAs(UnmanagedType.BStr)]
		public string ExchangeTimeZoneInformation;
		public int NumRows;

	}
}
