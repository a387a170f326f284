// Stand-in for WPF's Microsoft.Win32.CommonDialog (PresentationFramework, absent on Mono): a modal dialog the user
// answers. Headless, the user is whoever sets User (the dialog and its answer); with none, the dialog is cancelled.
using System;

namespace Microsoft.Win32
{
    public abstract class CommonDialog
    {
        /// <summary>The user in front of the dialog: fills it in and returns true (OK) or false (cancel).</summary>
        public static Func<CommonDialog, bool?> User { get; set; }

        public bool? ShowDialog()
        {
            return User == null ? false : User(this);
        }
    }
}
