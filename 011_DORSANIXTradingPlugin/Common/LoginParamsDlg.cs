/*
 * Shows stored login values in a fixed modal dialog and lets the user edit the server, port, user
 * and password. OK checks that every field is filled. It then keeps the new values in Params and
 * saves them through ParamsStorage under the context given to the constructor. Cancel closes with
 * DialogResult.Cancel and leaves Params as it was: the login passed in, or a new LoginParams when
 * that was null.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DORSANIX.Common
{
    /// <summary>
    /// Edits login parameters; OK needs every field filled and saves them under the dialog's
    /// context.
    /// </summary>
    public class LoginParamsDlg : Form
    {
        readonly string m_context;
        readonly TextBox Server = new TextBox();
        /// <summary>
        /// NumericUpDown's Minimum defaults to 0, so the port range is 0 to 65535, the same range
        /// the constructor clamps to.
        /// </summary>
        readonly NumericUpDown Port = new NumericUpDown { Maximum = 65535 };
        readonly TextBox User = new TextBox();
        readonly TextBox Password = new TextBox { UseSystemPasswordChar = true };
        readonly Button OK = new Button { Text = "OK" };
        /// <summary>
        /// Cancel needs no click handler because its DialogResult closes the modal form.
        /// </summary>
        readonly Button Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public LoginParams Params { get; private set; }

        /// <param name="bConnect">true when OK connects at once: the button then says so</param>
        public LoginParamsDlg(LoginParams login, string context, string caption, bool bConnect)
        {
            m_context = context;
            // A null login falls back to a new LoginParams, so the field reads at the end of the
            // constructor always have an object to read.
            Params = login ?? new LoginParams();
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 170);
            var labels = new[] { "Server:", "Port:", "User:", "Password:" };
            var fields = new Control[] { Server, Port, User, Password };
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + i * 28), AutoSize = true });
                fields[i].SetBounds(90, 10 + i * 28, 200, 20);
                Controls.Add(fields[i]);
            }
            OK.Text = bConnect ? "Connect" : "OK";
            OK.SetBounds(130, 135, 75, 23);
            Cancel.SetBounds(215, 135, 75, 23);
            OK.Click += OK_Click;
            Controls.Add(OK);
            Controls.Add(Cancel);
            // Enter runs OK_Click through AcceptButton, and Escape closes with Cancel through
            // CancelButton.
            AcceptButton = OK;
            CancelButton = Cancel;

            Server.Text = Params.Server;
            // The value is clamped because NumericUpDown.Value throws outside Minimum..Maximum.
            // For example, a stored port of 70000 shows as 65535 and -1 shows as 0.
            Port.Value = Math.Max(0, Math.Min(Params.Port, 65535));
            User.Text = Params.User;
            Password.Text = Params.Password;
        }

        void OK_Click(object sender, EventArgs e)
        {
            // Server and user are trimmed, but the password is kept exactly as typed.
            var login = new LoginParams { Server = Server.Text.Trim(), Port = (int)Port.Value, User = User.Text.Trim(), Password = Password.Text };
            if (!login.IsFull)
            {
                // Focus goes to the first field, in form order, that counts as empty: the port at
                // 0, or a text box that is blank after trimming. First throws if none of the four
                // matches.
                var empty = new Control[] { Server, Port, User, Password }.First(c => c == Port ? login.Port <= 0 : c.Text.Trim().Length == 0);
                MessageBox.Show(this, "Please fill in every field.", Text, MessageBoxButtons.OK);
                empty.Focus();
                return;
            }
            // Params and the store change only after validation passes; setting DialogResult then
            // closes the dialog.
            Params = login;
            ParamsStorage.Save(m_context, login);
            DialogResult = DialogResult.OK;
        }
    }
}
