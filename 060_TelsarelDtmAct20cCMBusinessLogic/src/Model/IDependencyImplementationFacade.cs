namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    using System.Collections.Generic;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Parameters;

    /// <summary>
    /// Contains all parameter dependency implementations
    /// </summary>
    internal interface IDependencyImplementationFacade
    {
        /// <summary>
        /// First of seven NE107 status members, numbered 01 to 07. Every one takes an identical
        /// argument list with no index, so an implementation can tell the entries apart only by
        /// which member is called or by the target parameter it receives.
        /// </summary>
        void Update_NE107PrimDiagStatus01OutOfRange_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagStatus02SimulationActiveAtAI_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagStatus03SimulationActiveAtAO_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagStatus04SimulationActiveAtRelay_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagStatus05InternalError_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagStatus06BusCommDisturbed_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Last of the status group. The numbered status members stop at 07, and unlike the setup
        /// group below, this group has no combined range member.
        /// </summary>
        void Update_NE107PrimDiagStatus07DipSwitchChanged_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);


        /// <summary>
        /// The setup members mirror the status members one for one, with the same numbers 01 to 07
        /// and the same suffixes. Adding an entry to one group therefore leaves the other group
        /// without a matching member unless one is added there too.
        /// </summary>
        void Update_NE107PrimDiagSetup01OutOfRange_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagSetup02SimulationActiveAtAI_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagSetup03SimulationActiveAtAO_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagSetup04SimulationActiveAtRelay_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagSetup05InternalError_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagSetup06BusCommDisturbed_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_NE107PrimDiagSetup07DipSwitchChanged_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// This is the only member in either NE107 group whose name spans a range rather than a
        /// single number. Its range, 01To08, reaches 08, while the individually numbered setup
        /// members end at 07.
        /// </summary>
        void Update_NE107PrimDiagSetup01To08_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);


        /// <summary>
        /// The analog input members begin here and, like every member above, use all-lowercase
        /// parameter names. Parameter names are not part of a C# signature, so this matters only to
        /// callers that pass named arguments.
        /// </summary>
        void Update_AIState_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// IScalingDependenciesFacade declares Update_AiSimulationValue_Value, which differs from
        /// this name only in letter case. C# treats the two as distinct members, so a class
        /// implementing both interfaces needs two methods.
        /// </summary>
        void Update_AISimulationValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// Only the relay member and the four alarm-state members carry the trailing _Online
        /// suffix. Their signature is unchanged, so the name is the only thing that separates them
        /// from a plain _Value member.
        /// </summary>
        void Update_RelayStatus_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The analog output members give some parameters several entries, one per property.
        /// AOSubstituteValue, for example, has Unit, Visible, Value and MinimumValue members that
        /// all receive the same argument shape.
        /// </summary>
        void Update_AOValue_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_AOFaultBehavior_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_AOSubstituteValue_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_AOSubstituteValue_Visible(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// IScalingDependenciesFacade declares a member with this exact name and signature. A class
        /// implementing both interfaces satisfies both with one public method unless it uses
        /// explicit interface implementation, and changing either declaration alone makes them two
        /// separate members.
        /// </summary>
        void Update_AOSubstituteValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_AOSubstituteValue_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_AOSimulationValue_Unit(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_AOSimulationValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The four alarm blocks, HighHigh, High, Low and LowLow, each repeat the same three
        /// members: an _Online state member, a level Value member and a level MinimumValue member.
        /// The blocks stay parallel only if a change to one is repeated in the other three.
        /// </summary>
        void Update_HighHighAlarmState_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_HighHighLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_HighHighLimitAlarmLevel_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_HighAlarmState_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_HighLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_HighLimitAlarmLevel_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The Low block, which opens here, follows the same three-member layout as the HighHigh
        /// and High blocks above.
        /// </summary>
        void Update_LowAlarmState_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_LowLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_LowLimitAlarmLevel_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The LowLow block is the last of the four alarm blocks and completes the same state,
        /// level value and level minimum pattern.
        /// </summary>
        void Update_LowLowAlarmState_Value_Online(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_LowLowLimitAlarmLevel_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void Update_LowLowLimitAlarmLevel_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// AIThresholdValue has Value and MinimumValue members like the alarm levels but no _Online
        /// state member.
        /// </summary>
        void Update_AIThresholdValue_Value(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        /// <summary>
        /// The last member of the contract. Any class implementing this interface must provide
        /// every member declared above, each with this same five-argument void signature.
        /// </summary>
        void Update_AIThresholdValue_MinimumValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);
    }


}
