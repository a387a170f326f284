namespace SydaRio.DtmManager.Gui
{
    using System;
    using System.Collections.Generic;

    using Fdt;
    using Cynorix.Dtm.Functions;

    /// <summary>
  /// Specifies the available standard actions.
  /// </summary>
  public class StandardActions
  {
      #region Fields

      /// <summary>
      /// A reference to the main action item set.
      /// </summary>
      private FdtList<StandardActionItem> _actionItemSet = null;

      /// <summary>
      /// A private cache of the current state of close.
      /// </summary>
      private bool? _closeState;

      /// <summary>
      /// A private cache of the current state of apply.
      /// </summary>
      private bool? _applyState;

      /// <summary>
      /// A private cache of the current state of help.
      /// </summary>
      private bool? _helpState;

      #endregion

      #region Events

      /// <summary>
      /// Occurs whenever the action item set changes.
      /// </summary>
      public event EventHandler ActionItemSetChanged;

      #endregion

      #region Public Properties

      /// <summary>
      /// Gets or sets a value indicating whether the Apply action is
      /// enabled or not.
      /// </summary>
      public bool? ApplyState
      {
          get { return this._applyState; }
          set { this.UpdateStandardActionState(StandardActionId.Apply, value); }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the Close action is 
      /// enabled or not.
      /// </summary>
      public bool? CloseState
      {
          get { return this._closeState; }
          set { this.UpdateStandardActionState(StandardActionId.Close, value); }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the Help action is 
      /// enabled or not.
      /// </summary>
      public bool? HelpState
      {
          get { return this._helpState; }
          set { this.UpdateStandardActionState(StandardActionId.Help, value); }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Updates the state of the specified standard action.
      /// </summary>
      /// <param name="standardActionId">The standard action to update.</param>
      /// <param name="state">The new state. A <c>null</c> value indicates that the
      /// action is not included in the resulting collection.</param>
      private void UpdateStandardActionState(StandardActionId standardActionId, bool? state)
      {
          // The cached states are the source of truth; the item set is rebuilt from them on every
          // change.
          switch (standardActionId)
          {
              case StandardActionId.Apply:
                  this._applyState = state;
                  break;
              case StandardActionId.Close:
                  this._closeState = state;
                  break;
              case StandardActionId.Help:
                  this._helpState = state;
                  break;
          }

          // Items are always added in the order Close, Apply, Help, whatever order the properties
          // are set in.
          var newItemSet = new FdtList<StandardActionItem>();

          // A null state leaves the action out of the set, while false includes it as disabled.
          if (this._closeState != null)
          {
              newItemSet.Add(new StandardActionItem(this._closeState.GetValueOrDefault(), StandardActionId.Close));
          }

          if (this._applyState != null)
          {
              newItemSet.Add(new StandardActionItem(this._applyState.GetValueOrDefault(), StandardActionId.Apply));
          }

          if (this._helpState != null)
          {
              newItemSet.Add(new StandardActionItem(this._helpState.GetValueOrDefault(), StandardActionId.Help));
          }

          // As with the custom actions, an empty set is stored as null.
          if (newItemSet.Count == 0)
          {
              newItemSet = null;
          }

          this._actionItemSet = newItemSet;

          // The event is raised on every set, even when the value assigned equals the current one.
          this.RaiseActionItemSetChanged();
      }

      /// <summary>
      /// Gets the current set of standard action items.
      /// </summary>
      /// <returns>
      /// The current set of items or <c>null</c> if no items have been added.
      /// </returns>
      public FdtList<StandardActionItem> GetActionItemSet()
      {
          return this._actionItemSet;
      }

      /// <summary>
      /// Raises the <see cref="ActionItemSetChanged"/> event.
      /// </summary>
      private void RaiseActionItemSetChanged()
      {
          var handler = this.ActionItemSetChanged;

          if (handler != null)
          {
              handler(this, EventArgs.Empty);
          }
      }
      #endregion
  }
}
