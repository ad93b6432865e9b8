// Part of the stand-in for the trading platform (the host; see Program.cs): the parameters it keeps
// for a trading plug-in, and its side of a property window opened on its own.
using System.IO;
using System.Runtime.InteropServices;
using ATPluginInterfaceInterop;

namespace Host
{
    /// <summary>The parameters that the host keeps for a trading plug-in, and gives its property window to edit.</summary>
    public abstract class ParamsSession : Session, MTPA_HOST_ITradingPlugin
    {
        object m_connection_params;
        object m_additional_params;

        protected ParamsSession(TextWriter output) : base(output) { }

        public object ConnectionParams
        {
            get { return m_connection_params; }
            set { Call("set ConnectionParams", value); m_connection_params = value; }
        }

        public object TraderAdditionalParams
        {
            get { return m_additional_params; }
            set { Call("set TraderAdditionalParams", value); m_additional_params = value; }
        }

        public virtual object Plugin { get { return null; } }

        /// <summary>params TEXT: the connection string the host keeps, as the host hands it on.</summary>
        protected override bool Run(string command, string[] a)
        {
            if (command != "params")
                return false;
            ConnectionParams = Rest;
            return true;
        }
    }

    /// <summary>
    /// The host's side of a trading plug-in's property window created on its own: the parameters
    /// the host keeps for the plug-in, and the window's calls.
    /// </summary>
    public class PropertiesHost : ParamsSession
    {
        readonly MTPA_ITradingPluginPropertiesWindow2 m_window;

        public PropertiesHost(MTPA_ITradingPluginPropertiesWindow2 window, TextWriter output) : base(output)
        {
            m_window = window;
        }

        protected override bool Run(string command, string[] a)
        {
            switch (command)
            {
                case "defaults":
                    Print("SetDefaultProperties -> " + m_window.SetDefaultProperties(this, new MTPA_MCSymbolInfo2()));
                    break;
                case "props":
                    try
                    {
                        Print("ShowProperties -> " + m_window.ShowProperties(0, this, new MTPA_MCSymbolInfo2()));
                    }
                    catch (COMException ex)
                    {
                        Print("ShowProperties cancelled, HRESULT " + ex.ErrorCode);
                    }
                    break;
                default:
                    return base.Run(command, a);
            }
            return true;
        }
    }
}
