using System;
using System.ComponentModel;
using System.Windows.Input;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// Describes the synchronization states of view model.
    /// </summary>
    public enum ControlSyncState
    {
        /// <summary>
        /// Initial state.
        /// </summary>
        Initial,

        /// <summary>
        /// The view is synchronized.
        /// </summary>
        Synchronized,

        /// <summary>
        /// The user has edited the value.
        /// </summary>
        Edited,

        /// <summary>
        /// The user is synchronizing data with the device.
        /// </summary>
        Synchronizing
    };

    /// <summary>
    /// Abstract base for parameter controls. It derives one State and one StateMessage from the
    /// Valid, Modified, Available and Refreshing flags. Subclasses supply the value and decide when
    /// the control counts as modified.
    /// </summary>
    public abstract class ParameterControlViewModel : ControlViewModel
    {
        readonly ResourceToken _invalidInputResourceToken;

        // --- Framework properties

        /// <summary>
        /// Value that indicates whether the associated variable can be accessed or is in a data storage lock state.
        /// If TRUE := Available
        /// If FALSE := Not Available
        /// </summary>
        bool _available = true;

        /// <summary>
        /// Value that indicates whether the associated variable has data stored in the CurValue field that has not yet been communicated
        /// with the data storage server.
        /// </summary>
        bool _modified;

        /// <summary>
        /// Value that indicates the variable is currently refreshing its value
        /// from the DAC.
        /// </summary>
        bool _refreshing;

        String _semanticError;

        /// <summary>
        /// Value that indicates the state of the control
        /// </summary>
        ParameterState _state;

        /// <summary>
        /// Message that is used to describe the state of the control to the user
        /// </summary>
        String _stateMessage;

        // --- Information properties

        /// <summary>
        /// The description of the associated contract member often presented to the user via
        /// tooltips.
        /// </summary>
        String _description;

        /// <summary>
        /// Textual representation of the unit of the associated parameter.
        /// </summary>
        String _unit;

        /// <summary>
        /// Represents whether the value of the control is valid.
        /// </summary>
        bool _valid = true;

        /// <summary>
        /// Holds the syntactic error information.
        /// </summary>
        String _validatorError;

        /// <summary>
        /// Represents whether the control is visible.
        /// </summary>
        bool _visible = true;

        /// <summary>
        /// Gets or sets the display format that specifies how the value should be represented on the view when the user is not in edit mode.
        /// </summary>
        String _displayFormat;

        /// <summary>
        /// Gets or sets the edit format that specifies how the value should be represented on the view when the user is in edit mode.
        /// </summary>
        String _editFormat;

        /// <summary>
        /// Value that indicates the synchronization state of the control.
        /// </summary>
        ControlSyncState _syncState;

        /// <summary>
        /// Value that indicates for how the control should synchronize itself.
        /// </summary>
        SynchronizationStrategy _synchronizationStrategy;

        /// <summary>
        /// The action to perform if the control loses focus.
        /// </summary>
        ICommand _lostFocusCommand;

        /// <summary>
        /// The action to perform if the control gets focus.
        /// </summary>
        ICommand _gotFocusCommand;

        /// <summary>
        /// Raised when state of the control chages.
        /// </summary>
        public event EventHandler ControlSyncStateChanged;

        /// <summary>
        /// Raised when control got focus.
        /// </summary>
        public event EventHandler EditStarted;

        /// <summary>
        /// Raised when control lost focus.
        /// </summary>
        public event EventHandler EditFinished;

        /// <summary>
        /// Returns the underlying value as ParameterUiInfo.
        /// </summary>
        /// <returns></returns>
        public abstract ParameterUiInfo GetParameterValue();

        /// <summary>
        /// Initializes a new instance of the ParameterControlViewModel class with the specified synchronizationStrategy.
        /// </summary>
        /// <param name="synchronizationStrategy">Synchronization strategy.</param>
        protected ParameterControlViewModel(SynchronizationStrategy synchronizationStrategy)
            : base()
        {
            // These assignments go through the properties, so a change notification fires only
            // where the value differs from the field. Available, Valid and Visible already start
            // as true, so setting them to true here raises nothing.
            Available = true;
            Modified = false;
            Refreshing = false;

            State = ParameterState.Normal;
            StateMessage = null;

            Description = string.Empty;
            Unit = string.Empty;

            Valid = true;
            ValidatorError = string.Empty;

            Visible = true;

            // Initialize display format.
            DisplayFormat = string.Empty;
            EditFormat = string.Empty;

            // The field is set directly rather than the SyncState property. The property would
            // recompute State through the abstract ShouldSetToModifiedState and raise
            // ControlSyncStateChanged while subclasses are still being constructed.
            _syncState = ControlSyncState.Initial;
            _synchronizationStrategy = synchronizationStrategy;
        }

        /// <summary>
        /// Gets the enum value that indicates which part of the view should be updated.
        /// </summary>
        public ControlSyncState SyncState
        {
            get
            {
                return _syncState;
            }

            protected set
            {
                // Assigning the current state again does nothing: State is not recomputed and no
                // event is raised.
                if (_syncState != value)
                {
                    _syncState = value;

                    // Entering Synchronized leaves State and StateMessage untouched. Every other
                    // transition recomputes both from the current user input.
                    if (value != ControlSyncState.Synchronized)
                    {
                        this.UpdateStateBasedOnUserInput();
                    }

                    // Raised after State is recomputed, so handlers see the updated State and
                    // StateMessage.
                    this.OnControlSyncStateChanged();
                }
            }
        }

        /// <summary>
        /// Gets the enum value that indicates for how the control should synchronize itself.
        /// </summary>
        public SynchronizationStrategy SyncStrategy
        {
            get { return _synchronizationStrategy; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the associated variable can be accessed or is in a data storage lock state.
        /// If TRUE := Available
        /// If FALSE := Not Available
        /// </summary>
        public bool Available
        {
            get
            {
                return _available;
            }

            set
            {
                this.SetProperty(ref _available, value, PropertyNames.Available);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the associated DTM contract member has data stored in the CurValue field that has not yet been communicated
        /// with the data storage server.
        /// </summary>
        public bool Modified
        {
            get
            {
                return _modified;
            }

            set
            {
                this.SetProperty(ref _modified, value, PropertyNames.Modified);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether DTM contract member is currently refreshing its value
        /// from the device.
        /// </summary>
        public bool Refreshing
        {
            get
            {
                return _refreshing;
            }

            set
            {
                this.SetProperty(ref _refreshing, value, PropertyNames.Refreshing);
            }
        }

        /// <summary>
        /// Gets the state of the control.
        /// </summary>
        public ParameterState State
        {
            get
            {
                return _state;
            }

            protected set
            {
                this.SetProperty(ref _state, value, PropertyNames.State);
            }
        }

        /// <summary>
        /// Gets the message that describes the state of the control, and is intended to be 
        /// visualized to the users.
        /// </summary>
        public String StateMessage
        {
            get
            {
                return _stateMessage;
            }

            protected set
            {
                this.SetProperty(ref _stateMessage, value, PropertyNames.StateMessage);
            }
        }

        /// <summary>
        /// Gets the description of the associated contract member, this description can
        /// be used for localization purpose by the UI.
        /// </summary>
        public String Description
        {
            get
            {
                return _description;
            }

            set
            {
                this.SetProperty(ref _description, value, PropertyNames.Description);
            }
        }

        /// <summary>
        /// Gets the textual representation of the unit for the associated parameter.
        /// </summary>
        public String Unit
        {
            get
            {
                return _unit;
            }

            set
            {
                this.SetProperty(ref _unit, value, PropertyNames.Unit);
            }
        }

        /// <summary>
        /// Gets a value that represents whether the value of the control is valid.
        /// This includes syntactic and semantic validation of the value.
        /// e.g. "123 - 4" is not valid according to syntactic validation of the value type.
        /// e.g. "21" for an integer between 0 and 20 is not valid when considering the semantics.
        /// </summary>
        public bool Valid
        {
            get
            {
                return _valid;
            }

            set
            {
                this.SetProperty(ref _valid, value, PropertyNames.Valid);
            }
        }

        /// <summary>
        /// Gets a value that represents the type of syntactic error.
        /// </summary>
        public String ValidatorError
        {
            get
            {
                return _validatorError;
            }

            set
            {
                this.SetProperty(ref _validatorError, value, PropertyNames.ValidatorError);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }

            set
            {
                this.SetProperty(ref _visible, value, PropertyNames.Visible);
            }
        }

        /// <summary>
        /// Gets the display format that specifies how the value should be represented on the view when the user is not in edit mode.
        /// </summary>
        public String DisplayFormat
        {
            get
            {
                return _displayFormat;
            }

            set
            {
                this.SetProperty(ref _displayFormat, value, PropertyNames.DisplayFormat);
            }
        }

        /// <summary>
        /// Gets the edit format that specifies how the value should be represented on the view when the user is in edit mode.
        /// </summary>
        public String EditFormat
        {
            get
            {
                return _editFormat;
            }

            set
            {
                this.SetProperty(ref _editFormat, value, PropertyNames.EditFormat);
            }
        }

        /// <summary>
        /// Gets the semantic error message of the value of the control.
        /// </summary>
        public String SemanticError
        {
            get
            {
                return _semanticError;
            }

            set
            {
                this.SetProperty(ref _semanticError, value, PropertyNames.SemanticError);
            }
        }

        /// <summary>
        /// Gets the action to perform if the control loses focus.
        /// </summary>
        public ICommand LostFocusCommand
        {
            get
            {
                if (_lostFocusCommand == null)
                {
                    // Created once on first access and cached. The predicate always allows
                    // execution.
                    _lostFocusCommand = new RelayCommand((o) => this.RunLostFocusCommand(o), (o) => true);
                }

                return _lostFocusCommand;
            }
        }

        /// <summary>
        /// Gets the action to perform if the control gains focus.
        /// </summary>
        public ICommand GotFocusCommand
        {
            get
            {
                if (_gotFocusCommand == null)
                {
                    _gotFocusCommand = new RelayCommand((o) => this.RunGotFocusCommand(o), (o) => true);
                }

                return _gotFocusCommand;
            }
        }

        /// <summary>
        /// Updates the view model based on the values in the new ParameterUiInfo instance
        /// </summary>
        /// <param name="parameterUiInfo">New ParameterUiInfo instance</param>
        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            // A null update is ignored completely, and the base class Update is not called.
            if (parameterUiInfo == null)
            {
                return;
            }

            base.Update(parameterUiInfo);

            // Null nullable fields mean "no change". Only flags that carry a value overwrite the
            // current ones.
            if (parameterUiInfo.Available.HasValue)
            {
                this.Available = parameterUiInfo.Available.Value;
            }

            if (parameterUiInfo.Modified.HasValue)
            {
                this.Modified = parameterUiInfo.Modified.Value;
            }

            if (parameterUiInfo.Refreshing.HasValue)
            {
                this.Refreshing = parameterUiInfo.Refreshing.Value;
            }

            // Description is replaced on every update. A null or empty description becomes null
            // here, whereas the constructor starts it as an empty string.
            this.Description = string.IsNullOrEmpty(parameterUiInfo.Description) ? null : parameterUiInfo.Description;

            // For Unit, ValidationError, DisplayFormat and EditFormat, null keeps the current
            // value and an empty string clears it.
            if (parameterUiInfo.Unit != null)
            {
                this.Unit = parameterUiInfo.Unit;
            }

            if (parameterUiInfo.Visible.HasValue)
            {
                this.Visible = parameterUiInfo.Visible.Value;
            }

            if (parameterUiInfo.Valid.HasValue)
            {
                this.Valid = parameterUiInfo.Valid.Value;
            }

            if (parameterUiInfo.ValidationError != null)
            {
                this.ValidatorError = parameterUiInfo.ValidationError;
            }

            if (parameterUiInfo.DisplayFormat != null)
            {
                this.DisplayFormat = parameterUiInfo.DisplayFormat;
            }

            if (parameterUiInfo.EditFormat != null)
            {
                this.EditFormat = parameterUiInfo.EditFormat;
            }

            // StateMessage is overwritten every time, with null as well. UpdateState below changes
            // only State, so the message taken from the update remains.
            this.StateMessage = parameterUiInfo.StateMessage;

            // State is recomputed only after all flags are applied, so it reflects their final
            // combination.
            this.UpdateState();
        }

        /// <summary>
        /// Synchronization with a DTM started.
        /// </summary>
        public virtual void OnSynchronizationStarted()
        {
            // Unless the control is already Synchronizing, this recomputes State and StateMessage
            // from user input and raises ControlSyncStateChanged.
            this.SyncState = ControlSyncState.Synchronizing;
        }

        /// <summary>
        /// Synchronization with a DTM done.
        /// </summary>
        public virtual void OnSynchronizationDone()
        {
            this.SyncState = ControlSyncState.Synchronized;
        }

        /// <summary>
        /// Recalculates and updates the state of the control
        /// </summary>
        protected virtual void UpdateState()
        {
            // Priority is Invalid, then Modified, then Unavailable, then Refreshing, then Normal.
            // For example, an invalid value that is also refreshing shows Invalid. This uses the
            // Modified flag as reported, not the subclass decision.
            if (!this.Valid)
            {
                this.State = ParameterState.Invalid;
            }
            else if(this.Modified)
            {
                this.State = ParameterState.Modified;
            }
            else if (!this.Available)
            {
                this.State = ParameterState.Unavailable;
            }
            else if (this.Refreshing)
            {
                this.State = ParameterState.Refreshing;
            }
            else
            {
                this.State = ParameterState.Normal;
            }
        }

        /// <summary>
        /// Updates the state based on the latest user input.
        /// </summary>
        protected void UpdateStateBasedOnUserInput()
        {
            // Same priority as UpdateState, but the subclass decides the modified case. That
            // decision may itself change Modified.
            if (!this.Valid)
            {
                this.State = ParameterState.Invalid;
            }
            else if (ShouldSetToModifiedState())
            {
                this.State = ParameterState.Modified;
            }
            else if (!this.Available)
            {
                this.State = ParameterState.Unavailable;
            }
            else if (this.Refreshing)
            {
                this.State = ParameterState.Refreshing;
            }
            else
            {
                this.State = ParameterState.Normal;
            }

            // The message is chosen after State and follows the same priority, so the two stay
            // consistent.
            this.UpdateStateMessage();
        }

        /// <summary>
        /// For sub-classes to decide whether 'modified' state of the contorl has been reached.
        /// </summary>
        /// <returns>Whether the 'modified' state has been reached.</returns>
        protected abstract bool ShouldSetToModifiedState();

        /// <summary>
        /// Set the control to an in-valid state
        /// </summary>
        protected void SetControlToInvalidState()
        {
            // Valid must be set before the recompute so the new validity is taken into account.
            this.Valid = false;
            this.UpdateStateBasedOnUserInput();
        }

        /// <summary>
        /// Set the control to a valid state
        /// </summary>
        protected void SetControlToNormalState()
        {
            this.Valid = true;
            this.UpdateStateBasedOnUserInput();
        }

        /// <summary>
        /// Determines whether the control is in invalid state.
        /// </summary>
        /// <returns>Whether the control is invalid state.</returns>
        protected bool ControlInInvalidState()
        {
            return !this.Valid;
        }

        /// <summary>
        /// Executes <see cref="ParameterControlViewModel.LostFocusCommand"/>.
        /// </summary>
        /// <param name="commandParameter">Command parameter.</param>
        void RunLostFocusCommand(object commandParameter)
        {
            this.OnEditFinished();
        }

        /// <summary>
        /// Executes <see cref="ParameterControlViewModel.GotFocusCommand"/>.
        /// </summary>
        /// <param name="commandParameter">Command parameter.</param>
        void RunGotFocusCommand(object commandParameter)
        {
            this.OnEditStarted();
        }

        /// <summary>
        /// Raises the <see cref="ParameterControlViewModel.ControlSyncStateChanged"/> event.
        /// </summary>
        void OnControlSyncStateChanged()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate, even if a handler unsubscribes in between.
            EventHandler handler = this.ControlSyncStateChanged;

            // Fire event
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="ParameterControlViewModel.EditStarted"/> event.
        /// </summary>
        protected virtual void OnEditStarted()
        {
            EventHandler handler = this.EditStarted;

            // Fire event
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="ParameterControlViewModel.EditFinished"/> event.
        /// </summary>
        protected virtual void OnEditFinished()
        {
            EventHandler handler = this.EditFinished;

            // Fire event
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Chooses a message with the same priority as State, translated into CurrentCulture. The
        /// Normal case clears it to an empty string, not null.
        /// </summary>
        void UpdateStateMessage()
        {
            if (!this.Valid)
            {
                this.StateMessage = ResourceProvider.TranslateToken(
                    new ResourceToken("dtmMANAGER3_Standard_Library", "InvalidUserInput"), this.CurrentCulture);
            }
            else if (ShouldSetToModifiedState())
            {
                this.StateMessage = ResourceProvider.TranslateToken(
                    new ResourceToken("dtmMANAGER3_Standard_Library", "ModifiedState"), this.CurrentCulture);
            }
            else if (!this.Available)
            {
                // The Unavailable case uses the "InSecureState" resource key.
                this.StateMessage = ResourceProvider.TranslateToken(new ResourceToken(
                    "dtmMANAGER3_Standard_Library", "InSecureState"), this.CurrentCulture);
            }
            else if (this.Refreshing)
            {
                this.StateMessage = ResourceProvider.TranslateToken(new ResourceToken(
                    "dtmMANAGER3_Standard_Library", "RefreshingState"), this.CurrentCulture);
            }
            else
            {
                this.StateMessage = string.Empty;
            }
        }

        // The names of the properties as they are visible in the source code of this class 
        // Since the attributes are described as constants, they can be used in switch statements
        // Note that this is done for clarity of code in the case statements rather than performance
        // as in this case the compiler will generate equivalent code in both cases.
        /// <summary>
        /// Property names for <see cref="ParameterControlViewModel"/>.
        /// </summary>
        public static class PropertyNames
        {
            /// <summary>
            /// Value that indicates whether the associated variable can be accessed or is in a data storage lock state.
            /// If TRUE := Available
            /// If FALSE := Not Available
            /// </summary>
            public const string Available = "Available";

            /// <summary>
            /// Value that indicates whether the associated variable has data stored in the CurValue field that has not yet been communicated
            /// with the data storage server.
            /// </summary>
            public const string Modified = "Modified";

            /// <summary>
            /// Value that indicates the variable is currently refreshing its value
            /// from the DAC.
            /// </summary>
            public const string Refreshing = "Refreshing";

            /// <summary>
            /// Value that contains semantic error message.
            /// </summary>
            public const string SemanticError = "SemanticError";

            /// <summary>
            /// Value that indicates the state of the control.
            /// </summary>
            public const string State = "State";

            /// <summary>
            /// Message that is used to describe the state of the control to the user.
            /// </summary>
            public const string StateMessage = "StateMessage";

            /// <summary>
            /// The description of the associated contract member often presented to the user via
            /// tooltips.
            /// </summary>
            public const string Description = "Description";

            /// <summary>
            /// Textual representation of the unit of the associated parameter.
            /// </summary>
            public const string Unit = "Unit";

            /// <summary>
            /// Represents whether the value of the control is valid.
            /// </summary>
            public const string Valid = "Valid";

            /// <summary>
            /// Represents whether the control is visible.
            /// </summary>
            public const string Visible = "Visible";

            /// <summary>
            /// Holds the syntactic error information.
            /// </summary>
            public const string ValidatorError = "ValidatorError";

            /// <summary>
            /// The value property.
            /// </summary>
            public const string Value = "Value";

            /// <summary>
            /// The edit value property.
            /// </summary>
            public const string EditValue = "EditValue";

            /// <summary>
            /// Display Format.
            /// </summary>
            public const string DisplayFormat = "DisplayFormat";
            
            /// <summary>
            /// Edit Format.
            /// </summary>
            public const string EditFormat = "EditFormat";
        }
    }
}
