using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    /// <summary>
    /// Event data concerning an acting structural change to the element tree.
    /// </summary>
    public class StructureChangingEventArgs : StructureChangedEventArgs {
        
        /// <summary>
        /// Constructs the event data concerning a structural change in the element tree with a node
        /// of the given path and StructureChangeType.
        /// </summary>
        /// <param name="path">The path of the changed element.</param>
        /// <param name="changeType">The change type indicating the performed operation.</param>
        public StructureChangingEventArgs(ElementPath path, StructureChangeType changeType)
            : base(path, changeType) {
        }

        /// <summary>
        /// Gets whether the structural change has been canceled.
        /// </summary>
        public bool Canceled { get; private set; }

        /// <summary>
        /// The reason for canceling an acting structural change.
        /// </summary>
        public string Reason { get; private set; }

        /// <summary>
        /// Cancels an acting structural change on the element tree.
        /// </summary>
        /// <param name="reason">The reason for the cancelation of the structural change.</param>
        public void Cancel(string reason) {
            // The reason is stored before the flag is set. A second Cancel overwrites the reason
            // of the first.
            Reason = reason;
            Canceled = true;
        }
    }
}
