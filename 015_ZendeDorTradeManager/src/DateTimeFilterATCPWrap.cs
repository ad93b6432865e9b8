/*
 * Wraps the trading center's time filter so that each actual change of its range raises
 * CurrentChanged, which lets a FiltersManager re-apply a list's filters.
 */
using System;
using ATCenterProxy.interop;

namespace ZendeDor.TradeManager
{
    /// <summary>The trading center's time filter of a list, as a filter that reports its changes.</summary>
    internal sealed class DateTimeFilterATCPWrap : IDateTimeFilter, IDisposable
    {
        readonly ITC_DateTimeFilter m_src;

        public DateTimeFilterATCPWrap(ITC_DateTimeFilter src)
        {
            m_src = src;
        }

        public event EventHandler CurrentChanged;

        public DateTime From
        {
            get { return m_src.From; }
            // Writing the value the filter already has raises nothing, so assigning an unchanged
            // end does not trigger another apply.
            set { if (m_src.From != value) { m_src.From = value; fire_change(); } }
        }

        public DateTime To
        {
            get { return m_src.To; }
            set { if (m_src.To != value) { m_src.To = value; fire_change(); } }
        }

        public bool CurrentIsAll { get { return m_src.CurrentIsDefault; } }

        public void SetAll()
        {
            // Always raises the event, even when the range already was the default.
            m_src.SetCurrentAsDefault();
            fire_change();
        }

        void fire_change()
        {
            if (!ReferenceEquals(null, CurrentChanged))
                CurrentChanged(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            // This only drops the subscribers; the wrapped filter is left as it is.
            CurrentChanged = null;
        }
    }
}
