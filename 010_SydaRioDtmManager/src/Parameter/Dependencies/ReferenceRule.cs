using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    using Parameter = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

    /// <summary>
    /// Rule processing references between parameters. Whenever a (leaf)
    /// parameter/parameter property is assigned a value, the information
    /// is evaluated and the rule will be triggered if there, where the given parameter/
    /// parameter property is a source for a reference.
    /// </summary>
    internal class ReferenceRule : IRule
    {
        /// <summary>
        /// Holds the references added to this rule.
        /// </summary>
        private readonly List<ReferenceInfo> _references;
        /// <summary>
        /// Holds the parameters and attribute type handles for manipulating values of parameters
        /// based upon the references.
        /// </summary>
        private readonly ITypeContext _typeContext;

        /// <summary>
        /// Determines if the rule is enabled (and thus can react to incoming operations) or not.
        /// </summary>
        private bool _isEnabled;

        /// <summary>
        /// Constructor of the reference rule. 
        /// </summary>
        /// <param name="typeContext">Contains the parameters and attribute type handles for manipulating values of parameters
        /// based upon the references.</param>
        /// <param name="precedence">Precedence of this rule.</param>
        /// <param name="initiallyEnabled">Decides if the rule is enabled or disabled after initialization.</param>
        public ReferenceRule(ITypeContext typeContext, int precedence, bool initiallyEnabled)
        {
            _typeContext = typeContext;
            _references = new List<ReferenceInfo>();
            Precedence = precedence;
            // EnableRules is fixed to true here and nothing in this class changes it; enabling and
            // disabling goes through _isEnabled via Enable instead.
            EnableRules = true;
            _isEnabled = initiallyEnabled;
        }

        /// <summary>
        /// Precedence of the rule (lower value = higher priority = triggered earlier).
        /// </summary>
        public int Precedence
        {
            get;
            private set;
        }

        /// <summary>
        /// Determines if a rule is enabled (and thus can react to incoming operations) or not.
        /// </summary>
        public bool EnableRules
        {
            get;
            private set;
        }

        /// <summary>
        /// Evaluate if the rule has to trigger a repercussion.
        /// </summary>
        /// <param name="operation">Given operation to test for.</param>
        /// <returns>True if the rule reacts or matches for the given operation,
        /// false if otherwise.</returns>
        public bool Matches(IOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            // A disabled rule never matches, so writes made while it is off do not propagate to
            // any reference target.
            if (!_isEnabled)
            {
                return false;
            }
            // Only SetValue operations that have already run match, so references see the value
            // after it was written, not the requested one.
            if (operation.OperationType == OperationType.SetValue && operation.IsRun)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Execute the operation, involve repercussions.
        /// </summary>
        /// <param name="operation">Operation to be executed.</param>
        /// <param name="dataModel">Given data model
        /// to look for any references to.</param>
        /// <exception cref="ArgumentNullException">Null was passed as a parameter.</exception>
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
                SetValueOperation setValueOperation = (SetValueOperation)operation;
                // Only property-level paths qualify: the path id must be a ushort property id and
                // its parent id a string parameter name. Any other set operation is ignored
                // without error.
                if (setValueOperation.Path.Id is ushort && setValueOperation.Path.Parent.Id is string)
                {
                    ElementPath parameterPath = setValueOperation.Path.Parent;
                    ushort id = (ushort)setValueOperation.Path.Id;
                    ExecuteInternal(dataModel, parameterPath, id, setValueOperation.ValueSource);
                }
            }
        }

        /// <summary>
        /// Execute the operation after an initial set of a property.
        /// </summary>
        /// <param name="dataModel">Data model to look for references in.</param>
        /// <param name="parameterPath">Parameter path, where the value was set.</param>
        /// <param name="propertyId">Property ID for which the value was set.</param>
        /// <param name="valueSource">Value source for the set operation.</param>
        private void ExecuteInternal(IDataModel dataModel, ElementPath parameterPath, ushort propertyId, ValueSource valueSource)
        {
            // This rule has no exceptions, so every write through this accessor is rejected; the
            // source parameter and the sibling sources are only meant to be read here.
            RestrictedAccessRule restrictAccess = new RestrictedAccessRule();
            ParameterAccessor parameterAccessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection() {restrictAccess}), null, _typeContext);
            Parameter.ParameterCore sourceParameter = parameterAccessor.GetParameter(parameterPath) as Parameter.ParameterCore;

            // search for (all) references with this parameter path as parameter source path
            foreach (var referenceInfo in GetReferencesBySourcePath(parameterPath, propertyId))
            {
                // search for (all) references sharing the current reference's target
                // and collect their source parameters
                IEnumerable<ReferenceInfo> referencedSourceReferences = GetReferencesByTargetPath(referenceInfo.TargetParameterPath, referenceInfo.TargetPropertyId);
                List<Parameter.ParameterCore> parameterList = new List<Parameter.ParameterCore>();
                foreach (var referenceByTargetPath in referencedSourceReferences)
                {
                    // the source path of each of these references holds the path of a source parameter
                    Parameter.ParameterCore referencedParameter =
                        parameterAccessor.GetParameter(referenceByTargetPath.SourceParameterPath) as
                        Parameter.ParameterCore;
                    // Sources that do not resolve to a ParameterCore are left out, so the list can
                    // be shorter than the number of matching references, or empty.
                    if (referencedParameter != null)
                    {
                        parameterList.Add(referencedParameter);
                    }
                }
                
                // now get the (original) target parameter
                RestrictedAccessRule restrictAccessOnTargetParameter = new RestrictedAccessRule();
                // A target property id of 0 permits writes to every property of the target
                // parameter; otherwise only that one property may be written.
                if (referenceInfo.TargetPropertyId != 0)
                {
                    restrictAccessOnTargetParameter.AddException(referenceInfo.TargetParameterPath, referenceInfo.TargetPropertyId);    
                }
                else
                {
                    restrictAccessOnTargetParameter.AddException(referenceInfo.TargetParameterPath);
                }
                // Each reference gets its own accessor, so an action can only write to its own
                // target and any other write raises InvalidWriteOperationException.
                ParameterAccessor parameterAccessorOnTargetParameter = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection() {restrictAccessOnTargetParameter}), null, _typeContext);
                Parameter.ParameterCore targetParameter = parameterAccessorOnTargetParameter.GetParameter(referenceInfo.TargetParameterPath) as Parameter.ParameterCore;
                // Source property id is taken from the reference, not from the written property,
                // so for a wildcard reference it can be 0.
                PropertyChangedInfo info = new PropertyChangedInfo(sourceParameter, referenceInfo.SourcePropertyId, valueSource);

                // now invoke the action and go forward
                referenceInfo.Action.Invoke(info, parameterList, targetParameter, referenceInfo.TargetPropertyId, referenceInfo.ActionState);
            }
        }

        /// <summary>
        /// Execute this rule for all references, regardless of if the
        /// source for a reference was changed or not.
        /// </summary>
        /// <param name="dataModel">Given data model
        /// to look for any references to.</param>
        /// <param name="valueSource">Value source for which the repercussions have to be triggered.</param>
        public void ExecuteAll(IDataModel dataModel, ValueSource valueSource)
        {
            // An empty rule collection means reads here pass through no restriction or filter
            // rules.
            ParameterAccessor parameterAccessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection()), null, _typeContext);
            foreach (var parameter in parameterAccessor.AllParameters)
            {
                Parameter.ParameterCore parameterCore = parameter as Parameter.ParameterCore;    
                if (parameterCore != null)
                {
                    // Property id 0 makes GetReferencesBySourcePath match every reference of this
                    // parameter regardless of its source property.
                    ExecuteInternal(dataModel, parameterCore.BasePath, 0, valueSource);
                }
            }
        }

        /// <summary>
        /// Adds a reference description to this rule.
        /// </summary>
        /// <param name="referenceInfo">Reference information (which parameter,
        /// which property of source and target parameter, what to apply).</param>
        public void AddReferenceInfo(ReferenceInfo referenceInfo)
        {
            _references.Add(referenceInfo);
        }

        /// <summary>
        /// Enables (or disables) this rule for handling of operations.
        /// </summary>
        /// <param name="enable">True to enable the rule, false to disable it.</param>
        public void Enable(bool enable)
        {
            // Only Matches reads this flag, so Execute and ExecuteAll still run when called
            // directly on a disabled rule.
            _isEnabled = enable;
        }

        /// <summary>
        /// Accepts a target parameter path; no references are removed.
        /// </summary>
        /// <param name="targetPath">Target parameter path.</param>
        public void RemoveByTargetPath(ElementPath targetPath)
        {
            
        }

        /// <summary>
        /// Get a collection containing all references, where a certain
        /// parameter path was involved in the source path.
        /// </summary>
        /// <param name="sourcePath">Parameter path to look for.</param>
        /// <param name="propertyId">Source property ID or 0 for wildcard.</param>
        /// <returns>Enumeration containing all references for a parameter path.</returns>
        private IEnumerable<ReferenceInfo> GetReferencesBySourcePath(ElementPath sourcePath, int propertyId)
        {
            return _references.Where(info => info.SourceParameterPath == sourcePath && (propertyId == 0 || info.SourcePropertyId == 0 || info.SourcePropertyId == propertyId ));
        }

        /// <summary>
        /// Get a collection containing all references, where a certain
        /// parameter path was involved in the target path.
        /// </summary>
        /// <param name="targetPath">Parameter path to look for.</param>
        /// <param name="propertyId">Target property ID or 0 for wildcard.</param>
        /// <returns>Enumeration containing all references for a parameter path.</returns>
        private IEnumerable<ReferenceInfo> GetReferencesByTargetPath(ElementPath targetPath, int propertyId)
        {
            // Only the stored id is a wildcard here: a reference with target property 0 matches
            // any property id, but passing 0 matches only references whose target property is also
            // 0.
            return _references.Where(info => info.TargetParameterPath == targetPath && (info.TargetPropertyId == 0 || info.TargetPropertyId == propertyId));
        }

    }
}
