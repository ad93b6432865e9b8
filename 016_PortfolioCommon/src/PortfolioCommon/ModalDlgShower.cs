/*
 * Shows a modal dialog by handing the activator to UnmanagedModalDlgWrap.
 */
namespace PortfolioCommon
{
	public class ModalDlgShower
	{
		public static void Show(IModalDlgActivator _activator)
		{
			new UnmanagedModalDlgWrap() { Activator = _activator }.ShowDialog();
		}
	}
}
