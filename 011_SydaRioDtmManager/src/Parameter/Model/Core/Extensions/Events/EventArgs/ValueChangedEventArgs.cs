/*
 * Event data for a value change, holding the element path with the values before and after.
 * ValueChangingEventArgs derives from it, so one object can serve both stages.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    using System;
    using SydaRio.DtmManager.Parameter.Model.Core.Common;

    public class ValueChangedEventArgs : ChangeEventArgs
    {
        public ValueChangedEventArgs(ElementPath path, object oldValue, object newValue)
            : base(path)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
