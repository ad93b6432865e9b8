/*
 * Lets a user edit an AccountInfo in place. The constructor copies its name, balance and currency
 * into the controls, and OK writes them back only when the supplied checker accepts the name
 * together with the original account.
 */
using System;

namespace PaperTrading.Plugin
{
    using System.Windows.Forms;

    public partial class EditAccountDlg : Form
    {
        public AccountInfo Data { get; private set; }

        public delegate bool TUniqueChecker(string Name, AccountInfo Original);
        private readonly TUniqueChecker UniqueChecker;

        public EditAccountDlg(AccountInfo data, TUniqueChecker uniqueChecker)
        {
            InitializeComponent();
            Data = data;
            UniqueChecker = uniqueChecker;

            AccountName.Text = Data.Name;
            BalanceValue.Text = Data.Balance.ToString();
            // FindString does a prefix match and returns -1 for an unlisted currency, which leaves
            // nothing selected.
            CurrencyCombo.SelectedIndex = CurrencyCombo.FindString(Data.Currency);
        }

        void OK_Click(object sender, System.EventArgs e)
        {
            if (UniqueChecker(AccountName.Text, Data))
            {
                Data.Name = AccountName.Text;
                Data.Balance = (double) BalanceValue.Value;
                // With nothing selected, the previous currency is kept.
                Data.Currency = CurrencyCombo.SelectedItem as string ?? Data.Currency;
            }
            else
            {
                MessageBox.Show(String.Format("'{0}' account is already exists.", AccountName.Text),
                                "Paper Trader", MessageBoxButtons.OK);
                // Resetting the OK button's result keeps the dialog open so the name can be
                // corrected.
                DialogResult = DialogResult.None;
            }
        }
    }
}
