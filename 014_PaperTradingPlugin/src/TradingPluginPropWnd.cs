/*
 * Implements a COM class that a trading host calls to show and set the plugin's settings. Both
 * settings live on the host as strings: connection parameters and additional trader parameters.
 * They are parsed into ConnectionParams and AdditionalParams and written back with AsString. After
 * each host write, the connection string is also copied to the plugin through
 * IPluginNativeChannel, so the host and the plugin hold the same value. The older interface's two
 * methods just return false.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ATPluginInterfaceInterop;

namespace PaperTrading.Plugin
{
    [Guid(TradingPluginPropWnd.MY_CLSID),
    ClassInterface(ClassInterfaceType.AutoDual),
    ComVisible(true)]
    public sealed class TradingPluginPropWnd :
        MTPA_ITradingPluginPropertiesWindow2,
        MTPA_ITradingPluginPropertiesWindow
    {
        /// <summary>
        /// The Guid attribute reads this constant, so changing it changes the class identity the
        /// host registers.
        /// </summary>
        public const string MY_CLSID = "853C77AE-21BD-4205-AF76-A3FC8BC738DF";

        #region MTPA_ITradingPluginPropertiesWindow2
        public bool ShowProperties(UInt64 ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 _SymbolInfo)
        {
            var ConnPars = GetConnectionParams(Host);
            var AddPars = GetAdditionalParams(Host);
            var plugin = Host.Plugin as IPluginNativeChannel;

            var dlg = new PluginPropDlg(ConnPars, AddPars, plugin.getPersistentData(ConnPars.DataID));

            // Any result other than OK is reported by throwing COMException, not by returning
            // false.
            if (DialogResult.OK == dlg.ShowDialog(Control.FromHandle((IntPtr)ParentHWND)))
            {
                Host.ConnectionParams = dlg.Params.AsString();
                Host.TraderAdditionalParams = dlg.AddParams.AsString();
                plugin.PluginConnectionParams = Host.ConnectionParams;

                // True means something changed: a different params object than the one passed in
                // (compared by reference), or different default account text.
                return ((object)ConnPars != (object)dlg.Params) || (AddPars.DefaultAccount != dlg.AddParams.DefaultAccount);
            }
            else throw new COMException(string.Empty, 1);
        }
        private ConnectionParams GetConnectionParams(MTPA_HOST_ITradingPlugin Host)
        {
            // A null property makes ToString throw NullReferenceException, which is a
            // SystemException. That case and any SystemException from parsing fall back to
            // DEFAULT.
            try
            {
                return ConnectionParams.FromString(Host.ConnectionParams.ToString());
            }
            catch (SystemException) { }
            return ConnectionParams.DEFAULT;
        }
        private AdditionalParams GetAdditionalParams(MTPA_HOST_ITradingPlugin Host)
        {
            try
            {
                return AdditionalParams.FromString(Host.TraderAdditionalParams.ToString());
            }
            catch (SystemException) { }
            // Reached only when TraderAdditionalParams is null, since FromString itself cannot
            // throw.
            return new AdditionalParams();
        }

        public bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 _SymbolInfo)
        {
            // The additional-params result is ignored, so the return value reports only whether
            // connection params were reset.
            SetDefaultAdditionalParams(Host);
            if (!SetDefaultConnectionParams(Host))
                return false;
                
            return true;
        }

        private bool SetDefaultConnectionParams(MTPA_HOST_ITradingPlugin Host)
        {
            try
            {
                // A complete existing connection string is kept and only copied to the plugin.
                // False tells the caller nothing was defaulted.
                if (Host.ConnectionParams != null &&
                    ConnectionParams.FromString(Host.ConnectionParams.ToString()).IsFull)
                {
                    ((IPluginNativeChannel)Host.Plugin).PluginConnectionParams = Host.ConnectionParams;
                    return false;
                }
            }
            catch (SystemException) { }

            Host.ConnectionParams = ConnectionParams.DEFAULT.AsString();
            ((IPluginNativeChannel)Host.Plugin).PluginConnectionParams = Host.ConnectionParams;
            return true;
        }
        private bool SetDefaultAdditionalParams(MTPA_HOST_ITradingPlugin Host)
        {
            try
            {
                // Any existing value, even an empty string, is left untouched.
                if (Host.TraderAdditionalParams != null)
                    return false;
            }
            catch (SystemException) { }

            AdditionalParams addPars;
            var info = Host.Plugin as MTPA_ITraderPropertiesInfo;
            if (info != null)
            {
                // The value read for MTPA_MAX_LOT_SIZE at index -1 becomes the default account
                // text.
                var pars = (string)info.get_Property(-1, null, MTPA_TraderProperties.MTPA_MAX_LOT_SIZE);
                addPars = new AdditionalParams(pars);
                Host.TraderAdditionalParams = addPars.AsString();
            }
            else
            {
                addPars = new AdditionalParams();
                Host.TraderAdditionalParams = new AdditionalParams().AsString();
            }

            return true;
        }


        #endregion MTPA_ITradingPluginPropertiesWindow2
        #region MTPA_ITradingPluginPropertiesWindow
        public bool ShowProperties(UInt64 ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo)
        {
           return false;
        }

        public bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo)
        {
           return false;
        }
        #endregion MTPA_ITradingPluginPropertiesWindow
    }
}
