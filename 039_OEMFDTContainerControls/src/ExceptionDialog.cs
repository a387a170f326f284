/*
 * A fixed-size modal WinForms dialog shows an exception's message in a label and its full ToString
 * text in a read-only scrolling box, and the OK button closes it. The static Show overloads build
 * the dialog, show it modally over an optional owner, and dispose it once it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Shows an error that reached an entry point of the controls: the message, and the full
    /// exception (inner exceptions and stack traces) in a read-only box below it.
    /// </summary>
    public class ExceptionDialog : Form
    {
        private readonly Label _message;
        private readonly TextBox _details;
        private readonly Button _btnOK;

        /// <summary>
        /// Message and ToString are read here, so a null exception throws NullReferenceException
        /// before anything is shown.
        /// </summary>
        public ExceptionDialog(Exception exception)
        {
            Text = "Error";
            ClientSize = new Size(480, 260);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            _message = new Label { Location = new Point(12, 12), Size = new Size(456, 40), Text = exception.Message };
            _details = new TextBox
                           {
                               Location = new Point(12, 56),
                               Size = new Size(456, 160),
                               Multiline = true,
                               ReadOnly = true,
                               ScrollBars = ScrollBars.Both,
                               Text = exception.ToString()
                           };
            // Setting DialogResult lets a click close the modal dialog with OK without any
            // handler. AcceptButton below lets Enter do the same.
            _btnOK = new Button { Location = new Point(393, 226), Text = "OK", DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { _message, _details, _btnOK });
            AcceptButton = _btnOK;
        }

        public static void Show(Exception exception)
        {
            // No owner is passed, so ShowDialog chooses the owner itself.
            Show(exception, null);
        }

        public static void Show(Exception exception, IWin32Window owner)
        {
            // The using block disposes the form and its controls once ShowDialog returns, because
            // a form shown modally is not disposed when it closes.
            using (ExceptionDialog dialog = new ExceptionDialog(exception))
            {
                dialog.ShowDialog(owner);
            }
        }
    }
}
