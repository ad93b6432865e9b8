// Stand-in for the platform's product information library, which is not available here: the
// names of the running program's maker and product, and a message box under the product's name.
using System.Windows.Forms;

namespace ProductPathInfo
{
    public static class ProductPathInfo
    {
        public static string CompanyName { get { return Application.CompanyName; } }
        public static string ProductName { get { return Application.ProductName; } }

        public static DialogResult MessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(text, ProductName, buttons, icon);
        }
    }
}
