/*
 * Routes dependency-update callbacks for this device either to scaling logic or to a rule kept
 * here. Each override receives the changed-property info, the referencing parameters, the target
 * parameter, the target property id and a state object. All overrides but one forward these
 * arguments unchanged to the injected IScalingDependenciesFacade. The threshold and the four limit
 * alarm levels share one raw-value update, while the substitute and simulation values each have
 * their own scaling method. Only the AO fault-behavior update is decided here, from the AORange
 * value found among the referencing parameters.
 */
using System.Collections.Generic;
using Parameter = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
  internal class CmDependencyImplementationFacade : DependencyImplementationFacade
  {
    /// <summary>
    /// Receives every forwarded update; it is set once in the constructor and never replaced.
    /// </summary>
    private readonly IScalingDependenciesFacade _scalingDependenciesFacade;

    public CmDependencyImplementationFacade(IDependencyImplementationCore dependencyImplementationCore, IScalingDependenciesFacade scalingDependenciesFacade)
      : base(dependencyImplementationCore)
    {
      _scalingDependenciesFacade = scalingDependenciesFacade;
    }

    /// <summary>
    /// Uses the same input-range-dependent raw-value update as the four limit alarm levels below,
    /// so all five follow one scaling rule.
    /// </summary>
    public override void Update_AIThresholdValue_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
    {
      _scalingDependenciesFacade.UpdateInputRangeDependentRawValue(propertychangedinfo, referencingparameters, targetparameter, targetpropertyid, state);
    }

    public override void Update_AOSubstituteValue_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
    {
      _scalingDependenciesFacade.Update_AOSubstituteValue_Value(propertychangedinfo, referencingparameters, targetparameter, targetpropertyid, state);
    }

    /// <summary>
    /// Moves the fault behavior off two selections when the output range is anything other than
    /// Current_0_20mA; targetpropertyid and state are not used.
    /// </summary>
    public override void Update_AOFaultBehavior_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
    {
      // The range is looked up among the referencing parameters, not on the target parameter.
      var aORangeIsNotCurrent0To20mA = referencingparameters.GetParameterValue<int>(CmConstants.Parameters.COParameters.AORange) != (int)AORanges.Current_0_20mA;
      if (aORangeIsNotCurrent0To20mA)
      {
        // Example: if the range is not Current_0_20mA and Go_to_lower_limit_1_2_mA is selected,
        // the selection becomes Go_to_lower_limit_2_2_mA. Any other selection, or the
        // Current_0_20mA range, leaves the value unchanged.
        var step = (AOFaultBehaviors)targetparameter.GetProperty<int>(CmConstants.ParameterProperties.Common.SelectedValue);
        switch (step)
        {
          case AOFaultBehaviors.Setback_to_startup_value_0_0_mA:
          case AOFaultBehaviors.Go_to_lower_limit_1_2_mA:
          targetparameter.SetProperty<int>(CmConstants.ParameterProperties.Common.SelectedValue, (int)AOFaultBehaviors.Go_to_lower_limit_2_2_mA);
          break;
        }
      }
    }

    public override void Update_HighHighLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
    {
      _scalingDependenciesFacade.UpdateInputRangeDependentRawValue(propertychangedinfo, referencingparameters, targetparameter, targetpropertyid, state);
    }
    public override void Update_HighLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
    {
      _scalingDependenciesFacade.UpdateInputRangeDependentRawValue(propertychangedinfo, referencingparameters, targetparameter, targetpropertyid, state);
    }

    public override void Update_LowLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
    {
      _scalingDependenciesFacade.UpdateInputRangeDependentRawValue(propertychangedinfo, referencingparameters, targetparameter, targetpropertyid, state);
    }

    public override void Update_LowLowLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, ushort targetpropertyid, object state)
    {
      _scalingDependenciesFacade.UpdateInputRangeDependentRawValue(propertychangedinfo, referencingparameters, targetparameter, targetpropertyid, state);
    }

    /// <summary>
    /// The simulation values use separate scaling methods, one for analog input and one for analog
    /// output, and do not share the raw-value update.
    /// </summary>
    public override void Update_AISimulationValue_Value(PropertyChangedInfo propertyChangedInfo, IList<Parameter.ParameterCore> referencingParameters, Parameter.ParameterCore targetParameter, ushort targetPropertyId, object state)
    {
      _scalingDependenciesFacade.Update_AiSimulationValue_Value(propertyChangedInfo, referencingParameters, targetParameter, targetPropertyId, state);
    }

    public override void Update_AOSimulationValue_Value(PropertyChangedInfo propertyChangedInfo, IList<Parameter.ParameterCore> referencingParameters, Parameter.ParameterCore targetParameter, ushort targetPropertyId, object state)
    {
      _scalingDependenciesFacade.Update_AoSimulationValue_Value(propertyChangedInfo, referencingParameters, targetParameter, targetPropertyId, state);
    }
  }
}
