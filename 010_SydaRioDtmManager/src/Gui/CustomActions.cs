using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fdt;
using Cynorix.Dtm.Functions;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Gui
{
    /// <summary>
    /// Represents a collection of application specific actions that shall be displayed in a user interface sub application.
    /// </summary>
    /// <seealso cref="UiFunctionBase.CustomActions"/>
    public class CustomActions
    {
        /// <summary>
        /// The internal action item collection.
        /// </summary>
        private FdtList<ApplicationSpecificActionItem> _actionItemSet;

        /// <summary>
        /// The resource token dictionary (Key: actionId, Value: label)
        /// </summary>
        private readonly Dictionary<int, GuiResourceToken> _resourceTokens;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomActions"/> class.
        /// </summary>
        public CustomActions()
        {
            // Null rather than an empty list means no custom actions; GetActionItemSet returns
            // this null directly.
            _actionItemSet = null;
            // Keeps the label token per actionId so translation changes can be mapped back to the
            // right item.
            _resourceTokens = new Dictionary<int, GuiResourceToken>();
        }

        /// <summary>
        /// Occurs when the action item set changes.
        /// </summary>
        public event EventHandler ActionItemSetChanged;

        /// <summary>
        /// Adds an action item to the collection.
        /// </summary>
        /// <param name="actionId">The action identifier of the item.</param>
        /// <param name="label">The user interface label which shall be displayed to the user.</param>
        /// <param name="enabled">If <code>true</code> the action is enabled, otherwise <code>false</code>.</param>
        public void AddActionItem(int actionId, GuiResourceToken label, bool enabled)
        {
            // Adds the item without a descriptor.
            this.AddActionItem( actionId, label, enabled, null );
        }

        /// <summary>
        /// Adds an action item to the collection.
        /// </summary>
        /// <param name="actionId">The action identifier of the item.</param>
        /// <param name="label">The user interface label which shall be displayed to the user.</param>
        /// <param name="enabled">If <code>true</code> the action is enabled, otherwise <code>false</code>.</param>
        /// <param name="descriptor">The descriptor which can be used to identify a dialog item after the dialog creation by the methods <see cref="IUserInterfaceFunctionComponent.GetDialogItemNodeOffsetByDescriptor"/>, <see cref="IUserInterfaceFunctionComponent.GetDialogItemPathByDescriptor"/> or <see cref="IUserInterfaceFunctionComponent.GetDialogItemNodeAttributeByDescriptor"/>. Mostly used by a test executor for the dialog automation.</param>
        public void AddActionItem(int actionId, GuiResourceToken label, bool enabled, string descriptor)
        {
            // The list is created lazily on the first add; a duplicate check is only needed once
            // it exists.
            if (_actionItemSet == null)
            {
                _actionItemSet = new FdtList<ApplicationSpecificActionItem>();
            }
            else
            {
                // Check for duplicate actionId within collection of S type specific standard actions
                if (_actionItemSet.Any(it => it.ActionId == actionId))
                {
                    // ActionIds must be unique; a duplicate throws before any state changes, so
                    // the token is not registered twice.
                    throw new ApplicationException("An item with the specified actionId already exists.");
                }
            }
            // The label text is taken now in the current language; later language changes are
            // applied through HandleLabelPropertyChanged.
            var newItem = new ApplicationSpecificActionItem
                {
                    ActionId = actionId,
                    Label = label.TranslatedValue,
                    Enabled = enabled,
                    Descriptor = descriptor
                };

            // Add resource token to internal resource token lookup table
            _resourceTokens.Add(actionId, label);

            // Register for resource changes
            label.PropertyChanged += HandleLabelPropertyChanged;

            // The item is added only after the token is registered, then listeners are told once.
            _actionItemSet.Add(newItem);
            RaiseActionItemSetChanged();
        }

        /// <summary>
        /// Removes an action item from the  collection.
        /// </summary>
        /// <param name="actionId">The action identifier of the item.</param>
        public void RemoveActionItem(int actionId)
        {
            // Throws ApplicationException if the actionId is unknown, before anything is removed.
            var item = GetItemWithCheck(actionId);
            _actionItemSet.Remove(item);
            if (!_actionItemSet.Any())
            {
                // Going back to null keeps the rule that an empty set is reported as null.
                _actionItemSet = null;
            }
            // Unregister for resource changes
            if (_resourceTokens.ContainsKey(actionId))
            {
                // Unsubscribing stops the token from keeping this collection alive and from
                // raising updates for a removed item.
                _resourceTokens[actionId].PropertyChanged -= HandleLabelPropertyChanged;
                _resourceTokens.Remove(actionId);
            }

            // Listeners are notified on every removal.
            RaiseActionItemSetChanged();
        }

        /// <summary>
        /// Enables or disables an action item in the collection.
        /// </summary>
        /// <param name="actionId">The action identifier of the item to update.</param>
        /// <param name="enabled">The enabled flag indicating wether the item shall be enabled (<code>true</code>) or disabled (<code>false</code>).</param>
        public void SetEnabled(int actionId, bool enabled)
        {
            // Throws ApplicationException if the actionId is unknown.
            var item = GetItemWithCheck(actionId);

            // The event is raised only on a real change, avoiding needless redraws.
            if (item.Enabled != enabled)
            {
                item.Enabled = enabled;
                RaiseActionItemSetChanged();
            }
        }

        /// <summary>
        /// Sets the user interface label of an action item in the collection.
        /// </summary>
        /// <param name="actionId">The action identifier of the item to update.</param>
        /// <param name="label">The user interface label which shall be displayed to the user.</param>
        public void SetLabel(int actionId, string label)
        {
            // A label set here is overwritten by the next translation change of the registered
            // token.
            var item = GetItemWithCheck(actionId);

            // The event is raised only when the text really differs.
            if (item.Label != label)
            {
                item.Label = label;
                RaiseActionItemSetChanged();
            }
        }

        /// <summary>
        /// Sets the descriptor of an action item in the collection.
        /// </summary>
        /// <param name="actionId">The action identifier of the item to update.</param>
        /// <param name="descriptor">The descriptor which can be used to identify a dialog item after the dialog creation by the methods <see cref="IUserInterfaceFunctionComponent.GetDialogItemNodeOffsetByDescriptor"/>, <see cref="IUserInterfaceFunctionComponent.GetDialogItemPathByDescriptor"/> or <see cref="IUserInterfaceFunctionComponent.GetDialogItemNodeAttributeByDescriptor"/>. Mostly used by a test executor for the dialog automation.</param>
        public void SetDescriptor(int actionId, string descriptor)
        {
            // Throws ApplicationException if the actionId is unknown.
            var item = GetItemWithCheck(actionId);

            // The event is raised only when the descriptor really differs.
            if (item.Descriptor != descriptor)
            {
                item.Descriptor = descriptor;
                RaiseActionItemSetChanged();
            }
        }

        /// <summary>
        /// Gets the entire action item set.
        /// </summary>
        /// <returns>The action item set.</returns>
        public FdtList<ApplicationSpecificActionItem> GetActionItemSet()
        {
            // Returns the live list, or null when there are no items.
            return _actionItemSet;
        }

        /// <summary>
        /// The handle label property changed method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void HandleLabelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only update on changes of "TranslatedValue"
            if (args.PropertyName != "TranslatedValue")
            {
                // Other property changes of the token do not affect the shown label.
                return;
            }

            // Stays null when the sender is not a registered token, so nothing is updated.
            int? actionId = null;
            // Try to determine actionId of the action item that is currently changing
            var token = sender as GuiResourceToken;

            if (token != null)
            {
                // A linear search by reference; the first matching token wins if one token is
                // shared by several actions.
                foreach (var pair in _resourceTokens)
                {
                    if (pair.Value == token)
                    {
                        actionId = pair.Key;
                        break;
                    }
                }
            }

            // Found entry
            if (actionId.HasValue)
            {
                // Get item that should be updated
                var item = _actionItemSet.FirstOrDefault(it => it.ActionId == actionId.Value);
                // The item may already be gone when the list was emptied and set to null
                // elsewhere; a null check on the list is not done here.
                if (item != null)
                {
                    // Applies the new translation to the item and notifies listeners.
                    item.Label = token.TranslatedValue;
                    RaiseActionItemSetChanged();
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="ApplicationSpecificActionItem"/> instance with the given action identifier and throws
        /// an <see cref="ApplicationException"/> if it could not be found.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        /// <returns>The <see cref="ApplicationSpecificActionItem"/> instance.</returns>
        ///
        /// <exception cref="ApplicationException">The exception is thrown if the <see cref="ApplicationSpecificActionItem"/> instance with the given <paramref name="actionId"/> could not be found.</exception>
        private ApplicationSpecificActionItem GetItemWithCheck(int actionId)
        {
            // A null list, meaning no items, is handled like a missing id.
            var item = _actionItemSet != null ? _actionItemSet.FirstOrDefault(it => it.ActionId == actionId) : null;

            if (item == null)
            {
                // Callers rely on this throw instead of checking for null.
                throw new ApplicationException("The collection does not contain an item with the specified actionId.");
            }
            return item;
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
