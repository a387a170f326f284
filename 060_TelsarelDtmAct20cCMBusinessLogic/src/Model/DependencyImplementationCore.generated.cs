namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Common.BusinessLogic;
    using Common.BusinessLogic.Model;
    using Shared.Definitions.Enumerations;
    using SydaRio.DtmManager.Globalization;

    /// <summary>
    /// Implementation of dependencies in data model.
    /// </summary>
    internal partial class DependencyImplementationCore : IDependencyImplementationCore
    {
        /// <summary>
        /// Updates the values in the data model, where the source component AIThresholdValue/MinimumValue has changed.
        /// </summary>
        /// <param name="aIMeasuringMethod">The value for AI Measuring Method.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<int> Update_AIThresholdValue_MinimumValue(AIMeasuringMethods aIMeasuringMethod)
        {
            // Only Scaled permits a negative threshold; every other measuring method starts at 0.
            // This minimum differs from the one GetMinimumAlarmLevel gives for the alarm levels.
            return aIMeasuringMethod == AIMeasuringMethods.Scaled ? -27648 : 0;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagStatus01OutOfRange/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagStatus01To08">The value for NE107 Primary Diag Status 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus01OutOfRange_Value(uint nE107PrimDiagStatus01To08, IChangeInfo changeInfo)
        {
            // Status 01 is field index 0 (bits 0-3) of the combined status word. This method only
            // reads; unlike the setup word, no method here packs the single statuses back into the
            // combined status word.
            NE107PrimDiagStatus nE107PrimDiagStatus01OutOfRange = DeterminePrimDiagStatus(nE107PrimDiagStatus01To08, 0);
            return nE107PrimDiagStatus01OutOfRange;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagStatus02SimulationActiveAtAI/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagStatus01To08">The value for NE107 Primary Diag Status 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus02SimulationActiveAtAI_Value(uint nE107PrimDiagStatus01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagStatus nE107PrimDiagStatus02SimulationActiveAtAI = DeterminePrimDiagStatus(nE107PrimDiagStatus01To08, 1);
            return nE107PrimDiagStatus02SimulationActiveAtAI;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagStatus03SimulationActiveAtAO/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagStatus01To08">The value for NE107 Primary Diag Status 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus03SimulationActiveAtAO_Value(uint nE107PrimDiagStatus01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagStatus nE107PrimDiagStatus03SimulationActiveAtAO = DeterminePrimDiagStatus(nE107PrimDiagStatus01To08, 2);
            return nE107PrimDiagStatus03SimulationActiveAtAO;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagStatus04SimulationActiveAtRelay/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagStatus01To08">The value for NE107 Primary Diag Status 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus04SimulationActiveAtRelay_Value(uint nE107PrimDiagStatus01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagStatus nE107PrimDiagStatus04SimulationActiveAtRelay = DeterminePrimDiagStatus(nE107PrimDiagStatus01To08, 3);
            return nE107PrimDiagStatus04SimulationActiveAtRelay;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagStatus05InternalError/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagStatus01To08">The value for NE107 Primary Diag Status 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus05InternalError_Value(uint nE107PrimDiagStatus01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagStatus nE107PrimDiagStatus05InternalError = DeterminePrimDiagStatus(nE107PrimDiagStatus01To08, 4);
            return nE107PrimDiagStatus05InternalError;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagStatus06BusCommDisturbed/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagStatus01To08">The value for NE107 Primary Diag Status 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus06BusCommDisturbed_Value(uint nE107PrimDiagStatus01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagStatus nE107PrimDiagStatus06BusCommDisturbed = DeterminePrimDiagStatus(nE107PrimDiagStatus01To08, 5);
            return nE107PrimDiagStatus06BusCommDisturbed;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagStatus07DipSwitchChanged/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagStatus01To08">The value for NE107 Primary Diag Status 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagStatus> Update_NE107PrimDiagStatus07DipSwitchChanged_Value(uint nE107PrimDiagStatus01To08, IChangeInfo changeInfo)
        {
            // Status 07 is index 6 (bits 24-27). No single status is read from index 7.
            NE107PrimDiagStatus nE107PrimDiagStatus07DipSwitchChanged = DeterminePrimDiagStatus(nE107PrimDiagStatus01To08, 6);
            return nE107PrimDiagStatus07DipSwitchChanged;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagSetup01OutOfRange/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagSetup01To08">The value for NE107 Primary Diag Setup 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup01OutOfRange_Value(uint nE107PrimDiagSetup01To08, IChangeInfo changeInfo)
        {
            // Setup 01 is field index 0 (bits 0-3). Update_NE107PrimDiagSetup01To08_Value packs it
            // back into the same position.
            NE107PrimDiagSetup nE107PrimDiagSetup01OutOfRange = DeterminePrimDiagSetup(nE107PrimDiagSetup01To08, 0);
            return nE107PrimDiagSetup01OutOfRange;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagSetup02SimulationActiveAtAI/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagSetup01To08">The value for NE107 Primary Diag Setup 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup02SimulationActiveAtAI_Value(uint nE107PrimDiagSetup01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagSetup nE107PrimDiagSetup02SimulationActiveAtAI = DeterminePrimDiagSetup(nE107PrimDiagSetup01To08, 1);
            return nE107PrimDiagSetup02SimulationActiveAtAI;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagSetup03SimulationActiveAtAO/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagSetup01To08">The value for NE107 Primary Diag Setup 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup03SimulationActiveAtAO_Value(uint nE107PrimDiagSetup01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagSetup nE107PrimDiagSetup03SimulationActiveAtAO = DeterminePrimDiagSetup(nE107PrimDiagSetup01To08, 2);
            return nE107PrimDiagSetup03SimulationActiveAtAO;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagSetup04SimulationActiveAtRelay/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagSetup01To08">The value for NE107 Primary Diag Setup 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup04SimulationActiveAtRelay_Value(uint nE107PrimDiagSetup01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagSetup nE107PrimDiagSetup04SimulationActiveAtRelay = DeterminePrimDiagSetup(nE107PrimDiagSetup01To08, 3);
            return nE107PrimDiagSetup04SimulationActiveAtRelay;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagSetup05InternalError/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagSetup01To08">The value for NE107 Primary Diag Setup 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup05InternalError_Value(uint nE107PrimDiagSetup01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagSetup nE107PrimDiagSetup05InternalError = DeterminePrimDiagSetup(nE107PrimDiagSetup01To08, 4);
            return nE107PrimDiagSetup05InternalError;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagSetup06BusCommDisturbed/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagSetup01To08">The value for NE107 Primary Diag Setup 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup06BusCommDisturbed_Value(uint nE107PrimDiagSetup01To08, IChangeInfo changeInfo)
        {
            NE107PrimDiagSetup nE107PrimDiagSetup06BusCommDisturbed = DeterminePrimDiagSetup(nE107PrimDiagSetup01To08, 5);
            return nE107PrimDiagSetup06BusCommDisturbed;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagSetup07DipSwitchChanged/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagSetup01To08">The value for NE107 Primary Diag Setup 01 To 08.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<NE107PrimDiagSetup> Update_NE107PrimDiagSetup07DipSwitchChanged_Value(uint nE107PrimDiagSetup01To08, IChangeInfo changeInfo)
        {
            // Setup 07 is index 6 (bits 24-27), the highest field used. No single setup is read
            // from index 7.
            NE107PrimDiagSetup nE107PrimDiagSetup07DipSwitchChanged = DeterminePrimDiagSetup(nE107PrimDiagSetup01To08, 6);
            return nE107PrimDiagSetup07DipSwitchChanged;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component NE107PrimDiagSetup01To08/Value has changed.
        /// </summary>
        /// <param name="nE107PrimDiagSetup01OutOfRange">The value for NE107 Primary Diag 01 Setup.</param>
        /// <param name="nE107PrimDiagSetup02SimulationActiveAtAI">The value for NE107 Primary Diag 02 Setup.</param>
        /// <param name="nE107PrimDiagSetup03SimulationActiveAtAO">The value for NE107 Primary Diag 03 Setup.</param>
        /// <param name="nE107PrimDiagSetup04SimulationActiveAtRelay">The value for NE107 Primary Diag 04 Setup.</param>
        /// <param name="nE107PrimDiagSetup05InternalError">The value for NE107 Primary Diag 05 Setup.</param>
        /// <param name="nE107PrimDiagSetup06BusCommDisturbed">The value for NE107 Primary Diag 06 Setup.</param>
        /// <param name="nE107PrimDiagSetup07DipSwitchChanged">The value for NE107 Primary Diag 07 Setup.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<uint> Update_NE107PrimDiagSetup01To08_Value(NE107PrimDiagSetup nE107PrimDiagSetup01OutOfRange, NE107PrimDiagSetup nE107PrimDiagSetup02SimulationActiveAtAI, NE107PrimDiagSetup nE107PrimDiagSetup03SimulationActiveAtAO, NE107PrimDiagSetup nE107PrimDiagSetup04SimulationActiveAtRelay, NE107PrimDiagSetup nE107PrimDiagSetup05InternalError, NE107PrimDiagSetup nE107PrimDiagSetup06BusCommDisturbed, NE107PrimDiagSetup nE107PrimDiagSetup07DipSwitchChanged, IChangeInfo changeInfo)
        {
            // A change that started at the combined setup word itself comes back here as a
            // dependency; returning Empty leaves that word as written and stops the seven single
            // setups from packing it again, which would overwrite it and could loop between the
            // word and its parts.
            if (changeInfo.OriginalSourceOfChange == Shared.Definitions.ParameterIds.NE107PrimDiagSetup01To08)
            {
                return Result<uint>.Empty;
            }

            // Each setup takes its own 4-bit field, in the same order that GetSingleDiagnosisValue
            // reads back: setup 01 in bits 0-3, setup 02 in bits 4-7, and so on up to setup 07 in
            // bits 24-27. Bits 28-31 always stay zero. Each enum value has to fit in 4 bits,
            // because no mask is applied and a larger value would spill into the next field. For
            // example, setup01 = 1 and setup02 = 2 pack to 0x00000021.
            uint nE107PrimDiagSetup01To08Value = 0
                | (uint) nE107PrimDiagSetup01OutOfRange
                | (((uint) nE107PrimDiagSetup02SimulationActiveAtAI) << 0x04)
                | (((uint) nE107PrimDiagSetup03SimulationActiveAtAO) << 0x08)
                | (((uint) nE107PrimDiagSetup04SimulationActiveAtRelay) << 0x0C)
                | (((uint) nE107PrimDiagSetup05InternalError) << 0x10)
                | (((uint) nE107PrimDiagSetup06BusCommDisturbed) << 0x14)
                | (((uint) nE107PrimDiagSetup07DipSwitchChanged) << 0x18);

            return nE107PrimDiagSetup01To08Value;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component AIState/Value has changed.
        /// </summary>
        /// <param name="aIValue">The value for AI Value.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<uint> Update_AIState_Value(int aIValue, IChangeInfo changeInfo)
        {
            // The three flags below are tested independently and ORed, so more than one can be set
            // at a time. A value above 29030 is also above 28339, so it always sets both 0x02 and
            // 0x04. For example, 30000 gives 0x06, 28500 gives 0x02, -30000 gives 0x01, and 0
            // gives 0.
            var aIState = 0u;
            // The comparison is strict, so exactly -29030 does not set 0x01.
            if (aIValue < -29030)
            {
                aIState |= 0x01;
            }

            // This limit is lower than the one for 0x04, so 0x02 is always set first as the value
            // rises.
            if (aIValue > 28339)
            {
                aIState |= 0x02;
            }

            // Strict as well: exactly 29030 sets only 0x02.
            if (aIValue > 29030)
            {
                aIState |= 0x04;
            }

            return aIState;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component AISimulationValue/MinimumValue has changed.
        /// </summary>
        /// <param name="aIMeasuringMethod">The value for AI Measuring Method.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<int> Update_AISimulationValue_MinimumValue(AIMeasuringMethods aIMeasuringMethod)
        {
            // The minimum is 0 for every measuring method; the parameter does not affect the
            // result.
            return 0;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component RelayStatus/Value has changed.
        /// </summary>
        /// <param name="alarmAndRelayStatus">The value for DeviceStatus / AlarmAndRelayStatus.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<bool> Update_RelayStatus_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo)
        {
            // The relay flag is bit 3 (0x08) of the alarm-and-relay status byte. Bits 4 to 7 hold
            // the four alarm states, each read on its own, so any mix of them can be true at once.
            // Bits 0 to 2 are not read in this file.
            bool relayStatus = (alarmAndRelayStatus & 0x08) != 0;
            return relayStatus;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component AOValue/Unit has changed.
        /// </summary>
        /// <param name="aORange">The value for AO Range.</param>
        /// <returns>The adjusted value.</returns>
        public Result<ResourceToken> Update_AOValue_Unit(AORanges aORange)
        {
            return GetUnitForAoRange(aORange);
        }

        /// <summary>
        /// Updates the values in the data model, where the source component AOSimulationValue/Unit has changed.
        /// </summary>
        /// <param name="aORange">The value for AO Range.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<ResourceToken> Update_AOSimulationValue_Unit(AORanges aORange)
        {
            return GetUnitForAoRange(aORange);
        }

        /// <summary>
        /// Updates the values in the data model, where the source component AOSimulationValue/MinimumValue has changed.
        /// </summary>
        /// <param name="aORange">The value for AO Range.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<int> Update_AOSimulationValue_MinimumValue(AORanges aORange)
        {
            // The minimum is int.MinValue for every range, so the range parameter does not affect
            // the result here. This is not the same as Update_AOSubstituteValue_MinimumValue,
            // which depends on the range.
            return int.MinValue;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component HighHighAlarmState/Value has changed.
        /// </summary>
        /// <param name="alarmAndRelayStatus">The value for DeviceStatus / AlarmAndRelayStatus.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<bool> Update_HighHighAlarmState_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo)
        {
            // High-high alarm is bit 4 (0x10). For example, a status byte of 0x18 gives true here
            // and true for the relay.
            bool highHighAlarmState = (alarmAndRelayStatus & 0x10) != 0;
            return highHighAlarmState;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component AOSubstituteValue/Unit has changed.
        /// </summary>
        /// <param name="aORange">The value for AO Range.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<ResourceToken> Update_AOSubstituteValue_Unit(AORanges aORange)
        {
            return GetUnitForAoRange(aORange);
        }

        /// <summary>
        /// Updates the values in the data model, where the source component AOSubstituteValue/Visible has changed.
        /// </summary>
        /// <param name="aOFaultBehavior">The value for AO Fault Behavior.</param>
        /// <returns>The adjusted value.</returns>
        public Result<bool> Update_AOSubstituteValue_Visible(AOFaultBehaviors aOFaultBehavior)
        {
            // The substitute value is shown only for the UseSubstituteValue fault behaviour; every
            // other behaviour hides it.
            return aOFaultBehavior == AOFaultBehaviors.OutputSubstituteValue;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component AOSubstituteValue/MinimumValue has changed.
        /// </summary>
        /// <param name="aORange">The value for AO Range.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<int> Update_AOSubstituteValue_MinimumValue(AORanges aORange)
        {
            // Every AORanges member that this file handles is listed here. Any other value throws
            // instead of returning a minimum, so a new range member needs its own arm here.
            // GetUnitForAoRange has no such guard and falls back to its default for unlisted
            // members.
            return aORange switch
            {
                AORanges.Voltage_0_10V or AORanges.Voltage_0_5V or AORanges.Current_4_20mA or AORanges.Current_0_20mA => 0,
                AORanges.Voltage_2_10V => -6912,
                AORanges.Voltage_m10_10V or AORanges.Voltage_m5_5V or AORanges.Current_m20_20mA => -31795,
                AORanges.Voltage_1_5V => -5184,
                _ => throw new ArgumentOutOfRangeException(nameof(aORange)),
            };
        }

        /// <summary>
        /// Updates the values in the data model, where the source component HighHighLimitAlarmLevel/MinimumValue has changed.
        /// </summary>
        /// <param name="aIMeasuringMethod">The value for AI Measuring Method.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<int> Update_HighHighLimitAlarmLevel_MinimumValue(AIMeasuringMethods aIMeasuringMethod)
        {
            return GetMinimumAlarmLevel(aIMeasuringMethod);
        }

        /// <summary>
        /// Updates the values in the data model, where the source component HighAlarmState/Value has changed.
        /// </summary>
        /// <param name="alarmAndRelayStatus">The value for DeviceStatus / AlarmAndRelayStatus.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<bool> Update_HighAlarmState_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo)
        {
            // High alarm is bit 5 (0x20), read independently of the high-high bit.
            bool highAlarmState = (alarmAndRelayStatus & 0x20) != 0;
            return highAlarmState;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component HighLimitAlarmLevel/MinimumValue has changed.
        /// </summary>
        /// <param name="aIMeasuringMethod">The value for AI Measuring Method.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<int> Update_HighLimitAlarmLevel_MinimumValue(AIMeasuringMethods aIMeasuringMethod)
        {
            return GetMinimumAlarmLevel(aIMeasuringMethod);
        }

        /// <summary>
        /// Updates the values in the data model, where the source component LowAlarmState/Value has changed.
        /// </summary>
        /// <param name="alarmAndRelayStatus">The value for DeviceStatus / AlarmAndRelayStatus.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<bool> Update_LowAlarmState_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo)
        {
            // Low alarm is bit 6 (0x40).
            bool lowAlarmState = (alarmAndRelayStatus & 0x40) != 0;
            return lowAlarmState;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component LowLimitAlarmLevel/MinimumValue has changed.
        /// </summary>
        /// <param name="aIMeasuringMethod">The value for AI Measuring Method.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<int> Update_LowLimitAlarmLevel_MinimumValue(AIMeasuringMethods aIMeasuringMethod)
        {
            return GetMinimumAlarmLevel(aIMeasuringMethod);
        }

        /// <summary>
        /// Updates the values in the data model, where the source component LowLowAlarmState/Value has changed.
        /// </summary>
        /// <param name="alarmAndRelayStatus">The value for DeviceStatus / AlarmAndRelayStatus.</param>
        /// <param name="changeInfo">Describes the change which requested this value update.</param>
        /// <returns>The adjusted value.</returns>
        public Result<bool> Update_LowLowAlarmState_Value_Online(byte alarmAndRelayStatus, IChangeInfo changeInfo)
        {
            // Low-low alarm is bit 7 (0x80), the top bit of the byte. For example, 0xF8 sets all
            // four alarms and the relay.
            bool lowLowAlarmState = (alarmAndRelayStatus & 0x80) != 0;
            return lowLowAlarmState;
        }

        /// <summary>
        /// Updates the values in the data model, where the source component LowLowLimitAlarmLevel/MinimumValue has changed.
        /// </summary>
        /// <param name="aIMeasuringMethod">The value for AI Measuring Method.</param>
        /// <returns>The adjusted value.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<int> Update_LowLowLimitAlarmLevel_MinimumValue(AIMeasuringMethods aIMeasuringMethod)
        {
            return GetMinimumAlarmLevel(aIMeasuringMethod);
        }

        /// <summary>
        /// Gets the volt/mA unit according to the AO range.
        /// </summary>
        /// <param name="aORange">The AO range.</param>
        /// <returns>The unit.</returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public static ResourceToken GetUnitForAoRange(AORanges aORange)
        {
            // Only the three listed ranges map to the milliampere unit. Every other value,
            // including any AORanges member added later, falls to the volt unit without an error.
            // Three Update_*_Unit methods share this mapping, so a change here alters all three.
            switch (aORange)
            {
                case AORanges.Current_0_20mA:
                case AORanges.Current_4_20mA:
                case AORanges.Current_m20_20mA:
                    return new ResourceToken(Dtm.Common.Resources.Units.MilliAmpere);

                default:
                    return new ResourceToken(Dtm.Common.Resources.Units.Volt);
            }
        }

        /// <summary>
        /// Gets the minimum alarm level for a given measuring method.
        /// </summary>
        /// <param name="measuringMethod">The AI measuring method.</param>
        /// <returns>The minimum alarm level.</returns>
        private static int GetMinimumAlarmLevel(AIMeasuringMethods measuringMethod)
        {
            // short.MinValue is -32768, so in Scaled mode the lower limit spans the whole signed
            // 16-bit range. Every other method gives 0. The four limit-alarm minimums share this
            // rule through their Update methods.
            return measuringMethod == AIMeasuringMethods.Scaled ? short.MinValue : 0;
        }

        /// <summary>
        /// Shared by the Update_NE107PrimDiagStatus0x methods, whose index is their number minus
        /// one. The cast does not check that the 4-bit field matches a defined NE107PrimDiagStatus
        /// member.
        /// </summary>
        private static NE107PrimDiagStatus DeterminePrimDiagStatus(uint combinedValue, int diagnosisIndex)
        {
            return (NE107PrimDiagStatus)GetSingleDiagnosisValue(combinedValue, diagnosisIndex);
        }

        /// <summary>
        /// Same rule for the setup word: the index is the setup number minus one, and the cast does
        /// not check for a defined member.
        /// </summary>
        private static NE107PrimDiagSetup DeterminePrimDiagSetup(uint combinedValue, int diagnosisIndex)
        {
            return (NE107PrimDiagSetup)GetSingleDiagnosisValue(combinedValue, diagnosisIndex);
        }

        /// <summary>
        /// Inverse of the packing in Update_NE107PrimDiagSetup01To08_Value: it returns the 4-bit
        /// field at the given index, so the result is always between 0 and 15. For example,
        /// combinedValue 0x00000021 with index 1 shifts right by 4 to 0x2, and masking leaves 2.
        /// </summary>
        private static uint GetSingleDiagnosisValue(uint combinedValue, int diagnosisIndex)
        {
            // Eight 4-bit fields fill the 32-bit word, so an index outside 0 to 7 would shift by
            // 32 or more. C# masks a uint shift count to its low 5 bits, so such a shift would
            // silently read the wrong field instead of failing; this check makes it fail instead.
            if (diagnosisIndex > 7 || diagnosisIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(diagnosisIndex), diagnosisIndex, "There are only 8 diagnoses in one combined value.");
            }

            // Index 0 gives shift 0, and index 6 gives shift 24 (bits 24-27).
            int shift = diagnosisIndex * 4;

            return (combinedValue >> shift) & 0x0F;
        }
    }
}
