/*
 * Provides a COM-visible properties window for a trading plugin, where login parameters travel as
 * a string in the host's ConnectionParams. ShowProperties picks starting values from the host
 * string, saved "Trading" values or saved "Feed" values, shows a dialog and writes the result back
 * to the host. SetDefaultProperties fills the host from saved "Trading" values unless the host
 * already holds complete ones. The overloads taking the older symbol-info type do nothing and
 * return false.
 */
using System.Runtime.InteropServices;
using ATPluginInterfaceInterop;
using DORSANIX.Common;

#pragma warning disable 1591

namespace DORSANIX.TradingPlugin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid(my_clsid)]
    public sealed class TradingPluginPropWnd : MTPA_ITradingPluginPropertiesWindow2
    {
        // Login params context names (if saved)
        const string c_ctx      = "Trading";
        const string c_ctx_feed = "Feed";
        
        internal const string my_clsid = "91F68757-34B3-4192-8A03-1DDEB3511D76";


        #region MTPA_ITradingPluginPropertiesWindow2 implementation

        public bool ShowProperties(ulong ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 _SymbolInfo)
        {
            // Saved values survive only if parsing the host string below throws a SystemException;
            // otherwise they are replaced.
            LoginParams etp = ParamsStorage.Load(c_ctx);
            // From Host's ToString
            try
            {
                etp = Utils.FromString<LoginParams>(Host.ConnectionParams.ToString());
            }
            catch (System.SystemException)
            {
            }
            // Incomplete or null parameters fall back to saved "Feed" values, but only when those
            // are complete.
            if (null == etp || !etp.IsFull)
            {
                LoginParams feed_etp = ParamsStorage.Load(c_ctx_feed);
                if (feed_etp.IsFull)
                {
                    etp = feed_etp;
                }
            }
            using (LoginParamsDlg ltp_dlg = new LoginParamsDlg(etp, c_ctx, "Properties DORSANIX", false))
            {
                if (System.Windows.Forms.DialogResult.OK == ltp_dlg.ShowDialog(System.Windows.Forms.Control.FromHandle((System.IntPtr)(long)ParentHWND)))
                {
                    // Converts values from ltp_dlg
                    Host.ConnectionParams = Utils.AsString<LoginParams>(ltp_dlg.Params);
                    // Reports a change when the dialog's Params compare unequal to the starting
                    // etp under LoginParams' != operator.
                    return etp != ltp_dlg.Params; 
                }
                else
                {
                    // Cancelling the dialog reaches the COM caller as an exception, not as a false
                    // return.
                    throw new System.Runtime.InteropServices.COMException(string.Empty, 1);
                }
            }
            
        }
        
        public bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo2 _SymbolInfo)
        {
            // Using host values if complete, otherwise saved values
            try
            {
                // Complete host parameters are left untouched, and false tells the host nothing
                // changed.
                if (Utils.FromString<LoginParams>(Host.ConnectionParams.ToString()).IsFull)
                {
                    return false;
                }
            }
            catch (System.SystemException)
            {
            }
            Host.ConnectionParams = 
                Utils.AsString<LoginParams>(ParamsStorage.Load(c_ctx));
            return true;
        }
        
        public bool ShowProperties(ulong ParentHWND, MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo)
        {
            return false;
        }
        
        public bool SetDefaultProperties(MTPA_HOST_ITradingPlugin Host, MTPA_MCSymbolInfo MCSymbolInfo)
        {
            return false;
        }
        
        #endregion
    }
}
