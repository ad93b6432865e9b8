using System;
using System.Windows.Forms;

namespace AThreadHelpers
{
    /// <summary>Runs code on the thread of a control's window.</summary>
    internal static class UIThread
    {
        public static void Do(Control control, Action action)
        {
            if (control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }
    }
}
