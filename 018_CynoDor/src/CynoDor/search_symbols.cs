/*
 * Defines a delegate type for methods that take one pattern string and return nothing.
 */
using System.Windows.Forms;

namespace CynoDor
{
	public delegate void search_symbols(string pattern);
}
