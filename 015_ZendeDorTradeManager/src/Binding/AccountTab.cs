/*
 * Shows the trading manager's accounts in a single grid that fills the tab. Rows are ordered by
 * account name using a current-culture string comparison, and the grid gets an open P/L column.
 * The filter-loading hooks are empty because the page has no filter controls.
 */
namespace ZendeDor.TradeManager.Binding {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class AccountTab : BasePage {
        #region Fields

        private IContainer components = null;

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
            ((ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // AccountsGrid
            // 
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle.BackColor = SystemColors.Control;
            dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0xCC)));
            dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Dock = DockStyle.Fill;
            this.Grid.Location = new Point(3, 3);
            this.Grid.Menu = null;
            this.Grid.MultiSelect = false;
            this.Grid.Name = "AccountsGrid";
            this.Grid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken;
            this.Grid.Size = new Size(796, 230);
            this.Grid.TabIndex = 0;
            // 
            // AccountTab
            // 
            this.Controls.Add(this.Grid);
            this.Name = "AccountTab";
            this.Size = new Size(538, 254);
            this.Text = "Accounts";
            this.Padding = new Padding(3);
            this.UseVisualStyleBackColor = true;
            ((ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountTab"/> class.
        /// </summary>
        public AccountTab() {
            InitializeComponent();
        }

        #region Methods

        protected override void StartLoadFilterValues() {}

        protected override void FinishLoadFilterValues() {}

        public override void Initialize(TradeManager _tm) {
            // The sign of string.Compare decides the order, so accounts named "B" and "A" are
            // listed as A then B.
            Initialize(_tm.Accounts, (account, account1) => string.Compare(account.Name, account1.Name, StringComparison.CurrentCulture));
            MakeOpenPLColumn("OpenPLStr", obj => ((Account)obj).OpenPL);
        }

        #endregion
    }
}
