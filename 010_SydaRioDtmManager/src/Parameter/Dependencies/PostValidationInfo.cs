/*
 * Immutable record pairing a source parameter path and property id with a target parameter path,
 * the PostValidateAction to run on that target, and an opaque state object handed back to the
 * action; PostValidationRule stores these entries and looks them up by source or by target.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    internal class PostValidationInfo
    {
        public PostValidationInfo(ElementPath sourceParameterPath, int sourcePropertyId, ElementPath targetParameterPath, PostValidateAction action, object actionState)
        {
            ActionState = actionState;
            Action = action;
            TargetParameterPath = targetParameterPath;
            SourcePropertyId = sourcePropertyId;
            SourceParameterPath = sourceParameterPath;
        }

        public ElementPath SourceParameterPath { get; private set; }
        /// <summary>
        /// PostValidationRule treats 0 here as matching any changed property of the source
        /// parameter.
        /// </summary>
        public int SourcePropertyId { get; private set; }
        public ElementPath TargetParameterPath { get; private set; }
        public PostValidateAction Action { get; private set; }
        public object ActionState { get; private set; }
    }
}
