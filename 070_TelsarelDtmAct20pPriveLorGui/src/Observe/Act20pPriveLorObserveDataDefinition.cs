/*
 * Builds the observe-screen definitions for this device. One updater turns 25 device parameters
 * into configuration table rows, and three process panels (analog input, process alarms, analog
 * output) each get four updaters. Each updater lists SourceParameterIds and an Update delegate
 * that receives a dictionary of ParameterUiInfo keyed by those ids, plus an object that the gauge
 * updaters cast to their view model. The private Update* functions read raw values through
 * ConvertToType and return display text, a refreshed gauge view model, a new TrendDataVm or a list
 * of table rows. Since dictionary indexers throw on an absent key, every key a function reads must
 * also appear in its updater's id list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.DtmUiMessages;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;
using Telsarel.Dtm.Common.Gui.Controls.Chart;
using Telsarel.Dtm.Common.Gui.Controls.Gauge;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;
using Telsarel.Dtm.Common.Resources;
using Enumerations = Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Observe
{
    /// <summary>
    /// Stateless holder of the observe definitions; every member is static and the only shared
    /// state is the constants below.
    /// </summary>
    public static class Act20pPriveLorObserveDataDefinition
    {
        /// <summary>
        /// Passed unchanged to every gauge and trend Update call in this class, so changing it
        /// affects all panels at once.
        /// </summary>
        private const float ExtensionWidthFactor = 0.15f;
        /// <summary>
        /// Sets bits 1 and 4 (2 + 16).
        /// </summary>
        private const short HighAlarmMask =  (short)(0x0001 << 1 | 0x0001 << 4);               // 18

        /// <summary>
        /// Sets bits 1 and 3 (2 + 8).
        /// </summary>
        private const short LowAlarmMask =  (short)(0x0001 << 1 | 0x0001 << 3 );                // 10

        /// <summary>
        /// Only bit 1 is tested: the alarm ON/OFF text and both alarm-gauge flags depend on it, and
        /// the alarm trend tests the same bit through an inline expression.
        /// </summary>
        private const short AlarmMask = (short)(0x0001 << 1);                                    // 2

        /// <summary>
        /// Returns a ConfigurationData whose single updater passes the listed parameters to
        /// UpdateConfigurationDetailsValue, which builds the label/value/unit rows of the
        /// configuration details table.
        /// </summary>
        public static ConfigurationData ResetTrendDataParameterDefinition()
        {
            // Any parameter read by UpdateConfigurationDetailsValue must stay in this list, or its
            // dictionary lookup throws KeyNotFoundException.
            return new ConfigurationData( 
                new Updater
                {
                    SourceParameterIds = new List<string>
                    {
                        "SensorType",
                        "ThreeWireSensing",
                        "InputCalibrationSource",
                        "InputHigh",
                        "InputLow",
                        "DampingFactor",
                        "DecimationADC",
                        "OutputCalibrationSource",
                        "OutputHigh",
                        "OutputHighClamp",
                        "OutputLow",
                        "OutputLowClamp",
                        "OutputAction",
                        "TransferFunction",
                        "UserDefinedTransferFunctionInputArray",
                        "UserDefinedTransferFunctionOutputArray",
                        "AlarmType",
                        "AlarmHigh",
                        "AlarmLow",
                        "AlarmHysteresis",
                        "AlarmTrip",
                        "AlarmOutputType",
                        "AlarmTripDelay",
                        "AlarmResetDelay",
                        "AlarmBurnoutAction",
                    },
                    
                    Update = (v, o) => UpdateConfigurationDetailsValue(v, o)
                }

                );
            
        }

        /// <summary>
        /// Creates the three process panels in display order: analog input, process alarms, analog
        /// output.
        /// </summary>
        public static IProcessDataUi[] ProcessDataDefinition()
        {
            // Each panel gets its four updaters in the same order: main text, detail text, gauge
            // view model and trend data. The alarm panel's gauge updater also subscribes to the
            // input parameters because the alarm gauge draws the input value against the trip
            // points.
            return new IProcessDataUi[]
            {
                new ProcessValueDataUi(ObserveUiText.AnalogInput, 
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "InputValue"
                        },
                        Update =
                            (v, o) =>
                                UpdateAnalogInputMainValue(v, o)
                    },
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "InputValue",
                            "InputHigh",
                            "InputLow"
                        },
                        Update =
                            (v, o) =>
                                UpdateAnalogInputDetailValue(v, o)
                    },
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "SensorType",
                            "InputValue",
                            "InputHigh",
                            "InputLow"
                        },
                        Update =
                         (v, o) =>
                         UpdateAnalogInputGaugeVm(v, o),
                    }, 
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "SensorType",
                            "InputValue",
                            "InputHigh",
                            "InputLow"
                        },
                        Update =
                         (v, o) =>
                         UpdateAnalogInputTrendData(v, o)
                    }
                    ),
                new ProcessAlarmDataUi(ObserveUiText.ProcessAlarms,
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "AlarmStatus"
                        },
                        Update =
                            (v, o) =>
                                UpdateAlarmMainValue(v, o)
                    },
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "AlarmType",
                            "AlarmHigh",
                            "AlarmLow",
                            "AlarmTrip",
                            "AlarmHysteresis",
                        },
                        Update =
                            (v, o) =>
                                UpdateAlarmDetailValue(v, o)
                    },
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "SensorType",
                            "InputValue",
                            "InputHigh",
                            "InputLow",
                            "AlarmType",
                            "AlarmHigh",
                            "AlarmLow",
                            "AlarmTrip",
                            "AlarmHysteresis",
                            "AlarmStatus"
                        },
                        Update =
                            (v, o) =>
                                UpdateAlarmGaugeVm(v, o)
                    },
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "AlarmStatus",
                            "AlarmType"
                        },
                        Update =
                        (v, o) =>
                        UpdateAlarmTrendData(v, o)
                    
                    }
                    ),
                    new ProcessValueDataUi(ObserveUiText.AnalogOutput, 
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "OutputValue"
                        },
                        Update =
                            (v, o) =>
                                UpdateAnalogOutputMainValue(v, o)
                    },
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "OutputValue",
                            "OutputHigh",
                            "OutputLow"
                        },
                        Update =
                            (v, o) =>
                                UpdateAnalogOutputDetailValue(v, o)
                    },
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "OutputValue",
                            "OutputHigh",
                            "OutputLow"
                        },
                        Update =
                         (v, o) =>
                         UpdateAnalogOutputGaugeVm(v, o),
                    }, 
                    new Updater
                    {
                        SourceParameterIds = new List<string>
                        {
                            "OutputValue",
                            "OutputHigh",
                            "OutputLow"
                        },
                        Update =
                         (v, o) =>
                         UpdateAnalogOutputTrendData(v, o)
                    }
                    ),
                
            };
            
        }

        #region Analog input functions

        /// <summary>
        /// Main input text is the value formatted in the current UI culture with its unit appended
        /// without a space, e.g. 12.5 and "mA" give "12.5mA" in a culture that uses a period.
        /// </summary>
        private static string UpdateAnalogInputMainValue(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            return 
                ConvertToType<float>(sourceInfos["InputValue"]).ToString(CultureInfo.CurrentUICulture) +
                sourceInfos["InputValue"].Unit;
        }

        /// <summary>
        /// Expresses the input value as a percentage of the InputLow..InputHigh span, rounded to
        /// two decimals.
        /// </summary>
        private static string UpdateAnalogInputDetailValue(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            float currentValue = ConvertToType<float>(sourceInfos["InputValue"]);
            float inputHigh = ConvertToType<float>(sourceInfos["InputHigh"]);
            float inputLow =  ConvertToType<float>(sourceInfos["InputLow"]);

            // Example: low 4, high 20, value 12 gives (12 - 4) / 16 * 100 = 50. If high equals
            // low, float division yields infinity, which is caught below, or NaN when the value
            // also equals low; NaN fails both checks and is printed.
            var percent = Math.Round((currentValue - inputLow)/(inputHigh - inputLow)*100, 2);

            // Values below the span are shown as a fixed "< 0" text instead of a negative number.
            if (percent < 0)
            {
                return ObserveUiText.InPercent + ":< 0";
            }

            // Values above the span are shown as "> 100" instead of the actual percentage.
            if (percent > 100)
            {
                return ObserveUiText.InPercent + ":> 100";
            }

            // No space follows the colon here, unlike the output percentage text.
            return 
                ObserveUiText.InPercent + ":" +
                percent.ToString(CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Refreshes the gauge view model passed in as o and returns that same instance.
        /// </summary>
        private static ValueGaugeViewModel UpdateAnalogInputGaugeVm(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            // The caller must pass a ValueGaugeViewModel; any other object throws
            // InvalidCastException.
            var vm = (ValueGaugeViewModel)o;
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            float currentValue = ConvertToType<float>(sourceInfos["InputValue"]);
            float inputHigh = ConvertToType<float>(sourceInfos["InputHigh"]);
            float inputLow =  ConvertToType<float>(sourceInfos["InputLow"]);

            // The scale runs from InputLow to InputHigh, and the resolution comes from the
            // sensor-type mapping, so a SensorType value missing from that mapping fails here.
            vm.Update(inputLow, inputHigh, ExtensionWidthFactor, Definitions.SensorTypeMappings[sensorType].Resolution, currentValue);
            return vm;
        }

        /// <summary>
        /// Unlike the gauge updater, this creates a fresh TrendDataVm on every call and ignores o.
        /// </summary>
        private static TrendDataVm UpdateAnalogInputTrendData(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var trendData = new TrendDataVm();
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            float currentValue = ConvertToType<float>(sourceInfos["InputValue"]);
            float inputHigh = ConvertToType<float>(sourceInfos["InputHigh"]);
            float inputLow = ConvertToType<float>(sourceInfos["InputLow"]);

            // Uses the same range and resolution as the input gauge and adds the InputValue unit
            // for the trend axis.
            trendData.Update(inputLow, inputHigh, ExtensionWidthFactor, Definitions.SensorTypeMappings[sensorType].Resolution, currentValue,sourceInfos["InputValue"].Unit);
            return trendData;
        }

        #endregion

        #region Analog alarm functions

        /// <summary>
        /// Returns the ON label when bit 1 of AlarmStatus is set and the OFF label otherwise;
        /// AlarmType is not consulted.
        /// </summary>
        private static string UpdateAlarmMainValue(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            // Example: status 3 (binary 11) & 2 = 2, so ON; status 4 & 2 = 0, so OFF.
            if ((ConvertToType<UInt32>(sourceInfos["AlarmStatus"]) & AlarmMask ) > 0)
            {
                return
                    UserInterfaceLabels.ScreenText_UpperCase_OnLabel;
            }

            return
                UserInterfaceLabels.ScreenText_UpperCase_OffLabel;
        }

        /// <summary>
        /// Detail text shows only the alarm type; the trip, hysteresis and limit values read here
        /// do not enter the returned string.
        /// </summary>
        private static string UpdateAlarmDetailValue(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            // The raw integer is cast to the enum with no range check, so an unknown value still
            // reaches ConvertAlarmTypeToString.
            var type =  (Enumerations.AlarmTypes) ConvertToType<int>(sourceInfos["AlarmType"]);
            float trip = ConvertToType<float>(sourceInfos["AlarmTrip"]);
            float hysteresis = ConvertToType<float>(sourceInfos["AlarmHysteresis"]);
            float alarmHigh = ConvertToType<float>(sourceInfos["AlarmHigh"]);
            float alarmLow = ConvertToType<float>(sourceInfos["AlarmLow"]);
            
            // For a type outside High, Low, Window and Disabled the converter returns an empty
            // string, so the text ends right after the colon.
            return
                GeneratedResources.AlarmType_Label + ":" + ConvertAlarmTypeToString(type);

        }

        /// <summary>
        /// Builds the alarm gauge from the input range and value, the trip points chosen by alarm
        /// type, and two flags taken from AlarmStatus bit 1.
        /// </summary>
        private static AlarmGaugeViewModel UpdateAlarmGaugeVm(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            // The caller must pass an AlarmGaugeViewModel; the same instance is updated and
            // returned.
            var vm = (AlarmGaugeViewModel)o;
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            float currentValue = ConvertToType<float>(sourceInfos["InputValue"]);
            float inputHigh = ConvertToType<float>(sourceInfos["InputHigh"]);
            float inputLow = ConvertToType<float>(sourceInfos["InputLow"]);
            var type = ConvertToType<int>(sourceInfos["AlarmType"]);
            float trip = ConvertToType<float>(sourceInfos["AlarmTrip"]);
            float hysteresis = ConvertToType<float>(sourceInfos["AlarmHysteresis"]);
            float alarmHigh = ConvertToType<float>(sourceInfos["AlarmHigh"]);
            float alarmLow = ConvertToType<float>(sourceInfos["AlarmLow"]);
            var status = ConvertToType<uint>(sourceInfos["AlarmStatus"]);

            // Both flags stay false whenever bit 1 of the status is clear, whatever the alarm
            // type.
            bool inError = false;
            bool alarmVisibleLow = false;

            // With the bit set, the inError flag is raised for High and Window alarms.
            if ((status & AlarmMask) > 0)
            {
                if ((int) Enumerations.AlarmTypes.High == type ||
                    (int)Enumerations.AlarmTypes.Window == type)
                {
                    inError = true;
                    
                }
            }

            // With the bit set, the low-side flag is raised for Low and Window alarms, so a Window
            // alarm raises both flags.
            if ((status & AlarmMask) > 0)
            {
                if ((int)Enumerations.AlarmTypes.Low == type ||
                    (int)Enumerations.AlarmTypes.Window == type)
                {
                    alarmVisibleLow = true;

                }
            }

            // Slot 1 holds the low-side trip and slot 2 the high-side trip; a slot left null is
            // passed on as null, and for Disabled or an unknown type both slots stay null.
            double? trip1 = null;
            double? trip2 = null;
            double? hysteresis1 = null;
            double? hysteresis2 = null;

            // A Low alarm fills only slot 1 with AlarmTrip and AlarmHysteresis, and a High alarm
            // fills only slot 2.
            if ((int)Enumerations.AlarmTypes.Low == type)
            {
                trip1 = trip;
                hysteresis1 = hysteresis;
            }
            else if ((int)Enumerations.AlarmTypes.High == type)
            {
                trip2 = trip;
                hysteresis2 = hysteresis;
            }
            else if ((int)Enumerations.AlarmTypes.Window == type)
            {
                // A Window alarm uses AlarmLow and AlarmHigh as its two trips and passes no
                // hysteresis for either side.
                trip1 = alarmLow;
                trip2 = alarmHigh;
                
            }
                
            // Gauge range and resolution match the analog input gauge, so the trips are drawn on
            // the input scale.
            vm.Update(inputLow, inputHigh, ExtensionWidthFactor, Definitions.SensorTypeMappings[sensorType].Resolution, currentValue,trip1, hysteresis1, alarmVisibleLow, trip2, hysteresis2, inError);
            return vm;
        }

        /// <summary>
        /// Plots the alarm state as a 0/1 step on a fixed axis; o is ignored and a new TrendDataVm
        /// is returned each time.
        /// </summary>
        private static TrendDataVm UpdateAlarmTrendData(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var trendData = new TrendDataVm();
            
            float currentValue = 0;

            // Shift binds tighter than &, so this tests status & 2, the same bit as AlarmMask.
            if ((ConvertToType<UInt32>(sourceInfos["AlarmStatus"]) & 0x0001 << 1) > 0)
            {
                currentValue = 1;
            }
            else
            {
                currentValue = 0;
            }
            
            // The fixed range -1..2 leaves margin around the 0 and 1 levels; resolution 3 and unit
            // "A" are passed as literals, not taken from any parameter.
            trendData.Update(-1, 2, ExtensionWidthFactor, 3, currentValue, "A");
            return trendData;
        }

        #endregion

        #region Analog output functions

        /// <summary>
        /// Same formatting as the input main value: the culture-formatted number with the
        /// OutputValue unit appended directly.
        /// </summary>
        private static string UpdateAnalogOutputMainValue(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            return 
                ConvertToType<float>(sourceInfos["OutputValue"]).ToString(CultureInfo.CurrentUICulture) +
                sourceInfos["OutputValue"].Unit;
        }

        /// <summary>
        /// Percentage of the OutputLow..OutputHigh span; unlike the input version it is not
        /// rounded, so the full float digits are shown.
        /// </summary>
        private static string UpdateAnalogOutputDetailValue(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var currentValue = ConvertToType<float>(sourceInfos["OutputValue"]);
            var outputHigh = ConvertToType<float>(sourceInfos["OutputHigh"]);
            var outputLow = ConvertToType<float>(sourceInfos["OutputLow"]);
            // Example: low 4, high 20, value 8 gives 4 / 16 * 100 = 25.
            var percent = ((currentValue - outputLow)/(outputHigh - outputLow))*100;

            // Below-span and above-span values are replaced by fixed texts; here a space follows
            // the colon.
            if (percent < 0)
            {
                return ObserveUiText.OutPercent + ": < 0";
            }

            if (percent > 100)
            {
                return ObserveUiText.OutPercent + ": > 100";
            }

            return
                ObserveUiText.OutPercent + ": " +
                percent.ToString(CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Output gauge spans OutputLow..OutputHigh with a fixed resolution of 3, since no
        /// sensor-type parameter is subscribed for the output.
        /// </summary>
        private static ValueGaugeViewModel UpdateAnalogOutputGaugeVm(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var vm = (ValueGaugeViewModel)o;
            var currentValue =  ConvertToType<float>(sourceInfos["OutputValue"]);
            var outputHigh = ConvertToType<float>(sourceInfos["OutputHigh"]);
            var outputLow = ConvertToType<float>(sourceInfos["OutputLow"]);

            // Updates and returns the caller's instance; o must be a ValueGaugeViewModel or the
            // cast above throws.
            vm.Update(outputLow, outputHigh, ExtensionWidthFactor, 3, currentValue);
            return vm;
        }

        /// <summary>
        /// Fresh trend object per call, with the same range and fixed resolution as the output
        /// gauge and the OutputValue unit.
        /// </summary>
        private static TrendDataVm UpdateAnalogOutputTrendData(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var trendData = new TrendDataVm();
            var currentValue = ConvertToType<float>(sourceInfos["OutputValue"]);
            var outputHigh = ConvertToType<float>(sourceInfos["OutputHigh"]);
            var outputLow = ConvertToType<float>(sourceInfos["OutputLow"]);

            trendData.Update(outputLow, outputHigh, ExtensionWidthFactor, 3, currentValue, sourceInfos["OutputValue"].Unit);
            return trendData;
        }

        #endregion
        
        #region Configuration details function

        /// <summary>
        /// Builds the configuration table as rows of [label, value] or [label, value, unit], in the
        /// order they are added below.
        /// </summary>
        private static List<List<string>> UpdateConfigurationDetailsValue(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            // All values are deserialized first, including those whose rows are later skipped
            // because the parameter is not visible.
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            var threeWireSensing = ConvertToType<bool>(sourceInfos["ThreeWireSensing"]);
            var inputCalibrationSource = ConvertToType<int>(sourceInfos["InputCalibrationSource"]);
            float inputHigh = ConvertToType<float>(sourceInfos["InputHigh"]);
            float inputLow =  ConvertToType<float>(sourceInfos["InputLow"]);
            uint dampingFactor = ConvertToType<uint>(sourceInfos["DampingFactor"]);
            uint decimationAdc = ConvertToType<uint>(sourceInfos["DecimationADC"]);
            var outputCalibrationSource = ConvertToType<int>(sourceInfos["OutputCalibrationSource"]);
            float outputHigh = ConvertToType<float>(sourceInfos["OutputHigh"]);
            float outputLow = ConvertToType<float>(sourceInfos["OutputLow"]);
            float outputHighClamp =  ConvertToType<float>(sourceInfos["OutputHighClamp"]);
            float outputLowClamp =  ConvertToType<float>(sourceInfos["OutputLowClamp"]);
            var outputAction = ConvertToType<int>(sourceInfos["OutputAction"]);
            var transferFunction = ConvertToType<int>(sourceInfos["TransferFunction"]);
            var alarmType = ConvertToType<int>(sourceInfos["AlarmType"]);
            float alarmHigh = ConvertToType<float>(sourceInfos["AlarmHigh"]);
            float alarmLow = ConvertToType<float>(sourceInfos["AlarmLow"]);
            float alarmTrip = ConvertToType<float>(sourceInfos["AlarmTrip"]);
            float alarmHysteresis = ConvertToType<float>(sourceInfos["AlarmHysteresis"]);
            byte alarmTripDelay = ConvertToType<byte>(sourceInfos["AlarmTripDelay"]);
            byte alarmResetDelay = ConvertToType<byte>(sourceInfos["AlarmResetDelay"]);
            var alarmOutputType = ConvertToType<int>(sourceInfos["AlarmOutputType"]);
            var alarmBurnoutAction = ConvertToType<int>(sourceInfos["AlarmBurnoutAction"]);

            // The list is built from scratch on every call; conditional rows simply leave gaps, so
            // row positions vary with visibility.
            var url = new List<List<string>>();

            // Enumeration values are shown through the constant caption of the matching entry;
            // First throws InvalidOperationException if no entry has that value.
            url.Add(CreateRow(GeneratedResources.SensorType_Label, 
                Enumerations.EnumerationEntries.SignalTypes.First(x => x.Value == sensorType).Caption.ConstantValue));

            // Rows guarded by Visible.Value appear only when the parameter is visible; Visible is
            // nullable, and reading Value on a null throws.
            if (sourceInfos["ThreeWireSensing"].Visible.Value)
            {
                // bool.ToString gives "True" or "False", which are not localized.
                url.Add(CreateRow(GeneratedResources.ThreeWireSensing_Label, threeWireSensing.ToString()));
            }

            url.Add(CreateRow(GeneratedResources.InputCalibrationSource_Label, 
                Enumerations.EnumerationEntries.CalibrationSource.First(x => x.Value == inputCalibrationSource).Caption.ConstantValue));
            // Input limits take their unit from the sensor-type mapping rather than from the
            // parameter's own Unit.
            url.Add(CreateRow(GeneratedResources.InputHigh_Label, inputHigh.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
            url.Add(CreateRow(GeneratedResources.InputLow_Label, inputLow.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
            url.Add(CreateRow(GeneratedResources.DampingFactor_Label, dampingFactor.ToString()));
            url.Add(CreateRow(GeneratedResources.DecimationADC_Label, decimationAdc.ToString()));
            url.Add(CreateRow(GeneratedResources.OutputCalibrationSource_Label, 
                Enumerations.EnumerationEntries.CalibrationSource.First(x => x.Value == outputCalibrationSource).Caption.ConstantValue));
            // Output limits and clamps use each parameter's own Unit, unlike the input and alarm
            // rows.
            url.Add(CreateRow(GeneratedResources.OutputHigh_Label, outputHigh.ToString(CultureInfo.CurrentUICulture), sourceInfos["OutputHigh"].Unit));
            url.Add(CreateRow(GeneratedResources.OutputLow_Label, outputLow.ToString(CultureInfo.CurrentUICulture), sourceInfos["OutputLow"].Unit));
            url.Add(CreateRow(GeneratedResources.OutputHighClamp_Label, outputHighClamp.ToString(CultureInfo.CurrentUICulture), sourceInfos["OutputHighClamp"].Unit));
            url.Add(CreateRow(GeneratedResources.OutputLowClamp_Label, outputLowClamp.ToString(CultureInfo.CurrentUICulture), sourceInfos["OutputLowClamp"].Unit));
            url.Add(CreateRow(GeneratedResources.OutputAction_Label, 
                Enumerations.EnumerationEntries.OutputAction.First(x => x.Value == outputAction).Caption.ConstantValue));
            url.Add(CreateRow(GeneratedResources.TransferFunction_Label, 
                Enumerations.EnumerationEntries.TransferFunction.First(x => x.Value == transferFunction).Caption.ConstantValue));
            
            if (sourceInfos["AlarmBurnoutAction"].Visible.Value)
            {
                url.Add(CreateRow(GeneratedResources.AlarmBurnoutAction_Label, 
                    Enumerations.EnumerationEntries.AlarmBurnoutAction.First(x => x.Value == alarmBurnoutAction).Caption.ConstantValue));
            }
            url.Add(CreateRow(GeneratedResources.AlarmType_Label, 
                Enumerations.EnumerationEntries.AlarmTypes.First(x => x.Value == alarmType).Caption.ConstantValue));
            // Alarm limits, trip and hysteresis share the input's sensor-type unit because they
            // are compared against the input value.
            if (sourceInfos["AlarmHigh"].Visible.Value)
            {
                url.Add(CreateRow(GeneratedResources.AlarmHigh_Label, alarmHigh.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
            }

            if (sourceInfos["AlarmLow"].Visible.Value)
            {
                url.Add(CreateRow(GeneratedResources.AlarmLow_Label, alarmLow.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
            }

            if (sourceInfos["AlarmTrip"].Visible.Value)
            {
                url.Add(CreateRow(GeneratedResources.AlarmTrip_Label, alarmTrip.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
            }

            if (sourceInfos["AlarmHysteresis"].Visible.Value)
            {
                url.Add(CreateRow(GeneratedResources.AlarmHysteresis_Label, alarmHysteresis.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
            }
            // Delay rows use the parameter's own unit, and a byte is formatted in the current UI
            // culture.
            if (sourceInfos["AlarmTripDelay"].Visible.Value)
            {
                url.Add(CreateRow(GeneratedResources.AlarmTripDelay_Label, alarmTripDelay.ToString(CultureInfo.CurrentUICulture), sourceInfos["AlarmTripDelay"].Unit));
            }

            if (sourceInfos["AlarmResetDelay"].Visible.Value)
            {
                url.Add(CreateRow(GeneratedResources.AlarmResetDelay_Label, alarmResetDelay.ToString(CultureInfo.CurrentUICulture), sourceInfos["AlarmResetDelay"].Unit));
            }

            if (sourceInfos["AlarmOutputType"].Visible.Value)
            {
                url.Add(CreateRow(GeneratedResources.AlarmOutputType_Label,
                    Enumerations.EnumerationEntries.AlarmOutputTypes.First(x => x.Value == alarmOutputType).Caption.ConstantValue));
            }

            // The caller receives the row list; each inner list holds two or three strings
            // depending on whether a unit was given.
            return url;
        }

        #endregion

        #region Helper functions
        /// <summary>
        /// Helper function to create table rows.
        /// </summary>
        private static List<String> CreateRow(string label, string value, string unit = null)
        {
            // Only a null unit gives a two-element row; an empty string still produces a
            // three-element row.
            if (unit != null)
            {
                return new List<String> { label, value, unit };
            }

            return new List<String> { label, value };
        }

        /// <summary>
        /// Every parameter read in this class goes through this helper, which deserializes
        /// SerializedValue to the requested type.
        /// </summary>
        private static T ConvertToType<T>(ParameterUiInfo sInfo)
        {
            return sInfo.SerializedValue.Deserialize<T>();
        }

        /// <summary>
        /// Maps the four known alarm types to their localized labels.
        /// </summary>
        private static string ConvertAlarmTypeToString(Enumerations.AlarmTypes alarmType)
        {
            // Any other enum value leaves the result empty.
            string ret = string.Empty;
            if (alarmType == Enumerations.AlarmTypes.High)
            {
                ret = Shared.Resources.Enums.AlarmTypes_High_Label;
            }
            else if (alarmType == Enumerations.AlarmTypes.Low)
            {
                ret = Shared.Resources.Enums.AlarmTypes_Low_Label;
            }
            else if (alarmType == Enumerations.AlarmTypes.Window)
            {
                ret = Shared.Resources.Enums.AlarmTypes_Window_Label;
            }
            else if (alarmType == Enumerations.AlarmTypes.Disabled)
            {
                ret = Shared.Resources.Enums.AlarmTypes_Disabled_Label;
            }

            return ret;
        }

        #endregion
    }
}
