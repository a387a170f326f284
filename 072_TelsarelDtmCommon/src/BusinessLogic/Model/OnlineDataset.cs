/*
 * Builds an online parameter model from a device model definition, taking every parameter
 * definition regardless of offline availability. Online dependencies become reference rules and
 * online validation rules become post-validations.
 */
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Online;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class OnlineDataset : OnlineParameterModel
    {
        public OnlineDataset(IDeviceModelDefinition deviceModelDefinition)
        {
            this.SetupParameters(deviceModelDefinition);
        }

        private void SetupParameters(IDeviceModelDefinition deviceModelDefinition)
        {
            this.AddParametersFromDefinitions(deviceModelDefinition.Parameters);
            this.AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOnlineDependency));
            this.AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOnlineRule));

            // Runs last, so defaults are applied to a model that already holds every parameter and
            // rule.
            this.ApplyDefaultValues();
        }

        private void AddParametersFromDefinitions(IEnumerable<ParameterDefinition> parameters)
        {
            foreach (var definition in parameters)
            {
                var onlineValueParameter = this.AddParameter(definition);
                // Unlike the offline model, the description is wrapped without a null check, and
                // no OfflineDataInitialized parameter is added.
                onlineValueParameter.Description = this.C(definition.Description);
                onlineValueParameter.Visible = definition.Visible;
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
            foreach (var sourceParameterId in dependency.SourceParameterIds)
            {
                // Each source id gets its own reference rule on property 14, the value property,
                // all pointing at the dependency's single target and target property.
                this.AddReferenceRule(sourceParameterId, 14, dependency.TargetParameterId, dependency.TargetPropertyId,
                    dependency.Action, dependency.State);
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
            foreach (var sourceParameterAndProperties in validationRule.SourceParameterProperties)
            {
                foreach (var propertyId in sourceParameterAndProperties.PropertyIds)
                {
                    // Each property id of each source parameter becomes a separate
                    // post-validation, so two sources with one property each yield two
                    // registrations.
                    this.AddPostValidation(sourceParameterAndProperties.ParameterId, propertyId, validationRule.TargetParameterId,
                        validationRule.Action, null);
                }
            }
        }
    }
}
