using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Gui.Globalization;
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations
{
    /// <summary>
    ///     Class containing all defined enumeration entries.
    ///     <para>This code was generated to avoid inconsistencies between defines and parameters</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("T4", "x")]
    public static class EnumerationEntries
    {
        private static ResourceToken C(string constantText) => new GuiResourceToken(constantText);
        /// <summary>
        /// The range of the analog input channel.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> AIRanges = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.AIRanges_Current_5A_Label)),
            new EnumerationEntry(2, C(Resources.Enums.AIRanges_Current_10A_Label)),
        };

        /// <summary>
        /// The measuring method of the analog input channel.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> AIMeasuringMethods = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.AIMeasuringMethods_TrueRMS_Label)),
            new EnumerationEntry(1, C(Resources.Enums.AIMeasuringMethods_ArithmeticAverage_Label)),
        };

        /// <summary>
        /// The transfer function of the device.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> TransferFunctionTypes = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.TransferFunctionTypes_DirectActing_Label)),
            new EnumerationEntry(1, C(Resources.Enums.TransferFunctionTypes_ReverseActing_Label)),
        };

        /// <summary>
        /// The range of the analog output channel.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> AORanges = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.AORanges_Voltage_0_10V_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Voltage}},
            new EnumerationEntry(1, C(Resources.Enums.AORanges_Voltage_2_10V_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Voltage}},
            new EnumerationEntry(2, C(Resources.Enums.AORanges_Voltage_0_5V_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Voltage}},
            new EnumerationEntry(3, C(Resources.Enums.AORanges_Voltage_1_5V_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Voltage}},
            new EnumerationEntry(4, C(Resources.Enums.AORanges_Voltage_m5_5V_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Voltage}},
            new EnumerationEntry(5, C(Resources.Enums.AORanges_Voltage_m10_10V_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Voltage}},
            new EnumerationEntry(6, C(Resources.Enums.AORanges_Current_0_20mA_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Current}},
            new EnumerationEntry(7, C(Resources.Enums.AORanges_Current_4_20mA_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Current}},
            new EnumerationEntry(8, C(Resources.Enums.AORanges_Current_m20_20mA_Label)){Tag = new EnumerationTag(){ GroupLabel = Resources.Enums.AORanges_GroupLabel_Current}},
        };

        /// <summary>
        /// The fault behavior of the analog output channel.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> AOFaultBehaviors = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.AOFaultBehaviors_OutputUpscale_Label)),
            new EnumerationEntry(1, C(Resources.Enums.AOFaultBehaviors_OutputDownscale_Label)),
            new EnumerationEntry(2, C(Resources.Enums.AOFaultBehaviors_OutputSubstituteValue_Label)),
            new EnumerationEntry(3, C(Resources.Enums.AOFaultBehaviors_None_Label)),
        };

        /// <summary>
        /// The operation mode of the relay contacts.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> RelayModes = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.RelayModes_EnergizedOnAlarm_Label)),
            new EnumerationEntry(1, C(Resources.Enums.RelayModes_DeenergizedOnAlarm_Label)),
        };

        /// <summary>
        /// The Status of the primary diagnosisstatus.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> NE107PrimDiagSetup = new EnumerationEntry[]
        {
            new EnumerationEntry(1, C(Resources.Enums.NE107PrimDiagSetup_MaintenanceRequired_Label)),
            new EnumerationEntry(2, C(Resources.Enums.NE107PrimDiagSetup_OutOfSpecification_Label)),
            new EnumerationEntry(3, C(Resources.Enums.NE107PrimDiagSetup_FunctionCheck_Label)),
            new EnumerationEntry(4, C(Resources.Enums.NE107PrimDiagSetup_Failure_Label)),
            new EnumerationEntry(5, C(Resources.Enums.NE107PrimDiagSetup_DiagnosisDisabled_Label)),
        };

        /// <summary>
        /// The status of the diagnoses according to NE107
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> NE107Status = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.NE107Status_DiagnosisEnabled_Label)),
            new EnumerationEntry(1, C(Resources.Enums.NE107Status_MaintenanceRequired_Label)),
            new EnumerationEntry(2, C(Resources.Enums.NE107Status_OutOfSpecification_Label)),
            new EnumerationEntry(3, C(Resources.Enums.NE107Status_FunctionCheck_Label)),
            new EnumerationEntry(4, C(Resources.Enums.NE107Status_Failure_Label)),
            new EnumerationEntry(5, C(Resources.Enums.NE107Status_DiagnosisDisabled_Label)),
        };

        /// <summary>
        /// Enumeration with valid diagnosis for NE107
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> NE107PrimDiagStatus = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.NE107PrimDiagStatus_DiagnosisNotAvailable_Label)),
            new EnumerationEntry(1, C(Resources.Enums.NE107PrimDiagStatus_MaintenanceRequired_NoSignal_Label)),
            new EnumerationEntry(2, C(Resources.Enums.NE107PrimDiagStatus_OutOfSpecification_NoSignal_Label)),
            new EnumerationEntry(3, C(Resources.Enums.NE107PrimDiagStatus_FunctionCheck_NoSignal_Label)),
            new EnumerationEntry(4, C(Resources.Enums.NE107PrimDiagStatus_Failure_NoSignal_Label)),
            new EnumerationEntry(5, C(Resources.Enums.NE107PrimDiagStatus_DiagnosisDisabled_NoSignal_Label)),
            new EnumerationEntry(9, C(Resources.Enums.NE107PrimDiagStatus_MaintenanceRequired_Signal_Label)),
            new EnumerationEntry(10, C(Resources.Enums.NE107PrimDiagStatus_OutOfSpecification_Signal_Label)),
            new EnumerationEntry(11, C(Resources.Enums.NE107PrimDiagStatus_FunctionCheck_Signal_Label)),
            new EnumerationEntry(12, C(Resources.Enums.NE107PrimDiagStatus_Failure_Signal_Label)),
            new EnumerationEntry(13, C(Resources.Enums.NE107PrimDiagStatus_DiagnosisDisabled_Signal_Label)),
        };

        /// <summary>
        /// The operation state of the connected device.
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> OperationStates = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.OperationStates_Off_Label)),
            new EnumerationEntry(1, C(Resources.Enums.OperationStates_On_Label)),
        };

        /// <summary>
        /// The status of the LED indicator
        /// </summary>
        public static readonly IEnumerable<EnumerationEntry> LEDStatus = new EnumerationEntry[]
        {
            new EnumerationEntry(0, C(Resources.Enums.LEDStatus_Off_Label)),
            new EnumerationEntry(1, C(Resources.Enums.LEDStatus_PermanentRed_Label)),
            new EnumerationEntry(2, C(Resources.Enums.LEDStatus_RedBlinking_Label)),
            new EnumerationEntry(3, C(Resources.Enums.LEDStatus_RedFlashing_Label)),
            new EnumerationEntry(4, C(Resources.Enums.LEDStatus_RedFlashingIllegalDipSwitch_Label)),
            new EnumerationEntry(16, C(Resources.Enums.LEDStatus_PermanentGreen_Label)),
        };
    }
}
