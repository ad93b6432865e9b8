/*
 * Shows the trade manager's log collection in the grid with the newest entries first, and binds
 * combo boxes and date pickers to the collection's interval, category, profile, source and symbol
 * filters. Initialize must run before the filter-loading overrides, because they read the
 * collection only Initialize assigns. The category filter holds enum values, so a nested thunk
 * presents it to its combo box as display strings and converts in both directions. Error and
 * warning rows are colored through two delegates, Time and CategoryStr are frozen, and the Text
 * column is left-aligned. The rest is designer code that creates and places the controls.
 */
using ATCenterProxy.interop;

namespace ZendeDor.TradeManager.Binding
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    #region

    using System.Collections.Generic;
    using System.ComponentModel;

    using ZendeDor.TradeManager.Binding.DataGridCustoms;

    #endregion

    public class LogsPage : BasePage
    {
        /// <summary>
        /// Assigned only in Initialize; until then it is null and StartLoadFilterValues or
        /// FinishLoadFilterValues would throw NullReferenceException.
        /// </summary>
        private Logs m_coll;

        public LogsPage()
        {
            this.InitializeComponent();
        }

        protected override void StartLoadFilterValues()
        {
            this.m_coll.FiltersManager.StartLoadFilterValues();
        }

        protected override void FinishLoadFilterValues()
        {
            this.m_coll.FiltersManager.FinishLoadFilterValues();
        }

        /// <summary>
        /// Lets a string-bound combo box drive an IListFilter of ETM_MessageCategory: its items are
        /// the display names, CurrentValue maps between name and enum through the two static
        /// tables, and CurrentChanged subscriptions and CurrentIsAll go straight to the wrapped
        /// filter.
        /// </summary>
        private class MessageCategoryFilterThunk : BindingList<string>, IListFilter<string>
        {
            #region Static Fields

            /// <summary>
            /// Four entries, one per choice offered; the key -1 is the entry shown as "All" next to
            /// the three real categories.
            /// </summary>
            private static readonly Dictionary<ETM_MessageCategory, string> s_values = new Dictionary
                <ETM_MessageCategory, string>
                                                                                   {
                                                                                       { (ETM_MessageCategory)(-1), "All" }, 
                                                                                       { ETM_MessageCategory.ETM_MessageCategoory_Information, "Information" }, 
                                                                                       { ETM_MessageCategory.ETM_MessageCategoory_Warning, "Warning" }, 
                                                                                       { ETM_MessageCategory.ETM_MessageCategoory_Error, "Error" }
                                                                                   };
            /// <summary>
            /// Built by swapping key and value, so every display string must be unique or
            /// ToDictionary throws ArgumentException when the type is first initialized.
            /// </summary>
            private static readonly Dictionary<string, ETM_MessageCategory> s_reverse_values = Enumerable.ToDictionary(
                       s_values,
                       _1 => _1.Value,
                       _1 => _1.Key
                       );
            #endregion

            #region Fields

            private readonly IListFilter<ETM_MessageCategory> m_impl;

            #endregion

            #region Constructors and Destructors

            /// <summary>
            /// Initializes a new instance of the <see cref="MessageCategoryFilterThunk"/> class.
            /// </summary>
            /// <param name="statesImpl">
            /// The states impl.
            /// </param>
            public MessageCategoryFilterThunk(IListFilter<ETM_MessageCategory> statesImpl)
            {
                this.m_impl = statesImpl;
                // One item per display string, so the combo box offers the same four choices the
                // tables can convert.
                foreach (string val in s_values.Values)
                {
                    this.Add(val);
                }
            }

            #endregion

            #region Public Events

            /// <summary>
            /// Notifies about current updates
            /// </summary>
            public event EventHandler CurrentChanged
            {
                add
                {
                    this.m_impl.CurrentChanged += value;
                }

                remove
                {
                    this.m_impl.CurrentChanged -= value;
                }
            }

            public event EventHandler StartChanging;

            public event EventHandler FinishChanging;

            public event EventHandler ReloadStarted;

            public event EventHandler ReloadFinished;

            #endregion

            #region Public Properties

            /// <summary>
            /// Selected value
            /// </summary>
            public string CurrentValue
            {
                get
                {
                    // Throws KeyNotFoundException if the wrapped filter reports a category that is
                    // not one of the four table keys.
                    return to_string(this.m_impl.CurrentValue);
                }

                set
                {
                    // Throws KeyNotFoundException for a string outside the table, and
                    // ArgumentNullException for null.
                    this.m_impl.CurrentValue = from_string(value);
                }
            }

            private ETM_MessageCategory from_string(string value)
            {
                return s_reverse_values[value];
            }

            private string to_string(ETM_MessageCategory val)
            {
                return s_values[val];
            }

            /// <summary>
            /// Determines current value is All
            /// </summary>
            public bool CurrentIsAll
            {
                get
                {
                    return this.m_impl.CurrentIsAll;
                }
            }

            /// <summary>
            /// Possible values
            /// </summary>
            public string[] Values
            {
                get
                {
                    // A new array each call, so changing it does not change the bound list.
                    return Enumerable.ToArray(this.Items);
                }
            }

            public bool ResetEmptyFilter2Default
            {
                set
                {
                }
            }

            #endregion
        }

        #region Methods

        public override void Initialize(TradeManager _tm)
        {
            this.m_coll = (Logs)_tm.Logs;
            // The arguments are swapped in the comparison, so later times sort first: x at 10:00
            // and y at 11:00 gives a positive result, placing x after y.
            this.Initialize(this.m_coll, (x, y) => y.Time.CompareTo(x.Time)); //Comparison<Log>

            //time filtering
            this.BindDateTime2Filter(this.FromDTPicker, this.ToDTPicker, this.m_coll.IntervalFltr);

            //messages category
            this.BindCombo2Filter(this.CategoryFltr, new MessageCategoryFilterThunk(this.m_coll.CategoryFltr));

            //profile filtering
            this.BindCombo2Filter(this.ProfileFilter, this.m_coll.ProfileFltr);

            this.BindCombo2Filter(this.StrategyFilter, this.m_coll.SourceFltr);

            //security filtering
            this.BindCombo2Filter(this.SymbolFilter, this.m_coll.SymbolFltr);

            //make red color for error category and gold for warning category in any cell
            this.MakeColoredAllColumn(
                item =>
                {
                    // The cast assumes every grid item is a Log; any other item throws
                    // InvalidCastException.
                    var log = (Log)item;
                    switch (log.Category)
                    {
                        case ETM_MessageCategory.ETM_MessageCategoory_Error:
                            return Color.Red;
                        case ETM_MessageCategory.ETM_MessageCategoory_Warning:
                            return Color.Gold;
                    }

                    // Information and the -1 value fall through here.
                    return Color.Empty;
                },
                item =>
                {
                    // This second delegate returns a non-empty color only for errors, White.
                    var log = (Log)item;
                    switch (log.Category)
                    {
                        case ETM_MessageCategory.ETM_MessageCategoory_Error:
                            return Color.White;
                    }

                    return Color.Empty;
                });

            //freeze time and category columns
            this.FrozeCoumns(new[] { "Time", "CategoryStr" });

            // The template is cloned, given MiddleLeft alignment and assigned back, so the change
            // applies through the Text column's own template. If the grid has no column named
            // Text, the indexer returns null and this throws.
            var new_cell_tmpl =
                (DataGridViewCell)
                this.Grid.Columns["Text"].CellTemplate.Clone();
            new_cell_tmpl.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.Grid.Columns["Text"].CellTemplate = new_cell_tmpl;
        }

        #endregion

        private IContainer components;
        private ComboBox StrategyFilter;
        private Label AccountLabelPositions;
        private Label SymbolLabelPositions;
        private ComboBox ProfileFilter;
        private Label label1;
        private ComboBox SymbolFilter;
        private DateTimePicker ToDTPicker;
        private Label ToFilterOrders;
        private DateTimePicker FromDTPicker;
        private Label FromLabelOrders;
        private ComboBox CategoryFltr;
        private Label StateLabelOrders;

        #region Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        ///   unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when disposing is true; the base call
            // then runs in every case.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.Grid = new CustomControls.DataGridViewControl();
            this.StrategyFilter = new System.Windows.Forms.ComboBox();
            this.AccountLabelPositions = new System.Windows.Forms.Label();
            this.SymbolLabelPositions = new System.Windows.Forms.Label();
            this.SymbolFilter = new System.Windows.Forms.ComboBox();
            this.ProfileFilter = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ToDTPicker = new System.Windows.Forms.DateTimePicker();
            this.ToFilterOrders = new System.Windows.Forms.Label();
            this.FromDTPicker = new System.Windows.Forms.DateTimePicker();
            this.FromLabelOrders = new System.Windows.Forms.Label();
            this.CategoryFltr = new System.Windows.Forms.ComboBox();
            this.StateLabelOrders = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Location = new System.Drawing.Point(3, 28);
            this.Grid.Menu = null;
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            this.Grid.Size = new System.Drawing.Size(1007, 302);
            this.Grid.TabIndex = 9;
            // 
            // StrategyFilter
            // 
            this.StrategyFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StrategyFilter.FormattingEnabled = true;
            this.StrategyFilter.Location = new System.Drawing.Point(235, 4);
            this.StrategyFilter.Name = "StrategyFilter";
            this.StrategyFilter.Size = new System.Drawing.Size(121, 21);
            this.StrategyFilter.TabIndex = 8;
            // 
            // AccountLabelPositions
            // 
            this.AccountLabelPositions.AutoSize = true;
            this.AccountLabelPositions.Location = new System.Drawing.Point(180, 8);
            this.AccountLabelPositions.Name = "AccountLabelPositions";
            this.AccountLabelPositions.Size = new System.Drawing.Size(49, 13);
            this.AccountLabelPositions.TabIndex = 7;
            this.AccountLabelPositions.Text = "Strategy:";
            // 
            // SymbolLabelPositions
            // 
            this.SymbolLabelPositions.AutoSize = true;
            this.SymbolLabelPositions.Location = new System.Drawing.Point(374, 8);
            this.SymbolLabelPositions.Name = "SymbolLabelPositions";
            this.SymbolLabelPositions.Size = new System.Drawing.Size(44, 13);
            this.SymbolLabelPositions.TabIndex = 6;
            this.SymbolLabelPositions.Text = "Symbol:";
            // 
            // SymbolFilter
            // 
            this.SymbolFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SymbolFilter.FormattingEnabled = true;
            this.SymbolFilter.Location = new System.Drawing.Point(424, 5);
            this.SymbolFilter.Name = "SymbolFilter";
            this.SymbolFilter.Size = new System.Drawing.Size(121, 21);
            this.SymbolFilter.TabIndex = 5;
            // 
            // ProfileFilter
            // 
            this.ProfileFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProfileFilter.FormattingEnabled = true;
            this.ProfileFilter.Location = new System.Drawing.Point(53, 5);
            this.ProfileFilter.Name = "ProfileFilter";
            this.ProfileFilter.Size = new System.Drawing.Size(121, 21);
            this.ProfileFilter.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Profile:";
            // 
            // ToDTPicker
            // 
            this.ToDTPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.ToDTPicker.Location = new System.Drawing.Point(909, 5);
            this.ToDTPicker.Name = "ToDTPicker";
            this.ToDTPicker.Size = new System.Drawing.Size(93, 20);
            this.ToDTPicker.TabIndex = 13;
            // 
            // ToFilterOrders
            // 
            this.ToFilterOrders.AutoSize = true;
            this.ToFilterOrders.Location = new System.Drawing.Point(880, 9);
            this.ToFilterOrders.Name = "ToFilterOrders";
            this.ToFilterOrders.Size = new System.Drawing.Size(23, 13);
            this.ToFilterOrders.TabIndex = 12;
            this.ToFilterOrders.Text = "To:";
            // 
            // FromDTPicker
            // 
            this.FromDTPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.FromDTPicker.Location = new System.Drawing.Point(777, 6);
            this.FromDTPicker.Name = "FromDTPicker";
            this.FromDTPicker.Size = new System.Drawing.Size(94, 20);
            this.FromDTPicker.TabIndex = 11;
            // 
            // FromLabelOrders
            // 
            this.FromLabelOrders.AutoSize = true;
            this.FromLabelOrders.Location = new System.Drawing.Point(738, 9);
            this.FromLabelOrders.Name = "FromLabelOrders";
            this.FromLabelOrders.Size = new System.Drawing.Size(33, 13);
            this.FromLabelOrders.TabIndex = 10;
            this.FromLabelOrders.Text = "From:";
            // 
            // CategoryFltr
            // 
            this.CategoryFltr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategoryFltr.FormattingEnabled = true;
            this.CategoryFltr.Location = new System.Drawing.Point(609, 4);
            this.CategoryFltr.Name = "CategoryFltr";
            this.CategoryFltr.Size = new System.Drawing.Size(106, 21);
            this.CategoryFltr.TabIndex = 15;
            // 
            // StateLabelOrders
            // 
            this.StateLabelOrders.AutoSize = true;
            this.StateLabelOrders.Location = new System.Drawing.Point(551, 9);
            this.StateLabelOrders.Name = "StateLabelOrders";
            this.StateLabelOrders.Size = new System.Drawing.Size(52, 13);
            this.StateLabelOrders.TabIndex = 14;
            this.StateLabelOrders.Text = "Category:";
            // 
            // LogsPage
            // 
            this.Controls.Add(this.CategoryFltr);
            this.Controls.Add(this.StateLabelOrders);
            this.Controls.Add(this.ToDTPicker);
            this.Controls.Add(this.ToFilterOrders);
            this.Controls.Add(this.FromDTPicker);
            this.Controls.Add(this.FromLabelOrders);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.StrategyFilter);
            this.Controls.Add(this.AccountLabelPositions);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SymbolLabelPositions);
            this.Controls.Add(this.ProfileFilter);
            this.Controls.Add(this.SymbolFilter);
            this.Name = "LogsPage";
            this.Size = new System.Drawing.Size(1013, 333);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
