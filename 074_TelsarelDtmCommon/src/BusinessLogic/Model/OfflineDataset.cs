/*
 * Builds the offline parameter model from a device model definition, all inside the constructor.
 * It adds the parameters available offline, then reference rules from offline dependencies, then
 * offline post-validation rules, and finally applies default values. The private helpers only feed
 * definitions into the registration methods inherited from OfflineParameterModel.
 */
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Misc;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.Validation.RangeCheck;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Dependencies;


namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Offline DataSet for the DTM.
    /// </summary>
    internal class OfflineDataset : OfflineParameterModel
    {
        public OfflineDataset(IDeviceModelDefinition deviceModelDefinition)
        {
            SetupParameters(deviceModelDefinition);
        }

        private void AddDependency(Dependency dependency)
        {
            // The reference rules
            foreach (string parameterId in dependency.SourceParameterIds) 
            {
                // One rule is added per source parameter, keyed on property 14, the value
                // property. A dependency with three sources therefore adds three rules on the same
                // target property, action and state.
                this.AddReferenceRule(parameterId, (ushort)14, dependency.TargetParameterId, dependency.TargetPropertyId, dependency.Action, dependency.State);
            }
        }

        /// <summary>
        /// A fixed OfflineDataInitialized bool parameter is added before any definition. After it
        /// come only the definitions with IsAvailableOffline set.
        /// </summary>
        private void AddParameters(IEnumerable<ParameterDefinition> parameters)
        {
            // Add common parameters first
            this.AddBoolParameter("OfflineDataInitialized", C(string.Empty), false, C(string.Empty), false);

            // Add parameters which are visible offline
            foreach (ParameterDefinition parameter in parameters.Where(definition => definition.IsAvailableOffline))
            {
                OfflineValueParameter offlineParameter = this.AddParameter(parameter);
                // The description is copied only when it is present, so a null description leaves
                // the parameter as AddParameter created it.
                if(parameter.Description != null)
                {
                    offlineParameter.Description = C(parameter.Description);
                }

                offlineParameter.Visible = parameter.Visible;
            }
        }

        private void AddReferenceRules(IEnumerable<Dependency> offlineDependencies)
        {
            foreach (Dependency conditionalRestrictions in offlineDependencies)
            {
                AddDependency(conditionalRestrictions);
            }
        }

        private void AddValidationRule(ValidationRule validationRule)
        {
            foreach (ParameterProperties parameterProperties in validationRule.SourceParameterProperties)
            {
                foreach (ushort propertyId in parameterProperties.PropertyIds)
                {
                    // One post-validation is registered per source parameter and property pair.
                    // For example, a source listing property ids 14 and 15 gives two registrations
                    // for the same target.
                    this.AddPostValidation(parameterProperties.ParameterId, propertyId, validationRule.TargetParameterId, validationRule.Action, null);
                }
            }
        }

        private void AddValidationRules(IEnumerable<ValidationRule> validationRules)
        {
            foreach (ValidationRule validationRule in validationRules)
            {
                AddValidationRule(validationRule);
            }
        }

        private void SetupParameters(IDeviceModelDefinition deviceModelDefinition)
        {
            AddParameters(deviceModelDefinition.Parameters);

            // Dependencies is enumerated directly and must not be null, while a null
            // ValidationRules is simply skipped below.
            AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOfflineDependency));

            if (deviceModelDefinition.ValidationRules != null)
            {
                AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOfflineRule));
            }

            // Defaults are applied last, when every parameter added above already exists.
            ApplyDefaultValues();
        }
    }
}
