using System;
using System.Text;
using System.Windows.Forms;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Shows an unhandled exception with its details and lets the user abort the program or,
    /// where allowed, ignore the exception.
    /// </summary>
    internal partial class ExceptionDialog : Form
    {
        private ExceptionDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Type, message and stack trace of the exception and of each inner exception; the text
        /// of any other object.
        /// </summary>
        public static string GetExceptionDetails(object exceptionObject)
        {
            Exception ex = exceptionObject as Exception;
            if (ex == null)
            {
                return (exceptionObject == null) ? "" : exceptionObject.ToString();
            }

            StringBuilder details = new StringBuilder();
            for (; ex != null; ex = ex.InnerException)
            {
                details.AppendFormat("{0}: {1}\r\n{2}\r\n", ex.GetType().FullName, ex.Message, ex.StackTrace);
                if (ex.InnerException != null)
                {
                    details.Append("\r\nInner exception:\r\n");
                }
            }
            return details.ToString();
        }

        /// <summary>
        /// Shows the exception; returns Abort, or Ignore (offered only when canIgnore).
        /// </summary>
        /// <param name="owner">Owner window, or null</param>
        /// <param name="exceptionObject">The exception (or other thrown object)</param>
        /// <param name="message">Message to show, or null for the exception's message</param>
        /// <param name="caption">Window title</param>
        /// <param name="canIgnore">Whether the user may ignore the exception and continue</param>
        public static DialogResult ShowDialog(IWin32Window owner, object exceptionObject, string message, string caption, bool canIgnore)
        {
            using (ExceptionDialog dialog = new ExceptionDialog())
            {
                Exception ex = exceptionObject as Exception;
                dialog.Text = caption;
                dialog.messageLabel.Text = message ?? ((ex != null) ? ex.Message : Convert.ToString(exceptionObject));
                dialog.detailsTextBox.Text = GetExceptionDetails(exceptionObject);
                dialog.ignoreButton.Visible = canIgnore;
                return dialog.ShowDialog(owner);
            }
        }
    }
}
