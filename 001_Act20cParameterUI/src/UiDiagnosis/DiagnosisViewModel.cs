using System;
using System.Runtime.InteropServices;
using Act20cParameterUI.Controls.TableControl;
using Act20cParameterUI.DtmIntegration;

namespace Act20cParameterUI.UiDiagnosis
{
    /// <summary>
    /// Holds the four category words (failure, function check, maintenance, out of specification),
    /// each with one bit per diagnostic condition. It converts between a condition's bits and a
    /// single DeviceStatus. Subclasses load the raw words through SetNewRawValues and then read or
    /// edit them per condition.
    /// </summary>
    [ComVisible(false)]
    abstract class DiagnosisViewModel
    {
        protected readonly TextResources TextResources;
        #region Bit-Infos 
        /* Gerätesignale
         * 
         *      NE107       Allgemeine Signale
         *      NE107-39    Gerätezustand bezogen auf Standards (GoodDiagnosis etc.)
         *      ###################################   
         *      
         *      Fehler:     Fehler die Arbeit des Gerätes stören wie z.b. Kabelbruch
         *                      
         *      Instandhaltung (Maintenance) Wartungsarbeiten sind nötig wie z.B Reinigung
         *                      andere Anlagekomponenten in Stand halten und mitte der Kommunikation sind nötig 
         *                      "teilweise Umparametrierung" 
         *      
         *      Außerhalb der Spezifikation   :  Das Gerät senden noch valide Werte erreiche aber noch gerade so die Toleranzgrenze
         *      Funtionskontrolle             :"außenwirkungsfreie" Funktionskontrolle/Simulationen/Selbsttests "bestanden"
         *                                      Geräte liefern invalide werte
         *                      
         *      BiPos   Quelle  Beschreibung                                                      FB  CF  MR  OutSpec    
         *      0   1-390_1     Power supply voltage is too low                                   x   x   x   x
         *      1   1-390_2     Power supply voltage is too high                                  x   x   x   x
         *      2   1-390_3     Operating temperature of the device is too high                   x   x   x   x
         *      3   1-390_4     Internal communication is interrupted                             x   x   x   x
         *      4   1-390_5     Errors have been detected during system check (power up)          x   x   x   x
         *                      (Feature is not supported, but one Bit is needed for device State mapping)
         *      5   1-390_6     No Link on remote bus                                             x   x   x   x
         *      
         *      6   1-390_7     Not used
         *      
         *      7   1-390_8     Input signal wire break at AI                                     x   x   x   x
         *      8   1-390_9     Input signal wire short circuit at AI channel                     x   x   x   x
         *      9   1-390_10    Internal sensor supply overload at AI                             x   x   x   x                                 
         *      10  1-390_11    Out of Parameter Range (No wire signals is detected)              x   x   x   x 
         * 
         *      11  1-390_12    Wire break at all or indiviual AO                                x       x   
         *      12  1-390_13    Short Circuit at all or individual AO outputs                        x       x
         *      13  1-390_14    Overload at all or individual AO outputs connected                       x   x
         *      14  1-390_15    Signal deviation (AO output current and resulting signal at BIAS) x       x       x                   
         */
        internal ushort OutOfSpecification { get { return OutOfSpecificationBackingField; } }
        internal ushort MaintenanceRequired { get { return MaintenanceRequiredBackingField; } }

        internal ushort CheckFunction { get { return CheckFunctionBackingField; } }

        /// <summary>
        /// A bit set in one of these words means that condition is reported in that category.
        /// </summary>
        internal ushort Failure { get { return FailureBackingField; } }
        private ushort FailureBackingField;
        private ushort CheckFunctionBackingField;
        private ushort MaintenanceRequiredBackingField;
        private ushort OutOfSpecificationBackingField;
        #endregion
        /// <summary>
        /// These values identify conditions; they are not bit positions. For example, AiCabelBreak
        /// is 0 here but uses bit 7. GetBitPosition does the translation, so renumbering this enum
        /// moves no bit.
        /// </summary>
        internal enum DiagnosisParameter
        {
            AiCabelBreak = 0,
            AiShortCircuit = 1,
            AiSensorSupplyOverload = 2,
            OutOfParameterizedRange = 3,
            AoCableBreak = 4,
            AoShortCircuit = 5,
            AoOverload = 6,
            NoLinkOnRemoteBus = 7,
            SupplyVoltageLow = 8,
            SupplyVoltageHigh = 9,
            OperatingTemperatureHigh = 10,
            AoSignalDeviation = 11,
            InternalCommunicationInterrupted = 12,
            ErrorsDetectedDuringSystemCheck = 13

        }
        internal DiagnosisViewModel(TextResources textResources)
        {
            TextResources = textResources;
        }

