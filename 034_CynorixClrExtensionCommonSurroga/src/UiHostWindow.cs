/*
 * Hosts one DTM user interface control in a form and turns a user's attempt to close it into a
 * request to the owner, while ForceClose lets the close go through.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Cynorix.ClrExtension;

namespace Cynorix.ClrExtension.Common.Surrogate
{
    /// <summary>
    /// A form holding one DTM user interface control (WinForms, or WPF in an element host). Closing it
    /// by hand asks the owner through UiCloseRequest; ForceClose closes it.
    /// </summary>
    internal class UiHostWindow : Form, IUiHostWindow
    {
        /// <summary>
        /// Set only by ForceClose, before it calls Close, so that OnFormClosing lets that close
        /// pass.
        /// </summary>
        private bool _forceClose;

        public UiHostWindow(HostWindowConfiguration configuration)
        {
            // A null configuration gives an empty title.
            Text = configuration != null ? configuration.SystemGuiLabel : string.Empty;
        }

        public event UiControlLoadedEventHandler UiControlLoaded;

        public event UiCloseRequestEventHandler UiCloseRequest;

        public IntPtr Win32Handle
        {
            get { return Handle; }
        }

        public void HostWinFormsControl(Control userControl)
        {
            userControl.Dock = DockStyle.Fill;
            Controls.Add(userControl);
            UiControlLoaded?.Invoke();
        }

        public void HostWpfControl(UIElement userControl)
        {
            // WPF controls are wrapped in an ElementHost, so both kinds share one path and raise
            // UiControlLoaded once.
            HostWinFormsControl(new ElementHost { Child = userControl });
        }

        public void ForceClose()
        {
            _forceClose = true;
            Close();
        }

        public void RequestFocus()
        {
            Activate();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled and reported; closes for other reasons, such
            // as Windows shutting down, go ahead.
            if (!_forceClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                UiCloseRequest?.Invoke();
            }

            base.OnFormClosing(e);
        }
    }
}
