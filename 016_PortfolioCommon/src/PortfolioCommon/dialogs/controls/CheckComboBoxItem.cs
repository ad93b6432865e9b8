namespace PortfolioCommon.dialogs.controls
{
    /// <summary>An item of a CheckComboBox: its text and whether it is checked.</summary>
    public class CheckComboBoxItem
    {
        public CheckComboBoxItem(string text, bool check_state)
        {
            Text = text;
            CheckState = check_state;
        }

        public string Text { get; set; }
        public bool CheckState { get; set; }

        public override string ToString() { return Text; }
    }
}
