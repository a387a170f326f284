// Stand-in for Xceed.Wpf.Toolkit.BusyIndicator (compile only): content that shows a busy message over itself while IsBusy.
using System;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    public class BusyIndicator : ContentControl
    {
        public bool IsBusy { get; set; }

        public object BusyContent { get; set; }

        /// <summary>How long IsBusy must last before the busy message shows.</summary>
        public TimeSpan DisplayAfter { get; set; }
    }
}
