/*
 * Immutable description of an extra action button: visibility and enablement delegates that
 * callers query, a numeric action id, a label, and a descriptor that defaults to empty.
 */
using System;

namespace Telsarel.Core.Ui
{
    public class CustomActionButton
    {
        public CustomActionButton(Func<bool> isVisibleFunc, Func<bool> isEnabledFunc, int actionId, string label, string descriptor = "")
        {
            IsVisibleFunc = isVisibleFunc;
            IsEnabledFunc =  isEnabledFunc;
            ActionId = actionId;
            Label = label;
            Descriptor = descriptor;
        }

        public Func<bool> IsVisibleFunc { get; }

        public Func<bool> IsEnabledFunc { get; }

        public int ActionId { get; }

        public string Label { get; }

        public string Descriptor { get; }
    }
}
