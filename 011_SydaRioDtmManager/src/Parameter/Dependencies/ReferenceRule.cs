/*
 * Keeps a list of reference links and, when a property value is set, calls the action of each link
 * whose source parameter and property match. The action gets the edited parameter, the other
 * parameters feeding the same target property, the target looked up through an accessor whose rule
 * makes an exception for the target property, and that property id. Matches filters operations,
 * and Execute extracts the parameter path and property id before ExecuteInternal does the lookups
 * and calls. ExecuteAll runs ExecuteInternal with property id 0 for every parameter, which fires
 * every link.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    /// <summary>
    /// This rule validates all parameters which refer another parameter property, and
    /// triggers all notification actions on dependent parameter properties
    /// </summary>
    internal class ReferenceRule : IRule
    {
        /// <summary>
        /// Read lazily by the lookup helpers, so no link may be added while ExecuteInternal loops
        /// over it.
        /// </summary>
        private readonly List<ReferenceInfo> _references;
        private readonly ITypeContext _typeContext;
        /// <summary>
        /// Checked only in Matches; Execute and ExecuteAll ignore it.
        /// </summary>
        private bool _isEnabled;

        public ReferenceRule(ITypeContext typeContext, int precedence, bool initiallyEnabled)
        {
            _typeContext = typeContext;
            _references = new List<ReferenceInfo>();
            Precedence = precedence;
            EnableRules = true;
            _isEnabled = initiallyEnabled;
        }

        #region IRule Members

        public int Precedence { get; private set; }

        public bool EnableRules { get; private set; }

        public bool Matches(IOperation operation)
        {
            if (operation == null)
            {
                // Thrown before the enabled check, so a disabled rule still rejects a null
                // operation.
                throw new ArgumentNullException("operation");
            }
            if (!_isEnabled)
            {
                return false;
            }
            // Only SetValue operations with IsRun set match.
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
                // Throws InvalidCastException if a SetValue operation does not implement
                // IOperationWithPath.
                var op = (IOperationWithPath)operation;
                // Handles only a ushort property id directly under a string parameter id; other
                // paths are skipped silently.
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
            // Gets no exceptions; this accessor is used only to find the edited parameter and the
            // other sources.
            var accessRule = new RestrictedAccessRule();

            // create access based on protection
            var workflow = new DataModelWorkflow(dataModel, new RulesCollection { accessRule });
            var accessor = new ParameterAccessor(workflow, _typeContext: _typeContext);

            // May be null when no ParameterCore has this BasePath; it is still passed on in
            // PropertyChangedInfo.
            var parameter = accessor.AllParameters.FirstOrDefault(it => (it is Model.Parameters.Parameter.ParameterCore) && ((Model.Parameters.Parameter.ParameterCore)it).BasePath == parameterPath) as Model.Parameters.Parameter.ParameterCore;

            // Property id 0, as passed by ExecuteAll, selects all links of this source; otherwise
            // links with SourcePropertyId 0 or equal to it.
            foreach (var referenceInfo in GetReferencesBySourcePath(parameterPath, propertyId))
            {
                // 
                // we need to check if there are other sources, that are affected, that may also
                // need a validation to be triggered. to not mess with access protection, we first
                // need to look for that data without protection.
                //
                var otherReferences = GetReferencesByTargetPath(referenceInfo.TargetParameterPath, referenceInfo.TargetPropertyId);
                // Sources of links aimed at the same target whose TargetPropertyId is 0 or equal
                // to this link's, e.g. with 12 links with 0 or 12 count, but with 0 only links
                // with 0; one entry per link, so duplicates can occur.
                var otherSources = new List<ParameterCore>();
                foreach (var referencingInfo in otherReferences)
                {
                    var otherSource = accessor.AllParameters.FirstOrDefault(it => (it is Model.Parameters.Parameter.ParameterCore) && ((Model.Parameters.Parameter.ParameterCore)it).BasePath == referencingInfo.SourceParameterPath) as Model.Parameters.Parameter.ParameterCore;
                    if (otherSource != null)
                    {
                        otherSources.Add(otherSource);
                    }
                }

                var targetRestriction = new RestrictedAccessRule();
                // A non-zero TargetPropertyId makes an exception for just that property, e.g. 12
                // gives the list {12}; 0 passes an empty list for the target path.
                if (referenceInfo.TargetPropertyId != 0)
                {
                    targetRestriction.AddException(referenceInfo.TargetParameterPath, new int[] { referenceInfo.TargetPropertyId });
                }
                else
                {
                    targetRestriction.AddException(referenceInfo.TargetParameterPath, new int[0]);
                }

                //
                // Enable WriteAccess to the target parameter(s) ONLY, all other parameters are 
                // restricted to read
                //

                // this is a tricky one, but important, otherwise validation constraint which
                // is dependend/refers to targetParameterPath will again result in wrong behaviour
                var targetAccessor = new ParameterAccessor(
                        new DataModelWorkflow(dataModel, new RulesCollection { targetRestriction }),
                        _typeContext: _typeContext);

                // Found by Id through the target accessor; the target path's id must be a string
                // or the cast throws, and no match gives null.
                var targetParameter = targetAccessor.AllParameters.FirstOrDefault(it => it.Id == (string)referenceInfo.TargetParameterPath.Id) as Model.Parameters.Parameter.ParameterCore;
                
                // Uses the link's SourcePropertyId, which may be 0, not the property actually
                // edited.
                var args = new PropertyChangedInfo(parameter, referenceInfo.SourcePropertyId);
                // TargetPropertyId is handed over separately; it is 0 when the link names no
                // single target property.
                referenceInfo.Action(args, otherSources, targetParameter, referenceInfo.TargetPropertyId, referenceInfo.ActionState);
            }
        }

        /// <summary>
        /// Runs without access rules for the parameter scan; each ExecuteInternal call builds its
        /// own accessors, even for parameters with no links.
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

        public void AddReferenceInfo(ReferenceInfo referenceInfo)
        {
            _references.Add(referenceInfo);
        }

        public void Enable(bool enable)
        {
            _isEnabled = enable;
        }

        public void RemoveByTargetPath(ElementPath targetPath)
        {
        }


        #endregion

        private IEnumerable<ReferenceInfo> GetReferencesBySourcePath(ElementPath sourcePath, int propertyId)
        {
            // Zero on either side is a wildcard: propertyId 0 or a link's SourcePropertyId 0
            // matches.
            return _references.Where(info => info.SourceParameterPath == sourcePath && (propertyId == 0 || info.SourcePropertyId == 0 || info.SourcePropertyId == propertyId));
        }

        private IEnumerable<ReferenceInfo> GetReferencesByTargetPath(ElementPath targetPath, int propertyId)
        {
            // A link's TargetPropertyId of 0 matches any requested property.
            return _references.Where(info => info.TargetParameterPath == targetPath && (info.TargetPropertyId == 0 || info.TargetPropertyId == propertyId));
        }
    }
}
