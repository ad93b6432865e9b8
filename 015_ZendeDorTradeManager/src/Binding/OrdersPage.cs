/*
 * Shows the trade manager's order collection in the grid and wires the filter controls to that
 * collection's filters. Initialize stores the collection, turns off mapping, sorts live orders
 * before dead ones and newer before older, and binds the pickers and combos. It also colours the
 * action and state columns and builds the grid's context menu. The filter-load hooks read the
 * stored collection, so Initialize must run first. A nested adapter lets the State combo show text
 * while the collection's filter works on enum values.
 */
namespace ZendeDor.TradeManager.Binding
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using ATCenterProxy.interop;

    using AThreadHelpers;

    using ZendeDor.TradeManager.Binding.Filters;
    using ZendeDor.TradeManager.Context_Menu;

    public partial class OrdersPage : BasePage
    {
        /// <summary>
        /// Null until Initialize runs, so StartLoadFilterValues, FinishLoadFilterValues and
        /// UseMapping must not be reached before then.
        /// </summary>
        private Orders m_coll;

        public OrdersPage()
        {
            this.InitializeComponent();
            // Read by Initialize to decide whether the filter controls get bound at all.
            this.UseFilters = true;
        }

        protected override void StartLoadFilterValues()
        {
            this.m_coll.FiltersManager.StartLoadFilterValues();
        }

        protected override void FinishLoadFilterValues()
        {
            this.m_coll.FiltersManager.FinishLoadFilterValues();
        }

        protected bool UseFilters { get; set; }

        /// <summary>
        /// Set-only and writes straight through to the collection, so it throws if m_coll is still
        /// null.
        /// </summary>
        protected bool UseMapping { set { m_coll.UseMapping = value; } }

        public override void Initialize(TradeManager _tm)
        {
            // Direct cast: if _tm.Orders is not an Orders instance, this throws
            // InvalidCastException.
            m_coll = (Orders)_tm.Orders; 
            this.UseMapping = false;

            this.Initialize(
                m_coll
                ,
                (x, y) => 
                {
                    // Dead orders sort last because false.CompareTo(true) is -1. For two live
                    // orders, y.Time is compared to x.Time to get newest first: if x.Time is
                    // earlier, the result is 1 and x goes after y.
                    bool dxx = x.IsDead, dyy = y.IsDead;

                    return dxx != dyy ? dxx.CompareTo(dyy) : y.Time.CompareTo(x.Time);
                });

            if (this.UseFilters)
            {
                this.BindDateTime2Filter(this.FromDTPicker, this.ToDTPicker, m_coll.IntervalFltr);
                // The states filter is typed on ETM_FilterOrdersStates, so it is wrapped to give
                // the combo plain strings.
                this.BindCombo2Filter(this.State, new OrderStatesFilterThunk(m_coll.StatesFilter));
                this.BindCombo2Filter(this.ProfileFilter, m_coll.ProfileFltr);
                this.BindCombo2Filter(this.AccountFilter, m_coll.AccountFltr);
                this.BindCombo2Filter(this.SymbolFilter, m_coll.SymbolFltr);
            }

            this.MakeColoredColumn(
                "ActionStr",
                (obj) =>
                {
                    var _ = (Order)obj;

                    // Only Buy gets blue; every other action is drawn red.
                    switch (_.Action)
                    {
                        case ETM_OrderAction.ETM_OA_Buy: { return Color.DodgerBlue; }
                        default: { return Color.Red; }
                    }
                },
                null);

            this.MakeColoredColumn(
                "StateStr",
                (obj) =>
                {
                    var _ = (Order)obj;

                    switch (_.State)
                    {
                        // New and Sending share yellow, and any state not listed here returns
                        // Color.Empty.
                        case ETM_OrderState.ETM_OS_New:
                        case ETM_OrderState.ETM_OS_Sending: { return Color.Yellow; }
                        case ETM_OrderState.ETM_OS_Filled: { return Color.Green; }
                        case ETM_OrderState.ETM_OS_Rejected: { return Color.LightPink; }
                        case ETM_OrderState.ETM_OS_PreOrder: { return Color.Orange; }
                        case ETM_OrderState.ETM_OS_Cancelled: { return Color.DarkRed; }
                        default: { return Color.Empty; }
                    }
                },
                null);

            ContextMenuBuilder.BuildForOrder(m_ctx_body_menu, this.Grid, _tm.RawImpl);
        }

        #region DataSource

        /// <summary>
        /// The list items are the display strings from s_values, added in that dictionary's
        /// enumeration order. CurrentValue converts through the two lookup tables, and
        /// CurrentChanged subscriptions pass straight to the wrapped filter.
        /// </summary>
        private class OrderStatesFilterThunk : BindingList<string>, IListFilter<string>, IBaseFilter<string>, IBaseFilterNotify
        {
            readonly IListFilter<ETM_FilterOrdersStates> m_impl;

            public OrderStatesFilterThunk(IListFilter<ETM_FilterOrdersStates> statesImpl)
            {
                m_impl = statesImpl;

                foreach (var _ in s_values.Values)
                    Add(_);
            }

            public event EventHandler CurrentChanged
            {
                add { m_impl.CurrentChanged += value; }
                remove { m_impl.CurrentChanged -= value; }
            }

            public string CurrentValue
            {
                get { return to_string(m_impl.CurrentValue); }
                set { m_impl.CurrentValue = from_string(value); }
            }

            private ETM_FilterOrdersStates from_string(string value)
            {
                // Indexer lookup: a string not in the table throws KeyNotFoundException, and null
                // throws ArgumentNullException.
                return s_reverse_values[value];
            }

            private string to_string(ETM_FilterOrdersStates val)
            {
                // Throws KeyNotFoundException if the wrapped filter holds a state with no entry in
                // s_values.
                return s_values[val];
            }

            public bool CurrentIsAll { get { return m_impl.CurrentIsAll; } }

            /// <summary>
            /// Each call copies the current items into a new array.
            /// </summary>
            public string[] Values { get { return this.Items.ToArray(); } }

            public event EventHandler StartChanging;
            public event EventHandler FinishChanging;
            public event EventHandler ReloadStarted;
            public event EventHandler ReloadFinished;

            /// <summary>
            /// Any assignment throws NotSupportedException.
            /// </summary>
            public bool ResetEmptyFilter2Default    { set { throw new NotSupportedException(); } }

            static readonly Dictionary<ETM_FilterOrdersStates, string>
                s_values = new Dictionary<ETM_FilterOrdersStates, string>
                {
                    { ETM_FilterOrdersStates.ETM_FOS_All, Resource.OrderStatesFilterAll},
                    { ETM_FilterOrdersStates.ETM_FOS_PendingN_Filled, Resource.OrderStatesFilter_Pending___Filled},
                    { ETM_FilterOrdersStates.ETM_FOS_Pending, Resource.OrderStatesFilterThunk_OrderStatesFilterThunk_Pending},
                    { ETM_FilterOrdersStates.ETM_FOS_Filled, Resource.OrderStatesFilterThunk_OrderStatesFilterThunk_Filled},
                    { ETM_FilterOrdersStates.ETM_FOS_CancelledN_Rejected, Resource.OrderStatesFilterThunk_OrderStatesFilterThunk_Cancelled_Rejected},
                };
            /// <summary>
            /// Built from s_values, so two states with the same resource text would make
            /// ToDictionary throw when the type is initialized.
            /// </summary>
            static readonly Dictionary<string, ETM_FilterOrdersStates>
                s_reverse_values = s_values.ToDictionary(_ => _.Value, _ => _.Key);
        }
        #endregion
    }
}
