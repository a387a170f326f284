/*
 * Builds the online parameter model from a device model definition, in the same order as the
 * offline model: parameters, online dependencies as reference rules, online validation rules, then
 * default values. Unlike the offline model, it adds every parameter definition without filtering
 * and adds no initialization flag. Scaled-integer parameters also take the readable, writable and
 * dynamic flags from their definition, while the insecure flag is always passed as true. The type
 * context given to the base registers the scaled-integer online template, and
 * AddScaledIntParameter's cast depends on it.
 */
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
  internal class CmOnlineDataset : OnlineParameterModel
  {
    #region [Constructors]

    public CmOnlineDataset(IDeviceModelDefinition deviceModelDefinition)
      : base(new CmOnlineTypeContext())
    {
      SetupParameters(deviceModelDefinition);
    }

    /// <summary>
    /// Rules refer to parameters by id, so parameters go in first; defaults are applied once all
    /// rules exist.
    /// </summary>
    private void SetupParameters(IDeviceModelDefinition deviceModelDefinition)
    {
      AddParameters(deviceModelDefinition.Parameters);
      AddReferenceRules(deviceModelDefinition.Dependencies.Where(dependency => dependency.IsOnlineDependency));
      AddValidationRules(deviceModelDefinition.ValidationRules.Where(validationRule => validationRule.IsOnlineRule));
      ApplyDefaultValues();
    }

    #endregion

    #region [ParameterModel specific methods]
    #region [Scaled integer]

    /// <summary>
    /// Starts at the full int range with the one-decimal "F1" fixed-point format; AddNewParameter
    /// then narrows the range from the definition.
    /// </summary>
    private ScaledIntOnlineParameter AddScaledIntParameter(string id, ResourceToken label, int value, ResourceToken unit, 
      bool editable, bool readable, bool writable, bool insecure, bool isDynamic)
    {
      // The cast holds only because CmOnlineTypeContext registers the scaled-integer online
      // template for this type id.
      var onlineParameter = (ScaledIntOnlineParameter)base.ParameterAccess.AddParameter(id, ScaledIntOnlineParameter.ParameterTypeId);
      onlineParameter.DefaultValue = value;
      onlineParameter.MaximumValue = int.MaxValue;
      onlineParameter.MinimumValue = int.MinValue;
      onlineParameter.DisplayFormat = "F1";
      SetBaseProperties(onlineParameter, label, unit, editable, readable, writable, insecure, isDynamic);
      DefaultParameterGroup.AddParameter(onlineParameter, true);
      return onlineParameter;
    }

    #endregion

    #region [general methods]
    #region [AddParameters]

    private void AddParameters(IEnumerable<ParameterDefinition> parameters)
    {
      // Has no availability filter, so each definition becomes an online parameter, including
      // those the offline model skips.
      foreach (var parameterDefinition in parameters)
      {
        // Description is set only here, because SetBaseProperties leaves it alone; Visible set
        // there is replaced by the definition's value.
        var onlineParameter = AddNewParameter(parameterDefinition);
        onlineParameter.Description = C(parameterDefinition.Description);
        onlineParameter.Visible = parameterDefinition.Visible;
      }
    }

    private OnlineValueParameter AddNewParameter(ParameterDefinition parameterDefinition)
    {
      if (ParameterModelDefinitions.IsScaledIntParameter(parameterDefinition.Id))
      {
        // The cast assumes that each id classified as a scaled integer has an int value
        // definition; otherwise it throws InvalidCastException.
        var valueParameterDefinition = (ValueParameterDefinition<int>)parameterDefinition;
        // The insecure argument is fixed to true for every scaled-integer parameter; the other
        // flags come from the definition.
        var scaledIntParameter = AddScaledIntParameter(valueParameterDefinition.Id, C(valueParameterDefinition.Label),
                                                       valueParameterDefinition.DefaultValue, C(valueParameterDefinition.Unit), valueParameterDefinition.Editable,
                                                       valueParameterDefinition.Readable, valueParameterDefinition.Writable, true, valueParameterDefinition.IsDynamic);

        // Only limits that are defined narrow the range; for example, MinValue -50 with no maximum
        // gives -50..int.MaxValue.
        if (valueParameterDefinition.MaxValueIsDefined)
          scaledIntParameter.MaximumValue = valueParameterDefinition.MaxValue;

        if (valueParameterDefinition.MinValueIsDefined)
          scaledIntParameter.MinimumValue = valueParameterDefinition.MinValue;

        return scaledIntParameter;

      }

      // Definitions not classified as scaled integers are built by the base AddParameter.
      return this.AddParameter(parameterDefinition);
    }

    #endregion
    #region [set properties]

    /// <summary>
    /// Clears error info and validation error and marks the parameter valid and visible, so every
    /// new scaled integer starts without errors.
    /// </summary>
    private void SetBaseProperties(OnlineParameter parameter, ResourceToken label, ResourceToken unit, bool editable, bool readable, bool writable, bool insecure, bool isDynamic)
    {
      parameter.Unit = unit;
      parameter.Label = label;
      parameter.IsEditable = editable;
      parameter.IsReadable = readable;
      parameter.IsWriteable = writable;
      parameter.IsInsecure = insecure;
      parameter.IsDynamic = isDynamic;
      parameter.IsValid = true;
      parameter.ErrorInfo = null;
      parameter.ValidationError = null;
      parameter.Visible = true;
    }

    #endregion

    #region [AddReferenceRules]

    private void AddReferenceRules(IEnumerable<Dependency> onlineDependencies)
    {
      foreach (var dependency in onlineDependencies)
      {
        AddDependency(dependency);
      }
    }

    private void AddDependency(Dependency dependency)
    {
      // Adds one reference rule per source id, each with the same target, action and state; an
      // empty source list adds no rule.
      foreach (var sourceParameterId in dependency.SourceParameterIds)
      {
        AddReferenceRule(sourceParameterId, dependency.SourcePropertyId, dependency.TargetParameterId, dependency.TargetPropertyId, dependency.Action, dependency.State);
      }
    }

    #endregion
    #region [add validation rules]

    private void AddValidationRules(IEnumerable<ValidationRule> validationRules)
    {
      foreach (var validationRule in validationRules)
      {
        AddValidationRule(validationRule);
      }
    }

    private void AddValidationRule(ValidationRule validationRule)
    {
      // Adds one post-validation for each source parameter and property pair, all with null state;
      // two parameters with two property ids each give four calls.
      foreach (var sourceParameterProperties in validationRule.SourceParameterProperties)
      {
        foreach (var propertyId in sourceParameterProperties.PropertyIds)
        {
          AddPostValidation(sourceParameterProperties.ParameterId, propertyId, validationRule.TargetParameterId, validationRule.Action, null);
        }
      }
    }
    #endregion
    #endregion
    #endregion
  }

  #region [class CmOnlineTypeContext]

  internal class CmOnlineTypeContext : OnlineTypeContext
  {
    public CmOnlineTypeContext()
    {
      // This is the only template registered here, and it lets ParameterAccess create
      // ScaledIntOnlineParameter instances.
      AddTemplate(new ScaledIntOnlineParameterTemplate());
    }
  }

  #endregion
}
