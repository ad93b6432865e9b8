/*
 * Maps an enum value to its position in Enum.GetValues order, and back.
 */
using System;

namespace PortfolioCommon
{
	public static class EnumUtils
	{
		public static int GetIndex<T>(T value)
		{
			// Gives -1 when value is not a defined member.
			return Array.IndexOf(Enum.GetValues(value.GetType()), value);
		}

		public static T GetValueByIndex<T>(int value)
		{
			return ((T[])Enum.GetValues(typeof(T)))[value];
		}
	}
}
