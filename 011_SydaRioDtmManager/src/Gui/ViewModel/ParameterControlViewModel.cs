/*
 * A parameter control's view model holds the status flags and display texts that arrive in
 * ParameterUiInfo and derives from them a single ParameterState with a message. Every change to
 * one of the input flags or errors recomputes State through UpdateState. The page view model
 * watches State to build its summary and listens to ParameterValueChanged to write values back.
 * Concrete subclasses supply the value through GetParameterValue and raise the value event.
 */
using System;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// Abstract base for editable parameter controls. State and StateMessage have protected
    /// setters, so outside code can change them only indirectly, through the input properties.
    /// </summary>
    public abstract class ParameterControlViewModel : ControlViewModel, INotifyParameterValueChanged
    {
        private bool _modified;
        private bool _refreshing;
        private string _semanticError;
        private ParameterState _state;
        private string _stateMessage;
        private string _description;
        private string _unit;
        private string _validatorError;
        private string _displayFormat;
        private string _editFormat;
        /// <summary>
        /// The fields start as available, valid and visible, matching the constructor, so a control
        /// starts in the Normal state.
        /// </summary>
        private bool _available = true;
        private bool _valid = true;
        private bool _visible = true;

        protected ParameterControlViewModel()
        {
            Available = true;
            Modified = false;
            Refreshing = false;
            SemanticError = string.Empty;
            State = ParameterState.Normal;
            // Null rather than empty, matching UpdateState, which also stores null when there is
            // no message.
            StateMessage = null;
            Description = string.Empty;
            Unit = string.Empty;
            Valid = true;
            ValidatorError = string.Empty;
            Visible = true;
            DisplayFormat = string.Empty;
            EditFormat = string.Empty;
        }

        public event ParameterValueChangedEventHandler ParameterValueChanged;

        protected void OnParameterValueChanged(object oldValue, object newValue)
        {
            // Calls the static object.Equals, so two nulls count as equal and no event is raised
            // for a value that has not changed.
            if (Equals(oldValue, newValue))
            {
                return;
            }

            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a null invocation.
            var handler = ParameterValueChanged;
            if (handler != null) {
                handler(this, new ParameterValueChangedEventArgs(oldValue, newValue));
            }
        }

        public bool Available
        {
            get { return _available; }
            set
            {
                SetProperty(ref _available, value, PropertyNames.Available);
            }
        }

        public bool Modified
        {
            get { return _modified; }
            set
            {
                SetProperty(ref _modified, value, PropertyNames.Modified);
            }
        }

        public bool Refreshing
        {
            get { return _refreshing; }
            set
            {
                SetProperty(ref _refreshing, value, PropertyNames.Refreshing);
            }
        }

        public string SemanticError
        {
            get { return _semanticError; }
            set
            {
                SetProperty(ref _semanticError, value, PropertyNames.SemanticError);
            }
        }

        public ParameterState State
        {
            get { return _state; }
            // Set only by UpdateState and by subclasses; the page view model's handler listens for
            // changes to this property by name.
            protected set
            {
                SetProperty(ref _state, value, PropertyNames.State);
            }
        }

        public string StateMessage
        {
            get { return _stateMessage; }
            protected set
            {
                SetProperty(ref _stateMessage, value, PropertyNames.StateMessage);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                SetProperty(ref _description, value, PropertyNames.Description);
            }
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                SetProperty(ref _unit, value, PropertyNames.Unit);
            }
        }

        public bool Valid
        {
            get { return _valid; }
            set
            {
                SetProperty(ref _valid, value, PropertyNames.Valid);
            }
        }

        public string ValidatorError
        {
            get { return _validatorError; }
            set
            {
                SetProperty(ref _validatorError, value, PropertyNames.ValidatorError);
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                SetProperty(ref _visible, value, PropertyNames.Visible);
            }
        }

        public string DisplayFormat
        {
            get { return _displayFormat; }
            set
            {
                SetProperty(ref _displayFormat, value, PropertyNames.DisplayFormat);
            }
        }

        public string EditFormat
        {
            get { return _editFormat; }
            set
            {
                SetProperty(ref _editFormat, value, PropertyNames.EditFormat);
            }
        }

	    /// <summary>
	    /// Applies a partial update. Nullable flags and null strings leave the current value
	    /// unchanged, so a ParameterUiInfo that carries only Valid changes just that field. A null
	    /// argument is ignored.
	    /// </summary>
	    public override void Update(ParameterUiInfo parameterUiInfo)
	    {
	        if (parameterUiInfo == null)
	        {
	            return;
	        }
	        base.Update(parameterUiInfo);

	        if (parameterUiInfo.Available != null)
	        {
	            Available = parameterUiInfo.Available.Value;
	        }
	        if (parameterUiInfo.Modified != null)
	        {
	            Modified = parameterUiInfo.Modified.Value;
	        }
	        if (parameterUiInfo.Refreshing != null)
	        {
	            Refreshing = parameterUiInfo.Refreshing.Value;
	        }

	        // Unlike the other strings, SemanticError is always overwritten, so a missing error
	        // clears any previous one.
	        SemanticError = parameterUiInfo.SemanticError;
	        // Empty descriptions are stored as null.
	        Description = !string.IsNullOrEmpty(parameterUiInfo.Description) ? parameterUiInfo.Description : null;

	        if (parameterUiInfo.Unit != null)
	        {
	            Unit = parameterUiInfo.Unit;
	        }
	        if (parameterUiInfo.Visible != null)
	        {
	            Visible = parameterUiInfo.Visible.Value;
	        }
	        if (parameterUiInfo.Valid != null)
	        {
	            Valid = parameterUiInfo.Valid.Value;
	        }
	        if (parameterUiInfo.ValidationError != null)
	        {
	            ValidatorError = parameterUiInfo.ValidationError;
	        }

	        if (parameterUiInfo.DisplayFormat != null)
	        {
	            DisplayFormat = parameterUiInfo.DisplayFormat;
	        }

	        if (parameterUiInfo.EditFormat != null)
	        {
	            EditFormat = parameterUiInfo.EditFormat;
	        }

	        // Called explicitly so State also reflects this update when none of the watched
	        // properties changed.
	        UpdateState();
	    }

        protected override void OnPropertyChanged(string propertyName)
        {
            // Only the six inputs of UpdateState trigger a recomputation. Changes to State and
            // StateMessage themselves are not in the list, which prevents UpdateState from calling
            // itself again.
            if (propertyName == PropertyNames.Modified || propertyName == PropertyNames.Available ||
                propertyName == PropertyNames.SemanticError || propertyName == PropertyNames.ValidatorError ||
                propertyName == PropertyNames.Valid ||
                propertyName == PropertyNames.Refreshing)
            {
                UpdateState();
            }
        }

        /// <summary>
        /// Checks the flags in a fixed priority order: Invalid, then Modified, Unavailable,
        /// Refreshing and finally Normal. For example, with Valid false and Modified true the
        /// result is Invalid, with ValidatorError as the message. With Available false and
        /// SemanticError empty, the result is Unavailable with the generic text.
        /// </summary>
        protected virtual void UpdateState()
        {
            ParameterState state;
            string stateMessage = String.Empty;

            if (!Valid)
            {
                state = ParameterState.Invalid;
                stateMessage = ValidatorError;
            }
            else if (Modified)
            {
                state = ParameterState.Modified;
                stateMessage = "This value is modified.";
            }
            else if (!Available)
            {
                stateMessage = String.IsNullOrEmpty(SemanticError) ? "Value is not available." : SemanticError;
                state = ParameterState.Unavailable;
            }
            else if (Refreshing)
            {
                state = ParameterState.Refreshing;
                stateMessage = "It's a dynamic parameter.";
            }
            else
            {
                state = ParameterState.Normal;
            }

            State = state;
            // An empty message, such as in the Normal state or an Invalid state with no
            // ValidatorError, is stored as null.
            StateMessage = string.IsNullOrEmpty(stateMessage) ? null : stateMessage;
        }

        /// <summary>
        /// Hides the base class's PropertyNames; the constant Value is redeclared with new for the
        /// same reason.
        /// </summary>
        public new static class PropertyNames
        {
            public const string Available = "Available";
            public const string Modified = "Modified";
            public const string Refreshing = "Refreshing";
            public const string SemanticError = "SemanticError";
            public const string State = "State";
            public const string StateMessage = "StateMessage";
            public const string Description = "Description";
            public const string Unit = "Unit";
            public const string Valid = "Valid";
            public const string ValidatorError = "ValidatorError";

            public new const string Value = "Value";
            public const string Visible = "Visible";

            public const string DisplayFormat = "DisplayFormat";
            public const string EditFormat = "EditFormat";
        }

        /// <summary>
        /// Returns the control's current value as a ParameterUiInfo; the page sends it as the Value
        /// of a SetControlDataRequest.
        /// </summary>
        public abstract ParameterUiInfo GetParameterValue();
    }
}
