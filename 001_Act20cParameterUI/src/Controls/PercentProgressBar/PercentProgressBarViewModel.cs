namespace Act20cParameterUI.Controls.PercentProgressBar
{
    using System.Runtime.CompilerServices;

    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// Provides UI related services for <see cref="PercentProgressBarControl"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PercentProgressBarViewModel : ControlViewModel
    {
        private string customAttribute;
        private int progressValue;
        private string labelLowLimit;
        private string labelHighLimit;

        /// <summary>
        /// Describes the custom attribute.
        /// </summary>
        public string CustomAttribute
        {
            get
            {
                return this.customAttribute;
            }
            set
            {
                this.SetProperty(ref this.customAttribute, value, PropertyNames.CustomAttribute);
            }
        }

        /// <summary>
        /// Gets or sets the progress value.
        /// </summary>
        public int ProgressValue
        {
            get
            {
                return this.progressValue;
            }

            set
            {
                // The control passes this through ValidatedValue, which clamps it to the bar's
                // range. With the default range of 0 to 100, a value of 150 is drawn as 100%.
                this.SetProperty(ref this.progressValue, value, PropertyNames.ProgressValue);
            }
        }

        /// <summary>
        /// Gets or sets label low limit for inner label.
        /// </summary>
        public string LabelLowLimit
        {
            get
            {
                return this.labelLowLimit;
            }

            set
            {
                // Only the label text changes. The limit labels do not alter the bar's Minimum or
                // Maximum.
                this.SetProperty(ref this.labelLowLimit, value, PropertyNames.LabelLowLimit);
            }
        }

        /// <summary>
        /// Gets or sets label high limit for inner label.
        /// </summary>
        public string LabelHighLimit
        {
            get
            {
                return this.labelHighLimit;
            }

            set
            {
                this.SetProperty(ref this.labelHighLimit, value, PropertyNames.LabelHighLimit);
            }
        }

        /// <summary>
        /// Contains the name of the view model properties.
        /// Keep naming in sync with view model and xml serializer attribute.
        /// </summary>
        public static class PropertyNames
        {
            /// <summary>
            /// The control refreshes the bar only for ProgressValue and the labels only for their
            /// own names. A null or empty name refreshes all three.
            /// </summary>
            public const string CustomAttribute = "CustomAttribute";
            public const string ProgressValue = "ProgressValue";
            public const string LabelLowLimit = "LabelLowLimit";
            public const string LabelHighLimit = "LabelHighLimit";
        }
    }
}