        /// <summary>
        /// Set All Stateinformationvariables to the new values
        /// </summary>
        protected void SetNewRawValues(ushort failure, ushort checkFunction, ushort maintenanceRequired, ushort outOfSpecification)
        {
            // Replaces all four words at once, so changes made earlier through SetStateInternal
            // are overwritten.
            FailureBackingField = failure;
            CheckFunctionBackingField = checkFunction;
            MaintenanceRequiredBackingField = maintenanceRequired;
            OutOfSpecificationBackingField = outOfSpecification;
        }

        /// <summary>
        /// Returns the bit index to use in each category word. All indices lie in 0..15, so each
        /// mask fits a ushort, and bit 6 is never returned. A value outside the enum throws,
        /// because the out parameters must be assigned on every path that returns.
        /// </summary>
        protected void GetBitPosition(DiagnosisParameter diagnosisParameter, out ushort fb, out ushort cf, out ushort mr, out ushort oos)
        {

            switch (diagnosisParameter)
            {
                case DiagnosisParameter.AiCabelBreak:
                    fb = cf = mr = oos = 7;
                    break;
                case DiagnosisParameter.AiShortCircuit:
                    fb = cf = mr = oos = 8;
                    break;
                case DiagnosisParameter.AiSensorSupplyOverload:
                    fb = cf = mr = oos = 9;
                    break;
                case DiagnosisParameter.OutOfParameterizedRange:
                    fb = cf = mr = oos = 10;
                    break;
                // For the four AO conditions, the function-check index is one higher than the
                // other three. Callers must take each index from its own output and not reuse fb
                // for every word.
                case DiagnosisParameter.AoCableBreak:
                    fb = mr = oos = 11;
                    cf = 12;
                    break;
                case DiagnosisParameter.AoShortCircuit:
                    fb = mr = oos = 12;
                    cf = 13;
                    break;
                case DiagnosisParameter.AoOverload:
                    fb = mr = oos = 13;
                    cf = 14;
                    break;
                case DiagnosisParameter.NoLinkOnRemoteBus:
                    fb = cf = mr = oos = 5;
                    break;
                case DiagnosisParameter.SupplyVoltageLow:
                    fb = cf = mr = oos = 0;
                    break;
                case DiagnosisParameter.SupplyVoltageHigh:
                    fb = cf = mr = oos = 1;
                    break;
                case DiagnosisParameter.OperatingTemperatureHigh:
                    fb = cf = mr = oos = 2;
                    break;
                case DiagnosisParameter.AoSignalDeviation:
                    fb = mr = oos = 14;
                    cf = 15;
                    break;
                case DiagnosisParameter.InternalCommunicationInterrupted:
                    fb = cf = mr = oos = 3;
                    break;
                case DiagnosisParameter.ErrorsDetectedDuringSystemCheck:
                    fb = cf = mr = oos = 4;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("diagnosisParameter");
            }
        }

        /// <summary>
        /// None is shown with the "off" text, not with the good text.
        /// </summary>
        protected string GetStateText(DeviceStatus state)
        {
            switch (state)
            {
                case DeviceStatus.None:
                    return TextResources.TranslateText("diagnosisOff");
                case DeviceStatus.Good:
                    return TextResources.TranslateText("diagnosisGood");
                case DeviceStatus.MaintenanceRequired:
                    return TextResources.TranslateText("diagnosisMaintenanceRequired");
                case DeviceStatus.OutOfSpecification:
                    return TextResources.TranslateText("diagnosisOutOfSpecification");
                case DeviceStatus.CheckFunction:
                    return TextResources.TranslateText("diagnosisCheckFunction");
                case DeviceStatus.Failure:
                    return TextResources.TranslateText("diagnosisFailure");
                default:
                    throw new ArgumentOutOfRangeException("state");
            }
        }

