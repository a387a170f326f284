/*
 * Keeps a list of PostValidationInfo entries and, acting as an IRule, reacts to executed SetValue
 * operations on a parameter property by running each entry whose source matches that parameter and
 * property. For each matching entry it gathers every parameter registered as a source for the same
 * target. It then opens the target through an accessor whose RestrictedAccessRule has an exception
 * for the target's IsValid and ValidationError properties, and calls the entry's action with a
 * PropertyChangedInfo describing the change. ExecuteAll repeats this for every parameter with
 * property id 0, which matches all entries of that source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    internal class PostValidationRule : IRule
    {
        #region Fields
        private readonly List<PostValidationInfo> _postValidationInfos;
        private readonly ITypeContext _typeContext;
        /// <summary>
        /// Read only by Matches and set only by the constructor and Enable; EnableRules is a
        /// separate flag that stays true.
        /// </summary>
        private bool _isEnabled;
        #endregion

        #region IRule Members

        public PostValidationRule(ITypeContext typeContext, int precedence, bool initiallyEnabled)
        {
            _typeContext = typeContext;
            _postValidationInfos = new List<PostValidationInfo>();
            Precedence = precedence;
            EnableRules = true;
            _isEnabled = initiallyEnabled;
        }


        public int Precedence { get; private set; }


        public bool EnableRules { get; private set; }


        public bool Matches(IOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            if (!_isEnabled)
            {
                return false;
            }

            // Only SetValue operations whose IsRun is true match; every other operation type, and
            // any SetValue that has not run, is ignored.
            if (operation.OperationType == OperationType.SetValue && operation.IsRun)
            {
                return true;
            }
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
                // The cast assumes every SetValue operation is a SetValueOperation; any other
                // IOperation reporting SetValue would raise InvalidCastException here.
                var setValueOp = (SetValueOperation)operation;

                // Acts only when the path is a ushort property id under a parameter with a string
                // id; other path shapes are ignored. Example: a path ending in parameter "P1" and
                // then property 5 gives parameterPath ending at "P1" and propertyId 5.
                if (setValueOp.Path.Id is ushort && setValueOp.Path.Parent.Id is string)
                {
                    ElementPath parameterPath = setValueOp.Path.Parent;
                    var propertyId = (ushort)setValueOp.Path.Id;

                    ExecuteInternal(dataModel, parameterPath, propertyId, setValueOp.ValueSource);
                }
            }
        }

        private void ExecuteInternal(IDataModel dataModel, ElementPath parameterPath, ushort propertyId, ValueSource valueSource)
        {
            // The source-side accessor carries a RestrictedAccessRule with no exceptions added,
            // unlike the per-target accessor built below.
            var errorRule = new RestrictedAccessRule();

            var sourceAccessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection { errorRule }), null, _typeContext);
            // The as-cast yields null when the parameter is not a ParameterCore, and that null is
            // passed into PropertyChangedInfo as it is.
            var sourceParameter = sourceAccessor.GetParameter(parameterPath) as ParameterCore;

            IEnumerable<PostValidationInfo> postValidationInfos = GetPostValidationInfosBySourcePath(parameterPath, propertyId);

            foreach (PostValidationInfo postValidationInfo in postValidationInfos)
            {
                // Every entry sharing this target is collected, so the action receives all source
                // parameters that feed the target, not only the one that changed. Example: if
                // target T has sources A and B and A changes, the list holds A and B.
                IEnumerable<PostValidationInfo> targetInfos = GetPostValidationInfosByTargetPath(postValidationInfo.TargetParameterPath);
                var allParametersBySource = new List<ParameterCore>();

                foreach (PostValidationInfo targetInfo in targetInfos)
                {
                    var targetSourceParameter = sourceAccessor.GetParameter(targetInfo.SourceParameterPath) as ParameterCore;
                    if (targetSourceParameter != null)
                    {
                        allParametersBySource.Add(targetSourceParameter);
                    }
                }

                // A fresh accessor is built per target, and the target parameter given to the
                // action is opened through it.
                var rule = new RestrictedAccessRule();
                rule.AddException(postValidationInfo.TargetParameterPath, new int[] { PropertyIds.IsValid, PropertyIds.ValidationError });
                var accessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection { rule }), null, _typeContext);

                var targetParameter = accessor.GetParameter(postValidationInfo.TargetParameterPath) as ParameterCore;
                // The change records the entry's SourcePropertyId, which is 0 for match-any
                // entries, rather than the property id that actually changed.
                var changedInfo = new PropertyChangedInfo(sourceParameter, postValidationInfo.SourcePropertyId, valueSource);
                // Arguments are the change, all sources of the target, the target (null if it is
                // not a ParameterCore), and the stored state.
                postValidationInfo.Action(changedInfo, allParametersBySource, targetParameter, postValidationInfo.ActionState);
            }
        }


        /// <summary>
        /// Runs post-validation for every parameter the accessor lists, using an empty rule set and
        /// property id 0 so that every entry with that parameter as source matches; _isEnabled is
        /// not consulted here.
        /// </summary>
        public void ExecuteAll(IDataModel dataModel, ValueSource valueSource)
        {
            var accessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection()), null, _typeContext);
            foreach (IParameter parameter in accessor.AllParameters)
            {
                var parameterCore = parameter as ParameterCore;
                if (parameterCore != null)
                {
                    ExecuteInternal(dataModel, parameterCore.BasePath, 0, valueSource);
                }
            }
        }

        #endregion

        #region PostValidation

        /// <summary>
        /// Entries are appended without a duplicate check, so adding the same info twice makes its
        /// action run twice per change.
        /// </summary>
        public void AddPostValidationInfo(PostValidationInfo referenceInfo)
        {
            _postValidationInfos.Add(referenceInfo);
        }


        /// <summary>
        /// Matching uses ElementPath equality, and a property id of 0 on either the query or the
        /// entry matches any property. Example: query (P, 5) matches entries with property 5 or 0,
        /// and query (P, 0) matches every entry of P. The result is evaluated lazily over the live
        /// list.
        /// </summary>
        public IEnumerable<PostValidationInfo> GetPostValidationInfosBySourcePath(ElementPath sourcePath, int propertyId)
        {
            return _postValidationInfos.Where(info => info.SourceParameterPath == sourcePath &&
                (propertyId == 0 || info.SourcePropertyId == 0 || info.SourcePropertyId == propertyId));
        }


        public IEnumerable<PostValidationInfo> GetPostValidationInfosByTargetPath(ElementPath targetPath)
        {
            return _postValidationInfos.Where(info => info.TargetParameterPath == targetPath);
        }


        public void RemoveByTargetPath(ElementPath targetPath)
        {
        }


        /// <summary>
        /// Affects only Matches, so a disabled rule ignores operations but ExecuteAll still runs
        /// its actions.
        /// </summary>
        public void Enable(bool enable)
        {
            _isEnabled = enable;
        }

        #endregion
    }
}
