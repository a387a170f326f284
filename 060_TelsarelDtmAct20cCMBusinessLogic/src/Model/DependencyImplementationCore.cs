namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    using Telsarel.Dtm.Common.BusinessLogic;
    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;

    /// <summary>
    /// The value rules of the range-dependent parameters. The raw values keep their register form
    /// over a range change; CmDependencyImplementationFacade converts them between raw and scaled
    /// form, so these rules leave the value as it is.
    /// </summary>
    internal partial class DependencyImplementationCore
    {
        public Result<int> Update_AISimulationValue_Value(AIMeasuringMethods aIMeasuringMethod, AIRanges aIRange, IChangeInfo changeInfo) => Result<int>.Empty;

        public Result<AOFaultBehaviors> Update_AOFaultBehavior_Value(AORanges aORange, IChangeInfo changeInfo) => Result<AOFaultBehaviors>.Empty;

        public Result<int> Update_AOSubstituteValue_Value(AORanges aORange, AOFaultBehaviors aOFaultBehavior, IChangeInfo changeInfo) => Result<int>.Empty;

        public Result<int> Update_AOSimulationValue_Value(AORanges aORange, IChangeInfo changeInfo) => Result<int>.Empty;

        public Result<int> Update_HighHighLimitAlarmLevel_Value(AIRanges aIRange, IChangeInfo changeInfo) => Result<int>.Empty;

        public Result<int> Update_HighLimitAlarmLevel_Value(AIRanges aIRange, IChangeInfo changeInfo) => Result<int>.Empty;

        public Result<int> Update_LowLimitAlarmLevel_Value(AIRanges aIRange, IChangeInfo changeInfo) => Result<int>.Empty;

        public Result<int> Update_LowLowLimitAlarmLevel_Value(AIRanges aIRange, IChangeInfo changeInfo) => Result<int>.Empty;

        public Result<int> Update_AIThresholdValue_Value(AIRanges aIRange, IChangeInfo changeInfo) => Result<int>.Empty;
    }
}
