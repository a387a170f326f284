using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    /// <summary>
    /// Data for a pending value change. It extends the Changed args, so the same instance is handed
    /// to Changed subscribers after the write.
    /// </summary>
    public class ValueChangingEventArgs : ValueChangedEventArgs {
        
        /// <summary>
        /// Constructs the event data concerning the acting value change with the given information.
        /// </summary>
        /// <param name="path">The path of the changed element.</param>
        /// <param name="oldValue">The value the element previously had.</param>
        /// <param name="newValue">The current value of the changed element.</param>
        /// <param name="source">the source of value change</param>
        public ValueChangingEventArgs(ElementPath path, object oldValue, object newValue, ValueSource source)
            : base(path, oldValue, newValue, source) {

            // Cancellation can only move from false to true, through Cancel.
            Canceled = false;
        }

        /// <summary>
        /// Gets whether the value change has been canceled.
        /// </summary>
        public bool Canceled { get; private set; }

        /// <summary>
        /// The reason for canceling an acting value change.
        /// </summary>
        public string Reason { get; private set; }

        /// <summary>
        /// Cancels an acting value change on element on which this was triggered.
        /// </summary>
        /// <param name="reason">The reason for the cancelation of the value change.</param>
        public void Cancel(string reason) {
            // The reason becomes the ValueChangeDeniedException message. A null reason gives an
            // exception with no custom message.
            Reason = reason;
            Canceled = true;
        }
    }
}
