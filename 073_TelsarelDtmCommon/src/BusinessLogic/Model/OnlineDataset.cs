/*
 * Builds the online parameter model for one device from a device model definition. Unlike
 * OfflineDataset, it takes every parameter definition, with no availability filter. It keeps only
 * dependencies flagged IsOnlineDependency and validation rules flagged IsOnlineRule, and expands
 * each into one model rule per source parameter id. Default values are applied last. A dependency
 * flagged both online and offline ends up in both datasets.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    using System.Collections.Generic;
    using System.Linq;

    using SydaRio.DtmManager.Parameter.Model;

    /// <summary>
    /// The online dataset.
    /// </summary>
    internal class OnlineDataset : OnlineParameterModel
    {
        /// <summary>
        /// Context handle for every reference rule and post validation added here; it has the same
        /// value as in OfflineDataset.
        /// </summary>
        private const ushort ParameterContextHandle = 14;

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineDataset"/> class.
        /// </summary>
        /// <param name="deviceModelDefinition">The device model definition.</param>
        public OnlineDataset(IDeviceModelDefinition deviceModelDefinition)
        {
            this.SetupParameters(deviceModelDefinition);
        }

        /// <summary>
        /// Sets up the parameters.
        /// </summary>
        /// <param name="deviceModelDefinition">The device model definition.</param>
        private void SetupParameters(IDeviceModelDefinition deviceModelDefinition)
        {
            // Parameters are registered first and the rules that refer to them by id come next;
            // ApplyDefaultValues runs only after both steps.
            this.AddParametersFromDefinitions(deviceModelDefinition.Parameters);

            this.AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOnlineDependency));
            this.AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOnlineRule));

            this.ApplyDefaultValues();
        }
        
        /// <summary>
        /// Every definition is added, whatever its IsAvailableOffline flag. Visible is copied as
        /// set on the definition, which starts out true in ParameterDefinition.
        /// </summary>
        private void AddParametersFromDefinitions(IEnumerable<ParameterDefinition> parameters)
        {
            foreach (var parameterDefinition in parameters)
            {
                var parameter = this.AddParameter(parameterDefinition);
                parameter.Description = this.C(parameterDefinition.Description);
                parameter.Visible = parameterDefinition.Visible;
            }
        }

        private void AddReferenceRules(IEnumerable<Dependency> dependencies)
        {
            foreach (var dependency in dependencies)
            {
                this.AddDependency(dependency);
            }
        }

        private void AddDependency(Dependency dependency)
        {
            // A dependency with three source ids and target T adds three rules, each pointing from
            // one source to T with the shared action and state.
            foreach (var sourceParameterId in dependency.SourceParameterIds)
            {
                this.AddReferenceRule(sourceParameterId, ParameterContextHandle, dependency.TargetParameterId, dependency.TargetPropertyId, dependency.Action, dependency.State);
            }
        }

        private void AddValidationRules(IEnumerable<ValidationRule> validationRules)
        {
            foreach (var validationRule in validationRules)
            {
                this.AddValidationRule(validationRule);
            }
        }

        private void AddValidationRule(ValidationRule validationRule)
        {
            foreach (var sourceParameterId in validationRule.SourceParameterIds)
            {
                // Validation rules carry no target property id and always pass null as state,
                // unlike dependencies.
                this.AddPostValidation(sourceParameterId, ParameterContextHandle, validationRule.TargetParameterId, validationRule.Action, null);
            }
        }
    }
}
