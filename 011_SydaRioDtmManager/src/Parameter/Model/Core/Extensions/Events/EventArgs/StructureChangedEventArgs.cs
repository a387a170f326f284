/*
 * Event data for a structure change: the path from the base class plus the kind of change, both
 * fixed in the constructor.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    using System;
    using SydaRio.DtmManager.Parameter.Model.Core.Common;

    public class StructureChangedEventArgs : ChangeEventArgs
    {
        public StructureChangedEventArgs(ElementPath path, StructureChangeType changeType)
            : base(path)
        {
            ChangeType = changeType;
        }

        public StructureChangeType ChangeType { get; private set; }
    }
}
