/*
 * Adds a veto to value change data. A handler calls Cancel with a reason; the caller then checks
 * Canceled and puts Reason into the exception it throws.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    using System;
    using SydaRio.DtmManager.Parameter.Model.Core.Common;

    public class ValueChangingEventArgs : ValueChangedEventArgs
    {
        public ValueChangingEventArgs(ElementPath path, object oldValue, object newValue)
            : base(path, oldValue, newValue)
        {
            Canceled = false;
        }

        public bool Canceled { get; private set; }

        public string Reason { get; private set; }

        /// <summary>
        /// A cancel cannot be undone; calling this again only replaces the reason.
        /// </summary>
        public void Cancel(string reason)
        {
            Reason = reason;
            Canceled = true;
        }
    }
}
