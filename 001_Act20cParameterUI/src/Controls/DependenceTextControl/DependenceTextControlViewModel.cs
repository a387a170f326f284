/*
 * A text control view model that adds a DependenceValidating flag raised through SetProperty, and
 * exposes its Validator's verdict and message for the current Value.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.Controls.DependenceTextControl
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DependenceTextControlViewModel : TextControlViewModel
    {
        private bool dependenceValidating;

        public bool DependenceValidating
        {
            get { return dependenceValidating; }
            set { SetProperty(ref dependenceValidating, value, PropertyNames.DependenceValidating); }
        }

        public bool IsValid()
        {
            if (Validator != null)
                return Validator.IsValid(Value);
            return true;
        }

        public string ErrorMessage()
        {
            if (Validator != null)
            {
                // IsValid runs first so the message describes the current Value rather than an
                // earlier check; with no Validator the method returns null.
                Validator.IsValid(Value);
                return Validator.ErrorMessage;
            }
            return null;
        }

        public static class PropertyNames
        {
            public const string DependenceValidating = "DependenceValidating";
        }
    }
}
