/*
 * Lets the user edit the paper trader's settings in a modal dialog: the data source, a list of
 * simulated accounts with one default account, and a minimum and maximum communication delay. The
 * constructor loads every control from the passed ConnectionParams, AdditionalParams and
 * persistent data proxy. While the dialog is open, account edits change only the list view and the
 * default-account combo, except Reset, which clears stored data at once. On OK, the chosen data
 * source, the serialized account list and the delay settings are written back, and stored data is
 * reset for accounts that were dropped. On every close, the proxy is closed and the default
 * account name is copied into AddParams.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PaperTrading.Plugin
{
    /// <summary>
    /// For plugin properties returned ConnectionParams copy is set as Parameter
    /// </summary>
    public partial class PluginPropDlg : Form
    {
        public PluginPropDlg(ConnectionParams _params, AdditionalParams _add_params, IPersistentDataProxy _persistData)
        {
            // Controls must exist before the fill methods run, and Params, AddParams and
            // PersistData must be set before them, since each fill method reads one of these.
            InitializeComponent();

            Params = _params;
            AddParams = _add_params;
            PersistData = _persistData;
            fillDataFeedsCombo();
            fillAccountList();
            fillExecutionSettings();
        }

        /// <summary>
        /// Upper bound in milliseconds for both delays; typed values above it are cut back to it,
        /// and CurrentSettings caps them again.
        /// </summary>
        const int MAX_COMMUNICATION_DELAY = 2000;

        public ConnectionParams Params { get; private set; }
        public AdditionalParams AddParams { get; private set; }

        IPersistentDataProxy PersistData { get; set; }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Runs first so that a minimum above the maximum is copied into MaxDelay before
            // CurrentSettings reads the boxes.
            checkDelayRange();
            // Both copies are taken before anything is written, so the account list as it was when
            // the dialog opened is still at hand for the resets below.
            string old_df = PersistData.AccountData;
            string old_a = PersistData.AccountData;

            // data source
            string new_df = dataFeedscombo.SelectedItem as string;
            if (!Params.DataSource.Equals(new_df))
            {
                Params.DataSource = new_df;
                // A new data source invalidates every previously stored account, so each old
                // account is reset by name.
                ResetAllAccounts(old_df);
            }

            // accounts
            var new_accounts = AccountsListView.Items.Cast<ListViewItem>().Select(
                Account => Account.Tag as AccountInfo).ToArray();

            // The list view's Tag objects are the current accounts, in display order, including
            // edits not yet saved.
            string new_a = AccountsInfoSerializer.Serialize(new_accounts);
            if (!PersistData.AccountData.Equals(new_a))
            {
                PersistData.AccountData = new_a;
                // Only accounts whose names vanished from the list are reset here; surviving names
                // keep their stored data.
                ResetChangedAccounts(old_a);
            }

            // execution settings
            PersistData.ExecutionSettings = ExecutionSettingsSerializer.Serialize(CurrentSettings());
        }

        /// <summary>
        /// Resets each old account whose name is absent from the newly stored list, whether it was
        /// deleted or renamed. Example: old {A, B}, new {A, C} resets B only; A keeps its data and
        /// C is new.
        /// </summary>
        private void ResetChangedAccounts(string _old_accounts)
        {
            var old_accs = AccountsInfoSerializer.Deserialize(_old_accounts);
            var new_accs = AccountsInfoSerializer.Deserialize(PersistData.AccountData);

            foreach (AccountInfo old_acc in old_accs)
            {
                bool need_reset = true;
                foreach (AccountInfo new_acc in new_accs)
                {
                    if (new_acc.Name.Equals(old_acc.Name))
                    {
                        need_reset = false;
                    }
                }
                if (need_reset)
                {
                    PersistData.Reset(old_acc.Name);
                }
            }
        }

        private void ResetAllAccounts(string _old_accounts)
        {
            AccountInfo[] old_accs = AccountsInfoSerializer.Deserialize(_old_accounts);
            foreach (AccountInfo old_acc in old_accs)
            {
                PersistData.Reset(old_acc.Name);
            }
        }

        private void fillDataFeedsCombo()
        {
            var source = EngineWrapper.CreateDataSource();
            List<string> feedsList = new List<string>(source.DataFeedsList);
            feedsList.Sort();
            dataFeedscombo.DataSource = feedsList;
            // FindString matches by prefix and returns -1 when nothing matches, which leaves the
            // combo with no selection.
            dataFeedscombo.SelectedIndex = dataFeedscombo.FindString(Params.DataSource);
            ((IDisposable)source).Dispose();
        }

        private void fillAccountList()
        {
            AccountsListView.Items.Clear();
            DefaultAccountCombo.Items.Clear();
            // Stays 0 when no account matches the stored default name, so the first account
            // becomes the default.
            int default_acc = 0;
            int cnt = 0;
            AccountInfo[] a = AccountsInfoSerializer.Deserialize(PersistData.AccountData);
            foreach (AccountInfo account in a)
            {
                AccountsListView.Items.Add(asListViewItem(account));
                DefaultAccountCombo.Items.Add(account.Name);
                if (account.Name.Equals(AddParams.DefaultAccount)) default_acc = cnt;
                ++cnt;
            }
            // With no accounts, nothing is selected and the default combo stays empty.
            if (a.Length > 0)
            {
                AccountsListView.Items[0].Selected = true;
                DefaultAccountCombo.SelectedIndex = default_acc;
            }

            UpdateDefaultAccountWidth();
        }

        private void fillExecutionSettings()
        {
            ExecutionSettings es = ExecutionSettingsSerializer.Deserialize(PersistData.ExecutionSettings);
            MinDelay.Text = es.MinCommunicationDelay.ToString();
            MaxDelay.Text = es.MaxCommunicationDelay.ToString();
        }

        private ExecutionSettings CurrentSettings()
        {
            // An empty box counts as 0, and each value is capped at MAX_COMMUNICATION_DELAY, so a
            // stored value never exceeds 2000.
            int maxDelay = (0 < MaxDelay.Text.Length) ? Convert.ToInt32(MaxDelay.Text) : 0;
            int minDelay = (0 < MinDelay.Text.Length) ? Convert.ToInt32(MinDelay.Text) : 0;
            return new ExecutionSettings
            {
                MaxCommunicationDelay = Math.Min(maxDelay, MAX_COMMUNICATION_DELAY),
                MinCommunicationDelay = Math.Min(minDelay, MAX_COMMUNICATION_DELAY)
            };
        }

        /// <summary>
        /// Runs on OK and on Cancel alike, so the proxy is closed and AddParams.DefaultAccount is
        /// updated whichever button ended the dialog.
        /// </summary>
        private void PluginPropDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            PersistData.Close();
            // An empty string is stored when no default account is selected, for example after the
            // default account was deleted.
            AddParams.DefaultAccount = (DefaultAccountCombo.SelectedIndex >= 0)
                ? DefaultAccountCombo.Text
                : "";
        }

        private void AddAccount()
        {
            AccountInfo account = new AccountInfo
            {
                Name = DefaultNewAccountName(),
                Balance = Utils.DEFAULT_BALANCE_VALUE,
                Currency = "USD",
            };

            // The list view item and the combo entry are added together, which keeps the two
            // collections in the same order.
            ListViewItem lvi = AccountsListView.Items.Add(asListViewItem(account));
            DefaultAccountCombo.Items.Add(account.Name);

            lvi.Selected = true;
            // Selecting the new item makes it the single selection EditAccount needs to open the
            // editor on it.
            AccountsListView.Select();

            // new account is discarded if edit is cancelled
            if (!EditAccount())
            {
                AccountsListView.Items.Remove(lvi);
                // The new name was appended last, so removing the last combo entry undoes exactly
                // that add.
                DefaultAccountCombo.Items.RemoveAt(DefaultAccountCombo.Items.Count - 1);
            }
        }

        /// <summary>
        /// Shows dialog with Account editor
        /// </summary>
        /// <returns>true if account has been edited</returns>
        private bool EditAccount()
        {
            var selection = AccountsListView.SelectedItems;
            if (1 == selection.Count)
            {
                ListViewItem item = selection[0];
                // Finds the combo entry holding this account's current name, so that a rename can
                // replace it in place.
                int default_acc = -1;
                for (int ii = 0; ii < DefaultAccountCombo.Items.Count; ii++)
                {
                    if (item.Text.Equals(DefaultAccountCombo.Items[ii].ToString()))
                    {
                        default_acc = ii;
                    }
                }

                // The editor checks candidate names through CheckUniqueName against the names in
                // this list view.
                var editDlg = new EditAccountDlg(item.Tag as AccountInfo, 
                    new EditAccountDlg.TUniqueChecker(CheckUniqueName));

                bool edited = DialogResult.OK == editDlg.ShowDialog();
                if (edited)
                {
                    // The editor's Data replaces the Tag, and the row and combo text are then
                    // refreshed from it.
                    item.Tag = editDlg.Data;
                    UpdateView(item);
                    DefaultAccountCombo.Items[default_acc] = item.Text;
                    UpdateDefaultAccountWidth();
                }
                return edited;
            }
            return false;
        }

        private void DeleteAccount()
        {
            var selection = AccountsListView.SelectedItems;
            if (1 == selection.Count)
            {
                ListViewItem item = selection[0];
                string msg = string.Format("Do you really want to remove '{0}' account?", item.Text);
                if (DialogResult.Yes == MessageBox.Show(msg, "Paper Trader", MessageBoxButtons.YesNo))
                {
                    // Clears the default selection first when the default account is deleted, so
                    // no removed name stays selected.
                    if (selection[0].Text.Equals(DefaultAccountCombo.SelectedItem))
                    {
                        DefaultAccountCombo.SelectedIndex = -1;
                    }
                    DefaultAccountCombo.Items.Remove(selection[0].Text);
                    AccountsListView.Items.Remove(selection[0]);
                    // Selects the first remaining account so that Edit, Delete and Reset still
                    // have a target.
                    if (AccountsListView.Items.Count > 0)
                    {
                        AccountsListView.Items[0].Selected = true;
                    }
                }
            }
        }

        private void ResetAccount()
        {
            var selection = AccountsListView.SelectedItems;
            if (1 == selection.Count)
            {
                AccountInfo account = selection[0].Tag as AccountInfo;

                string msg = string.Format("Do you really want to reset '{0}' account", account.Name);
                if (DialogResult.Yes == MessageBox.Show(msg, "Paper Trader", MessageBoxButtons.YesNo))
                {
                    // Clears the stored data at once rather than on OK, and puts the balance back
                    // to the default value in the list.
                    PersistData.Reset(account.Name);
                    account.Balance = Utils.DEFAULT_BALANCE_VALUE;
                    UpdateView(selection[0]);
                }
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            AddAccount();
        }

        private void EditAccountButton_Click(object sender, EventArgs e)
        {
            EditAccount();
        }

        private void DeleteAccountButton_Click(object sender, EventArgs e)
        {
            DeleteAccount();
        }

        private void ResetAccountButton_Click(object sender, EventArgs e)
        {
            ResetAccount();
        }

        private void AccountsListView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData carries modifier keys too, so only a bare Delete or Return triggers an
            // action.
            switch (e.KeyData)
            {
                case Keys.Delete:
                    DeleteAccount();
                    break;

                case Keys.Return:
                    EditAccount();
                    break;
            }
        }

        private void AccountsListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditAccount();
        }

        #region Utils of Account List

        /// <summary>
        /// Builds names "SIM 00" plus a counter from 1 upward and returns the first one not in the
        /// list; with "SIM 001" and "SIM 002" present it returns "SIM 003".
        /// </summary>
        private string DefaultNewAccountName()
        {
            List<string> accountNames = AccountsListView.Items.Cast<ListViewItem>().Select(
                Account => Account.Text).ToList();

            // Ends because the list holds finitely many names, so some counter value is always
            // free.
            for (int cnt = 0; ; )
            {
                string name = "SIM 00" + (++cnt);
                if (null == accountNames.Find(acc => acc == name))
                {
                    return name;
                }
            }

        }

        /// <summary>
        /// A name is accepted when no row uses it, or when the only row using it is the account
        /// being edited, compared by reference to its Tag.
        /// </summary>
        private bool CheckUniqueName(string Name, AccountInfo original)
        {
            foreach (ListViewItem lvi in AccountsListView.Items)
            {
                if (lvi.Text == Name)
                {
                    return original == lvi.Tag; // true if lvi is being edited
                }
            }
            return true; // a new account and no account with such name
        }

        /// <summary>
        /// Balance is shown with the "#.##" format, for example 1234.567 appears as "1234.57"; the
        /// AccountInfo object is kept in Tag as the source of truth.
        /// </summary>
        private ListViewItem asListViewItem(AccountInfo accountInfo)
        {
            var item = new ListViewItem(new string[] {
                accountInfo.Name,
                accountInfo.Balance.ToString("#.##"),
                accountInfo.Currency});

            item.Tag = accountInfo;
            return item;
        }

        /// <summary>
        /// Rewrites the three columns from the Tag, in the same order as the columns.
        /// </summary>
        private void UpdateView(ListViewItem item)
        {
            var account = item.Tag as AccountInfo;
            item.SubItems[0].Text = account.Name;
            item.SubItems[1].Text = account.Balance.ToString("#.##");
            item.SubItems[2].Text = account.Currency;
        }


        /// <summary>
        /// Widens the drop-down to fit the longest name by character count, measured in the combo's
        /// font, plus 5 pixels.
        /// </summary>
        private void UpdateDefaultAccountWidth()
        {
            var itemsCollection = DefaultAccountCombo.Items;
            string objtext = "";
            foreach (Object obj in itemsCollection)
            {
                string Item = (string)obj;
                if (Item.Length > objtext.Length)
                {
                    objtext = Item;
                }
            }

            Size sz = TextRenderer.MeasureText(objtext, DefaultAccountCombo.Font);
            DefaultAccountCombo.DropDownWidth = sz.Width + 5;
        }

        private void MinDelay_TextChanged(object sender, EventArgs e)
        {
            validateDelayValue(MinDelay);
        }

        private void MaxDelay_TextChanged(object sender, EventArgs e)
        {
            validateDelayValue(MaxDelay);
        }

        /// <summary>
        /// Typing a value above MAX_COMMUNICATION_DELAY replaces the text with 2000 right away; an
        /// empty box is left alone.
        /// </summary>
        private void validateDelayValue(NumericTextBox Ctrl)
        {
            if (0 < Ctrl.Text.Length)
            {
                long val = Convert.ToInt32(Ctrl.Text);
                if (val > MAX_COMMUNICATION_DELAY)
                {
                    Ctrl.Text = MAX_COMMUNICATION_DELAY.ToString();
                }
            }
        }

        /// <summary>
        /// When the minimum is above the maximum, the maximum takes the minimum's text; min 500 and
        /// max 200 become 500 and 500. Empty boxes count as 0.
        /// </summary>
        private void checkDelayRange()
        {
            int minDelay = 0;
            if(0 < MinDelay.Text.Length)
            {
                minDelay = Convert.ToInt32(MinDelay.Text);
            }
            int maxDelay = 0;
            if (0 < MaxDelay.Text.Length)
            {
                maxDelay = Convert.ToInt32(MaxDelay.Text);
            }
            if (minDelay > maxDelay)
                MaxDelay.Text = MinDelay.Text;
        }
        #endregion Utils of Account List
    }
}
