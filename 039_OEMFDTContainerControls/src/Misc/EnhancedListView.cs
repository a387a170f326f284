using System;
using System.Windows.Forms;

namespace OEMFDTContainer.Controls.Misc
{
    /// <summary>
    /// This class corrects the List View issue of [X]-button placement when a List View vertical
    /// scrollbar is shown on Windows XP (out of range where the last symbol is visible only halfway).
    /// </summary>
    /// <remarks>
    /// For more information see: http://support.microsoft.com/kb/825721/en-us
    /// </remarks>
    public class EnhancedListView : ListView
    {
        private const Int32 WmHscroll = 0x114;
        private const Int32 WmVscroll = 0x115;
        private readonly bool _isRuningXp;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnhancedListView"/> class.
        /// </summary>
        public EnhancedListView()
            : base()
        {
            OperatingSystem os = System.Environment.OSVersion;
            // True only on the Windows NT platform at major version 5 with a minor version other
            // than 0. It is evaluated once per instance.
            _isRuningXp = os.Platform == System.PlatformID.Win32NT &&
                          os.Version.Major == 5 &&
                          os.Version.Minor != 0;
        }

        /// <summary>
        /// Overrides control's window message procedure to handle WmHscroll and WmVscroll messages.
        /// </summary>
        /// <param name="msg">A Windows Message to process.</param>
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WmHscroll || msg.Msg == WmVscroll)
            {
                if (_isRuningXp)
                {
                    // Marks the whole control for repaint on each scroll message, so every visible
                    // row is redrawn after scrolling; scroll handling itself still goes to the
                    // base class.
                    Invalidate();
                }
            }

            base.WndProc(ref msg);
        }
    }
}
