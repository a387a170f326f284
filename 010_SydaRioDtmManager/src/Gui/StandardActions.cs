using System;
using Fdt;
using Cynorix.Dtm.Functions;

namespace SydaRio.DtmManager.Gui
{
    /// <summary>
    /// Represents a collection of standard actions (that is actions with a fixed actionId) that shall be displayed in a user interface sub application.
    /// </summary>
    /// <seealso cref="UiFunctionBase.StandardActions"/>
    public class StandardActions
    {
        /// <summary>
        /// The internal action item collection.
        /// </summary>
        private FdtList<StandardActionItem> _actionItemSet;

        /// <summary>
        /// The close state.
        /// </summary>
        private bool? _closeState;

        /// <summary>
        /// The apply state.
        /// </summary>
        private bool? _applyState;

        /// <summary>
        /// The help state.
        /// </summary>
        private bool? _helpState;

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardActions"/> class.
        /// </summary>
        public StandardActions()
        {
            // Null means no standard action is shown until a state is set.
            _actionItemSet = null;
        }

        /// <summary>
        /// Occurs when the action item set changes.
        /// </summary>
        public event EventHandler ActionItemSetChanged;

        /// <summary>
        /// Gets or sets the state of the Apply action.
        /// </summary>
        /// <value>
        /// The state of the Apply action, or <code>null</code> if the Apply action is deactivated.
        /// </value>
        public bool? ApplyState
        {
            // Null means the Apply action is not shown; true or false is its enabled state.
            get { return _applyState; }
            // Setting any state rebuilds the whole action list and raises the change event, even
            // if the value is the same.
            set { UpdateStandardActionState( StandardActionId.Apply, value ); }
        }

        /// <summary>
        /// Gets or sets the state of the Close action.
        /// </summary>
        /// <value>
        /// The state of the Close action, or <code>null</code> if the Close action is deactivated.
        /// </value>
        public bool? CloseState
        {
            get { return _closeState; }
            set { UpdateStandardActionState( StandardActionId.Close, value ); }
        }

        /// <summary>
        /// Gets or sets the state of the Help action.
        /// </summary>
        /// <value>
        /// The state of the Help action, or <code>null</code> if the Help action is deactivated.
        /// </value>
        public bool? HelpState
        {
            get { return _helpState; }
            set { UpdateStandardActionState( StandardActionId.Help, value ); }
        }

        /// <summary>
        /// Updates the state of a standard action (that is an action with a fixed <see cref="StandardActionId"/>) that is
        /// displayed to the user.
        /// </summary>
        /// <param name="standardActionId">The standard action identifier.</param>
        /// <param name="state">The state of the standard action, or <code>null</code> to deactivate it.</param>
        private void UpdateStandardActionState( StandardActionId standardActionId, bool? state )
        {
            // Unknown ids change no state but the list is still rebuilt and the event raised.
            switch ( standardActionId )
            {
                case StandardActionId.Apply:
                    _applyState = state;
                    break;

                case StandardActionId.Close:
                    _closeState = state;
                    break;

                case StandardActionId.Help:
                    _helpState = state;
                    break;
            }

            // The list is rebuilt in fixed order Close, Apply, Help regardless of which state was
            // set first.
            FdtList<StandardActionItem> actions = new FdtList<StandardActionItem>();

            if ( _closeState.HasValue )
            {
                actions.Add( new StandardActionItem( _closeState.Value, StandardActionId.Close ) );
            }

            if ( _applyState.HasValue )
            {
                actions.Add( new StandardActionItem( _applyState.Value, StandardActionId.Apply ) );
            }

            if ( _helpState.HasValue )
            {
                actions.Add( new StandardActionItem( _helpState.Value, StandardActionId.Help ) );
            }

            // An empty set is reported as null, so when all three states are null,
            // GetActionItemSet returns null.
            if ( actions.Count == 0 )
            {
                actions = null;
            }

            _actionItemSet = actions;

            // Listeners are notified on every update, changed or not.
            RaiseActionItemSetChanged();
        }

        /// <summary>
        /// Gets the entire action item set.
        /// </summary>
        /// <returns>The action item set.</returns>
        public FdtList<StandardActionItem> GetActionItemSet()
        {
            // Returns the current list, or null when no standard action is active.
            return _actionItemSet;
        }

        /// <summary>
        /// Raises the <see cref="ActionItemSetChanged"/> event.
        /// </summary>
        private void RaiseActionItemSetChanged()
        {
            // The handler is copied first so an unsubscribe between check and call cannot cause a
            // null call.
            EventHandler handler = ActionItemSetChanged;
            if (handler != null)
            {
                handler( this, EventArgs.Empty );
            }
        }
    }
}
