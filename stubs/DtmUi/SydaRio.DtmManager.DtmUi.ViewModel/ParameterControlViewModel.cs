// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a control that shows and edits a parameter value.
// State follows from Available, Valid, SemanticError, Modified and Refreshing.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public abstract class ParameterControlViewModel : ControlViewModel
    {
        private string _unit;
        private bool _modified;
        private bool _refreshing;
        private bool _available = true;
        private string _semanticError;
        private string _tooltip;
        private bool _valid = true;
        private string _validatorError;
        private bool _enableIconTooltip;
        private ParameterState _state = ParameterState.Neutral;

        public string Unit { get => _unit; set => SetProperty(ref _unit, value, "Unit"); }

        public bool Modified { get => _modified; set { if (SetProperty(ref _modified, value, "Modified")) UpdateState(); } }

        public bool Refreshing { get => _refreshing; set { if (SetProperty(ref _refreshing, value, "Refreshing")) UpdateState(); } }

        public bool Available { get => _available; set { if (SetProperty(ref _available, value, "Available")) UpdateState(); } }

        public string SemanticError { get => _semanticError; set { if (SetProperty(ref _semanticError, value, "SemanticError")) UpdateState(); } }

        public string Tooltip { get => _tooltip; set => SetProperty(ref _tooltip, value, "Tooltip"); }

        public bool Valid { get => _valid; set { if (SetProperty(ref _valid, value, "Valid")) UpdateState(); } }

        public string ValidatorError { get => _validatorError; set => SetProperty(ref _validatorError, value, "ValidatorError"); }

        public bool EnableIconTooltip { get => _enableIconTooltip; set => SetProperty(ref _enableIconTooltip, value, "EnableIconTooltip"); }

        public IValidator Validator { get; set; }

        public ParameterState State { get => _state; private set => SetProperty(ref _state, value, "State"); }

        /// <summary>Takes a value given as text (from the DTM or typed by the user).</summary>
        public abstract void ApplyValueFromString(string value);

        /// <summary>The value as text, as the DTM takes it.</summary>
        public abstract string ConvertValueToString();

        /// <summary>Runs the validator, if any, over the text and sets Valid and ValidatorError.</summary>
        protected bool Validate(string value)
        {
            if (Validator == null)
            {
                ValidatorError = string.Empty;
                Valid = true;
                return true;
            }

            bool valid = Validator.IsValid(value);
            ValidatorError = valid ? string.Empty : Validator.ErrorMessage;
            Valid = valid;
            return valid;
        }

        private void UpdateState()
        {
            if (!Available)
                State = ParameterState.InsecureValue;
            else if (!Valid || !string.IsNullOrEmpty(SemanticError))
                State = ParameterState.InvalidValue;
            else if (Modified)
                State = ParameterState.ValueIsChangedByUser;
            else if (Refreshing)
                State = ParameterState.DynamicValue;
            else
                State = ParameterState.Neutral;
        }
    }
}
