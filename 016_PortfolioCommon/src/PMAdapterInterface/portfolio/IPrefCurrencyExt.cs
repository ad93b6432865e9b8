/*
 * Passes a value string to PrefCurrency.GetValueSign and returns its result unchanged.
 */
using PortfolioCommon;

namespace PMAdapterInterface.portfolio
{
	public static class IPrefCurrencyExt
	{
		public static string ValueSign(string _value)
		{
			return PrefCurrency.GetValueSign(_value);
		}
	}
}
