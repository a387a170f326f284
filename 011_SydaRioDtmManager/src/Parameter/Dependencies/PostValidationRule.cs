/*
 * Keeps a list of post-validation links and, when a property value is set, calls the action of
 * each link whose source matches. Each action gets the edited parameter, the other parameters
 * feeding the same target, and the target looked up through an accessor whose rule makes an
 * exception only for the target's IsValid and ValidationError properties. Matches filters
 * operations, and Execute pulls the parameter path and property id out of the operation path
 * before ExecuteInternal does the lookups and calls. ExecuteAll drives ExecuteInternal for every
 * parameter with property id 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    /// <summary>
    /// This rule validates all properties of parameters which reference another parameter's property, 
    /// when this property has been edited.  
    /// </summary>
    internal class PostValidationRule : IRule
    {
        /// <summary>
        /// Searched linearly on every run, and the Where queries read this live list, so no link
        /// may be added while ExecuteInternal is looping over it.
        /// </summary>
        private readonly List<PostValidationInfo> _postValidationInfos;
        private readonly ITypeContext _typeContext;
        /// <summary>
        /// Checked only in Matches; direct calls to Execute or ExecuteAll run whatever its value.
        /// </summary>
        private bool _isEnabled;

        public PostValidationRule(ITypeContext typeContext, int precedence, bool initiallyEnabled)
        {
            _typeContext = typeContext;
            _postValidationInfos = new List<PostValidationInfo>();
            Precedence = precedence;
            EnableRules = true;
            _isEnabled = initiallyEnabled;
        }

        #region IRule Members

        public int Precedence { get; private set; }

        public bool EnableRules { get; private set; }

        public bool Matches(IOperation operation)
        {
            // The null check comes first, so a null operation throws even while the rule is
            // disabled.
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            if (!_isEnabled)
            {
                return false;
            }
            // Only SetValue operations with IsRun set match; any other type, or a SetValue without
            // IsRun, returns false.
            if (operation.OperationType == OperationType.SetValue && operation.IsRun)
                return true;

            return false;
        }

        public void Execute(IOperation operation, IDataModel dataModel)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (operation.OperationType == OperationType.SetValue)
            {
                // Assumes every SetValue operation carries a path; any other implementation makes
                // this cast throw InvalidCastException.
                var op = (IOperationWithPath)operation;
                // Acts only on a path that ends in a ushort property id beneath a string parameter
                // id; any other shape is skipped silently.
                if (op.Path.Id is ushort && op.Path.Parent.Id is string)
                {
                    var parameterPath = op.Path.Parent;
                    var propertyId = (ushort)op.Path.Id;

                    ExecuteInternal(dataModel, parameterPath, propertyId);
                }
            }
        }

        private void ExecuteInternal(IDataModel dataModel, ElementPath parameterPath, ushort propertyId)
        {
            // Gets no exceptions, unlike the per-target rule built in the loop; this accessor is
            // only used to find the edited parameter and the other sources.
            var accessRule = new RestrictedAccessRule();

            // create access based on protection
            var workflow = new DataModelWorkflow(dataModel, new RulesCollection{accessRule});
            var accessor = new ParameterAccessor(workflow, _typeContext: _typeContext);
            // Matched by BasePath; may be null when no ParameterCore has that path, and is then
            // still handed on inside PropertyChangedInfo.
            var parameter = accessor.AllParameters.FirstOrDefault(it => (it is Model.Parameters.Parameter.ParameterCore) && ((Model.Parameters.Parameter.ParameterCore)it).BasePath == parameterPath) as Model.Parameters.Parameter.ParameterCore;
                
            // With propertyId 0 every link of this source fires; otherwise a link fires when its
            // SourcePropertyId is 0 or equal, e.g. editing property 5 fires links with 0 or 5 but
            // not 7.
            foreach(var postValidationInfo in GetPostValidationInfosBySourcePath(parameterPath, propertyId))
            {

                //
                // we need to check if there are other sources, that are affected, that may also
                // need a validation to be triggered. to not mess with access protection, we first
                // need to look for that data without protection.
                //
                var otherReferences = GetPostValidationInfosByTargetPath(postValidationInfo.TargetParameterPath);
                // Built from all links pointing at the same target, the current one included, so
                // the edited parameter is normally listed too; a parameter is added once per link,
                // so it can appear twice.
                var otherSources = new List<ParameterCore>();
                foreach (var referencingInfo in otherReferences)
                {
                    var otherSource = accessor.AllParameters.FirstOrDefault(it => (it is Model.Parameters.Parameter.ParameterCore) && ((Model.Parameters.Parameter.ParameterCore)it).BasePath == referencingInfo.SourceParameterPath) as Model.Parameters.Parameter.ParameterCore;
                    if (otherSource != null)
                    {
                        otherSources.Add(otherSource);
                    }
                }

                var targetRestrictionRule = new RestrictedAccessRule();

                //
                // if postValidationAction has a Level Mask set, we also need to have write access 
                // to this target of a refernece.
                //
                targetRestrictionRule.AddException(postValidationInfo.TargetParameterPath, new int[] { PropertyIds.IsValid, PropertyIds.ValidationError });

                //
                // Enable WriteAccess to the target parameter(s) ONLY, all other parameters are 
                // restricted to read
                //

                // this is a tricky one, but important, otherwise validation constraint which
                // is dependend/refers to targetParameterPath will again result in wrong behaviour
                var targetAccessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection { targetRestrictionRule }), _typeContext: _typeContext);
                
                // Looked up by Id, not BasePath; the target path's id must be a string or the cast
                // throws, and a missing target gives null.
                var targetParameter = targetAccessor.AllParameters.FirstOrDefault(it => it.Id == (string)postValidationInfo.TargetParameterPath.Id) as Model.Parameters.Parameter.ParameterCore;

                // Carries the link's SourcePropertyId, which may be 0, rather than the property id
                // actually edited.
                var args = new PropertyChangedInfo(parameter, postValidationInfo.SourcePropertyId);
                postValidationInfo.Action(args, otherSources, targetParameter, postValidationInfo.ActionState);
            }
        }

        /// <summary>
        /// Visits each ParameterCore with property id 0, so every registered link fires once per
        /// its source; this accessor has no rules, since ExecuteInternal builds its own.
        /// </summary>
        public void ExecuteAll(IDataModel dataModel)
        {
            var wf = new DataModelWorkflow(dataModel, new RulesCollection());
            var accessor = new ParameterAccessor(wf, _typeContext: _typeContext);

            foreach (var parameter in accessor.AllParameters)
            {
                var parameterCore = parameter as Model.Parameters.Parameter.ParameterCore;
                if (parameterCore != null)
                {
                    ExecuteInternal(dataModel, parameterCore.BasePath, 0);
                }
            }
        }

        public void AddPostValidationInfo(PostValidationInfo referenceInfo)
        {
            _postValidationInfos.Add(referenceInfo);
        }

        /// <summary>
        /// Lazy query over the live list; 0 as the argument or as a link's SourcePropertyId acts as
        /// a wildcard.
        /// </summary>
        public IEnumerable<PostValidationInfo> GetPostValidationInfosBySourcePath(ElementPath sourcePath, int propertyId)
        {
            return _postValidationInfos.Where(info => info.SourceParameterPath == sourcePath && (propertyId == 0 || info.SourcePropertyId == 0 || info.SourcePropertyId == propertyId));
        }

        /// <summary>
        /// Ignores property ids; every link pointing at the target path matches.
        /// </summary>
        public IEnumerable<PostValidationInfo> GetPostValidationInfosByTargetPath(ElementPath targetPath)
        {
            return _postValidationInfos.Where(info => info.TargetParameterPath == targetPath);
        }

        public void RemoveByTargetPath(ElementPath targetPath)
        {
        }

        public void Enable(bool enable)
        {
            _isEnabled = enable;
        }

        #endregion        
    }

}
