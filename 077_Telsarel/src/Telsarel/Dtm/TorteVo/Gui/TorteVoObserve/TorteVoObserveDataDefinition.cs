/*
 * Builds the observe-screen definitions: one configuration summary and three process-data panels
 * (the analog input and two process alarms). Each is made of Updater objects that pair a list of
 * parameter ids with a callback. A callback receives a dictionary of ParameterUiInfo keyed by
 * those ids plus an object argument. It deserializes the values it needs through ConvertToType and
 * returns a display string, a gauge view model, a trend view model or a table of rows. The sensor
 * type is the shared input: it selects the Definitions.SensorTypeMappings entry whose rounded
 * MinValue and MaxValue set the range, and whose Resolution and Unit feed gauges, trends and
 * setpoint rows. Every id a callback reads is listed in its SourceParameterIds, so a new read
 * needs its id added there too.
 */
namespace Telsarel.Dtm.TorteVo.Gui.TorteVoObserve
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.Parameter.Types.Core;

    using Telsarel.Dtm.Common.Gui.Controls.Chart;
    using Telsarel.Dtm.Common.Gui.Controls.Gauge;
    using Telsarel.Dtm.Common.Gui.UiFunctions;
    using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;
    using Telsarel.Dtm.Common.Resources;
    using Telsarel.Dtm.TorteVo.Shared;
    using Telsarel.Dtm.TorteVo.Shared.Definitions;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
    using Telsarel.Dtm.TorteVo.Shared.Resources;

    public static class TorteVoObserveDataDefinition
    {
        /// <summary>
        /// Bit mask for the top bit of the Alarm1Status byte; when that bit is set the input detail
        /// text reports burn-out instead of a percentage. For example 0x81 &amp; 0x80 is 0x80, so
        /// burn-out is shown, while 0x7F &amp; 0x80 is 0 and the percentage is shown.
        /// </summary>
        private const byte BurnOutDetectionMask = 0x80;
        /// <summary>
        /// Passed unchanged as the third argument to every gauge and trend Update call in this
        /// class, so changing it affects the input panel and both alarm panels at once.
        /// </summary>
        private const float ExtensionWidthFactor = 0.15F;

        /// <summary>
        /// Wraps a single Updater whose callback, UpdateConfigurationDetailsValue, turns the listed
        /// configuration parameters into label, value and unit rows. The id list must cover every
        /// key that callback reads; it lists all 21 that it uses.
        /// </summary>
        public static ConfigurationData ResetTrendDataParameterDefinition() =>
            new ConfigurationData(
                new Updater
                    {
                        Update = (v, o) => UpdateConfigurationDetailsValue(v, o),
                        SourceParameterIds = new List<string>
                            {
                                "SensorType",
                                "ThreeWireSensing",
                                "Alarm1Type",
                                "Alarm1OutputType",
                                "Alarm1ResetType",
                                "Alarm1High",
                                "Alarm1Low",
                                "Alarm1Trip",
                                "Alarm1Hysteresis",
                                "Alarm1ResetDelay",
                                "Alarm1TripDelay",
                                "Alarm2Type",
                                "Alarm2OutputType",
                                "Alarm2ResetType",
                                "Alarm2High",
                                "Alarm2Low",
                                "Alarm2Trip",
                                "Alarm2Hysteresis",
                                "Alarm2ResetDelay",
                                "Alarm2TripDelay",
                                "BurnoutAction"
                            }
                    });

        /// <summary>
        /// Returns three panels in a fixed order: the analog input, then alarm 1, then alarm 2.
        /// Each panel gets four updaters in the order main value, detail value, gauge view model
        /// and trend data. The alarm gauges combine their own AlarmN parameters with SensorType and
        /// InputValue.
        /// </summary>
        public static IProcessDataUi[] ProcessDataDefinition() => new IProcessDataUi[]
                    {
                        new ProcessValueDataUi(
                            ObserveUiText.Input,
                            new Updater { Update = (v, o) => UpdateAnalogInputMainValue(v, o), SourceParameterIds = new List<string> { "InputValue" } },
                            new Updater
                                {
                                    Update = (v, o) => UpdateAnalogInputDetailValue(v, o),
                                    SourceParameterIds = new List<string> { "InputValue", "SensorType", "Alarm1Status" }
                                },
                            new Updater
                                {
                                    Update = (v, o) => UpdateAnalogInputGaugeVm(v, o),
                                    SourceParameterIds = new List<string> { "SensorType", "InputValue" }
                                },
                            new Updater
                                {
                                    Update = (v, o) => UpdateAnalogInputTrendData(v, o),
                                    SourceParameterIds = new List<string> { "SensorType", "InputValue" }
                                }),
                        new ProcessAlarmDataUi(
                            ObserveUiText.ProcessAlarm1,
                            new Updater { Update = (v, o) => UpdateAlarm1MainValue(v, o), SourceParameterIds = new List<string> { "Alarm1Tripped" } },
                            new Updater { Update = (v, o) => UpdateAlarm1DetailValue(v, o), SourceParameterIds = new List<string> { "Alarm1Type" } },
                            new Updater
                                {
                                    Update = (v, o) => UpdateAlarm1GaugeVm(v, o),
                                    SourceParameterIds = new List<string>
                                        {
                                            "SensorType",
                                            "Alarm1Type",
                                            "Alarm1Tripped",
                                            "Alarm1High",
                                            "Alarm1Low",
                                            "Alarm1Trip",
                                            "Alarm1Hysteresis",
                                            "InputValue"
                                        }
                                },
                            new Updater
                                {
                                    Update = (v, o) => UpdateAlarm1TrendData(v, o),
                                    SourceParameterIds = new List<string> { "Alarm1Tripped", "Alarm1Type" }
                                }),
                        new ProcessAlarmDataUi(
                            ObserveUiText.ProcessAlarm2,
                            new Updater { Update = (v, o) => UpdateAlarm2MainValue(v, o), SourceParameterIds = new List<string> { "Alarm2Tripped" } },
                            new Updater
                                {
                                    Update = (v, o) => UpdateAlarm2DetailValue(v, o),
                                    SourceParameterIds =
                                        new List<string>
                                            {
                                                "Alarm2Type",
                                                "Alarm2Tripped",
                                                "Alarm2High",
                                                "Alarm2Low",
                                                "Alarm2Trip",
                                                "Alarm2Hysteresis",
                                                "InputValue"
                                            }
                                },
                            new Updater
                                {
                                    Update = (v, o) => UpdateAlarm2GaugeVm(v, o),
                                    SourceParameterIds = new List<string>
                                        {
                                            "SensorType",
                                            "Alarm2Type",
                                            "Alarm2Tripped",
                                            "Alarm2High",
                                            "Alarm2Low",
                                            "Alarm2Trip",
                                            "Alarm2Hysteresis",
                                            "InputValue"
                                        }
                                },
                            new Updater
                                {
                                    Update = (v, o) => UpdateAlarm2TrendData(v, o),
                                    SourceParameterIds = new List<string> { "Alarm2Tripped", "Alarm2Type" }
                                })
                    };

        /// <summary>
        /// Formats the input value with the current UI culture and appends the parameter's own unit
        /// with no separator. For example, 23.5 with unit "°C" gives "23.5°C" under an English
        /// culture and "23,5°C" under a German one.
        /// </summary>
        private static string UpdateAnalogInputMainValue(
            IDictionary<string, ParameterUiInfo> sourceInfos,
            object o) => $"{ConvertToType<float>(sourceInfos["InputValue"]).ToString(CultureInfo.CurrentUICulture)}{sourceInfos["InputValue"].Unit}";

        /// <summary>
        /// Produces the detail line under the input: either a burn-out notice, or the input's
        /// position within the sensor range as a percentage, shown as "&lt; 0" or "&gt; 100" when
        /// it falls outside the range.
        /// </summary>
        private static string UpdateAnalogInputDetailValue(
            IDictionary<string, ParameterUiInfo> sourceInfos,
            object o)
        {
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            var inputValue = ConvertToType<float>(sourceInfos["InputValue"]);
            var alarm1Status = ConvertToType<byte>(sourceInfos["Alarm1Status"]);

            // Both range ends are rounded to whole numbers before use. Example: a range of -200 to
            // 850 with input 100 gives (100 + 200) / 1050 * 100 = 28.571..., which is rounded to
            // two decimals as 28.57.
            var min = Math.Round(Definitions.SensorTypeMappings[sensorType].MinValue);
            var max = Math.Round(Definitions.SensorTypeMappings[sensorType].MaxValue);
            var inPercent = Math.Round((inputValue - min) / (max - min) * 100, 2);

            // The burn-out bit is tested after the percentage is computed but takes priority over
            // it, so a flagged status hides any percentage, including out-of-range ones.
            if ((Convert.ToByte(alarm1Status) & BurnOutDetectionMask) != 0)
            {
                return ObserveUiText.ObserveUiBurnOut;
            }

            // Values below or above the range are reported as bounds rather than numbers, so the
            // text never shows a negative or over-100 percentage. Exactly 0 and exactly 100 fall
            // through to the numeric branch.
            if (inPercent < 0)
            {
                return $"{ObserveUiText.InPercent}:< 0";
            }

            return inPercent > 100
                ? $"{ObserveUiText.InPercent}:> 100"
                : $"{ObserveUiText.InPercent}:{inPercent.ToString(CultureInfo.CurrentUICulture)}";
        }

        /// <summary>
        /// Reuses the gauge view model passed in as o, so the caller must supply a
        /// ValueGaugeViewModel; any other type makes the cast throw InvalidCastException. The model
        /// is updated in place with the rounded sensor range, the shared extension factor, the
        /// mapping's resolution and the current input, and the same instance is returned.
        /// </summary>
        private static ValueGaugeViewModel UpdateAnalogInputGaugeVm(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var vm = (ValueGaugeViewModel)o;
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            var inputValue = ConvertToType<float>(sourceInfos["InputValue"]);

            var min = (float)Math.Round(Definitions.SensorTypeMappings[sensorType].MinValue);
            var max = (float)Math.Round(Definitions.SensorTypeMappings[sensorType].MaxValue);

            vm.Update(min, max, ExtensionWidthFactor, Definitions.SensorTypeMappings[sensorType].Resolution, inputValue);

            return vm;
        }

        /// <summary>
        /// Unlike the gauge updater, this ignores o and builds a fresh TrendDataVm on each call. It
        /// fills the model with the same rounded range, factor and resolution as the gauge, plus
        /// the input's unit.
        /// </summary>
        private static TrendDataVm UpdateAnalogInputTrendData(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var vm = new TrendDataVm();

            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            var inputValue = ConvertToType<float>(sourceInfos["InputValue"]);

            var min = (float)Math.Round(Definitions.SensorTypeMappings[sensorType].MinValue);
            var max = (float)Math.Round(Definitions.SensorTypeMappings[sensorType].MaxValue);

            vm.Update(min, max, ExtensionWidthFactor, Definitions.SensorTypeMappings[sensorType].Resolution, inputValue, sourceInfos["InputValue"].Unit);

            return vm;
        }

        /// <summary>
        /// Shows the upper-case on label while Alarm1Tripped deserializes to true and the off label
        /// otherwise.
        /// </summary>
        private static string UpdateAlarm1MainValue(
            IDictionary<string, ParameterUiInfo> sourceInfos,
            object o) => ConvertToType<bool>(sourceInfos["Alarm1Tripped"])
            ? UserInterfaceLabels.ScreenText_UpperCase_OnLabel
            : UserInterfaceLabels.ScreenText_UpperCase_OffLabel;

        /// <summary>
        /// The stored integer is cast to AlarmTypes without a range check. A value that matches
        /// none of High, Low or Window yields the label followed by an empty type name.
        /// </summary>
        private static string UpdateAlarm1DetailValue(
            IDictionary<string, ParameterUiInfo> sourceInfos,
            object o)
        {
            var alarm1Type = (AlarmTypes)ConvertToType<int>(sourceInfos["Alarm1Type"]);

            return $"{GeneratedResources.Alarm1Type_Label}:{ConvertAlarmTypeToString(alarm1Type)}";
        }

        /// <summary>
        /// Translates alarm 1's settings into the marker values of an AlarmGaugeViewModel taken
        /// from o and updated in place; as with the value gauge, o must be of that type or the cast
        /// throws.
        /// </summary>
        private static AlarmGaugeViewModel UpdateAlarm1GaugeVm(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var vm = (AlarmGaugeViewModel)o;
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            var inputValue = ConvertToType<float>(sourceInfos["InputValue"]);

            // Casts to double before rounding and back to float, which gives the same whole-number
            // range as the input gauge, so the alarm markers sit on the same axis.
            var max = (float)Math.Round((double)Definitions.SensorTypeMappings[sensorType].MaxValue);
            var min = (float)Math.Round((double)Definitions.SensorTypeMappings[sensorType].MinValue);

            var alarmType = ConvertToType<int>(sourceInfos["Alarm1Type"]);
            var tripValue = ConvertToType<float>(sourceInfos["Alarm1Trip"]);
            var hystValue = ConvertToType<float>(sourceInfos["Alarm1Hysteresis"]);
            var highValue = ConvertToType<float>(sourceInfos["Alarm1High"]);
            var lowValue = ConvertToType<float>(sourceInfos["Alarm1Low"]);
            var alarmTripped = ConvertToType<bool>(sourceInfos["Alarm1Tripped"]);

            // The show flags depend on both trip state and alarm type. A tripped High alarm sets
            // only showHigh, a tripped Low alarm only showLow, and a tripped Window alarm both; an
            // untripped alarm, or any other type, sets neither.
            var showHigh = false;
            var showLow = false;
            if (alarmTripped)
            {
                if (alarmType == (int)AlarmTypes.High || alarmType == (int)AlarmTypes.Window)
                {
                    showHigh = true;
                }
            }

            if (alarmTripped)
            {
                if (alarmType == (int)AlarmTypes.Low || alarmType == (int)AlarmTypes.Window)
                {
                    showLow = true;
                }
            }

            // Markers start as null, so types other than Low, High and Window pass no marker
            // values at all.
            double? trip = null;
            double? hyst = null;
            double? low = null;
            double? high = null;

            // Each type fills a different pair of markers. Low passes the trip and hysteresis
            // settings as trip and hyst, High passes the same two settings as high and low, and
            // Window passes the Low setpoint as trip and the High setpoint as high. For example, a
            // tripped Window alarm with low 10 and high 90 sends trip 10, hyst null, showLow true,
            // high 90, low null, showHigh true.
            if (alarmType == (int)AlarmTypes.Low)
            {
                trip = tripValue;
                hyst = hystValue;
            }
            else if (alarmType == (int)AlarmTypes.High)
            {
                high = tripValue;
                low = hystValue;
            }
            else if (alarmType == (int)AlarmTypes.Window)
            {
                trip = lowValue;
                high = highValue;
            }

            // The six marker arguments go in the order trip, hyst, showLow, high, low, showHigh
            // and must stay in that order to match the values assembled above.
            vm.Update(min, max, ExtensionWidthFactor, Definitions.SensorTypeMappings[sensorType].Resolution, inputValue, trip, hyst, showLow, high, low, showHigh);

            return vm;
        }

        /// <summary>
        /// Plots the trip state as 1 or 0 on a fixed axis from -1 to 2, with 3 in the resolution
        /// position and unit "A", so the axis is independent of sensor type. The argument o is
        /// ignored and a new model is made on each call.
        /// </summary>
        private static TrendDataVm UpdateAlarm1TrendData(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var vm = new TrendDataVm();

            var value = ConvertToType<bool>(sourceInfos["Alarm1Tripped"]) ? 1 : 0;

            vm.Update(-1, 2, ExtensionWidthFactor, 3, value, "A");

            return vm;
        }

        /// <summary>
        /// Same on/off mapping as alarm 1, driven by Alarm2Tripped.
        /// </summary>
        private static string UpdateAlarm2MainValue(
            IDictionary<string, ParameterUiInfo> sourceInfos,
            object o) => ConvertToType<bool>(sourceInfos["Alarm2Tripped"])
            ? UserInterfaceLabels.ScreenText_UpperCase_OnLabel
            : UserInterfaceLabels.ScreenText_UpperCase_OffLabel;

        /// <summary>
        /// Mirrors the alarm 1 detail text, using the Alarm2Type label and the same empty-name
        /// result for unknown types.
        /// </summary>
        private static string UpdateAlarm2DetailValue(
            IDictionary<string, ParameterUiInfo> sourceInfos,
            object o)
        {
            var alarmType = (AlarmTypes)ConvertToType<int>(sourceInfos["Alarm2Type"]);

            return $"{GeneratedResources.Alarm2Type_Label}:{ConvertAlarmTypeToString(alarmType)}";
        }

        /// <summary>
        /// Applies the same mapping as UpdateAlarm1GaugeVm to the Alarm2 parameters; a change to a
        /// marker rule has to be made in both methods to keep the two panels alike.
        /// </summary>
        private static AlarmGaugeViewModel UpdateAlarm2GaugeVm(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var vm = (AlarmGaugeViewModel)o;
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            var inputValue = ConvertToType<float>(sourceInfos["InputValue"]);
              
            var max = (float)Math.Round((double)Definitions.SensorTypeMappings[sensorType].MaxValue);
            var min = (float)Math.Round((double)Definitions.SensorTypeMappings[sensorType].MinValue);

            var alarmType = ConvertToType<int>(sourceInfos["Alarm2Type"]);
            var tripValue = ConvertToType<float>(sourceInfos["Alarm2Trip"]);
            var hystValue = ConvertToType<float>(sourceInfos["Alarm2Hysteresis"]);
            var highValue = ConvertToType<float>(sourceInfos["Alarm2High"]);
            var lowValue = ConvertToType<float>(sourceInfos["Alarm2Low"]);
            var alarmTripped = ConvertToType<bool>(sourceInfos["Alarm2Tripped"]);

            var showHigh = false;
            var showLow = false;
            if (alarmTripped)
            {
                if (alarmType == (int)AlarmTypes.High || alarmType == (int)AlarmTypes.Window)
                {
                    showHigh = true;
                }
            }

            if (alarmTripped)
            {
                if (alarmType == (int)AlarmTypes.Low || alarmType == (int)AlarmTypes.Window)
                {
                    showLow = true;
                }
            }

            double? trip = null;
            double? hyst = null;
            double? low = null;
            double? high = null;

            // As for alarm 1: Low gives trip and hyst, High gives high and low, and Window gives
            // the Low and High setpoints as trip and high.
            if (alarmType == (int)AlarmTypes.Low)
            {
                trip = tripValue;
                hyst = hystValue;
            }
            else if (alarmType == (int)AlarmTypes.High)
            {
                high = tripValue;
                low = hystValue;
            }
            else if (alarmType == (int)AlarmTypes.Window)
            {
                trip = lowValue;
                high = highValue;
            }

            vm.Update(min, max, ExtensionWidthFactor, Definitions.SensorTypeMappings[sensorType].Resolution, inputValue, trip, hyst, showLow, high, low, showHigh);

            return vm;
        }

        /// <summary>
        /// Same fixed -1 to 2 axis and 0/1 value as the alarm 1 trend, driven by Alarm2Tripped.
        /// </summary>
        private static TrendDataVm UpdateAlarm2TrendData(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var vm = new TrendDataVm();

            var value = ConvertToType<bool>(sourceInfos["Alarm2Tripped"]) ? 1 : 0;

            vm.Update(-1, 2, ExtensionWidthFactor, 3, value, "A");

            return vm;
        }

        /// <summary>
        /// Maps the three known alarm types to their localized labels and returns an empty string
        /// for every other value, so callers never receive null.
        /// </summary>
        private static string ConvertAlarmTypeToString(AlarmTypes alarmType)
        {
            var alarmTypeString = string.Empty;

            if (alarmType == AlarmTypes.High)
            {
                alarmTypeString = Enums.AlarmTypes_High_Label;
            }
            else if (alarmType == AlarmTypes.Low)
            {
                alarmTypeString = Enums.AlarmTypes_Low_Label;
            }
            else if (alarmType == AlarmTypes.Window)
            {
                alarmTypeString = Enums.AlarmTypes_Window_Label;
            }

            return alarmTypeString;
        }

        /// <summary>
        /// Deserializes the parameter's serialized value into T. Every read in this class goes
        /// through here, and each call site picks T to suit the parameter: int for enumerations and
        /// sensor type, float for setpoints and the input, byte for delays and status, and bool for
        /// flags.
        /// </summary>
        private static T ConvertToType<T>(ParameterUiInfo sInfo) => sInfo.SerializedValue.Deserialize<T>();

        /// <summary>
        /// Builds the configuration table as a list of rows, each row holding a label, a value and
        /// optionally a unit. Rows are added in display order: sensor type, optional three-wire
        /// sensing, an alarm 1 block and an alarm 2 block each headed by a label-only row, and
        /// finally the optional burnout action.
        /// </summary>
        private static List<List<string>> UpdateConfigurationDetailsValue(IDictionary<string, ParameterUiInfo> sourceInfos, object o)
        {
            var sensorType = ConvertToType<int>(sourceInfos["SensorType"]);
            var threeWireSensing = ConvertToType<bool>(sourceInfos["ThreeWireSensing"]);

            var alarm1Type = ConvertToType<int>(sourceInfos["Alarm1Type"]);
            var alarm1OutputType = ConvertToType<int>(sourceInfos["Alarm1OutputType"]);
            var alarm1ResetType = ConvertToType<int>(sourceInfos["Alarm1ResetType"]);
            var alarm1High = ConvertToType<float>(sourceInfos["Alarm1High"]);
            var alarm1Low = ConvertToType<float>(sourceInfos["Alarm1Low"]);
            var alarm1Trip = ConvertToType<float>(sourceInfos["Alarm1Trip"]);
            var alarm1Hysteresis = ConvertToType<float>(sourceInfos["Alarm1Hysteresis"]);
            var alarm1ResetDelay = ConvertToType<byte>(sourceInfos["Alarm1ResetDelay"]);
            var alarm1TripDelay = ConvertToType<byte>(sourceInfos["Alarm1TripDelay"]);

            var alarm2Type = ConvertToType<int>(sourceInfos["Alarm2Type"]);
            var alarm2OutputType = ConvertToType<int>(sourceInfos["Alarm2OutputType"]);
            var alarm2ResetType = ConvertToType<int>(sourceInfos["Alarm2ResetType"]);
            var alarm2High = ConvertToType<float>(sourceInfos["Alarm2High"]);
            var alarm2Low = ConvertToType<float>(sourceInfos["Alarm2Low"]);
            var alarm2Trip = ConvertToType<float>(sourceInfos["Alarm2Trip"]);
            var alarm2Hysteresis = ConvertToType<float>(sourceInfos["Alarm2Hysteresis"]);
            var alarm2ResetDelay = ConvertToType<byte>(sourceInfos["Alarm2ResetDelay"]);
            var alarm2TripDelay = ConvertToType<byte>(sourceInfos["Alarm2TripDelay"]);

            var brunOutAction = ConvertToType<int>(sourceInfos["BurnoutAction"]);

            var values = new List<List<string>>();

            // Each caption comes from the first enumeration entry whose Value equals the stored
            // integer. First throws InvalidOperationException when no entry matches, so a stored
            // value outside the enumeration stops the whole table from being built.
            values.Add(CreateRow(GeneratedResources.SensorType_Label,
                (from x in EnumerationEntries.SignalTypes
                 where x.Value == sensorType
                 select x).First().Caption.ConstantValue));

            // Visible is read through .Value, which throws InvalidOperationException when it is
            // null. The boolean is shown with bool.ToString, which gives "True" or "False" rather
            // than a localized caption.
            if (sourceInfos["ThreeWireSensing"].Visible.Value)
            {
                values.Add(CreateRow(GeneratedResources.ThreeWireSensing_Label, threeWireSensing.ToString()));
            }

            // Header rows pass only a label, so CreateRow yields a two-element row whose value is
            // null.
            values.Add(CreateRow($"{ObserveUiText.ProcessAlarm1}:"));
            values.Add(CreateRow(
                GeneratedResources.Alarm1Type_Label,
                (from x in EnumerationEntries.AlarmTypes
                 where x.Value == alarm1Type
                 select x).First().Caption.ConstantValue));
            values.Add(CreateRow(
                GeneratedResources.Alarm1OutputType_Label,
                (from x in EnumerationEntries.AlarmOutputTypes
                 where x.Value == alarm1OutputType
                 select x).First().Caption.ConstantValue));
            values.Add(CreateRow(
                GeneratedResources.Alarm1ResetType_Label,
                (from x in EnumerationEntries.AlarmResetTypes
                 where x.Value == alarm1ResetType
                 select x).First().Caption.ConstantValue));

            // Window alarms show both setpoints. High and Low alarms show the single trip point
            // below, with hysteresis only under manual reset. Setpoints take their unit from the
            // sensor mapping, whereas the delays further down use the unit of their own
            // parameters.
            if (alarm1Type == (int)AlarmTypes.Window)
            {
                values.Add(CreateRow(GeneratedResources.Alarm1High_Label, alarm1High.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
                values.Add(CreateRow(GeneratedResources.Alarm1Low_Label, alarm1Low.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
            }

            if (alarm1Type == (int)AlarmTypes.High || alarm1Type == (int)AlarmTypes.Low)
            {
                values.Add(CreateRow(GeneratedResources.Alarm1Trip_Label, alarm1Trip.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));

                if (alarm1ResetType == (int)AlarmResetTypes.ManualReset)
                {
                    values.Add(CreateRow(GeneratedResources.Alarm1Hysteresis_Label, alarm1Hysteresis.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
                }
            }

            // The trip delay is always listed, but the reset delay appears only under manual
            // reset. Example: a High alarm with manual reset yields type, output type, reset type,
            // trip, hysteresis, trip delay and reset delay rows.
            values.Add(CreateRow(GeneratedResources.Alarm1TripDelay_Label, alarm1TripDelay.ToString(CultureInfo.CurrentUICulture), sourceInfos["Alarm1TripDelay"].Unit));

            if (alarm1ResetType == (int)AlarmResetTypes.ManualReset)
            {
                values.Add(CreateRow(GeneratedResources.Alarm1ResetDelay_Label, alarm1ResetDelay.ToString(CultureInfo.CurrentUICulture), sourceInfos["Alarm1ResetDelay"].Unit));
            }

            // Alarm 2's block repeats alarm 1's rules for its own parameters; its setpoint units
            // still come from the shared sensor type.
            values.Add(CreateRow($"{ObserveUiText.ProcessAlarm2}:"));
            values.Add(CreateRow(
                GeneratedResources.Alarm2Type_Label,
                (from x in EnumerationEntries.AlarmTypes
                 where x.Value == alarm2Type
                 select x).First().Caption.ConstantValue));
            values.Add(CreateRow(
                GeneratedResources.Alarm2OutputType_Label,
                (from x in EnumerationEntries.AlarmOutputTypes
                 where x.Value == alarm2OutputType
                 select x).First().Caption.ConstantValue));
            values.Add(CreateRow(
                GeneratedResources.Alarm2ResetType_Label,
                (from x in EnumerationEntries.AlarmResetTypes
                 where x.Value == alarm2ResetType
                 select x).First().Caption.ConstantValue));

            if (alarm2Type == (int)AlarmTypes.Window)
            {
                values.Add(CreateRow(GeneratedResources.Alarm2High_Label, alarm2High.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
                values.Add(CreateRow(GeneratedResources.Alarm2Low_Label, alarm2Low.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
            }

            if (alarm2Type == (int)AlarmTypes.High || alarm2Type == (int)AlarmTypes.Low)
            {
                values.Add(CreateRow(GeneratedResources.Alarm2Trip_Label, alarm2Trip.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));

                if (alarm2ResetType == (int)AlarmResetTypes.ManualReset)
                {
                    values.Add(CreateRow(GeneratedResources.Alarm2Hysteresis_Label, alarm2Hysteresis.ToString(CultureInfo.CurrentUICulture), Definitions.SensorTypeMappings[sensorType].Unit));
                }
            }

            values.Add(CreateRow(GeneratedResources.Alarm2TripDelay_Label, alarm2TripDelay.ToString(CultureInfo.CurrentUICulture), sourceInfos["Alarm2TripDelay"].Unit));

            if (alarm2ResetType == (int)AlarmResetTypes.ManualReset)
            {
                values.Add(CreateRow(GeneratedResources.Alarm2ResetDelay_Label, alarm2ResetDelay.ToString(CultureInfo.CurrentUICulture), sourceInfos["Alarm2ResetDelay"].Unit));
            }

            // Follows the same visibility rule as three-wire sensing: the row appears only when
            // the parameter reports itself visible, and its caption is looked up like the other
            // enumerations.
            if (sourceInfos["BurnoutAction"].Visible.Value)
            {
                values.Add(CreateRow(
                    GeneratedResources.BurnoutAction_Label,
                    (from x in EnumerationEntries.BurnoutActions
                     where x.Value == brunOutAction
                     select x).First().Caption.ConstantValue));
            }

            return values;
        }

        /// <summary>
        /// Row length depends on the unit. CreateRow("Trip", "50", "°C") gives three entries and
        /// CreateRow("Trip", "50") gives two, so the returned table mixes rows of both lengths.
        /// </summary>
        private static List<string> CreateRow(string label, string value = null, string unit = null) => unit == null ? new List<string> { label, value } : new List<string> { label, value, unit };
    }
}
