/*
 * Declares a delegate that reads an optional double value from a bound item.
 */
using System;

namespace ZendeDor.TradeManager.Binding.DataGridCustoms
{
    internal delegate Nullable<double> TValueExtractor(object item);
}