        protected string GetTooltipText(DiagnosisParameter parameter)
        {
            switch (parameter)
            {
                case DiagnosisParameter.AiCabelBreak:
                    return TextResources.TranslateText("TOOLTIP_PARAM_CABLE_BREAK_AT_AI");
                case DiagnosisParameter.AiShortCircuit:
                    return TextResources.TranslateText("TOOLTIP_PARAM_SHORT_CIRCUT_AT_AI");
                case DiagnosisParameter.AiSensorSupplyOverload:
                    return TextResources.TranslateText("TOOLTIP_PARAM_SENSOR_OVERLOAD_AT_AI");
                case DiagnosisParameter.OutOfParameterizedRange:
                    return TextResources.TranslateText("TOOLTIP_PARAM_OUT_OF_RANG");
                case DiagnosisParameter.AoCableBreak:
                    return TextResources.TranslateText("TOOLTIP_PARAM_CABLE_BREAK_AT_AO");
                case DiagnosisParameter.AoShortCircuit:
                    return TextResources.TranslateText("TOOLTIP_PARAM_SHORT_CIRCUT_AT_AO");
                case DiagnosisParameter.AoOverload:
                    return TextResources.TranslateText("TOOLTIP_PARAM_OVERLOAD_AT_AO");
                case DiagnosisParameter.NoLinkOnRemoteBus:
                    return TextResources.TranslateText("TOOLTIP_PARAM_NO_LINK_REMOTE");
                case DiagnosisParameter.SupplyVoltageLow:
                    return TextResources.TranslateText("TOOLTIP_PARAM_VOLTAGE_LOW");
                case DiagnosisParameter.SupplyVoltageHigh:
                    return TextResources.TranslateText("TOOLTIP_PARAM_VOLTAGE_HIGH");
                case DiagnosisParameter.OperatingTemperatureHigh:
                    return TextResources.TranslateText("TOOLTIP_PARAM_TEMPERATURE_HIGH");
                case DiagnosisParameter.AoSignalDeviation:
                    return TextResources.TranslateText("TOOLTIP_PARAM_SIGNAL_DEVIATION_AT_AO");
                case DiagnosisParameter.InternalCommunicationInterrupted:
                    return TextResources.TranslateText("TOOLTIP_PARAM_INTERNAL_INTERRUPTED");
                case DiagnosisParameter.ErrorsDetectedDuringSystemCheck:
                    return TextResources.TranslateText("TOOLTIP_PARAM_HARDWARE_ERRORS");
                default:
                    throw new ArgumentOutOfRangeException("parameter");
            }
        }

        protected string GetParameterText(DiagnosisParameter parameter)
        {
            switch (parameter)
            {
                case DiagnosisParameter.AiCabelBreak:
                    return TextResources.TranslateText("parameterCablebreakAtAI");
                case DiagnosisParameter.AiShortCircuit:
                    return TextResources.TranslateText("parameterShortCircuitAtAI");
                case DiagnosisParameter.AiSensorSupplyOverload:
                    return TextResources.TranslateText("parameterSensorSupplyOverloadAtAI");
                case DiagnosisParameter.OutOfParameterizedRange:
                    return TextResources.TranslateText("parameterOutOfParameterizedRange");
                case DiagnosisParameter.AoCableBreak:
                    return TextResources.TranslateText("parameterCableBreakAtAO");
                case DiagnosisParameter.AoShortCircuit:
                    return TextResources.TranslateText("parameterShortCircuitAtAO");
                case DiagnosisParameter.AoOverload:
                    return TextResources.TranslateText("parameterOverloadAtAO");
                case DiagnosisParameter.NoLinkOnRemoteBus:
                    return TextResources.TranslateText("parameterNoLinkonRemoteBus");
                case DiagnosisParameter.SupplyVoltageLow:
                    return TextResources.TranslateText("parameterSupplyVoltageLow");
                case DiagnosisParameter.SupplyVoltageHigh:
                    return TextResources.TranslateText("parameterSupplyVoltageHigh");
                case DiagnosisParameter.OperatingTemperatureHigh:
                    return TextResources.TranslateText("parameterOperatingTemperatureHigh");
                case DiagnosisParameter.AoSignalDeviation:
                    return TextResources.TranslateText("parameterSignalDeviationAtAO");
                case DiagnosisParameter.InternalCommunicationInterrupted:
                    return TextResources.TranslateText("parameterInternalCommunicationInterrupted");
                case DiagnosisParameter.ErrorsDetectedDuringSystemCheck:
                    return TextResources.TranslateText("parameterHardwareErrorsDetectedDuringSystemCheck");
                default:
                    throw new ArgumentOutOfRangeException("parameter");
            }
        }

