namespace ZendeDor.TradeManager.Binding
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;

    using ATCenterProxy.interop;

    using AThreadHelpers;

    using CustomControls;

	using ZendeDor.TradeManager.Binding.DataGridCustoms;
	using ZendeDor.TradeManager.Binding.Filters;
	using ZendeDor.TradeManager.Context_Menu;

    public partial class OrdersPage
    {
        private IContainer components;
        private ComboBox AccountFilter;
        private Label AccountLabelPositions;
        private Label SymbolLabelPositions;
        private ComboBox ProfileFilter;
        private Label label1;
        private ComboBox SymbolFilter;
        private DateTimePicker ToDTPicker;
        private Label ToFilterOrders;
        private DateTimePicker FromDTPicker;
        private Label FromLabelOrders;
        private ComboBox State;
        private Label StateLabelOrders;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            this.Grid = new DataGridViewControl();
            this.AccountFilter = new ComboBox();
            this.AccountLabelPositions = new Label();
            this.SymbolLabelPositions = new Label();
            this.SymbolFilter = new ComboBox();
            this.ProfileFilter = new ComboBox();
            this.label1 = new Label();
            this.ToDTPicker = new DateTimePicker();
            this.ToFilterOrders = new Label();
            this.FromDTPicker = new DateTimePicker();
            this.FromLabelOrders = new Label();
            this.State = new ComboBox();
            this.StateLabelOrders = new Label();
            ((ISupportInitialize)(this.Grid)).BeginInit();
            SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle.BackColor = SystemColors.Control;
            dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Location = new Point(3, 32);
            this.Grid.Menu = null;
            this.Grid.MultiSelect = true;
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken;
            this.Grid.Size = new Size(1007, 302);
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
            // ToDTPicker
            // 
            this.ToDTPicker.Format = DateTimePickerFormat.Short;
            this.ToDTPicker.Location = new Point(909, 5);
            this.ToDTPicker.Name = "ToDTPicker";
            this.ToDTPicker.Size = new Size(93, 20);
            this.ToDTPicker.TabIndex = 13;
            // 
            // ToFilterOrders
            // 
            this.ToFilterOrders.AutoSize = true;
            this.ToFilterOrders.Location = new Point(880, 9);
            this.ToFilterOrders.Name = "ToFilterOrders";
            this.ToFilterOrders.Size = new Size(23, 13);
            this.ToFilterOrders.TabIndex = 12;
            this.ToFilterOrders.Text = "To:";
            // 
            // FromDTPicker
            // 
            this.FromDTPicker.Format = DateTimePickerFormat.Short;
            this.FromDTPicker.Location = new Point(777, 6);
            this.FromDTPicker.Name = "FromDTPicker";
            this.FromDTPicker.Size = new Size(94, 20);
            this.FromDTPicker.TabIndex = 11;
            // 
            // FromLabelOrders
            // 
            this.FromLabelOrders.AutoSize = true;
            this.FromLabelOrders.Location = new Point(738, 9);
            this.FromLabelOrders.Name = "FromLabelOrders";
            this.FromLabelOrders.Size = new Size(33, 13);
            this.FromLabelOrders.TabIndex = 10;
            this.FromLabelOrders.Text = "From:";
            // 
            // State
            // 
            this.State.DropDownStyle = ComboBoxStyle.DropDownList;
            this.State.FormattingEnabled = true;
            this.State.Location = new Point(592, 4);
            this.State.Name = "State";
            this.State.Size = new Size(121, 21);
            this.State.TabIndex = 15;
            // 
            // StateLabelOrders
            // 
            this.StateLabelOrders.AutoSize = true;
            this.StateLabelOrders.Location = new Point(551, 9);
            this.StateLabelOrders.Name = "StateLabelOrders";
            this.StateLabelOrders.Size = new Size(35, 13);
            this.StateLabelOrders.TabIndex = 14;
            this.StateLabelOrders.Text = "State:";
            // 
            // OrdersPage
            //
            this.Controls.Add(this.State);
            this.Controls.Add(this.StateLabelOrders);
            this.Controls.Add(this.ToDTPicker);
            this.Controls.Add(this.ToFilterOrders);
            this.Controls.Add(this.FromDTPicker);
            this.Controls.Add(this.FromLabelOrders);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.AccountFilter);
            this.Controls.Add(this.AccountLabelPositions);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SymbolLabelPositions);
            this.Controls.Add(this.ProfileFilter);
            this.Controls.Add(this.SymbolFilter);
            this.Name = "OrdersPage";
            this.Size = new Size(1013, 333);
            ((ISupportInitialize)(this.Grid)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
