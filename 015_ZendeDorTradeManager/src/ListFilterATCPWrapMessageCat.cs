/*
 * Adapts a message-category list filter to ListFilterATCPWrap, passing _MC_ALL to the base. The
 * converter turns each raw item into ETM_MessageCategory through object2enum.
 */
using System;

using ATCenterProxy.interop;


namespace ZendeDor.TradeManager
{
    internal sealed class ListFilterATCPWrapMessageCat : ListFilterATCPWrap<ETM_MessageCategory>
    {
        public ListFilterATCPWrapMessageCat(ITC_ListLikeFilter _cur_src)
            : base(_cur_src, new Converter(), ETM_MessageCategory._MC_ALL)
        {}

        private sealed class Converter : IEntityConvertor<ETM_MessageCategory>
        {
            public object[] All
            {
                get { return null; }
            }
            ETM_MessageCategory IEntityConvertor<ETM_MessageCategory>.ToEntity(object _item)
            {
                // object2enum yields an int, which is then cast to the enum.
                return (ETM_MessageCategory)(_item.object2enum());
            }
            public void Dispose() {}
        };
    }
}
