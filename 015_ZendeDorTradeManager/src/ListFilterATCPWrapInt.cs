/*
 * Adapts an int-valued list filter to ListFilterATCPWrap. The comparison orders values
 * numerically, and -1 is passed to the base.
 */
using System;

using ATCenterProxy.interop;


namespace ZendeDor.TradeManager
{
    internal sealed class ListFilterATCPWrapInt : ListFilterATCPWrap<int>
    {
        public ListFilterATCPWrapInt(ITC_ListLikeFilter _cur_src)
            : base(_cur_src, new Converter(), (x, y) => x.CompareTo(y), -1)
        {
            // Puts -1 first in Items, the same value given to the base constructor.
            Items.Insert(0, -1);
        }

        private sealed class Converter : IEntityConvertor<int>
        {
            public object[] All
            {
                get { return null; }
            }
            /// <summary>
            /// Converts the item through object2enum.
            /// </summary>
            int IEntityConvertor<int>.ToEntity(object _item)
            {
                return (_item.object2enum());
            }
            public void Dispose() {}
        };
    }
}
