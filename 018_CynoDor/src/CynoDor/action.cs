/*
 * Defines a delegate type for methods that take no arguments and return nothing.
 */
namespace CynoDor
{
	public delegate void action();
}
