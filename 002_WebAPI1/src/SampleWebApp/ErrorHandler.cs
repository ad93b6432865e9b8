using BRILEREX;
using System;
using System.Threading;
using System.Windows.Forms;

namespace SampleWebApp
{
    internal sealed class ErrorHandler
    {
        /// <summary>
        /// Builds an error message from the module, function and exception and shows it to the user.
        /// </summary>
        /// <param name="modName">The module in which the error occurred</param>
        /// <param name="funcName">The function in which the error occurred</param>
        /// <param name="ex">The exception that was raised</param>
        public static void HandleError(string modName, string funcName, Exception ex)
        {
            // Build a message.
            string errMsg = "Module : " + modName + Environment.NewLine;
            errMsg += "Function : " + funcName + Environment.NewLine;
            // ex must not be null, since its Source and Message are read without a check.
            errMsg += "Error Source : " + ex.Source + Environment.NewLine;
            errMsg += "Error Description : " + ex.Message;

            // Display the message.
            MessageBox.Show(errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A shorthand function that allow a message box to be run in a separate thread
        /// </summary>
        /// <param name="caption">The dialog box title</param>
        /// <param name="msg">Message displayed to the user</param>
        /// <param name="btns">Which button arrangement to display</param>
        /// <param name="ico">What icon to display</param>
        public static void RunMessageBoxInThread(string caption, string msg, MessageBoxButtons btns, MessageBoxIcon ico)
        {
            // The new thread is a foreground thread, so the process keeps running until this box
            // is closed.
            Thread messageBoxThread = new Thread(delegate()
            {
                MessageBox.Show(msg,caption,btns,ico);
            });
            // Returns at once without waiting, so the caller never learns which button was
            // pressed.
            messageBoxThread.Start();
        }

        /// <summary>
        /// Show error message as a  dialog box to the user. 
        /// </summary>
        /// <param name="message">
        ///     Error message.
        /// </param>
        /// <param name="caption">
        ///     Error caption.
        /// </param>
        /// <param name="owner">
        ///		The parent control for holding message. If is null, the parent
        ///     control is default form.
        /// </param>
        public static void ShowErrorMessage(string message, string caption,  Form owner)
        {
            // Only an exact empty string gets the default caption; a null caption is passed on
            // unchanged.
            if (caption == String.Empty)
            {
                caption = "Error";
            }

            // The box blocks the calling thread until it is dismissed.
            MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
