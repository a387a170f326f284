using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// Represents a view-model for ParameterControlViewModel.
    /// </summary>
    /// <typeparam name="TValue">Type of underlying value.</typeparam>
    public abstract class TypedParameterControlViewModel<TValue> : ParameterControlViewModel
    {
        TValue _value;
        /// <summary>
        /// Baseline for modified detection. UpdateValue refreshes it only while Modified is false.
        /// </summary>
        TValue _valueBeforeEditing;

        /// <summary>
        /// Initializes a new instance of the TypedParameterControlViewModel class with the specified synchronizationStrategy.
        /// </summary>
        /// <param name="synchronizationStrategy">Synchronization strategy.</param>
        protected TypedParameterControlViewModel(SynchronizationStrategy synchronizationStrategy)
            : base(synchronizationStrategy)
        {
        }

        /// <summary>
        /// Gets or sets the value of the control.
        /// </summary>
        public TValue Value
        {
            get
            {
                return _value;
            }

            set
            {
                TValue oldValue = this._value;
                // The new value is stored and announced before validation, so invalid text stays
                // in Value for the user to correct.
                this.SetProperty(ref _value, value, PropertyNames.Value);

                // Invalid input never sets Edited, so it is never sent for synchronization.
                if (this.IsInvalidInput(value))
                {
                    this.SetControlToInvalidState();
                }
                else
                {
                    this.SetControlToNormalState();

                    // No need to sync with DTM when synchronizing on edit and the value is unchanged
                    if ((this.SyncStrategy != SynchronizationStrategy.SynchronizeOnEdited)
                        || (!this.AreValueEqual(oldValue, value)))
                    {
                        // Under any strategy other than SynchronizeOnEdited, every valid
                        // assignment marks the control Edited, even when the value is unchanged.
                        this.SyncState = ControlSyncState.Edited;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the model with a new value from a device or from other sources.
        /// </summary>
        /// <param name="newValue">The new value to assign.</param>
        public void UpdateValue(TValue newValue)
        {
            // While the control is invalid, incoming values are ignored so the user's text is not
            // replaced.
            if (this.ControlInInvalidState())
            {
                return;
            }

            this.SetProperty(ref _value, newValue, PropertyNames.Value);
            // Setting Synchronized does not recompute State; callers such as Update recompute it
            // themselves.
            this.SyncState = ControlSyncState.Synchronized;

            // If still in modified state, do not update the actual value
            // Else keep track of updated value if different from value before edit
            if (!this.Modified)
            {
                this._valueBeforeEditing = this._value;
            }
        }

        /// <summary>
        /// Determines whether the old value and new value is equal or not.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        /// <returns></returns>
        protected virtual bool AreValueEqual(TValue oldValue, TValue newValue)
        {
            return ViewModelElement.AreEqual(oldValue, newValue);
        }
    
        /// <summary>
        /// Determines whether the new value is invalid according to issues such as syntax and semantics.
        /// </summary>
        /// <param name="value">The new value to check.</param>
        /// <returns>Whether the new value is invalid.</returns>
        protected virtual bool IsInvalidInput(TValue value)
        {
            return false;
        }

        /// <summary>
        /// Determines whether the new value should set the underlying ParameterControlViewModel to a modified state or not.
        /// </summary>
        /// <returns>Whether the new value is modified.</returns>
        protected override bool ShouldSetToModifiedState()
        {
            // Side effect: Modified becomes true exactly when the value differs from the baseline,
            // and false when they match.
            bool sameValue = ViewModelElement.AreEqual(this._value, this._valueBeforeEditing);

            if (sameValue)
            {
                this.Modified = false;
            }
            else
            {
                this.Modified = true;
            }

            return this.Modified || (this.SyncState == ControlSyncState.Edited && !sameValue);
        }
    }
}
