/*
 * Pairs a list of display strings with enum type T; it converts implicitly to that array and
 * passes index lookups to EnumUtils.
 */
namespace PortfolioCommon
{
	public class EnumStringinized<T>
	{
		private string[] names;
		public EnumStringinized(params string[] _names)
		{
			names = _names;
		}

		public static implicit operator string[](EnumStringinized<T> v)
		{
			// Returns the array given to the constructor, not a copy.
			return v.names;
		}

		public int GetIndex(T value)
		{
			return EnumUtils.GetIndex<T>(value);
		}

		public T GetValueByIndex(int value)
		{
			return EnumUtils.GetValueByIndex<T>(value);
		}
	}
}