        /// <summary>
        /// Checks the categories in a fixed priority: Failure, then CheckFunction, then
        /// MaintenanceRequired, then OutOfSpecification. The first set bit wins, so raw words with
        /// several bits set for one condition report only the highest. With no bit set the result
        /// is Good, and None is never returned.
        /// </summary>
        protected virtual DeviceStatus GetNamurStateInternal(DiagnosisParameter diagnosisParameter)
        {
            ushort fbPosition, cfPosition, mrPosition, oosPosition;
            GetBitPosition(diagnosisParameter, out fbPosition, out cfPosition, out mrPosition, out oosPosition);

            if (IsBitSet(fbPosition, FailureBackingField)) return DeviceStatus.Failure;
            if (IsBitSet(cfPosition, CheckFunctionBackingField)) return DeviceStatus.CheckFunction;
            if (IsBitSet(mrPosition, MaintenanceRequiredBackingField)) return DeviceStatus.MaintenanceRequired;
            if (IsBitSet(oosPosition, OutOfSpecificationBackingField)) return DeviceStatus.OutOfSpecification;

            return DeviceStatus.Good;
        }

        /// <summary>
        /// Sets the condition's bit in the chosen category and clears it in the other three, so
        /// GetNamurStateInternal reads back exactly newState. Bits of other conditions are left
        /// untouched. None clears all four bits, which then reads back as Good.
        /// </summary>
        protected virtual void SetStateInternal(DiagnosisParameter parameter, DeviceStatus newState)
        {
            ushort fbPosition, cfPosition, mrPosition, oosPosition;
            GetBitPosition(parameter, out fbPosition, out cfPosition, out mrPosition, out oosPosition);

            switch (newState)
            {
                case DeviceStatus.None:
                    SetBit(fbPosition, ref FailureBackingField, false);
                    SetBit(cfPosition, ref CheckFunctionBackingField, false);
                    SetBit(mrPosition, ref MaintenanceRequiredBackingField, false);
                    SetBit(oosPosition, ref OutOfSpecificationBackingField, false);
                    break;
                case DeviceStatus.Good:
                    // Good has no bit of its own; pass None to clear a condition.
                    throw new NotSupportedException("The DeviceStatus Good souldn't be set");
                case DeviceStatus.MaintenanceRequired:
                    SetBit(fbPosition, ref FailureBackingField, false);
                    SetBit(cfPosition, ref CheckFunctionBackingField, false);
                    SetBit(mrPosition, ref MaintenanceRequiredBackingField, true);
                    SetBit(oosPosition, ref OutOfSpecificationBackingField, false);
                    break;
                case DeviceStatus.OutOfSpecification:
                    SetBit(fbPosition, ref FailureBackingField, false);
                    SetBit(cfPosition, ref CheckFunctionBackingField, false);
                    SetBit(mrPosition, ref MaintenanceRequiredBackingField, false);
                    SetBit(oosPosition, ref OutOfSpecificationBackingField, true);
                    break;
                case DeviceStatus.CheckFunction:
                    SetBit(fbPosition, ref FailureBackingField, false);
                    SetBit(cfPosition, ref CheckFunctionBackingField, true);
                    SetBit(mrPosition, ref MaintenanceRequiredBackingField, false);
                    SetBit(oosPosition, ref OutOfSpecificationBackingField, false);
                    break;
                case DeviceStatus.Failure:
                    SetBit(fbPosition, ref FailureBackingField, true);
                    SetBit(cfPosition, ref CheckFunctionBackingField, false);
                    SetBit(mrPosition, ref MaintenanceRequiredBackingField, false);
                    SetBit(oosPosition, ref OutOfSpecificationBackingField, false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("newState");
            }
        }

        protected bool IsBitSet(ushort position, ushort source)
        {
            // Positions 0..15 give exact powers of two; for example, position 7 gives 128. Larger
            // positions do not fit a ushort.
            var bitValue = (ushort)Math.Pow(2, position);
            return (source & bitValue) != 0;
        }

        /// <summary>
        /// Takes the backing field by ref, so it changes the field in place.
        /// </summary>
        protected void SetBit(ushort position, ref ushort destination, bool value)
        {
            var bitValue = (ushort)Math.Pow(2, position);
            if (value)
            {
                destination = (ushort)(destination | bitValue);
            }
            else
            {
                // The complement keeps every other bit. Position 3 gives 8, ~8 as a ushort is
                // 0xFFF7, and the AND clears only bit 3. The cast is needed because ~ on a ushort
                // yields an int.
                bitValue = (ushort)~bitValue;
                destination = (ushort)(destination & bitValue);
            }
        }
    }
}
