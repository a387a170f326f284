/*
 * Builds the offline parameter model for one device from a device model definition. The
 * constructor first registers a marker flag and every parameter marked available offline. It then
 * turns each offline dependency and offline validation rule into one model rule per source
 * parameter id, and finally applies default values. It follows the same steps as OnlineDataset,
 * differing only in the offline filters and the extra marker parameter.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    using System.Collections.Generic;
    using System.Linq;

    using SydaRio.DtmManager.Parameter.Model;

    internal class OfflineDataset : OfflineParameterModel
    {
        /// <summary>
        /// Passed as the context handle to every reference rule and post validation added here;
        /// OnlineDataset passes the same value.
        /// </summary>
        private const ushort ParameterContextHandle = 14;

        public OfflineDataset(IDeviceModelDefinition deviceModelDefinition)
        {
            this.SetupParameters(deviceModelDefinition);
        }

        /// <summary>
        /// Parameters are added before the rules that name them by id, and defaults are applied
        /// last, once all parameters and rules are registered.
        /// </summary>
        private void SetupParameters(IDeviceModelDefinition deviceModelDefinition)
        {
            this.AddParameters(deviceModelDefinition.Parameters);

            this.AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOfflineDependency));
            this.AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOfflineRule));

            this.ApplyDefaultValues();
        }

        private void AddParameters(IEnumerable<ParameterDefinition> parameters)
        {
            // Added ahead of the definition-driven parameters with default false, so the offline
            // model holds this flag even when no definition is available offline.
            this.AddBoolParameter("OfflineDataInitialized", this.C(string.Empty), false, this.C(string.Empty), false);
            foreach (var parameterDefinition in parameters.Where(definition => definition.IsAvailableOffline))
            {
                var parameter = this.AddParameter(parameterDefinition);
                parameter.Description = this.C(parameterDefinition.Description);
                parameter.Visible = parameterDefinition.Visible;
            }
        }

        private void AddReferenceRules(IEnumerable<Dependency> offlineDependencies)
        {
            foreach (var dependency in offlineDependencies)
            {
                this.AddDependency(dependency);
            }
        }

        private void AddDependency(Dependency dependency)
        {
            // One reference rule per source id: a dependency with sources A and B targeting T
            // yields two rules, A to T and B to T, both with the same action and state. An empty
            // source list adds nothing.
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
                this.AddPostValidation(sourceParameterId, ParameterContextHandle, validationRule.TargetParameterId, validationRule.Action, null);
            }
        }
    }
}
