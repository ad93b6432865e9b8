/*
 * COM callback interface, matched by GUID, through which a connection's date, time, index and
 * status code are reported.
 */
using System;
using System.Runtime.InteropServices;

namespace DorroNia
{
    [Guid("8DB1FA16-9900-43DA-B1D8-C9374877FD72")]
    [ComImport]
    [TypeIdentifier]
    public interface ItsConnectionsListener
    {
        [DispId(1)]
        void Status([In] int Date, [In] int Time, [In] int Index, [In] int Status);
    }
}
