namespace PaperTrading.Plugin
{
    partial class EditAccountDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.TextBox AccountName;
        private System.Windows.Forms.Label Balance;
        private System.Windows.Forms.NumericUpDown BalanceValue;
        private System.Windows.Forms.ComboBox CurrencyCombo;
        private System.Windows.Forms.Label CurrencyLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.NameLabel = new System.Windows.Forms.Label();
            this.AccountName = new System.Windows.Forms.TextBox();
            this.Balance = new System.Windows.Forms.Label();
            this.BalanceValue = new System.Windows.Forms.NumericUpDown();
            this.CurrencyCombo = new System.Windows.Forms.ComboBox();
            this.CurrencyLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.BalanceValue)).BeginInit();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(205, 109);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 0;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK.Location = new System.Drawing.Point(124, 109);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 1;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new System.Drawing.Point(13, 13);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(38, 13);
            this.NameLabel.TabIndex = 2;
            this.NameLabel.Text = "Name:";
            // 
            // AccountName
            // 
            this.AccountName.Location = new System.Drawing.Point(74, 13);
            this.AccountName.MaxLength = 32;
            this.AccountName.Name = "AccountName";
            this.AccountName.Size = new System.Drawing.Size(206, 20);
            this.AccountName.TabIndex = 3;
            // 
            // Balance
            // 
            this.Balance.AutoSize = true;
            this.Balance.Location = new System.Drawing.Point(12, 46);
            this.Balance.Name = "Balance";
            this.Balance.Size = new System.Drawing.Size(49, 13);
            this.Balance.TabIndex = 4;
            this.Balance.Text = "Balance:";
            // 
            // BalanceValue
            // 
            this.BalanceValue.DecimalPlaces = 2;
            this.BalanceValue.Location = new System.Drawing.Point(74, 43);
            this.BalanceValue.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.BalanceValue.Name = "BalanceValue";
            this.BalanceValue.Size = new System.Drawing.Size(206, 20);
            this.BalanceValue.TabIndex = 5;
            this.BalanceValue.ThousandsSeparator = true;
            // 
            // CurrencyCombo
            // 
            this.CurrencyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CurrencyCombo.FormattingEnabled = true;
            this.CurrencyCombo.Items.AddRange(new object[] {
            "USD",
            "EUR",
            "AUD",
            "GBP",
            "NZD",
            "CAD",
            "CHF",
            "HKD",
            "JPY",
            "NOK",
            "SEK",
            "SGD",
            "TRY",
            "ZAR"});
            this.CurrencyCombo.Location = new System.Drawing.Point(74, 70);
            this.CurrencyCombo.Name = "CurrencyCombo";
            this.CurrencyCombo.Size = new System.Drawing.Size(206, 21);
            this.CurrencyCombo.TabIndex = 6;
            // 
            // CurrencyLabel
            // 
            this.CurrencyLabel.AutoSize = true;
            this.CurrencyLabel.Location = new System.Drawing.Point(16, 73);
            this.CurrencyLabel.Name = "CurrencyLabel";
            this.CurrencyLabel.Size = new System.Drawing.Size(52, 13);
            this.CurrencyLabel.TabIndex = 7;
            this.CurrencyLabel.Text = "Currency:";
            // 
            // EditAccountDlg
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(292, 144);
            this.Controls.Add(this.CurrencyLabel);
            this.Controls.Add(this.CurrencyCombo);
            this.Controls.Add(this.BalanceValue);
            this.Controls.Add(this.Balance);
            this.Controls.Add(this.AccountName);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditAccountDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Account";
            ((System.ComponentModel.ISupportInitialize)(this.BalanceValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
