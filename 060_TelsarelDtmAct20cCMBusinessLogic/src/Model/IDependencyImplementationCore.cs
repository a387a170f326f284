/*
 * Declares the contract for computing dependent device parameters. Each method derives one
 * attribute of a target parameter (its value, unit, visibility or minimum) from the source
 * parameter values passed in, and wraps it in a Result. Methods that compute a value also receive
 * an IChangeInfo, while the unit, visibility and minimum methods take only the source values.
 * Status and setup values that arrive as packed bytes or UInt32 words are split into one result
 * per method, and one setup method goes the other way and returns a single word.
 */
using System;

using SydaRio.DtmManager.Globalization;

using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    /// <summary>
    /// Internal contract for dependent-parameter calculations; callers pass in the current source
    /// values and do not read other parameters through this interface.
    /// </summary>
    internal interface IDependencyImplementationCore
    {
        /// <summary>
        /// The inputs and outputs differ in type: an Int32 analog-input value yields a uint state.
        /// The two AI methods and the relay method take an IChangeInfo alongside the source values.
        /// </summary>
        Result<uint> Update_AIState_Value(Int32 aIValue, IChangeInfo changeInfo);
        Result<Int32> Update_AISimulationValue_Value(AIMeasuringMethods aIMeasuringMethod, AIRanges aIRange, IChangeInfo changeInfo);
        /// <summary>
        /// Reads the relay status from the same alarmAndRelayStatus byte that the four alarm-state
        /// methods below also take.
        /// </summary>
        Result<bool> Update_RelayStatus_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo);

        /// <summary>
        /// Unit methods return a ResourceToken, a localisable text reference rather than a number,
        /// and depend only on the AO range.
        /// </summary>
        Result<ResourceToken> Update_AOValue_Unit(AORanges aORange);

        /// <summary>
        /// The fault behavior computed here is the input that the substitute-value visibility and
        /// value methods below receive.
        /// </summary>
        Result<AOFaultBehaviors> Update_AOFaultBehavior_Value(AORanges aORange, IChangeInfo changeInfo);
        Result<ResourceToken> Update_AOSubstituteValue_Unit(AORanges aORange);
        Result<bool> Update_AOSubstituteValue_Visible(AOFaultBehaviors aOFaultBehavior);
        Result<Int32> Update_AOSubstituteValue_Value(AORanges aORange, AOFaultBehaviors aOFaultBehavior, IChangeInfo changeInfo);
        /// <summary>
        /// The substitute minimum depends on the AO range alone, unlike the substitute value, which
        /// also takes the fault behavior.
        /// </summary>
        Result<Int32> Update_AOSubstituteValue_MinimumValue(AORanges aORange);

        Result<ResourceToken> Update_AOSimulationValue_Unit(AORanges aORange);
        Result<Int32> Update_AOSimulationValue_Value(AORanges aORange, IChangeInfo changeInfo);
        
        /// <summary>
        /// In each of these limit groups, the level value takes the AI range, while its minimum
        /// takes the AI measuring method instead.
        /// </summary>
        Result<bool> Update_HighHighAlarmState_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo);
        Result<Int32> Update_HighHighLimitAlarmLevel_Value(AIRanges aIRange, IChangeInfo changeInfo);
        Result<Int32> Update_HighHighLimitAlarmLevel_MinimumValue(AIMeasuringMethods aIMeasuringMethod);

        Result<bool> Update_HighAlarmState_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo);
        Result<Int32> Update_HighLimitAlarmLevel_Value(AIRanges aIRange, IChangeInfo changeInfo);
        Result<Int32> Update_HighLimitAlarmLevel_MinimumValue(AIMeasuringMethods aIMeasuringMethod);

        Result<bool> Update_LowAlarmState_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo);
        Result<Int32> Update_LowLimitAlarmLevel_Value(AIRanges aIRange, IChangeInfo changeInfo);
        Result<Int32> Update_LowLimitAlarmLevel_MinimumValue(AIMeasuringMethods aIMeasuringMethod);

        Result<bool> Update_LowLowAlarmState_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo);
        Result<Int32> Update_LowLowLimitAlarmLevel_Value(AIRanges aIRange, IChangeInfo changeInfo);
        Result<Int32> Update_LowLowLimitAlarmLevel_MinimumValue(AIMeasuringMethods aIMeasuringMethod);

        /// <summary>
        /// The threshold follows the same split: the value takes the AI range and the minimum takes
        /// the measuring method.
        /// </summary>
        Result<Int32> Update_AIThresholdValue_Value(AIRanges aIRange, IChangeInfo changeInfo);
        Result<Int32> Update_AIThresholdValue_MinimumValue(AIMeasuringMethods aIMeasuringMethod);

        /// <summary>
        /// Each of the seven status methods receives the same UInt32 and returns the
        /// NE107PrimDiagStatus for one condition.
        /// </summary>
        Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus01OutOfRange_Value(UInt32 nE107PrimDiagStatus01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus02SimulationActiveAtAI_Value(UInt32 nE107PrimDiagStatus01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus03SimulationActiveAtAO_Value(UInt32 nE107PrimDiagStatus01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus04SimulationActiveAtRelay_Value(UInt32 nE107PrimDiagStatus01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus05InternalError_Value(UInt32 nE107PrimDiagStatus01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus06BusCommDisturbed_Value(UInt32 nE107PrimDiagStatus01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus07DipSwitchChanged_Value(UInt32 nE107PrimDiagStatus01To08, IChangeInfo changeInfo);

        /// <summary>
        /// The seven setup methods each read one condition's setup from a shared UInt32. The method
        /// at the end of this interface takes these seven setups as inputs.
        /// </summary>
        Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup01OutOfRange_Value(UInt32 nE107PrimDiagSetup01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup02SimulationActiveAtAI_Value(UInt32 nE107PrimDiagSetup01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup03SimulationActiveAtAO_Value(UInt32 nE107PrimDiagSetup01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup04SimulationActiveAtRelay_Value(UInt32 nE107PrimDiagSetup01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup05InternalError_Value(UInt32 nE107PrimDiagSetup01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup06BusCommDisturbed_Value(UInt32 nE107PrimDiagSetup01To08, IChangeInfo changeInfo);
        Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup07DipSwitchChanged_Value(UInt32 nE107PrimDiagSetup01To08, IChangeInfo changeInfo);

        /// <summary>
        /// Works in the opposite direction from the per-condition setup methods: it takes the seven
        /// separate setups as inputs and returns a single UInt32.
        /// </summary>
        Result< UInt32 > Update_NE107PrimDiagSetup01To08_Value(NE107PrimDiagSetup nE107PrimDiagSetup01OutOfRange
            , NE107PrimDiagSetup nE107PrimDiagSetup02SimulationActiveAtAI
            , NE107PrimDiagSetup nE107PrimDiagSetup03SimulationActiveAtAO
            , NE107PrimDiagSetup nE107PrimDiagSetup04SimulationActiveAtRelay
            , NE107PrimDiagSetup nE107PrimDiagSetup05InternalError
            , NE107PrimDiagSetup nE107PrimDiagSetup06BusCommDisturbed
            , NE107PrimDiagSetup nE107PrimDiagSetup07DipSwitchChanged
            , IChangeInfo changeInfo);
    }
}
