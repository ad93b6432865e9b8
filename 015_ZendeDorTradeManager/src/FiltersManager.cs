using System;
using System.Collections.Generic;

namespace ZendeDor.TradeManager
{
    /// <summary>
    /// The filters of one list: a change of any of them applies them all to the list, unless
    /// applying is suspended or the filters' values are being loaded; the end of a load applies
    /// them once.
    /// </summary>
    internal sealed class FiltersManager : IDisposable
    {
        readonly IFilterApplier m_applier;
        readonly List<IBaseFilterNotify> m_filters = new List<IBaseFilterNotify>();
        int m_suspended;
        bool m_loading;

        public FiltersManager(IFilterApplier applier)
        {
            m_applier = applier;
        }

        public void Add(IBaseFilterNotify filter)
        {
            m_filters.Add(filter);
            filter.CurrentChanged += filter_CurrentChanged;
        }

        void filter_CurrentChanged(object sender, EventArgs e)
        {
            if (0 == m_suspended && !m_loading)
                m_applier.Apply(false);
        }

        public void StartLoadFilterValues()
        {
            m_loading = true;
        }

        public void FinishLoadFilterValues()
        {
            m_loading = false;
            m_applier.Apply(true);
        }

        public void SuspendApplyFilter()
        {
            ++m_suspended;
        }

        public void ResumeApplyFilter()
        {
            if (0 == --m_suspended)
                m_applier.Apply(false);
        }

        public void Dispose()
        {
            foreach (var filter in m_filters)
                filter.CurrentChanged -= filter_CurrentChanged;
            m_filters.Clear();
        }
    }
}
