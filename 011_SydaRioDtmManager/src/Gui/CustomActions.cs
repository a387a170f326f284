namespace SydaRio.DtmManager.Gui
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Fdt;
    using Cynorix.Dtm.Functions;

    using SydaRio.DtmManager.Gui.Globalization;

    /// <summary>
    /// Specifies the available custom actions.
    /// </summary>
    public class CustomActions
    {
        #region Fields

        /// <summary>
        /// A reference to the main action item set.
        /// </summary>
        private FdtList<ApplicationSpecificActionItem> _actionItemSet = null;

        /// <summary>
        /// A dictionary of <see cref="GuiResourceToken"/> by actionId.
        /// </summary>
        private readonly Dictionary<int, GuiResourceToken> _resourceTokens = new Dictionary<int, GuiResourceToken>();

        #endregion

        #region Events

        /// <summary>
        /// Occurs whenever the action item set changes.
        /// </summary>
        public event EventHandler ActionItemSetChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new action.
        /// </summary>
        /// <param name="actionId">
        /// The new unique action id value.
        /// </param>
        /// <param name="label">
        /// The label for the new action item.
        /// </param>
        /// <param name="enabled">
        /// Whether or not the action is enabled.
        /// </param>
        public void AddActionItem(int actionId, GuiResourceToken label, bool enabled)
        {
            this.AddActionItem(actionId, label, enabled, null);
        }

        /// <summary>
        /// Adds a new action.
        /// </summary>
        /// <param name="actionId">
        /// The new unique action id value.
        /// </param>
        /// <param name="label">
        /// The label for the new action item.
        /// </param>
        /// <param name="enabled">
        /// Whether or not the action is enabled.
        /// </param>
        /// <param name="descriptor">
        /// The (optional) descriptor for the new action item, may be <c>null</c>.
        /// </param>
        public void AddActionItem(int actionId, GuiResourceToken label, bool enabled, string descriptor)
        {
            // The set is created lazily on the first add. The duplicate check only runs when the
            // set already exists; after the last item is removed the set is null again, so the
            // check is skipped but the set is empty anyway.
            if (this._actionItemSet == null)
            {
                this._actionItemSet = new FdtList<ApplicationSpecificActionItem>();
            }
            else if (this._actionItemSet.Any(it => it.ActionId == actionId))
            {
                throw new ApplicationException("An item with the specified actionId already exists.");
            }

            // The label is captured as its translated value at the time of the call; later
            // translations are applied through the PropertyChanged handler.
            var newItem = new ApplicationSpecificActionItem
                              {
                                  ActionId = actionId,
                                  Label = label.TranslatedValue,
                                  Enabled = enabled,
                                  Descriptor = descriptor
                              };

            // If a token for this id is still registered, this Add throws after the duplicate
            // check has passed.
            this._resourceTokens.Add(actionId, label);
            // The subscription keeps this instance reachable from the token until RemoveActionItem
            // unsubscribes it.
            label.PropertyChanged += this.HandleLabelPropertyChanged;

            this._actionItemSet.Add(newItem);
            this.RaiseActionItemSetChanged();
        }

        /// <summary>
        /// Removes the specified action.
        /// </summary>
        /// <param name="actionId">
        /// The unique action id value to remove.
        /// </param>
        public void RemoveActionItem(int actionId)
        {
            var actionItem = this.GetItemWithCheck(actionId);

            this._actionItemSet.Remove(actionItem);

            // An empty set is stored as null, so GetActionItemSet returns null rather than an
            // empty list when no items remain.
            if (!this._actionItemSet.Any())
            {
                this._actionItemSet = null;
            }

            if (this._resourceTokens.ContainsKey(actionId))
            {
                // Unsubscribing here is what prevents later label translations from updating an
                // item that has been removed.
                this._resourceTokens[actionId].PropertyChanged -= this.HandleLabelPropertyChanged;
                this._resourceTokens.Remove(actionId);
            }

            this.RaiseActionItemSetChanged();
        }

        /// <summary>
        /// Sets the enabled state for the action.
        /// </summary>
        /// <param name="actionId">
        /// The unique action id value for which the enabled state should be changed.
        /// </param>
        /// <param name="enabled">
        /// Whether or not the action is enabled.
        /// </param>
        public void SetEnabled(int actionId, bool enabled)
        {
            var actionItem = this.GetItemWithCheck(actionId);

            if (actionItem.Enabled != enabled)
            {
                actionItem.Enabled = enabled;
                this.RaiseActionItemSetChanged();
            }
        }

        /// <summary>
        /// Sets the label for the action.
        /// </summary>
        /// <param name="actionId">
        /// The unique action id value for which the label should be changed.
        /// </param>
        /// <param name="label">
        /// The new label for the action item.
        /// </param>
        public void SetLabel(int actionId, string label)
        {
            var actionItem = this.GetItemWithCheck(actionId);

            // The event is raised only when the value actually changes, which avoids needless
            // refreshes in the host.
            if (actionItem.Label != label)
            {
                // SetLabel overwrites the text but keeps the token subscription, so a later
                // translation change replaces this label again.
                actionItem.Label = label;
                this.RaiseActionItemSetChanged();
            }
        }

        /// <summary>
        /// Sets the descriptor for the action.
        /// </summary>
        /// <param name="actionId">
        /// The unique action id value for which the descriptor should be changed.
        /// </param>
        /// <param name="descriptor">
        /// The new descriptor for the action item.
        /// </param>
        public void SetDescriptor(int actionId, string descriptor)
        {
            var actionItem = this.GetItemWithCheck(actionId);

            if (actionItem.Descriptor != descriptor)
            {
                actionItem.Descriptor = descriptor;
                this.RaiseActionItemSetChanged();
            }
        }

        /// <summary>
        /// Gets the current set of custom action items.
        /// </summary>
        /// <returns>
        /// The current set of items or <c>null</c> if no items have been added.
        /// </returns>
        public FdtList<ApplicationSpecificActionItem> GetActionItemSet()
        {
            return this._actionItemSet;
        }

        #endregion

        /// <summary>
        /// Handle a change to the label resource token.
        /// </summary>
        /// <param name="sender">
        /// The instance of the <see cref="GuiResourceToken"/> that raised the event.
        /// </param>
        /// <param name="args">
        /// The arguments used to signal which properties changed.
        /// </param>
        private void HandleLabelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName != "TranslatedValue")
            {
                return;
            }

            int? actionId = null;

            var token = sender as GuiResourceToken;

            if (token != null)
            {
                foreach (var pair in this._resourceTokens)
                {
                    // Tokens are compared by reference, so equal but separate token instances are
                    // never confused with each other.
                    if ((object)pair.Value == (object)token)
                    {
                        actionId = pair.Key;
                        break;
                    }
                }
            }

            if (actionId.HasValue)
            {
                // The set can be null here if every item was removed, but removal also
                // unsubscribes every token.
                var item = this._actionItemSet.FirstOrDefault(it => it.ActionId == actionId.Value);
                if (item != null)
                {
                    item.Label = token.TranslatedValue;
                    this.RaiseActionItemSetChanged();
                }
            }
        }

        /// <summary>
        /// Gets the specified item and checks if the item is null.
        /// </summary>
        /// <param name="actionId">
        /// The action identifier.
        /// </param>
        /// <exception cref="ApplicationException">
        /// If the specified item is not found in the collection.
        /// </exception>
        /// <returns>
        /// The <see cref="ApplicationSpecificActionItem"/> instance.
        /// </returns>
        private ApplicationSpecificActionItem GetItemWithCheck(int actionId)
        {
            // A null set and a missing id are both reported by the same exception.
            var actionItem = this._actionItemSet != null ? this._actionItemSet.FirstOrDefault(it => it.ActionId == actionId) : null;

            if (actionItem == null)
            {
                throw new ApplicationException("The collection does not contain an item with the specified actionId.");
            }

            return actionItem;
        }

        /// <summary>
        /// Raises the <see cref="ActionItemSetChanged"/> event.
        /// </summary>
        private void RaiseActionItemSetChanged()
        {
            // The handler is copied to a local so that a subscriber leaving between the null check
            // and the call cannot cause a null reference.
            var handler = this.ActionItemSetChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
