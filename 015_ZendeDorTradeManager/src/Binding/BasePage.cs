/*
 * A trade-manager tab that subclasses complete. Initialize<T> binds the grid to a data source, and
 * the Bind methods tie combo boxes and date pickers to list filters, forwarding their changes as
 * EFilterValueChanged. The Make methods swap cell templates to colour cells, and the grid's
 * context menu copies, selects all or exports rows as CSV. Column layout and filter values
 * round-trip as text through SerializeUtils, with filters restored in the order they were bound.
 */
namespace ZendeDor.TradeManager.Binding
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using ZendeDor.TradeManager.Binding.DataGridCustoms;
    using ZendeDor.TradeManager.Binding.Filters;

    /// <summary>
    /// A tab of the trade manager: a grid bound to one of its lists, the filters of that list bound
    /// to combo boxes and date pickers, and a context menu for the grid's rows. Its layout and its
    /// filters' values can be saved and restored as text.
    /// </summary>
    public abstract class BasePage : TabPage
    {
        /// <summary>
        /// Grid is not assigned here; subclasses supply it before Initialize&lt;T&gt; or any menu
        /// item runs.
        /// </summary>
        protected CustomControls.DataGridViewControl Grid;
        protected readonly ContextMenuStrip m_ctx_body_menu = new ContextMenuStrip();
        readonly List<ComboFilterBinder> m_combos = new List<ComboFilterBinder>();
        readonly List<DateTimeFilterBinder> m_times = new List<DateTimeFilterBinder>();
        BindingSource m_binding;

        public event EventHandler EFilterValueChanged;

        protected BasePage()
        {
            initCtxMenu();
        }

        void initCtxMenu()
        {
            // Copy does nothing when no cells are selected, because the clipboard content is then
            // null.
            m_ctx_body_menu.Items.Add(Resource.BasePage_initCtxMenu_Copy, null, (s, e) => { var data = Grid.GetClipboardContent(); if (data != null) Clipboard.SetDataObject(data); });
            m_ctx_body_menu.Items.Add(Resource.BasePage_initCtxMenu_Select_All, null, (s, e) => Grid.SelectAll());
            m_ctx_body_menu.Items.Add(Resource.BasePage_initCtxMenu_Export_to_Excel___, null, (s, e) => Export());
        }

        /// <summary>Writes the grid's rows as comma separated values, which a spreadsheet opens.</summary>
        void Export()
        {
            using (var dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = Text + ".csv" })
            {
                // Cancelling the dialog writes nothing.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // Exports only the visible columns, in on-screen order, with unquoted headers and
                // each cell's formatted value in double quotes. For example, columns Symbol and
                // Qty give the header Symbol,Qty and rows like "ES","2".
                var columns = Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
                var lines = new[] { string.Join(",", columns.Select(c => c.HeaderText)) }
                    .Concat(Grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(",", columns.Select(c => "\"" + Convert.ToString(r.Cells[c.Index].FormattedValue) + "\""))));
                File.WriteAllLines(dialog.FileName, lines);
            }
        }

        public abstract void Initialize(TradeManager _tm);

        protected abstract void StartLoadFilterValues();

        protected abstract void FinishLoadFilterValues();

        /// <summary>
        /// Must run before MakeColoredColumn and MakeColoredAllColumn, because they reset the
        /// binding kept here.
        /// </summary>
        protected void Initialize<T>(IDataSource<T> source, Comparison<T> sort_order) where T : IDentifiable
        {
            var binding = new DataSourceBindingATCPWrapEx<T>(source, sort_order);
            m_binding = binding;
            Grid.AutoGenerateColumns = true;
            Grid.DataSource = binding.DataBindingObject;
            Grid.Menu = m_ctx_body_menu;
        }

        void fire_filter_changed(object sender, EventArgs e)
        {
            // Both binder kinds forward here, so listeners get one event with this page as the
            // sender.
            if (EFilterValueChanged != null)
                EFilterValueChanged(this, EventArgs.Empty);
        }

        protected void BindCombo2Filter(ComboBox combo, IListFilter<string> filter)
        {
            var binder = new ComboFilterBinder(combo, filter);
            binder.Changed += fire_filter_changed;
            m_combos.Add(binder);
        }

        protected void BindDateTime2Filter(DateTimePicker from, DateTimePicker to, IDateTimeFilter filter)
        {
            var binder = new DateTimeFilterBinder(from, to, filter);
            binder.Changed += fire_filter_changed;
            m_times.Add(binder);
        }

        /// <summary>Colours the profit in the column: green above zero, red below.</summary>
        internal void MakeOpenPLColumn(string column, TValueExtractor value)
        {
            MakeColoredColumn(column, null, item =>
            {
                var v = value(item);
                // Zero leaves the colour as Color.Empty.
                return v > 0 ? Color.Green : v < 0 ? Color.Red : Color.Empty;
            });
        }

        internal void MakeColoredColumn(string column, TColorForItem background, TColorForItem foreground)
        {
            Grid.Columns[column].CellTemplate = new MyColoredDataGridViewTextBoxCell { BGExtractor = background, FGExtractor = foreground };
            // Resetting the bindings makes the rows pick up the new template.
            m_binding.ResetBindings(false);
        }

        internal void MakeColoredAllColumn(TColorForItem background, TColorForItem foreground)
        {
            foreach (DataGridViewColumn column in Grid.Columns)
                column.CellTemplate = new MyColoredDataGridViewTextBoxCell { BGExtractor = background, FGExtractor = foreground };
            m_binding.ResetBindings(false);
        }

        /// <summary>Puts the columns first, in the given order, and keeps them in view when the grid scrolls.</summary>
        internal void FrozeCoumns(params string[] columns)
        {
            for (int i = 0; i < columns.Length; ++i)
            {
                // Each name must be a column of the grid.
                Grid.Columns[columns[i]].DisplayIndex = i;
                Grid.Columns[columns[i]].Frozen = true;
            }
        }

        [Serializable]
        sealed class ColumnLayout
        {
            public string Name;
            public int Width, DisplayIndex;
            public bool Visible;
        }

        /// <summary>The columns' widths, order and visibility.</summary>
        public string LayoutPersistData
        {
            get
            {
                return SerializeUtils.Save(Grid.Columns.Cast<DataGridViewColumn>()
                    .Select(c => new ColumnLayout { Name = c.Name, Width = c.Width, DisplayIndex = c.DisplayIndex, Visible = c.Visible }).ToArray());
            }
            set
            {
                // Unknown names are skipped. Columns are applied in ascending saved order, capped
                // at the last index; for example, a saved index 9 in a 5-column grid becomes 4.
                foreach (var layout in ((ColumnLayout[])SerializeUtils.Load(value)).Where(l => Grid.Columns.Contains(l.Name)).OrderBy(l => l.DisplayIndex))
                {
                    var column = Grid.Columns[layout.Name];
                    column.Width = layout.Width;
                    column.DisplayIndex = Math.Min(layout.DisplayIndex, Grid.Columns.Count - 1);
                    column.Visible = layout.Visible;
                }
            }
        }

        /// <summary>The filters' values; restoring them applies the filters once.</summary>
        public string WspPersistData
        {
            get
            {
                // Saved as two arrays: the combo values as strings, then each date binder's value
                // as a DateTime array.
                return SerializeUtils.Save(new object[] { m_combos.Select(c => c.Value).ToArray(), m_times.Select(t => t.Value).ToArray() });
            }
            set
            {
                var data = (object[])SerializeUtils.Load(value);
                var combos = (string[])data[0];
                var times = (DateTime[][])data[1];
                StartLoadFilterValues();
                try
                {
                    // Saved values pair with binders by position, so the Bind calls must keep
                    // their order. Extra entries on either side are ignored.
                    for (int i = 0; i < Math.Min(combos.Length, m_combos.Count); ++i)
                        m_combos[i].Value = combos[i];
                    for (int i = 0; i < Math.Min(times.Length, m_times.Count); ++i)
                        m_times[i].Value = times[i];
                }
                finally
                {
                    // The finally block keeps the Start and Finish calls paired even when applying
                    // a value throws.
                    FinishLoadFilterValues();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // m_binding exists only after Initialize<T> has run.
            if (disposing && m_binding != null)
                m_binding.Dispose();
            base.Dispose(disposing);
        }
    }
}
