/*
 * Holds one post-validation link: a source parameter path and property id, a target parameter
 * path, and the delegate with its opaque state that PostValidationRule calls when the source
 * changes. All values are fixed in the constructor.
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
        /// Zero works as a wildcard in PostValidationRule's source lookups, matching any edited
        /// property.
        /// </summary>
        public int SourcePropertyId { get; private set; }

        public ElementPath TargetParameterPath { get; private set; }

        public PostValidateAction Action { get; private set; }

        public object ActionState { get; private set; }
    }
}
