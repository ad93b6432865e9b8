using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// A grid with a context menu for its rows: a right click selects the row under the mouse, if
    /// it is not selected yet, then opens the menu.
    /// </summary>
    public class DataGridViewControl : DataGridView
    {
        public DataGridViewControl()
        {
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        public ContextMenuStrip Menu { get; set; }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDown(e);
            if (e.Button != MouseButtons.Right || e.RowIndex < 0)
                return;
            if (!Rows[e.RowIndex].Selected)
            {
                ClearSelection();
                Rows[e.RowIndex].Selected = true;
            }
            if (Menu != null)
                Menu.Show(this, PointToClient(MousePosition));
        }
    }
}
