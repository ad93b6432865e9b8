using System;
using System.Collections;
using System.Windows.Forms;

namespace ZendeDor.TradeManager.Binding.Filters
{
    /// <summary>
    /// Keeps a combo box and a list filter in step: the combo shows the filter's values and its
    /// current one, and a choice in the combo becomes the filter's value.
    /// </summary>
    internal sealed class ComboFilterBinder
    {
        readonly ComboBox m_combo;
        readonly IListFilter<string> m_filter;
        bool m_updating;

        public ComboFilterBinder(ComboBox combo, IListFilter<string> filter)
        {
            m_combo = combo;
            m_filter = filter;
            m_combo.DataSource = (IList)filter;
            Show();
            m_combo.SelectionChangeCommitted += (s, e) => Choose();
            m_combo.SelectedIndexChanged += (s, e) => Choose();
            m_filter.CurrentChanged += (s, e) => AThreadHelpers.UIThread.Do(m_combo, Show);
        }

        public event EventHandler Changed;

        public string Value
        {
            get { return m_filter.CurrentValue; }
            set { m_filter.CurrentValue = value; }
        }

        void Show()
        {
            m_updating = true;
            m_combo.SelectedItem = m_filter.CurrentValue;
            m_updating = false;
        }

        void Choose()
        {
            var chosen = m_combo.SelectedItem as string;
            if (m_updating || chosen == null || chosen == m_filter.CurrentValue)
                return;
            m_filter.CurrentValue = chosen;
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Keeps two date pickers and a time filter in step; an unchecked picker leaves its end of the
    /// range open.
    /// </summary>
    internal sealed class DateTimeFilterBinder
    {
        readonly DateTimePicker m_from, m_to;
        readonly IDateTimeFilter m_filter;

        public DateTimeFilterBinder(DateTimePicker from, DateTimePicker to, IDateTimeFilter filter)
        {
            m_from = from;
            m_to = to;
            m_filter = filter;
            m_from.ShowCheckBox = m_to.ShowCheckBox = true;
            m_from.Checked = m_to.Checked = false;
            m_from.ValueChanged += (s, e) => Choose();
            m_to.ValueChanged += (s, e) => Choose();
        }

        public event EventHandler Changed;

        public DateTime[] Value
        {
            get { return new[] { m_filter.From, m_filter.To }; }
            set { m_filter.From = value[0]; m_filter.To = value[1]; }
        }

        void Choose()
        {
            m_filter.From = m_from.Checked ? m_from.Value : DateTime.MinValue;
            m_filter.To = m_to.Checked ? m_to.Value : DateTime.MaxValue;
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
