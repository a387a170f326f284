using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    /// <summary>
    /// Data for a completed structural change. It is also the base of the Changing args, so one
    /// instance can serve both phases.
    /// </summary>
    public class StructureChangedEventArgs : ChangeEventArgs
    {
        /// <summary>
        /// Constructs the event data concerning a structural change in the element tree with a node
        /// of the given path and StructureChangeType.
        /// </summary>
        /// <param name="path">The path of the changed element.</param>
        /// <param name="changeType">The change type indicating the performed operation.</param>
        public StructureChangedEventArgs(ElementPath path, StructureChangeType changeType)
            : base(path)
        {
            // The change type is the only extra data. For inserts, the new element's own path is
            // not carried, only its parent.
            ChangeType = changeType;
        }

        /// <summary>
        /// Gets the type of the structural change.
        /// </summary>
        public StructureChangeType ChangeType { get; private set; }
    }
}
