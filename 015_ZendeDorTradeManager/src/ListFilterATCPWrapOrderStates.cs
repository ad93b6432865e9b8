/*
 * Adapts an order-state list filter to ListFilterATCPWrap, passing Filter_States_NONE to the base.
 * The converter maps each raw item to ETM_FilterOrdersStates through object2enum.
 */
using System;

using ATCenterProxy.interop;


namespace ZendeDor.TradeManager
{
    internal sealed class ListFilterATCPWrapOrderStates : ListFilterATCPWrap<ETM_FilterOrdersStates>
    {
        public ListFilterATCPWrapOrderStates(ITC_ListLikeFilter _cur_src) 
            : base(_cur_src, new Converter(), ETM_FilterOrdersStates.Filter_States_NONE)
        {}

        private sealed class Converter: IEntityConvertor<ETM_FilterOrdersStates>
        {
            public object[] All
            {
                get { return null; }
            }
            ETM_FilterOrdersStates IEntityConvertor<ETM_FilterOrdersStates>.ToEntity(object _item)
            {
                // object2enum yields an int, which is then cast to the enum.
                return (ETM_FilterOrdersStates)(_item.object2enum());
            }
            public void Dispose() {}
        };
    }
}
