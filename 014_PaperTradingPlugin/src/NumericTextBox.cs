using System;
using System.Windows.Forms;
using System.Linq;

namespace PaperTrading.Plugin
{
    /// <summary>
    /// A TextBox that accepts digit keys and pastes of all-digit text; Delete, Backspace, arrows
    /// and Ctrl+C/X/Z pass through, every other key is dropped.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        // WM_KEYDOWN message
        private const int WM_KEYDOWN = 0x100;
        private const int WM_PASTE = 0x0302;

        public override bool PreProcessMessage(ref Message msg)
        {
            if (msg.Msg == WM_KEYDOWN)
            {
                // If our integer text box has focus, capture KeyDown messages
                //     for keys that we handle. If we return true from PreProcessMessage
                //     (indicating that we processed the key), then the normal KeyDown,
                //     KeyUp, and KeyPress events for that key will not fire and nothing
                //     will be entered in the text box.

                // check for keys that we'll handle

                Keys Key = (Keys)(int)msg.WParam;

                // Shift with a top-row digit types a symbol, so that combination is rejected.
                bool IsNumeric = ((Key >= Keys.D0 && Key <= Keys.D9) ||
                                (Key >= Keys.NumPad0 && Key <= Keys.NumPad9)) &&
                                (Control.ModifierKeys != Keys.Shift);

                bool IsControlKey = Key == Keys.Control;

                bool IsCtrlZ = Key == Keys.Z && Control.ModifierKeys == Keys.Control;
                bool IsCtrlX = Key == Keys.X && Control.ModifierKeys == Keys.Control;
                bool IsCtrlC = Key == Keys.C && Control.ModifierKeys == Keys.Control;
                bool IsCtrlV = Key == Keys.V && Control.ModifierKeys == Keys.Control;

                bool IsFunctionKey = Key == Keys.Delete || Key == Keys.Back;
                bool IsMovementKey = Key == Keys.Up || Key == Keys.Down ||
                                        Key == Keys.Left || Key == Keys.Right;

                // return false to allow the default text box processing to continue
                if (IsNumeric || IsControlKey || IsFunctionKey || IsMovementKey || IsCtrlC || IsCtrlX || IsCtrlZ)
                {
                    // Returning false lets the key reach the control as usual.
                    return false;
                }
                else if (IsCtrlV)
                {
                    // Ctrl+V is checked before the paste: one non-digit in the clipboard text
                    // swallows the key. Clipboard data with no text, or an empty string, passes
                    // through.
                    IDataObject clipBoardData = Clipboard.GetDataObject();
                    string text = (string)clipBoardData.GetData(typeof(string));
                    if (text != null)
                    {
                        foreach (var ch in text)
                        {
                            if (!char.IsDigit(ch))
                                return true;
                        }
                    }
                    return false;
                }
                else
                {
                    // return true to prevent any further processing of this message
                    return true;
                }
            }

            // for all other messages, let the base class handle it
            return base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// WM_PASTE can also come from the context menu, which skips the key filter, so the same
        /// digit-only check is repeated here.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE){
                IDataObject clipBoardData = Clipboard.GetDataObject();
                string text = (string)clipBoardData.GetData(typeof (string));
                var res = text != null && text.Any(c => !char.IsDigit(c));
                if (res)
                {
                    // Returning without the base handler drops the paste and leaves the text
                    // unchanged.
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
