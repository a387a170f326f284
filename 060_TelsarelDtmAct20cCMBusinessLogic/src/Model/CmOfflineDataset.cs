/*
 * Builds the offline parameter model from a device model definition. The constructor gives the
 * base class a type context that registers the scaled-integer template. It then fills the model in
 * a fixed order: parameters, offline dependencies as reference rules, offline validation rules,
 * and finally default values. Only definitions marked available offline become parameters, and an
 * OfflineDataInitialized flag is added before them. Ids that ParameterModelDefinitions classifies
 * as scaled integers get their own parameter type with a range and a format; every other
 * definition goes through the base AddParameter.
 */
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Offline;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
  internal class CmOfflineDataset : OfflineParameterModel
  {
    public CmOfflineDataset(IDeviceModelDefinition deviceModelDefinition)
      :base(new CmOfflineTypeContext())
    {
      SetupParameters(deviceModelDefinition);
    }

    /// <summary>
    /// Creates a scaled-integer parameter with the full int range and the .NET "F1" format,
    /// fixed-point with one decimal digit; AddNewParameter narrows the range afterwards.
    /// </summary>
    private ScaledIntOfflineParameter AddScaledIntParameter(string id, ResourceToken label, int value, ResourceToken unit, bool editable)
    {
      // The cast depends on the type context having registered the scaled-integer template for
      // this type id.
      var offlineParameter = (ScaledIntOfflineParameter)base.ParameterAccess.AddParameter(id, ScaledIntOfflineParameter.ParameterTypeId);

      offlineParameter.DefaultValue = value;
      offlineParameter.MaximumValue = int.MaxValue;
      offlineParameter.MinimumValue = int.MinValue;
      offlineParameter.DisplayFormat = "F1";
      SetBaseProperties(offlineParameter, label, unit, editable);
      DefaultParameterGroup.AddParameter(offlineParameter, true);
      return offlineParameter;
    }

    /// <summary>
    /// Rules name their parameters by id, so parameters are added first; default values are applied
    /// only after all rules are registered.
    /// </summary>
    private void SetupParameters(IDeviceModelDefinition deviceModelDefinition)
    {
      AddParameters(deviceModelDefinition.Parameters);
      AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOfflineDependency));
      AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOfflineRule));
      ApplyDefaultValues();
    }

    private void AddParameters(IEnumerable<ParameterDefinition> parameters)
    {
      // Added before the definition loop, so this flag exists whatever the definition contains.
      AddBoolParameter("OfflineDataInitialized", C(string.Empty), false, C(string.Empty), false);

      foreach (var parameterDefinition in parameters.Where(definition => definition.IsAvailableOffline))
      {
        var offlineParameter = AddNewParameter(parameterDefinition);
        // For scaled integers, this replaces the empty description and the Visible value that
        // SetBaseProperties set.
        offlineParameter.Description = C(parameterDefinition.Description);
        offlineParameter.Visible = parameterDefinition.Visible;
      }
    }

    private OfflineValueParameter AddNewParameter(ParameterDefinition parameterDefinition)
    {
      if (ParameterModelDefinitions.IsScaledIntParameter(parameterDefinition.Id))
      {
        // The cast assumes that every id classified as a scaled integer has an int value
        // definition; otherwise it throws InvalidCastException.
        var valueParameterDefinition = (ValueParameterDefinition<int>)parameterDefinition;
        var scaledIntParameter = AddScaledIntParameter(valueParameterDefinition.Id, C(valueParameterDefinition.Label),
                                                       valueParameterDefinition.DefaultValue, C(valueParameterDefinition.Unit), valueParameterDefinition.Editable);

        // Only limits the definition actually defines replace the full int range; for example,
        // MaxValue 1000 with no minimum gives int.MinValue..1000.
        if (valueParameterDefinition.MaxValueIsDefined)
          scaledIntParameter.MaximumValue = valueParameterDefinition.MaxValue;

        if (valueParameterDefinition.MinValueIsDefined)
          scaledIntParameter.MinimumValue = valueParameterDefinition.MinValue;

        return scaledIntParameter;

      }

      return this.AddParameter(parameterDefinition);
    }

    private void AddReferenceRules(IEnumerable<Dependency> offlineDependencies)
    {
      foreach (var dependency in offlineDependencies)
      {
        AddDependency(dependency);
      }
    }

    private void AddDependency(Dependency dependency)
    {
      // Adds one reference rule per source id, each with the dependency's target, action and
      // state; sources A and B give two rules, and an empty list gives none.
      foreach (var sourceParameterId in dependency.SourceParameterIds)
      {
        AddReferenceRule(sourceParameterId, dependency.SourcePropertyId, dependency.TargetParameterId, dependency.TargetPropertyId, dependency.Action, dependency.State);
      }
    }

    private void AddValidationRules(IEnumerable<ValidationRule> validationRules)
    {
      foreach (var validationRule in validationRules)
      {
        AddValidationRule(validationRule);
      }
    }

    private void AddValidationRule(ValidationRule validationRule)
    {
      // Adds one post-validation per source parameter and property pair, all aimed at the rule's
      // target with null state; two parameters with three and one property ids give four calls.
      foreach (var sourceParameterProperties in validationRule.SourceParameterProperties)
      {
        foreach (var propertyId in sourceParameterProperties.PropertyIds)
        {
          AddPostValidation(sourceParameterProperties.ParameterId, propertyId, validationRule.TargetParameterId, validationRule.Action, null);
        }
      }
    }

    /// <summary>
    /// Marks the parameter valid and visible, with no validation error, before it joins the default
    /// group.
    /// </summary>
    private void SetBaseProperties(OfflineParameter parameter, ResourceToken label, ResourceToken unit, bool editable)
    {
      parameter.Unit = unit;
      parameter.Label = label;
      parameter.IsEditable = editable;
      parameter.IsValid = true;
      parameter.Description = C(string.Empty);
      parameter.ValidationError = null;
      parameter.Visible = true;
    }
  }

  internal class CmOfflineTypeContext : OfflineTypeContext
  {
    public CmOfflineTypeContext()
    {
      // This is the only template the context adds, and AddScaledIntParameter's cast relies on it.
      AddTemplate(new ScaledIntOfflineParameterTemplate());
    }
  }
}
