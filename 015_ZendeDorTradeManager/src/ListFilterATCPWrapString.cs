/*
 * Adapts a string list filter to ListFilterATCPWrap and uses the "All" marker in place of an empty
 * selection. The marker is inserted first in Items and sorts ahead of every other value, and
 * CurrentValue translates between the marker and the null or empty value the base holds.
 */
using System;

using ATCenterProxy.interop;

using ZendeDor.TradeManager.Binding;


namespace ZendeDor.TradeManager
{
    internal sealed class ListFilterATCPWrapString : ListFilterATCPWrap<string>
    {
        /// <summary>
        /// Example: setting "All" stores null in the base, and reading back then returns "All"
        /// again, as it does for an empty string.
        /// </summary>
        public override string CurrentValue
        {
            get
            {
                string current = base.CurrentValue;
                return string.IsNullOrEmpty(current)
                     ? StringResources.AllValue
                     : current;
            }
            set { base.CurrentValue = StringResources.IsAllValue(value)
                                    ? null
                                    : value; }
        }

        public ListFilterATCPWrapString(ITC_ListLikeFilter _cur_src)
            : base(_cur_src, new Converter(),
                   (x, y) =>
                   {
                       var xall = StringResources.IsAllValue(x);
                       var yall = StringResources.IsAllValue(y);

                       // If x is "All" and y is not, false.CompareTo(true) gives -1, so x comes
                       // first; otherwise culture-aware comparison decides.
                       if (xall != yall)
                           // 'all' before other
                           return yall.CompareTo(xall);

                       return string.Compare(x, y, StringComparison.CurrentCulture);
                   }, string.Empty)
        {
            // Adds the "All" marker at the head of the list so it is offered as the first choice.
            Items.Insert(0, StringResources.AllValue);
        }

        private sealed class Converter : IEntityConvertor<string>
        {
            public object[] All
            {
                get { return null; }
            }
            string IEntityConvertor<string>.ToEntity(object _item)
            {
                // Uses ToString on the raw item, so a null item would throw here.
                return (_item.ToString());
            }
            public void Dispose() {}
        };
    }
}
