namespace AlvoLin
{
	partial class Settings
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.textBox_User = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage_Connection = new System.Windows.Forms.TabPage();
			this.tabPage_Account = new System.Windows.Forms.TabPage();
			this.checkedListBox_Accounts = new System.Windows.Forms.CheckedListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox_Account = new System.Windows.Forms.ComboBox();
			this.tabPage_Order = new System.Windows.Forms.TabPage();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.comboBox_Tif = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tabPage_Connection.SuspendLayout();
			this.tabPage_Account.SuspendLayout();
			this.tabPage_Order.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox_User
			// 
			this.textBox_User.Location = new System.Drawing.Point( 74, 19 );
			this.textBox_User.Name = "textBox_User";
			this.textBox_User.Size = new System.Drawing.Size( 248, 20 );
			this.textBox_User.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 12, 19 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 49, 13 );
			this.label1.TabIndex = 4;
			this.label1.Text = "User ID :";
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point( 273, 302 );
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size( 75, 23 );
			this.button_Cancel.TabIndex = 7;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler( this.button_Cancel_Click );
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point( 192, 302 );
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size( 75, 23 );
			this.button_OK.TabIndex = 6;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler( this.button_OK_Click );
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add( this.tabPage_Connection );
			this.tabControl1.Controls.Add( this.tabPage_Account );
			this.tabControl1.Controls.Add( this.tabPage_Order );
			this.tabControl1.Location = new System.Drawing.Point( 12, 12 );
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size( 336, 284 );
			this.tabControl1.TabIndex = 8;
			// 
			// tabPage_Connection
			// 
			this.tabPage_Connection.Controls.Add( this.textBox_User );
			this.tabPage_Connection.Controls.Add( this.label1 );
			this.tabPage_Connection.Location = new System.Drawing.Point( 4, 22 );
			this.tabPage_Connection.Name = "tabPage_Connection";
			this.tabPage_Connection.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPage_Connection.Size = new System.Drawing.Size( 328, 258 );
			this.tabPage_Connection.TabIndex = 0;
			this.tabPage_Connection.Text = "Connection";
			this.tabPage_Connection.UseVisualStyleBackColor = true;
			// 
			// tabPage_Account
			// 
			this.tabPage_Account.Controls.Add( this.checkedListBox_Accounts );
			this.tabPage_Account.Controls.Add( this.label3 );
			this.tabPage_Account.Controls.Add( this.button1 );
			this.tabPage_Account.Controls.Add( this.label2 );
			this.tabPage_Account.Controls.Add( this.comboBox_Account );
			this.tabPage_Account.Location = new System.Drawing.Point( 4, 22 );
			this.tabPage_Account.Name = "tabPage_Account";
			this.tabPage_Account.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPage_Account.Size = new System.Drawing.Size( 328, 258 );
			this.tabPage_Account.TabIndex = 1;
			this.tabPage_Account.Text = "Account settings";
			this.tabPage_Account.UseVisualStyleBackColor = true;
			// 
			// checkedListBox_Accounts
			// 
			this.checkedListBox_Accounts.FormattingEnabled = true;
			this.checkedListBox_Accounts.Location = new System.Drawing.Point( 10, 96 );
			this.checkedListBox_Accounts.Name = "checkedListBox_Accounts";
			this.checkedListBox_Accounts.Size = new System.Drawing.Size( 312, 154 );
			this.checkedListBox_Accounts.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point( 7, 79 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 100, 13 );
			this.label3.TabIndex = 3;
			this.label3.Text = "Additional accounts";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point( 187, 49 );
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size( 125, 23 );
			this.button1.TabIndex = 2;
			this.button1.Text = "Check for accounts";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler( this.button1_Click );
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 7, 21 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 47, 13 );
			this.label2.TabIndex = 1;
			this.label2.Text = "Account";
			// 
			// comboBox_Account
			// 
			this.comboBox_Account.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Account.FormattingEnabled = true;
			this.comboBox_Account.Location = new System.Drawing.Point( 60, 21 );
			this.comboBox_Account.Name = "comboBox_Account";
			this.comboBox_Account.Size = new System.Drawing.Size( 253, 21 );
			this.comboBox_Account.TabIndex = 0;
			this.comboBox_Account.SelectionChangeCommitted += new System.EventHandler( this.OnAccountChanged );
			// 
			// tabPage_Order
			// 
			this.tabPage_Order.Controls.Add( this.dateTimePicker1 );
			this.tabPage_Order.Controls.Add( this.comboBox_Tif );
			this.tabPage_Order.Controls.Add( this.label4 );
			this.tabPage_Order.Location = new System.Drawing.Point( 4, 22 );
			this.tabPage_Order.Name = "tabPage_Order";
			this.tabPage_Order.Padding = new System.Windows.Forms.Padding( 3 );
			this.tabPage_Order.Size = new System.Drawing.Size( 328, 258 );
			this.tabPage_Order.TabIndex = 2;
			this.tabPage_Order.Text = "Default order settings";
			this.tabPage_Order.UseVisualStyleBackColor = true;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point( 122, 46 );
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size( 200, 20 );
			this.dateTimePicker1.TabIndex = 3;
			this.dateTimePicker1.Visible = false;
			// 
			// comboBox_Tif
			// 
			this.comboBox_Tif.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Tif.FormattingEnabled = true;
			this.comboBox_Tif.Items.AddRange( new object[] {
			"DAY",
			"GTC (Good till cancel)",
			"GTD (Good till date)",
			"IOC"} );
			this.comboBox_Tif.Location = new System.Drawing.Point( 94, 19 );
			this.comboBox_Tif.Name = "comboBox_Tif";
			this.comboBox_Tif.Size = new System.Drawing.Size( 228, 21 );
			this.comboBox_Tif.TabIndex = 1;
			this.comboBox_Tif.SelectionChangeCommitted += new System.EventHandler( this.OnTifChanges );
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point( 6, 19 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 68, 13 );
			this.label4.TabIndex = 0;
			this.label4.Text = "Time in force";
			// 
			// Settings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 355, 341 );
			this.Controls.Add( this.tabControl1 );
			this.Controls.Add( this.button_OK );
			this.Controls.Add( this.button_Cancel );
			this.Name = "Settings";
			this.Text = "Settings";
			this.tabControl1.ResumeLayout( false );
			this.tabPage_Connection.ResumeLayout( false );
			this.tabPage_Connection.PerformLayout();
			this.tabPage_Account.ResumeLayout( false );
			this.tabPage_Account.PerformLayout();
			this.tabPage_Order.ResumeLayout( false );
			this.tabPage_Order.PerformLayout();
			this.ResumeLayout( false );
		}

		private System.Windows.Forms.TextBox textBox_User;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage_Connection;
		private System.Windows.Forms.TabPage tabPage_Account;
		private System.Windows.Forms.TabPage tabPage_Order;
		private System.Windows.Forms.CheckedListBox checkedListBox_Accounts;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox_Account;
		private System.Windows.Forms.ComboBox comboBox_Tif;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
	}
}
