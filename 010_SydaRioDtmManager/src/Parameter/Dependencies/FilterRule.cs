using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    using Parameter = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

    /// <summary>
    /// Rule processing to filter or change value after the value was read from a property.
    /// </summary>
    internal class FilterRule : IRule
    {
        /// <summary>
        /// Holds all filter rule information for this filter rule.
        /// </summary>
        private readonly IList<FilterRuleInfo> _filterRuleInfos;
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
        /// Initializes a new instance of the <see cref="FilterRule" /> class.
        /// </summary>
        /// <param name="typeContext">The type context.</param>
        /// <param name="filterRuleInfos">The filter rule infos.</param>
        /// <param name="precedence">The precedence.</param>
        /// <param name="initiallyEnabled">if set to <c>true</c> if rule is initially enabled.</param>
        public FilterRule(ITypeContext typeContext, IList<FilterRuleInfo> filterRuleInfos, int precedence, bool initiallyEnabled)
        {
            _typeContext = typeContext;
            _filterRuleInfos = filterRuleInfos;
            Precedence = precedence;
            // EnableRules is always true; whether the rule acts is decided by _isEnabled.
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
            get; private set;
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
            if (!_isEnabled)
            {
                return false;
            }
            // Matches only reads that have already run, so the filter adjusts the value that was
            // actually read.
            if (operation.OperationType == OperationType.GetValue && operation.IsRun)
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
            if (operation.OperationType == OperationType.GetValue)
            {
                IGetValueOperation getValueOperation  = operation as IGetValueOperation;
                if (getValueOperation != null)
                {
                    // Filter actions get a parameter from an accessor with no write exceptions, so
                    // any write made through it is rejected.
                    RestrictedAccessRule restrictAccess = new RestrictedAccessRule();
                    ParameterAccessor parameterAccessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection() {restrictAccess}), null, _typeContext);
                    if (getValueOperation.Path.Id is ushort && getValueOperation.Path.Parent.Id is string)
                    {
                        ElementPath parameterPath = getValueOperation.Path.Parent;
                        ushort propertyId = (ushort) getValueOperation.Path.Id;
                        // Only the first matching entry in list order is applied; later matches
                        // for the same path and property are skipped. A wildcard path or property
                        // id 0 matches everything.
                        FilterRuleInfo filterRuleInfo = _filterRuleInfos.FirstOrDefault(info => (info.ParameterPath == PathFactory.WildcardPath() || info.ParameterPath == parameterPath) && (info.PropertyId == 0 || info.PropertyId == propertyId));
                        if (filterRuleInfo != null)
                        {
                            // The read value is left unchanged if the path does not resolve to a
                            // ParameterCore.
                            Parameter.ParameterCore parameter = parameterAccessor.GetParameter(parameterPath) as Parameter.ParameterCore;
                            if (parameter != null)
                            {
                                object value = filterRuleInfo.FilterAction.Invoke(parameter, propertyId, getValueOperation.Value, filterRuleInfo.State);
                                // The action's return value replaces the read value, including
                                // when it returns null.
                                getValueOperation.Value = value;
                            }
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables (or disables) this rule for handling of operations.
        /// </summary>
        /// <param name="enable">True to enable the rule, false to disable it.</param>
        public void Enable(bool enable)
        {
            _isEnabled = enable;
        }
    }
}
