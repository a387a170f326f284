/*
 * Holds one reference link: source parameter path and property id, target parameter path and
 * property id, and the delegate with its opaque state that ReferenceRule calls when the source
 * changes. All values are fixed in the constructor.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    internal class ReferenceInfo
    {
        public ReferenceInfo(ElementPath sourceParameterPath, ushort sourcePropertyId, ElementPath targetParameterPath, ushort targetPropertyId, ReferenceAction action, object actionState)
        {
            TargetPropertyId = targetPropertyId;
            SourcePropertyId = sourcePropertyId;
            SourceParameterPath = sourceParameterPath;
            TargetParameterPath = targetParameterPath;
            Action = action;
            ActionState = actionState;
        }

        public ElementPath SourceParameterPath { get; private set; }

        public ElementPath TargetParameterPath { get; private set; }

        public ushort SourcePropertyId { get; private set; }

        /// <summary>
        /// Zero makes ReferenceRule open the whole target path and match any target property in its
        /// target lookups.
        /// </summary>
        public ushort TargetPropertyId { get; private set; }

        public ReferenceAction Action { get; private set; }

        public object ActionState { get; private set; }
    }
}
