/*
 * Re-runs a parameter's internal validation when one of its property values is set. Matches
 * accepts run SetValue operations while enabled; Execute finds the ParameterCore whose BasePath is
 * the parent of the operation path and calls ValidateInternal with the edited property id.
 * ExecuteAll calls ValidateInternal(0) on every ParameterCore. Unlike the reference rules, its
 * accessors carry no access rule at all.
 */
using System;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    /// <summary>
    /// This rule validates an edited property based on the constraints of this property and triggers 
    /// all internal validations between other properties.   
    /// </summary>
    internal class ValidateInternalRule : IRule
    {
        private readonly ITypeContext _typeContext;
        /// <summary>
        /// Read only by Matches; Execute and ExecuteAll run whatever its value.
        /// </summary>
        private bool _isEnabled;

        public ValidateInternalRule(ITypeContext typeContext, int precedence, bool initiallyEnabled)
        {
            _typeContext = typeContext;
            Precedence = precedence;
            // Never changed afterwards, so EnableRules is always true.
            EnableRules = true;
            _isEnabled = initiallyEnabled;
        }

        #region IRule Members

        public int Precedence { get; private set; }

        public bool EnableRules { get; private set; }

        public bool Matches(IOperation operation)
        {
            // The enabled check comes before the null check here, so a disabled rule returns false
            // even for a null operation, unlike the two reference rules.
            if (!_isEnabled)
            {
                return false;
            }
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            // Only SetValue operations that have IsRun set match.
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
                // Only a path ending in a ushort property id beneath a string parameter id is
                // handled; any other shape is skipped.
                if (op.Path.Id is ushort && op.Path.Parent.Id is string)
                {
                    // Empty rules collection, so the lookup runs without any access restriction.
                    var wf = new DataModelWorkflow(dataModel, new RulesCollection());
                    var accessor = new ParameterAccessor(wf, _typeContext: _typeContext);
                    var parameterPath = op.Path.Parent;
                    var propertyId = (ushort)op.Path.Id;

                    var parameter = accessor.AllParameters.FirstOrDefault(it => (it is Model.Parameters.Parameter.ParameterCore) && ((Model.Parameters.Parameter.ParameterCore)it).BasePath == parameterPath) as Model.Parameters.Parameter.ParameterCore;
                    // When no ParameterCore has that BasePath, nothing is validated and no error
                    // is raised.
                    if (parameter != null)
                    {
                        // Gets the id of the property that was just set, taken from the last
                        // element of the operation path.
                        parameter.ValidateInternal(propertyId);
                    }
                }
            }
        }

        public void ExecuteAll(IDataModel dataModel)
        {
            var wf = new DataModelWorkflow(dataModel, new RulesCollection());
            var accessor = new ParameterAccessor(wf, _typeContext: _typeContext);

            foreach (var parameter in accessor.AllParameters)
            {
                var parameterCore = parameter as Model.Parameters.Parameter.ParameterCore;
                if(parameterCore != null)
                {
                    // Zero is passed as the property id for every parameter, rather than a
                    // specific edited property.
                    parameterCore.ValidateInternal(0);
                }
            }
        }

        public void Enable(bool enable)
        {
            _isEnabled = enable;
        }

        #endregion

    }
}
