/*
 * Two COM-visible settings structs that turn their fields into byte arrays and back.
 * SConnectionParams holds only a port. SAdditionalParams holds a primary account, a time-in-force
 * code, a time value and extra accounts. The extra accounts are kept as one string, with each name
 * followed by the two-character separator "/\".
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using static SiAuto;
using System.Collections.Generic;

namespace AlvoLin
{
	// Implements connection settings IDispatch interface
	[Serializable]
	[ComVisible( true )]
	[Guid( "cf9f6e58-ad2f-457d-9e90-7e4d1ff0f9a4" )]
	public struct SConnectionParams
	{
		[MarshalAs( UnmanagedType.I4 )]
		public Int32 port;
		// IPersistXXX
		public byte[] Serialize()
		{
			// Writes the four bytes of port in the machine's byte order; Deserialize reads them
			// back from offset 0.
			return BitConverter.GetBytes( port );
		}
		public void Deserialize( byte[] data )
		{
			port = BitConverter.ToInt32( data, 0 );
		}
	};
	// Implements additional connection settings IDispatch interface
	[Serializable]
	[ComVisible( true )]
	[Guid( "81491484-32af-4001-90c2-6139263fd8d6" )]
	public struct SAdditionalParams
	{
		[MarshalAs( UnmanagedType.BStr )]
		public String Account;
		[MarshalAs( UnmanagedType.I4 )]
		public Int32 TimeInForce;
		[MarshalAs( UnmanagedType.I8 )]
		public Int64 time;
		[MarshalAs( UnmanagedType.BStr )]
		public String _AdditionalAccounts;
		public string[] GetAdditionalAccounts()
		{
			List<string> l = new List<string>();
			string _acc = _AdditionalAccounts;
			int pos_s = -1;
			do
			{
				// Each pass peels off one name: "a/\b/\" adds "a", then "b", and the empty
				// remainder ends the loop. A remainder that is exactly the separator is dropped
				// without adding an empty name.
				pos_s = _acc.IndexOf( "/\\" ); 
				if ( pos_s >= 0 )
				{
					if ( _acc.Length > 2 )
					{
						l.Add( _acc.Substring( 0, pos_s ) );
						_acc = _acc.Substring( pos_s + 2 );
					}
					else
					{
						_acc = "";
					}
				}
				else if ( _acc.Length > 0 )
				{
					l.Add( _acc );
				}
			}
			while ( pos_s > -1 );
			return l.ToArray();
		}
		public void SetAdditionalAccounts( string[] data )
		{
			string tmp = "";
			if ( data != null )
			{
				if ( data.Length > 0 )
				{
					data.ToList().ForEach( acc =>
					{
						// Every name, the last one included, gets a trailing separator, which is
						// the form GetAdditionalAccounts splits. A null or empty array stores an
						// empty string.
						tmp += acc + "/\\";
					} );
				}
			}
			_AdditionalAccounts = tmp;
		}
		// IPersistXXX
		public byte[] Serialize()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter( ms );
			try
			{
				// After the version tag, the field order must match the reads in Deserialize.
				bw.Write( "VERSION2" );
				bw.Write( Account );
				bw.Write( _AdditionalAccounts );
				bw.Write( TimeInForce );
				bw.Write( time );
			}
			catch ( Exception ex )
			{
				Main.LogException( ex );
			}
			bw.Flush();
			// GetBuffer returns the stream's whole internal array, which can be longer than the
			// bytes written.
			return ms.GetBuffer();
		}
		public void Deserialize( byte[] data )
		{
			MemoryStream ms = new MemoryStream( data ?? new byte[0] );
			BinaryReader br = new BinaryReader( ms );
			// Null or empty data reads nothing, so the fields keep their prior values. A failed
			// read is logged and leaves any fields read before it set.
			if ( data != null && data.Length > 0 )
			{
				try
				{
					br.ReadString(); // the simbol of version
					Account = br.ReadString();
					if ( Account.Length == 0 ) Account = "";
					_AdditionalAccounts = br.ReadString();
					if ( _AdditionalAccounts.Length == 0 ) _AdditionalAccounts = "";
					TimeInForce = br.ReadInt32();
					time = br.ReadInt64();
				}
				catch ( Exception ex )
				{
					Main.LogException( ex );
				}
			}
			br.Close();
		}
	};
}
