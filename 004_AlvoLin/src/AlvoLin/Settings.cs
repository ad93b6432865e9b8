/*
 * Dialog that edits the user ID, a primary account, extra accounts and a default time in force,
 * and exposes the results in the public fields acc, add_acc, tif and date. The constructor copies
 * the caller's values and loads the stored settings. PopulateBoxex fills the controls, and the
 * event handlers keep the extra-account list and the date picker in step with the combo boxes.
 * button_OK_Click writes the controls back into the fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using static SiAuto;
using MiroNo;

namespace AlvoLin
{
	public partial class Settings : Form
	{
		private bool d;
		private string u;
		/// <summary>
		/// Filled by IWUtils.ReadSettings and passed back unchanged to IWUtils.SaveSettings on OK.
		/// </summary>
		private string s;
		private List<string> list;
		public string acc = null;
		public string[] add_acc = null;
		/// <summary>
		/// Time-in-force codes are 1 DAY, 2 GTC, 3 GTD and 4 IOC, matching the combo entries.
		/// </summary>
		public int tif = 1 ;
        public DateTime date = DateTime.UtcNow;

		public Settings( string _acc, string[] _add_acc, int _tif, List<string> _list, DateTime _tif_time )
		{
			acc = _acc;
			add_acc = _add_acc;
			tif = _tif;
			list = _list;
            date = _tif_time;
			InitializeComponent();
			MiroNo.IWUtils.ReadSettings( out u, out s, out d );
			textBox_User.Text = u;
			if ( acc == null ) acc = "";
			// A missing primary account also discards the extra accounts passed in.
			if ( acc.Length == 0 ) add_acc = null;
			// Must run before ValidateDateTime, which reads the time-in-force selection set here.
			PopulateBoxex();
            ValidateDateTime();
		}


		void PopulateBoxex()
		{
            dateTimePicker1.Format = DateTimePickerFormat.Custom;
            dateTimePicker1.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
            try
            {
			    // DateTimePicker throws for values outside its MinDate to MaxDate range; in that
			    // case the current UTC time is shown instead.
			    dateTimePicker1.Value = date;
            }
            catch (Exception)
            {
                date = DateTime.UtcNow;
                dateTimePicker1.Value = date;
            }   
			list.ForEach( a => { comboBox_Account.Items.Add( a ); } );
			try
			{
				comboBox_Account.SelectedItem = acc;
			}
			catch ( Exception )
			{
			}
			// If acc is not among the listed accounts, the first account becomes the primary.
			if ( comboBox_Account.SelectedIndex < 0 && comboBox_Account.Items.Count > 0 )
			{
				comboBox_Account.SelectedIndex = 0;
				acc = comboBox_Account.Items[0] as string;
			}
			// The primary account is left out of the extra-account list, and entries named in
			// add_acc start checked.
			list.ForEach( a =>
			{
				if ( a != acc )
				{
					int _index = 0;
					_index = checkedListBox_Accounts.Items.Add( a );
					if ( add_acc != null )
						if ( add_acc.Contains( a ) ) checkedListBox_Accounts.SetItemChecked( _index, true );
				}
			} );
			// A tif outside 1 to 4 leaves no entry selected, which keeps the date picker hidden.
			for ( int i = 0; i < comboBox_Tif.Items.Count; i++ )
			{
				if ( ( comboBox_Tif.Items[i] as string ).Contains( "DAY" ) && tif == 1 )
				{
					comboBox_Tif.SelectedIndex = i;
					break;
				}
				if ( ( comboBox_Tif.Items[i] as string ).Contains( "GTC" ) && tif == 2 )
				{
					comboBox_Tif.SelectedIndex = i;
					break;
				}
				if ( ( comboBox_Tif.Items[i] as string ).Contains( "GTD" ) && tif == 3 )
				{
					comboBox_Tif.SelectedIndex = i;
					break;
				}
				if ( ( comboBox_Tif.Items[i] as string ).Contains( "IOC" ) && tif == 4 )
				{
					comboBox_Tif.SelectedIndex = i;
					break;
				}
			}
		}


		private void button_OK_Click( object sender, EventArgs e )
		{
			try
			{
				IWUtils.SaveSettings( textBox_User.Text, s );
				if ( comboBox_Account.SelectedIndex >= 0 )
					acc = comboBox_Account.Items[comboBox_Account.SelectedIndex] as string;
				List<string> l = new List<string>();
				for ( int i = 0; i < checkedListBox_Accounts.Items.Count; i++ )
				{
					if ( checkedListBox_Accounts.GetItemChecked( i ) )
					{
						l.Add( checkedListBox_Accounts.Items[i] as string );
					}
				}
				add_acc = l.ToArray();
				if ( comboBox_Tif.SelectedIndex >= 0 )
				{
                    // The mapping uses the exact item text, so these labels must match the
                    // designer's Items list. Only GTD keeps the picker's date; every other choice
                    // stores the current UTC time.
                    switch (comboBox_Tif.Items[comboBox_Tif.SelectedIndex] as string)
                    {
                        case "DAY":
                            {
                                tif = 1;
                                date = DateTime.UtcNow;
                                break;
                            }
                        case "GTC (Good till cancel)":
                            {
                                tif = 2;
                                date = DateTime.UtcNow;
                                break;
                            }
                        case "GTD (Good till date)":
                            {
                                tif = 3;
                                date = dateTimePicker1.Value;
                                break;
                            }
                        case "IOC":
                            {
                                tif = 4;
                                date = DateTime.UtcNow;
                                break;
                            }
                         default :
                         {
                             tif = 2;
                             date = DateTime.UtcNow;
                             break;

                         }
                    }
				}
			}
			catch ( Exception )
			{
			}
		}
		private void button_Cancel_Click( object sender, EventArgs e ){}
		private void button1_Click( object sender, EventArgs e ){}
		private void ValidateDateTime()
		{
			// The date picker is shown only while an entry containing GTD is selected.
			if ( comboBox_Tif.SelectedIndex >= 0 )
			{
                if (!(comboBox_Tif.Items[comboBox_Tif.SelectedIndex] as string).Contains("GTD"))
				{
					dateTimePicker1.Visible = false;
					return;
				}
				dateTimePicker1.Visible = true;
			}
			else
			{
				dateTimePicker1.Visible = false;
			}
		}
		private void OnTifChanges( object sender, EventArgs e )
		{
			ValidateDateTime();
		}


		private void OnAccountChanged( object sender, EventArgs e )
		{
			if ( comboBox_Account.SelectedIndex >= 0 )
				acc = comboBox_Account.Items[comboBox_Account.SelectedIndex] as string;
			// Checks are captured before the list is rebuilt. Example: with accounts A, B and C, A
			// primary and B checked, choosing B rebuilds the list as A and C, both unchecked.
			// add_acc still holds B until OK recomputes it from the visible checks.
			List<string> l = new List<string>();
			for ( int i = 0; i < checkedListBox_Accounts.Items.Count; i++ )
			{
				if ( checkedListBox_Accounts.GetItemChecked( i ) )
				{
					l.Add( checkedListBox_Accounts.Items[i] as string );
				}
			}
			add_acc = l.ToArray();
			checkedListBox_Accounts.Items.Clear();
			list.ForEach( a =>
			{
				if ( a != acc )
				{
					int _index = 0;
					_index = checkedListBox_Accounts.Items.Add( a );
					if ( add_acc != null )
						if ( add_acc.Contains( a ) ) checkedListBox_Accounts.SetItemChecked( _index, true );
				}
			} );
		}
	}
}
