using System;
using System.Drawing;
using System.Windows.Forms;

namespace PortfolioCommon
{
    /// <summary>
    /// A modal window for a dialog that is not a .NET form: once shown, it hands its handle to the
    /// activator, which shows its dialog over it, and closes when that returns.
    /// </summary>
    public class UnmanagedModalDlgWrap : Form
    {
        public IModalDlgActivator Activator { get; set; }

        public UnmanagedModalDlgWrap()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(1, 1);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                Activator.Activate(Handle);
            }
            finally
            {
                Close();
            }
        }
    }
}
