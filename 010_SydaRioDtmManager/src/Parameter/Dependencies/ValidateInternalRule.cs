using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    using Parameter = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

    /// <summary>
    /// Rule processing to validate internal process values of parameters after
    /// a change.
    /// </summary>
    internal class ValidateInternalRule : IRule
    {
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
        /// Constructor of the validate internal rule. 
        /// </summary>
        /// <param name="typeContext">Contains the parameters and attribute type handles for manipulating values of parameters
        /// based upon the references.</param>
        /// <param name="precedence">Precedence of this rule.</param>
        /// <param name="initiallyEnabled">Decides if the rule is enabled or disabled after initialization.</param>
        public ValidateInternalRule(ITypeContext typeContext, int precedence, bool initiallyEnabled)
        {
            _typeContext = typeContext;
            Precedence = precedence;
            // EnableRules always stays true; Enable toggles _isEnabled only.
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
            // The enabled flag is checked before the null check, so a disabled rule returns false
            // even for a null operation instead of throwing.
            if (!_isEnabled)
            {
                return false;
            }
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            // Validation runs only after the write has taken effect, so it sees the new value.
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
                IOperationWithPath setValueOperation = (IOperationWithPath) operation;
                // Paths that are not a ushort property under a string parameter name are not
                // validated.
                if (setValueOperation.Path.Id is ushort && setValueOperation.Path.Parent.Id is string)
                {
                    // An empty rule collection means the lookup itself goes through no restriction
                    // rules.
                    ParameterAccessor parameterAccessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection()), null, _typeContext);
                    ElementPath parameterPath = setValueOperation.Path.Parent;
                    ushort propertyId = (ushort) setValueOperation.Path.Id;
                    Parameter.ParameterCore parameter = parameterAccessor.GetParameter(parameterPath) as Parameter.ParameterCore;
                    if (parameter != null)
                    {
                        // Only the written property is validated, not the whole parameter.
                        parameter.ValidateInternal(propertyId);
                    }
                }
            }
        }

        /// <summary>
        /// Execute this rule for all parameters, regardless of if a
        /// parameter was changed or not.
        /// </summary>
        /// <param name="dataModel">Given data model
        /// to look for any parameters in.</param>
        public void ExecuteAll(IDataModel dataModel)
        {
            ParameterAccessor parameterAccessor = new ParameterAccessor(new DataModelWorkflow(dataModel, new RulesCollection()), null, _typeContext);
            foreach (var parameter in parameterAccessor.AllParameters)
            {
                Parameter.ParameterCore parameterCore = parameter as Parameter.ParameterCore;    
                if (parameterCore != null)
                {
                    // Property id 0 is passed for every parameter found.
                    parameterCore.ValidateInternal(0);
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
