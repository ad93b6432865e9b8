/*
 * Shows positions in a grid with three drop-down lists, each bound to one of the position
 * collection's filters: profile, account and symbol. Initialize must run before the filter-loading
 * hooks, because it sets the collection they forward to. It also freezes the three key columns and
 * adds Close and Flatten commands to the top of the grid's context menu.
 */
namespace ZendeDor.TradeManager.Binding {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZendeDor.TradeManager.Binding.DataGridCustoms;
    using ZendeDor.TradeManager.Context_Menu;

    public class PositionPage : BasePage {
        #region Private Fields

        private Positions m_coll;
        private IContainer components;
        private ComboBox AccountFilter;
        private Label AccountLabelPositions;
        private Label SymbolLabelPositions;
        private ComboBox ProfileFilter;
        private Label label1;
        private ComboBox SymbolFilter;

        #endregion

        #region Constructors and Destructors

        public PositionPage() {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Forwards to the collection's filter manager. m_coll stays null until Initialize has run,
        /// so an earlier call throws.
        /// </summary>
        protected override void StartLoadFilterValues() {
            m_coll.FiltersManager.StartLoadFilterValues();
        }

        protected override void FinishLoadFilterValues() {
            m_coll.FiltersManager.FinishLoadFilterValues();
        }

        #endregion

        #region Public Methods and Operators

        public override void Initialize(TradeManager _tm) {
            // The cast throws if the manager's Positions is not of this concrete type.
            m_coll = (Positions)_tm.Positions;
            m_coll.UseMapping = false;
            Initialize(m_coll, null);

            BindCombo2Filter(ProfileFilter, m_coll.ProfileFltr);
            BindCombo2Filter(AccountFilter, m_coll.AccountFltr);
            BindCombo2Filter(SymbolFilter, m_coll.SymbolFltr);

            MakeOpenPLColumn("OpenPLStr", obj => ((Position)obj).OpenPL);
            FrozeCoumns("Profile", "Account", "Symbol");
            // Passes the raw trading-center object, whose command factory creates the close and
            // flatten commands for each selected row.
            ContextMenuBuilder.BuildForPosition(
                m_ctx_body_menu, Grid, _tm.RawImpl);
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var dataGridViewCellStyle = new DataGridViewCellStyle();
            this.Grid = new CustomControls.DataGridViewControl();
            this.AccountFilter = new ComboBox();
            this.AccountLabelPositions = new Label();
            this.SymbolLabelPositions = new Label();
            this.SymbolFilter = new ComboBox();
            this.ProfileFilter = new ComboBox();
            this.label1 = new Label();
            ((ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                               AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment
                .MiddleCenter;
            dataGridViewCellStyle.BackColor = SystemColors.Control;
            dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F,
                                                  FontStyle.Regular,
                                                  GraphicsUnit.Point, ((byte)(0xCC)));
            dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode
                .AutoSize;
            this.Grid.Location = new Point(3, 32);
            this.Grid.Menu = null;
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle
                .Sunken;
            this.Grid.Size = new Size(946, 302);
            this.Grid.TabIndex = 9;
            // 
            // AccountFilter
            // 
            this.AccountFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AccountFilter.FormattingEnabled = true;
            this.AccountFilter.Location = new Point(416, 5);
            this.AccountFilter.Name = "AccountFilter";
            this.AccountFilter.Size = new Size(121, 21);
            this.AccountFilter.TabIndex = 8;
            // 
            // AccountLabelPositions
            // 
            this.AccountLabelPositions.AutoSize = true;
            this.AccountLabelPositions.Location = new Point(360, 8);
            this.AccountLabelPositions.Name = "AccountLabelPositions";
            this.AccountLabelPositions.Size = new Size(50, 13);
            this.AccountLabelPositions.TabIndex = 7;
            this.AccountLabelPositions.Text = "Account:";
            // 
            // SymbolLabelPositions
            // 
            this.SymbolLabelPositions.AutoSize = true;
            this.SymbolLabelPositions.Location = new Point(183, 8);
            this.SymbolLabelPositions.Name = "SymbolLabelPositions";
            this.SymbolLabelPositions.Size = new Size(44, 13);
            this.SymbolLabelPositions.TabIndex = 6;
            this.SymbolLabelPositions.Text = "Symbol:";
            // 
            // SymbolFilter
            // 
            this.SymbolFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SymbolFilter.FormattingEnabled = true;
            this.SymbolFilter.Location = new Point(233, 5);
            this.SymbolFilter.Name = "SymbolFilter";
            this.SymbolFilter.Size = new Size(121, 21);
            this.SymbolFilter.TabIndex = 5;
            // 
            // ProfileFilter
            // 
            this.ProfileFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ProfileFilter.FormattingEnabled = true;
            this.ProfileFilter.Location = new Point(53, 5);
            this.ProfileFilter.Name = "ProfileFilter";
            this.ProfileFilter.Size = new Size(121, 21);
            this.ProfileFilter.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(39, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Profile:";
            // 
            // PositionPage
            // 
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.AccountFilter);
            this.Controls.Add(this.AccountLabelPositions);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SymbolLabelPositions);
            this.Controls.Add(this.ProfileFilter);
            this.Controls.Add(this.SymbolFilter);
            this.Name = "PositionPage";
            this.Size = new Size(952, 333);
            ((ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
