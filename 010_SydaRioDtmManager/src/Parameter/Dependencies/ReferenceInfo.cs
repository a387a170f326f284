/*
 * Immutable description of a link from a source parameter property to a target parameter property,
 * together with the ReferenceAction to invoke and an opaque state object for that action. Unlike
 * PostValidationInfo, the target also names a property, and both property ids are ushort rather
 * than int.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    internal class ReferenceInfo
    {
        public ReferenceInfo(ElementPath sourceParameterPath, ushort sourcePropertyId,
            ElementPath targetParameterPath, ushort targetPropertyId, ReferenceAction action,
            object actionState)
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
        public ushort TargetPropertyId { get; private set; }
        public ReferenceAction Action { get; private set; }
        public object ActionState { get; private set; }
    }
}
