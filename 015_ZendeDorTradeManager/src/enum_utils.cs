/*
 * Provides an extension that turns a boxed enum value or an IntPtr into an int.
 */
using System;

namespace ZendeDor.TradeManager
{
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
                                                             "CA1052:StaticHolderTypesShouldBeSealed",
                                                             Justification = "for full and internal access to members")]
    internal static class enum_utils
    {  
        /// <summary>
        /// An IntPtr goes through ToInt32; anything else is unboxed as int. For example, a boxed 3
        /// gives 3, and a boxed value of another type throws InvalidCastException.
        /// </summary>
        public static int object2enum(this object _item)
        {
            // so so ... enum objects ...
            int e = _item is IntPtr ? ((IntPtr)_item).ToInt32() : (int)_item;
            return e;
        }
    }
}
