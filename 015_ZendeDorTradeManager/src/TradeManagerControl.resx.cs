/*
 * Gives typed, read-only access to the localized strings used for the grid context menu (copy,
 * export, select all), the order and position commands, and the order-state filter labels. Each
 * property looks up the key equal to its own name through one shared ResourceManager. That manager
 * is created on first use from this assembly. The lookups use the static Culture, which stays null
 * unless it is set.
 */
using ZendeDor.TradeManager.Binding;

namespace ZendeDor.TradeManager
{
    /// <summary>
    /// Strongly typed accessors for the localised strings in the ZendeDor.TradeManager.Resource
    /// resources.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resource
    {
        /// <summary>
        /// Null until the ResourceManager getter first runs, then reused by every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// While null, ResourceManager.GetString uses the current UI culture of the calling thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// No instance is needed, because every member is static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource's name in this assembly;
                    // otherwise lookups throw MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp0 = new global::System.Resources.ResourceManager("ZendeDor.TradeManager.Resource", typeof(Resource).Assembly);
                    resourceMan = temp0;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Setting this changes the language of every accessor below at once, because each one
        /// passes this field to GetString.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// GetString returns null if the resources are found but this key is missing from them.
        /// </summary>
        internal static string BasePage_initCtxMenu_Copy
        {
            get
            {
                return ResourceManager.GetString("BasePage_initCtxMenu_Copy", resourceCulture);
            }
        }

        internal static string BasePage_initCtxMenu_Export_to_Excel___
        {
            get
            {
                return ResourceManager.GetString("BasePage_initCtxMenu_Export_to_Excel___", resourceCulture);
            }
        }

        internal static string BasePage_initCtxMenu_Select_All
        {
            get
            {
                return ResourceManager.GetString("BasePage_initCtxMenu_Select_All", resourceCulture);
            }
        }

        /// <summary>
        /// The order and position accessors follow the same pattern, each keyed by its own property
        /// name.
        /// </summary>
        internal static string ContextMenuBuilder_BuildForOrder_Cancel
        {
            get
            {
                return ResourceManager.GetString("ContextMenuBuilder_BuildForOrder_Cancel", resourceCulture);
            }
        }

        internal static string ContextMenuBuilder_BuildForOrder_Cancel_All_Orders
        {
            get
            {
                return ResourceManager.GetString("ContextMenuBuilder_BuildForOrder_Cancel_All_Orders", resourceCulture);
            }
        }

        internal static string ContextMenuBuilder_BuildForOrder_Cancel_All_Orders_For_This_Symbol
        {
            get
            {
                return ResourceManager.GetString("ContextMenuBuilder_BuildForOrder_Cancel_All_Orders_For_This_Symbol", resourceCulture);
            }
        }

        internal static string ContextMenuBuilder_BuildForPosition_Close
        {
            get
            {
                return ResourceManager.GetString("ContextMenuBuilder_BuildForPosition_Close", resourceCulture);
            }
        }

        internal static string ContextMenuBuilder_Flatten_Everything
        {
            get
            {
                return ResourceManager.GetString("ContextMenuBuilder_Flatten_Everything", resourceCulture);
            }
        }

        /// <summary>
        /// The order-state filter labels come from the same resources, so they follow Culture like
        /// the menu strings.
        /// </summary>
        internal static string OrderStatesFilter_Pending___Filled
        {
            get
            {
                return ResourceManager.GetString("OrderStatesFilter_Pending___Filled", resourceCulture);
            }
        }

        internal static string OrderStatesFilterAll
        {
            get
            {
                return ResourceManager.GetString("OrderStatesFilterAll", resourceCulture);
            }
        }

        internal static string OrderStatesFilterThunk_OrderStatesFilterThunk_Cancelled_Rejected
        {
            get
            {
                return ResourceManager.GetString("OrderStatesFilterThunk_OrderStatesFilterThunk_Cancelled_Rejected", resourceCulture);
            }
        }

        internal static string OrderStatesFilterThunk_OrderStatesFilterThunk_Filled
        {
            get
            {
                return ResourceManager.GetString("OrderStatesFilterThunk_OrderStatesFilterThunk_Filled", resourceCulture);
            }
        }

        internal static string OrderStatesFilterThunk_OrderStatesFilterThunk_Pending
        {
            get
            {
                return ResourceManager.GetString("OrderStatesFilterThunk_OrderStatesFilterThunk_Pending", resourceCulture);
            }
        }
    }
}
