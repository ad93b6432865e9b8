/*
 * Defines plain data carriers for symbol, real-time and history requests and for the tick, bar and
 * high/low results that answer them. It also supplies an assembly-resolve handler that loads a
 * missing dependency from the executing assembly's own folder. SiAuto.Main is a small logging
 * facade that sends every message to System.Diagnostics.Trace. SiLogHelper loads an external
 * client library from the application's startup folder by reflection and activates it, and it only
 * traces a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using IxteTo.DataFeeds;

namespace PluginCommon
{
    public class PortfolioRequest
    {
        public PortfolioRequest() { }
    }

    public class OrderRequest
    {
        public OrderRequest() { }
    }

    public class SymbolRequest
    {
        public string symbol;
        public SymbolRequest(string _symbol)
        {
            symbol = _symbol;
        }
    }

    public class RealTimeRequest
    {
        public SymbolCategory category;
        public int id;
        public Field field;
        public DateTime from;
        public DateTime to;
        public bool bStatusLine;
        public string symbol = "";
        public string exchange = "";
        /// <summary>
        /// Defaults to true; the constructor never sets it, so callers change it after construction
        /// if needed.
        /// </summary>
        public bool bAdvise = true;
        /// <summary>
        /// Fills every field except bStatusLine and bAdvise, which keep their defaults (false and
        /// true).
        /// </summary>
        public RealTimeRequest(int _id, string _symbol, SymbolCategory _category, string _exchange, Field _field, DateTime _from, DateTime _to)
        {
            category = _category;
            symbol = _symbol;
            exchange = _exchange;
            id = _id;
            field = _field;
            from = _from;
            to = _to;
        }
    }

    /// <summary>
    /// Adds bar resolution, resolution size and session and time-zone text to a real-time request;
    /// the base constructor stores the symbol, range and field.
    /// </summary>
    public class HistoryRequest : RealTimeRequest
    {
        public int ResolutionSize;
        public Resolution Resolution;
        public string Sessions;
        public string SessionsTimeZoneInformation;
        public string ExchangeTimeZoneInformation;
        public HistoryRequest(int _id, string _symbol, SymbolCategory _category, string _exchange, DateTime _from, DateTime _to, Resolution _resolution, int _resolutionsize, string _sessions, string _sessiontimezone, string _exchangetimezone, Field _field)
            : base(_id, _symbol, _category, _exchange, _field, _from, _to)
        {
            ResolutionSize = _resolutionsize;
            Resolution = _resolution;
            from = _from;
            to = _to;
            Sessions = _sessions;
            SessionsTimeZoneInformation = _sessiontimezone;
            ExchangeTimeZoneInformation = _exchangetimezone;
        }
    }

    public class HistoryData
    {
        public int id;
        public Resolution resoln;
        public List<SBar> list;
        public HistoryData() { }
    }

    public class RealTimeData
    {
        public string symbol;
        public string instrument_id;
        public DateTime time;
        public decimal price;
        public decimal size;
        public Field field;
        public override string ToString()
        {
            // For example, symbol "ABC", price 1.5 and size 100 give "ABC: <field> : 1.5, 100".
            return string.Format("{0}: {1} : {2}, {3}", symbol, field, price, size);
        }
        public RealTimeData() { }
    }

    public class HighLowData
    {
        public string symbol;
        public string instrument_id;
        public decimal high;
        public decimal low;
        public decimal total_volume;
        public decimal open;
        public HighLowData() { }
    }

    //
    // ResolvingAssembly class
    //      Helping out with resolving assemblies
    //
    public class ResolveAssembly
    {
        public System.Reflection.Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            //This handler is called only when the common language runtime tries to bind to the assembly and fails.

            System.Reflection.Assembly MyAssembly, objExecutingAssemblies;
            string strTempAssmbPath = "";

            objExecutingAssemblies = System.Reflection.Assembly.GetExecutingAssembly();
            string location = objExecutingAssemblies.Location;
            string directory = System.IO.Path.GetDirectoryName(location);  //Returns "TestReferences\bin\Debug" from TestReferences\bin\Debug\TestReferences.exe

            System.Reflection.AssemblyName asmtoResolve = new System.Reflection.AssemblyName(args.Name);

            if (!asmtoResolve.Name.Contains('.'))
            {
                // Both branches build the same file name: when args.Name is already a bare name,
                // it equals asmtoResolve.Name.
                if (asmtoResolve.Name != args.Name)
                {
                    strTempAssmbPath = System.IO.Path.Combine(directory, asmtoResolve.Name + ".dll");
                }
                else
                {
                    strTempAssmbPath = System.IO.Path.Combine(directory, args.Name + ".dll");
                }
            }
            SiAuto.Main.LogDebug("Resolving assembly {0}: Resolved as {1}", args.Name, strTempAssmbPath.Length > 0 ? strTempAssmbPath : "Default resolution");
            MyAssembly = strTempAssmbPath.Length > 0 ? System.Reflection.Assembly.LoadFile(strTempAssmbPath) : null;
            return MyAssembly;


        }
    }
}

public static class SiAuto
{
    
    /// <summary>
    /// LogDebug and LogMessage both end in TraceInformation, so debug and informational messages
    /// reach trace listeners at the same level.
    /// </summary>
    public static class Main
    {
        public static void LogDebug(string _format, params object[] _args)
        {
            LogMessage(_format, _args);
        }
        public static void LogException(Exception exception)
        {
            Trace.TraceError(exception.ToString());
        }
        public static void LogException(string p, Exception ex)
        {
            // Writes the caller's text and the full exception text on separate lines.
            Trace.TraceError("{0}\n{1}", p, ex);
        }
        public static void LogError(string _format, params object[] args)
        {
            Trace.TraceError(_format, args);
        }
        public static void LogMessage(string _format, params object[] _args)
        {
            Trace.TraceInformation(_format, _args);
        }
    }

}

namespace PluginCommon
{
    //
    // SiLogHelper class
    //
    public static class SiLogHelper
    {
        ///<summary>
        ///Initialize the Bug Slayer logging tool
        ///</summary>
        ///<returns>Always true.</returns>
        public static bool TryInitializeLog(string logName, string logHost, bool enabled)
        {
            try
            {
                // Builds the path from the startup folder with a "/" separator; a missing file
                // throws here and lands in the catch below.
                System.Reflection.Assembly bugslayer_nety_dll = System.Reflection.Assembly.LoadFrom(System.Windows.Forms.Application.StartupPath + "/BugSlayerNETClient4.dll");
                // GetType returns null when the type is absent, so the next line then throws and
                // is caught as well.
                System.Type BSClientNET_type = bugslayer_nety_dll.GetType("BugSlayerClientNET.BSClientNET");
                // A null target and null arguments invoke a public static, parameterless Activate
                // method.
                BSClientNET_type.InvokeMember("Activate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod, null, null, null); // Activate BugSlayer4

            }
            catch (Exception ex)
            {
                Trace.TraceError("Can't initialize bugslayer4: {0}", ex);
            }
            return true;
        }
    }
}
