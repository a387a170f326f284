/*
 * Holds the four label texts that TableHeaderControl shows in its header. Each setter passes the
 * new text to SetProperty with a name from PropertyNames. The control listens to PropertyChanged
 * and compares that name with the same constants to decide which one of its labels to refresh.
 */
namespace Act20cParameterUI.Controls.TableControl
{
    using System.Runtime.CompilerServices;

    using SydaRio.DtmManager.DtmUi.ViewModel;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class TableHeaderControlViewModel : ControlViewModel
    {
        private string labelRight;
        private string labelRightAnnex;
        private string labelLeft;
        private string labelLeftAnnex;

        public string LabelRight
        {
            get
            {
                return this.labelRight;
            }

            // In the control's table, LabelRight sits in the top row with LabelRightAnnex under
            // it, and LabelLeftAnnex and LabelLeft fill the two lower rows.
            set
            {
                this.SetProperty(ref this.labelRight, value, PropertyNames.LabelRight);
            }
        }

        public string LabelRightAnnex
        {
            get
            {
                return this.labelRightAnnex;
            }
            set
            {
                this.SetProperty(ref this.labelRightAnnex, value, PropertyNames.LabelRightAnnex);
            }
        }

        public string LabelLeft
        {
            get
            {
                return this.labelLeft;
            }
            set
            {
                this.SetProperty(ref this.labelLeft, value, PropertyNames.LabelLeft);
            }
        }

        public string LabelLeftAnnex
        {
            get
            {
                return this.labelLeftAnnex;
            }
            set
            {
                this.SetProperty(ref this.labelLeftAnnex, value, PropertyNames.LabelLeftAnnex);
            }
        }

        /// <summary>
        /// TableHeaderControl.UpdateProperty matches incoming names against these constants, so a
        /// name that is not listed here refreshes no label.
        /// </summary>
        public static class PropertyNames
        {
            public const string LabelRight = "LabelRight";
            public const string LabelRightAnnex = "LabelRightAnnex";
            public const string LabelLeft = "LabelLeft";
            public const string LabelLeftAnnex = "LabelLeftAnnex";
        }
    }
}
