namespace ZendeDor.TradeManager
{
    using System;


    /// <summary>
    /// Turns raw engine items into T. All may be null when a converter has no full item list.
    /// </summary>
    internal interface IEntityConvertor<T>: IDisposable
    {
        T ToEntity(object _item);

        /// <remarks>
        /// Положить в instance от VTBL'а. Эта конверсия имеет накладные расходы.
        /// А если прятать под конверсией, тоже не удобно как-то.
        /// Factory convertor Dispose
        /// </remarks>
        object[] All { get; }
    }
}
