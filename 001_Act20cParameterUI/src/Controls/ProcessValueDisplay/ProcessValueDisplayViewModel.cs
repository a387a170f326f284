/*
 * Holds a process value, its unit and an error message as strings. Each setter goes through
 * SetProperty with its name from PropertyNames, which ProcessValueDisplay compares against to
 * refresh just that part.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.Controls.ProcessValueDisplay
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ProcessValueDisplayViewModel : ControlViewModel
    {
        private string processValue;
        private string unit;
        private string errorMessage;

        public string ProcessValue
        {
            get { return this.processValue; }
            set { this.SetProperty(ref this.processValue, value, PropertyNames.ProcessValue); }
        }

        public string Unit
        {
            get { return this.unit; }
            set { this.SetProperty(ref this.unit, value, PropertyNames.Unit); }
        }

        public string ErrorMessage
        {
            get { return this.errorMessage; }
            set { this.SetProperty(ref this.errorMessage, value, PropertyNames.ErrorMessage); }
        }

        /// <summary>
        /// These strings must match the names the display checks; a non-empty ErrorMessage there
        /// hides the value and unit behind the error panel.
        /// </summary>
        public static class PropertyNames
        {
            public const string ProcessValue = "ProcessValue";
            public const string Unit = "Unit";
            public const string ErrorMessage = "ErrorMessage";
        }
    }
}
