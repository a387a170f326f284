/*
 * Builds an offline parameter model from a device model definition. It adds the definitions marked
 * as available offline, turns offline dependencies into reference rules and offline validation
 * rules into post-validations, then applies default values. Each dependency or rule expands into
 * one registration per source, so a single definition can register several.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Offline;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class OfflineDataset : OfflineParameterModel
    {
        public OfflineDataset(IDeviceModelDefinition deviceModelDefinition)
        {
            // Parameters go in before the rules that refer to their ids, and defaults are applied
            // only once every parameter and rule is registered.
            this.AddParameters(deviceModelDefinition.Parameters);
            this.AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOfflineDependency));
            this.AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOfflineRule));

            this.ApplyDefaultValues();
        }

        private void AddParameters(IEnumerable<ParameterDefinition> parameters)
        {
            // An extra bool parameter, OfflineDataInitialized with default false, is added ahead
            // of the definitions and has no matching definition.
            this.AddBoolParameter("OfflineDataInitialized", this.C(string.Empty), false, this.C(string.Empty), false);

            foreach (var definition in parameters.Where(definition => definition.IsAvailableOffline))
            {
                var offlineValueParameter = this.AddParameter(definition);

                // Null is skipped here, leaving the description unset; definitions start with an
                // empty description, so null appears only when set explicitly.
                if (definition.Description != null)
                {
                    offlineValueParameter.Description = this.C(definition.Description);
                }

                offlineValueParameter.Visible = definition.Visible;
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
            foreach (var sourceParameterId in dependency.SourceParameterIds)
            {
                // Property id 14 is the value property, as in
                // ParameterProperties.CreateValueProperty; a dependency with sources A and B
                // registers two rules on the same target.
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
                    // One post-validation per source parameter and property id: source A with
                    // properties 14 and 15 plus source B with 14 give three registrations.
                    this.AddPostValidation(sourceParameterAndProperties.ParameterId, propertyId, validationRule.TargetParameterId,
                        validationRule.Action, null);
                }
            }
        }
    }
}
