/*
 * Immutable description of a standard action button: visibility and enablement delegates that
 * callers query, the standard action id it triggers, and an optional label that defaults to null.
 */
using System;
using Telsarel.Core.DataAccess;

namespace Telsarel.Core.Ui
{
    public class StandardActionButton
    {
        public StandardActionButton(Func<bool> isVisibleFunc, Func<bool> isEnabledFunc, Cynorix.Dtm.Functions.StandardActionId actionId,
            string label = null)
        {
            Label = label;
            IsVisibleFunc = isVisibleFunc;
            IsEnabledFunc =  isEnabledFunc;
            ActionId = actionId;
        }

        public Func<bool> IsVisibleFunc { get; }

        public Func<bool> IsEnabledFunc { get; }

        public Cynorix.Dtm.Functions.StandardActionId ActionId { get; }

        /// <summary>The text of the button; null: the frame's own text for the action.</summary>
        public string Label { get; }
    }
}
