using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Forms;

namespace Cynorix.ClrExtension
{
    /// <summary>
    /// Contract a host window fulfils for one DTM UI. A control is hosted through the Windows Forms
    /// or the WPF entry point. Closing is requested through UiCloseRequest and ForceClose, and
    /// ForceClose returns before the window has closed. Read Win32Handle only after the control has
    /// been initiated. IUiHostWindow2 adds hosting of a raw HWND, where HostHwnd throws
    /// NotSupportedException when SupportsHwndHosting is false.
    /// </summary>
    public interface IUiHostWindow {
        /// <summary>
        /// Occurs when the UI control has been loaded into the host window.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Unfortunately, this is some published API.")]
        event UiControlLoadedEventHandler UiControlLoaded;

		/// <summary>
		/// Occurs when the host window has been requested to close.
		/// </summary>
		/// <remarks>
		/// The host or the control may call CanClose to check if the host window can be clsed at the given moment without 
		/// corrupting data. 
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Unfortunately, this is some published API.")]
        event UiCloseRequestEventHandler UiCloseRequest;

		/// <summary>
		/// Hosts a user control that was built with Windows Forms.
		/// </summary>
		/// <param name="userControl">The user control to be hosted.</param>
        void HostWinFormsControl(Control userControl);

        /// <summary>
        /// Hosts a user control that was built with WPF.
        /// </summary>
        /// <param name="userControl">The user control to be hosted.</param>
        void HostWpfControl(UIElement userControl);

		/// <summary>
		/// Forces a close of the window. 
		/// </summary>
		/// <remarks>Note: The close action is still performed asynchronously. Do not expect that after a call to ForceClose, the window is already closed. </remarks>
		void ForceClose();

        /// <summary>
        /// Returns the Window handle (HWND) of this control. The control must have been initiated for this to work.
        /// </summary>
        IntPtr Win32Handle { get; }

		/// <summary>
		/// Puts the focus on the DTM uer interface
		/// </summary>
		void RequestFocus();
	}
}
