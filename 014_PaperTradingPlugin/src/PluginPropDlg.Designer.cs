namespace PaperTrading.Plugin
{
    partial class PluginPropDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.labelDataFeed = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.dataFeedscombo = new System.Windows.Forms.ComboBox();
            this.PaperTraderTabControl = new System.Windows.Forms.TabControl();
            this.CommonsPage = new System.Windows.Forms.TabPage();
            this.AccountsGroupBox = new System.Windows.Forms.GroupBox();
            this.EditAccountButton = new System.Windows.Forms.Button();
            this.AddAccountButton = new System.Windows.Forms.Button();
            this.AccountsListView = new System.Windows.Forms.ListView();
            this.NameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.BalanceColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.CurrencyColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.DeleteAccountButton = new System.Windows.Forms.Button();
            this.ResetAccountButton = new System.Windows.Forms.Button();
            this.ExecutionSettingsPage = new System.Windows.Forms.TabPage();
            this.CommunicationDelay = new System.Windows.Forms.GroupBox();
            this.MaxMsLabel = new System.Windows.Forms.Label();
            this.MaxLabel = new System.Windows.Forms.Label();
            this.MinMsLabel = new System.Windows.Forms.Label();
            this.MinLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.DefaultAccountCombo = new System.Windows.Forms.ComboBox();
            this.MaxDelay = new PaperTrading.Plugin.NumericTextBox();
            this.MinDelay = new PaperTrading.Plugin.NumericTextBox();
            this.PaperTraderTabControl.SuspendLayout();
            this.CommonsPage.SuspendLayout();
            this.AccountsGroupBox.SuspendLayout();
            this.ExecutionSettingsPage.SuspendLayout();
            this.CommunicationDelay.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDataFeed
            // 
            this.labelDataFeed.AutoSize = true;
            this.labelDataFeed.Location = new System.Drawing.Point(6, 9);
            this.labelDataFeed.Name = "labelDataFeed";
            this.labelDataFeed.Size = new System.Drawing.Size(70, 13);
            this.labelDataFeed.TabIndex = 0;
            this.labelDataFeed.Text = "Data Source:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(331, 308);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(250, 308);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // dataFeedscombo
            // 
            this.dataFeedscombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataFeedscombo.FormattingEnabled = true;
            this.dataFeedscombo.Location = new System.Drawing.Point(80, 6);
            this.dataFeedscombo.Name = "dataFeedscombo";
            this.dataFeedscombo.Size = new System.Drawing.Size(146, 21);
            this.dataFeedscombo.TabIndex = 1;
            // 
            // PaperTraderTabControl
            // 
            this.PaperTraderTabControl.Controls.Add(this.CommonsPage);
            this.PaperTraderTabControl.Controls.Add(this.ExecutionSettingsPage);
            this.PaperTraderTabControl.Location = new System.Drawing.Point(9, 12);
            this.PaperTraderTabControl.Name = "PaperTraderTabControl";
            this.PaperTraderTabControl.SelectedIndex = 0;
            this.PaperTraderTabControl.Size = new System.Drawing.Size(397, 287);
            this.PaperTraderTabControl.TabIndex = 9;
            // 
            // CommonsPage
            // 
            this.CommonsPage.Controls.Add(this.groupBox1);
            this.CommonsPage.Controls.Add(this.AccountsGroupBox);
            this.CommonsPage.Controls.Add(this.dataFeedscombo);
            this.CommonsPage.Controls.Add(this.labelDataFeed);
            this.CommonsPage.Location = new System.Drawing.Point(4, 22);
            this.CommonsPage.Name = "CommonsPage";
            this.CommonsPage.Padding = new System.Windows.Forms.Padding(3);
            this.CommonsPage.Size = new System.Drawing.Size(389, 261);
            this.CommonsPage.TabIndex = 0;
            this.CommonsPage.Text = "Common Settings";
            this.CommonsPage.UseVisualStyleBackColor = true;
            // 
            // AccountsGroupBox
            // 
            this.AccountsGroupBox.Controls.Add(this.EditAccountButton);
            this.AccountsGroupBox.Controls.Add(this.AddAccountButton);
            this.AccountsGroupBox.Controls.Add(this.AccountsListView);
            this.AccountsGroupBox.Controls.Add(this.DeleteAccountButton);
            this.AccountsGroupBox.Controls.Add(this.ResetAccountButton);
            this.AccountsGroupBox.Location = new System.Drawing.Point(9, 33);
            this.AccountsGroupBox.Name = "AccountsGroupBox";
            this.AccountsGroupBox.Size = new System.Drawing.Size(374, 136);
            this.AccountsGroupBox.TabIndex = 8;
            this.AccountsGroupBox.TabStop = false;
            this.AccountsGroupBox.Text = "Accounts";
            // 
            // EditAccountButton
            // 
            this.EditAccountButton.Location = new System.Drawing.Point(309, 49);
            this.EditAccountButton.Name = "EditAccountButton";
            this.EditAccountButton.Size = new System.Drawing.Size(59, 23);
            this.EditAccountButton.TabIndex = 13;
            this.EditAccountButton.Text = "Edit...";
            this.EditAccountButton.UseVisualStyleBackColor = true;
            this.EditAccountButton.Click += new System.EventHandler(this.EditAccountButton_Click);
            // 
            // AddAccountButton
            // 
            this.AddAccountButton.Location = new System.Drawing.Point(309, 19);
            this.AddAccountButton.Name = "AddAccountButton";
            this.AddAccountButton.Size = new System.Drawing.Size(59, 23);
            this.AddAccountButton.TabIndex = 10;
            this.AddAccountButton.Text = "Add";
            this.AddAccountButton.UseVisualStyleBackColor = true;
            this.AddAccountButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // AccountsListView
            // 
            this.AccountsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumnHeader,
            this.BalanceColumnHeader,
            this.CurrencyColumnHeader});
            this.AccountsListView.FullRowSelect = true;
            this.AccountsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AccountsListView.HideSelection = false;
            this.AccountsListView.Location = new System.Drawing.Point(6, 19);
            this.AccountsListView.MultiSelect = false;
            this.AccountsListView.Name = "AccountsListView";
            this.AccountsListView.Size = new System.Drawing.Size(297, 111);
            this.AccountsListView.TabIndex = 8;
            this.AccountsListView.UseCompatibleStateImageBehavior = false;
            this.AccountsListView.View = System.Windows.Forms.View.Details;
            this.AccountsListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.AccountsListView_MouseDoubleClick);
            this.AccountsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AccountsListView_KeyDown);
            // 
            // NameColumnHeader
            // 
            this.NameColumnHeader.Text = "Name";
            this.NameColumnHeader.Width = 80;
            // 
            // BalanceColumnHeader
            // 
            this.BalanceColumnHeader.Text = "Balance";
            this.BalanceColumnHeader.Width = 81;
            // 
            // CurrencyColumnHeader
            // 
            this.CurrencyColumnHeader.Text = "Currency";
            this.CurrencyColumnHeader.Width = 113;
            // 
            // DeleteAccountButton
            // 
            this.DeleteAccountButton.Location = new System.Drawing.Point(309, 78);
            this.DeleteAccountButton.Name = "DeleteAccountButton";
            this.DeleteAccountButton.Size = new System.Drawing.Size(59, 23);
            this.DeleteAccountButton.TabIndex = 11;
            this.DeleteAccountButton.Text = "Delete";
            this.DeleteAccountButton.UseVisualStyleBackColor = true;
            this.DeleteAccountButton.Click += new System.EventHandler(this.DeleteAccountButton_Click);
            // 
            // ResetAccountButton
            // 
            this.ResetAccountButton.Location = new System.Drawing.Point(309, 107);
            this.ResetAccountButton.Name = "ResetAccountButton";
            this.ResetAccountButton.Size = new System.Drawing.Size(59, 23);
            this.ResetAccountButton.TabIndex = 12;
            this.ResetAccountButton.Text = "Reset";
            this.ResetAccountButton.UseVisualStyleBackColor = true;
            this.ResetAccountButton.Click += new System.EventHandler(this.ResetAccountButton_Click);
            // 
            // ExecutionSettingsPage
            // 
            this.ExecutionSettingsPage.Controls.Add(this.CommunicationDelay);
            this.ExecutionSettingsPage.Location = new System.Drawing.Point(4, 22);
            this.ExecutionSettingsPage.Name = "ExecutionSettingsPage";
            this.ExecutionSettingsPage.Padding = new System.Windows.Forms.Padding(3);
            this.ExecutionSettingsPage.Size = new System.Drawing.Size(389, 261);
            this.ExecutionSettingsPage.TabIndex = 1;
            this.ExecutionSettingsPage.Text = "Execution Settings";
            this.ExecutionSettingsPage.UseVisualStyleBackColor = true;
            // 
            // CommunicationDelay
            // 
            this.CommunicationDelay.Controls.Add(this.MaxMsLabel);
            this.CommunicationDelay.Controls.Add(this.MaxDelay);
            this.CommunicationDelay.Controls.Add(this.MaxLabel);
            this.CommunicationDelay.Controls.Add(this.MinMsLabel);
            this.CommunicationDelay.Controls.Add(this.MinDelay);
            this.CommunicationDelay.Controls.Add(this.MinLabel);
            this.CommunicationDelay.Location = new System.Drawing.Point(6, 6);
            this.CommunicationDelay.Name = "CommunicationDelay";
            this.CommunicationDelay.Size = new System.Drawing.Size(167, 85);
            this.CommunicationDelay.TabIndex = 0;
            this.CommunicationDelay.TabStop = false;
            this.CommunicationDelay.Text = "Communication Delay";
            // 
            // MaxMsLabel
            // 
            this.MaxMsLabel.AutoSize = true;
            this.MaxMsLabel.Location = new System.Drawing.Point(133, 53);
            this.MaxMsLabel.Name = "MaxMsLabel";
            this.MaxMsLabel.Size = new System.Drawing.Size(20, 13);
            this.MaxMsLabel.TabIndex = 6;
            this.MaxMsLabel.Text = "ms";
            // 
            // MaxLabel
            // 
            this.MaxLabel.AutoSize = true;
            this.MaxLabel.Location = new System.Drawing.Point(6, 53);
            this.MaxLabel.Name = "MaxLabel";
            this.MaxLabel.Size = new System.Drawing.Size(54, 13);
            this.MaxLabel.TabIndex = 4;
            this.MaxLabel.Text = "Maximum:";
            // 
            // MinMsLabel
            // 
            this.MinMsLabel.AutoSize = true;
            this.MinMsLabel.Location = new System.Drawing.Point(133, 27);
            this.MinMsLabel.Name = "MinMsLabel";
            this.MinMsLabel.Size = new System.Drawing.Size(20, 13);
            this.MinMsLabel.TabIndex = 3;
            this.MinMsLabel.Text = "ms";
            // 
            // MinLabel
            // 
            this.MinLabel.AutoSize = true;
            this.MinLabel.Location = new System.Drawing.Point(6, 27);
            this.MinLabel.Name = "MinLabel";
            this.MinLabel.Size = new System.Drawing.Size(51, 13);
            this.MinLabel.TabIndex = 1;
            this.MinLabel.Text = "Minimum:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.DefaultAccountCombo);
            this.groupBox1.Location = new System.Drawing.Point(9, 175);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(374, 77);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Default Order Settings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Account:";
            // 
            // DefaultAccountCombo
            // 
            this.DefaultAccountCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DefaultAccountCombo.FormattingEnabled = true;
            this.DefaultAccountCombo.Location = new System.Drawing.Point(109, 31);
            this.DefaultAccountCombo.Name = "DefaultAccountCombo";
            this.DefaultAccountCombo.Size = new System.Drawing.Size(108, 21);
            this.DefaultAccountCombo.TabIndex = 1;
            // 
            // MaxDelay
            // 
            this.MaxDelay.Location = new System.Drawing.Point(63, 50);
            this.MaxDelay.MaxLength = 4;
            this.MaxDelay.Name = "MaxDelay";
            this.MaxDelay.Size = new System.Drawing.Size(63, 20);
            this.MaxDelay.TabIndex = 5;
            this.MaxDelay.TextChanged += new System.EventHandler(this.MaxDelay_TextChanged);
            // 
            // MinDelay
            // 
            this.MinDelay.Location = new System.Drawing.Point(63, 24);
            this.MinDelay.MaxLength = 4;
            this.MinDelay.Name = "MinDelay";
            this.MinDelay.Size = new System.Drawing.Size(63, 20);
            this.MinDelay.TabIndex = 2;
            this.MinDelay.TextChanged += new System.EventHandler(this.MinDelay_TextChanged);
            // 
            // PluginPropDlg
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(418, 344);
            this.Controls.Add(this.PaperTraderTabControl);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PluginPropDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Properties Paper Trader";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PluginPropDlg_FormClosed);
            this.PaperTraderTabControl.ResumeLayout(false);
            this.CommonsPage.ResumeLayout(false);
            this.CommonsPage.PerformLayout();
            this.AccountsGroupBox.ResumeLayout(false);
            this.ExecutionSettingsPage.ResumeLayout(false);
            this.CommunicationDelay.ResumeLayout(false);
            this.CommunicationDelay.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelDataFeed;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ComboBox dataFeedscombo;
        private System.Windows.Forms.TabControl PaperTraderTabControl;
        private System.Windows.Forms.TabPage CommonsPage;
        private System.Windows.Forms.TabPage ExecutionSettingsPage;
        private System.Windows.Forms.ListView AccountsListView;
        private System.Windows.Forms.Button DeleteAccountButton;
        private System.Windows.Forms.Button AddAccountButton;
        private System.Windows.Forms.ColumnHeader NameColumnHeader;
        private System.Windows.Forms.ColumnHeader BalanceColumnHeader;
        private System.Windows.Forms.Button ResetAccountButton;
        private System.Windows.Forms.GroupBox AccountsGroupBox;
        private System.Windows.Forms.Button EditAccountButton;
        private System.Windows.Forms.ColumnHeader CurrencyColumnHeader;
        private System.Windows.Forms.GroupBox CommunicationDelay;
        private System.Windows.Forms.Label MinLabel;
        private System.Windows.Forms.Label MinMsLabel;
        private NumericTextBox MinDelay;
        private System.Windows.Forms.Label MaxMsLabel;
        private NumericTextBox MaxDelay;
        private System.Windows.Forms.Label MaxLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox DefaultAccountCombo;
    }
}
