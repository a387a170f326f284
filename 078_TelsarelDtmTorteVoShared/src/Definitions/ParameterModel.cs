/*
 * Builds the device's fixed list of parameter definitions, each with an Id, localized label and
 * description, unit, access flags and a default value. Enumerated settings take their choices and
 * default from the EnumerationEntries lists, while plain values are typed as bool, byte, int,
 * uint, float or string. The single static method holds no state and builds every definition
 * inline. The access flags separate user-editable settings, read-only device data such as
 * calibration and identity values, and values edited offline but never transferred to the device
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions
{
    using Resources = Telsarel.Dtm.TorteVo.Shared.Resources.GeneratedResources;
    /// <summary>
    /// Definiert die Parameter des Geräts mit ihren Eigenschaften und Standardwerten.
    /// </summary>
    public class ParameterModel
    {
        /// <summary>
        /// Returns a freshly built array on every call, so each caller gets its own definition
        /// objects and changing one result does not affect another. The whole array is built
        /// eagerly, including the LINQ lookups for enum defaults. If one of those lookups fails,
        /// the call throws and no partial list is returned. Every entry sets IsDynamic to false.
        /// Every Id in the list appears exactly once. Each Label and Description resource is named
        /// after its Id with the _Label or _Description suffix, so adding a parameter also needs
        /// both resource entries.
        /// </summary>
        public static IEnumerable<ParameterDefinition> CreateParameters()
        {
            // Grouping by flags: device settings such as alarm types, delays, raw trip and reset
            // values and the ADC options are Editable, Readable and Writable. The FactoryCalData
            // and CalData groups are neither Editable nor Writable, and their base entries are not
            // Readable either. Each CalData default equals its FactoryCalData counterpart, for
            // example 401904 for both 12kOhm entries. The float alarm thresholds are Editable and
            // available offline but neither Readable nor Writable. Their defaults fit together:
            // Trip 10 with Hysteresis 2 gives High 12 and Low 8. Nothing here links those values,
            // so changing one default leaves the others as they are.
            return new ParameterDefinition[]
            {
                new EnumParameterDefinition
                {
                    // The default is taken from the same list passed as EnumEntries, so it is
                    // always one of the offered choices. Single selects the entry whose Value is
                    // 49 and throws InvalidOperationException if SignalTypes contains no such
                    // entry or more than one. The other enum parameters work the same way with
                    // their own lists and values: 0 for burnout and reset and output types, 4 for
                    // alarm types and 3 for the sinc filter. The byte delay parameters use the
                    // unit "s", and as bytes they can only hold 0 to 255.
                    Id = "SensorType",
                    Label = Resources.SensorType_Label,
                    Description = Resources.SensorType_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.SignalTypes.Single(entry => entry.Value == 49),
                    EnumEntries = EnumerationEntries.SignalTypes,
                },

                new ValueParameterDefinition<bool>
                {
                    Id = "ThreeWireSensing",
                    Label = Resources.ThreeWireSensing_Label,
                    Description = Resources.ThreeWireSensing_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = true
                },

                new EnumParameterDefinition
                {
                    Id = "BurnoutAction",
                    Label = Resources.BurnoutAction_Label,
                    Description = Resources.BurnoutAction_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.BurnoutActions.Single(entry => entry.Value == 0),
                    EnumEntries = EnumerationEntries.BurnoutActions,
                },

                new EnumParameterDefinition
                {
                    Id = "Alarm1ResetType",
                    Label = Resources.Alarm1ResetType_Label,
                    Description = Resources.Alarm1ResetType_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.AlarmResetTypes.Single(entry => entry.Value == 0),
                    EnumEntries = EnumerationEntries.AlarmResetTypes,
                },

                new EnumParameterDefinition
                {
                    Id = "Alarm1Type",
                    Label = Resources.Alarm1Type_Label,
                    Description = Resources.Alarm1Type_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.AlarmTypes.Single(entry => entry.Value == 4),
                    EnumEntries = EnumerationEntries.AlarmTypes,
                },

                new EnumParameterDefinition
                {
                    Id = "Alarm1OutputType",
                    Label = Resources.Alarm1OutputType_Label,
                    Description = Resources.Alarm1OutputType_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.AlarmOutputTypes.Single(entry => entry.Value == 0),
                    EnumEntries = EnumerationEntries.AlarmOutputTypes,
                },

                new EnumParameterDefinition
                {
                    Id = "Alarm2ResetType",
                    Label = Resources.Alarm2ResetType_Label,
                    Description = Resources.Alarm2ResetType_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.AlarmResetTypes.Single(entry => entry.Value == 0),
                    EnumEntries = EnumerationEntries.AlarmResetTypes,
                },
                new EnumParameterDefinition
                {
                    Id = "Alarm2Type",
                    Label = Resources.Alarm2Type_Label,
                    Description = Resources.Alarm2Type_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.AlarmTypes.Single(entry => entry.Value == 4),
                    EnumEntries = EnumerationEntries.AlarmTypes,
                },
                new EnumParameterDefinition
                {
                    Id = "Alarm2OutputType",
                    Label = Resources.Alarm2OutputType_Label,
                    Description = Resources.Alarm2OutputType_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.AlarmOutputTypes.Single(entry => entry.Value == 0),
                    EnumEntries = EnumerationEntries.AlarmOutputTypes,
                },

                new EnumParameterDefinition
                {
                    Id = "SincFilterADC",
                    Label = Resources.SincFilterADC_Label,
                    Description = Resources.SincFilterADC_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = EnumerationEntries.SincFilterTypes.Single(entry => entry.Value == 3),
                    EnumEntries = EnumerationEntries.SincFilterTypes,
                },

                new ValueParameterDefinition<int>
                {
                    Id = "DecimationADC",
                    Label = Resources.DecimationADC_Label,
                    Description = Resources.DecimationADC_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 1500
                },

                new ValueParameterDefinition<bool>
                {
                    Id = "IpBufferADC",
                    Label = Resources.IpBufferADC_Label,
                    Description = Resources.IpBufferADC_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = false
                },

                new ValueParameterDefinition<bool>
                {
                    Id = "Inhibit",
                    Label = Resources.Inhibit_Label,
                    Description = Resources.Inhibit_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = false
                },

                new ValueParameterDefinition<bool>
                {
                    Id = "ReloadFromEEPROM",
                    Label = Resources.ReloadFromEEPROM_Label,
                    Description = Resources.ReloadFromEEPROM_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = false
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "Alarm1TripRaw",
                    Label = Resources.Alarm1TripRaw_Label,
                    Description = Resources.Alarm1TripRaw_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 185017
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "Alarm1ResetRaw",
                    Label = Resources.Alarm1ResetRaw_Label,
                    Description = Resources.Alarm1ResetRaw_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 148014
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "Alarm2TripRaw",
                    Label = Resources.Alarm2TripRaw_Label,
                    Description = Resources.Alarm2TripRaw_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 185017
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "Alarm2ResetRaw",
                    Label = Resources.Alarm2ResetRaw_Label,
                    Description = Resources.Alarm2ResetRaw_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 148014
                },

                new ValueParameterDefinition<byte>
                {
                    Id = "Alarm1TripDelay",
                    Label = Resources.Alarm1TripDelay_Label,
                    Description = Resources.Alarm1TripDelay_Description,
                    Unit = "s",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<byte>
                {
                    Id = "Alarm1ResetDelay",
                    Label = Resources.Alarm1ResetDelay_Label,
                    Description = Resources.Alarm1ResetDelay_Description,
                    Unit = "s",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<byte>
                {
                    Id = "Alarm2TripDelay",
                    Label = Resources.Alarm2TripDelay_Label,
                    Description = Resources.Alarm2TripDelay_Description,
                    Unit = "s",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<byte>
                {
                    Id = "Alarm2ResetDelay",
                    Label = Resources.Alarm2ResetDelay_Label,
                    Description = Resources.Alarm2ResetDelay_Description,
                    Unit = "s",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<float>
                {
                    Id = "MaxPotValue",
                    Label = Resources.MaxPotValue_Label,
                    Description = Resources.MaxPotValue_Description,
                    Unit = "KOhm",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 10
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData",
                    Label = Resources.FactoryCalData_Label,
                    Description = Resources.FactoryCalData_Description,
                    Unit = "",
                    Editable = false,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 370034
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData300V",
                    Label = Resources.FactoryCalData300V_Label,
                    Description = Resources.FactoryCalData300V_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 147858
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData5A",
                    Label = Resources.FactoryCalData5A_Label,
                    Description = Resources.FactoryCalData5A_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 100324
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData25mA",
                    Label = Resources.FactoryCalData25mA_Label,
                    Description = Resources.FactoryCalData25mA_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 370034
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData12kOhm",
                    Label = Resources.FactoryCalData12kOhm_Label,
                    Description = Resources.FactoryCalData12kOhm_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 401904
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData1k5Ohm",
                    Label = Resources.FactoryCalData1k5Ohm_Label,
                    Description = Resources.FactoryCalData1k5Ohm_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 472731
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData750Ohm",
                    Label = Resources.FactoryCalData750Ohm_Label,
                    Description = Resources.FactoryCalData750Ohm_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 515573
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData30V",
                    Label = Resources.FactoryCalData30V_Label,
                    Description = Resources.FactoryCalData30V_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 164204
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData600mV",
                    Label = Resources.FactoryCalData600mV_Label,
                    Description = Resources.FactoryCalData600mV_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 501741
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "FactoryCalData150mV",
                    Label = Resources.FactoryCalData150mV_Label,
                    Description = Resources.FactoryCalData150mV_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 500603
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData",
                    Label = Resources.CalData_Label,
                    Description = Resources.CalData_Description,
                    Unit = "",
                    Editable = false,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 370034
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData300V",
                    Label = Resources.CalData300V_Label,
                    Description = Resources.CalData300V_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 147858
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData5A",
                    Label = Resources.CalData5A_Label,
                    Description = Resources.CalData5A_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 100324
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData25mA",
                    Label = Resources.CalData25mA_Label,
                    Description = Resources.CalData25mA_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 370034
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData12kOhm",
                    Label = Resources.CalData12kOhm_Label,
                    Description = Resources.CalData12kOhm_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 401904
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData1k5Ohm",
                    Label = Resources.CalData1k5Ohm_Label,
                    Description = Resources.CalData1k5Ohm_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 472731
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData750Ohm",
                    Label = Resources.CalData750Ohm_Label,
                    Description = Resources.CalData750Ohm_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 515573
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData30V",
                    Label = Resources.CalData30V_Label,
                    Description = Resources.CalData30V_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 164204
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData600mV",
                    Label = Resources.CalData600mV_Label,
                    Description = Resources.CalData600mV_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 501741
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "CalData150mV",
                    Label = Resources.CalData150mV_Label,
                    Description = Resources.CalData150mV_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 500603
                },

                new ValueParameterDefinition<string>
                {
                    Id = "IdTag",
                    Label = Resources.IdTag_Label,
                    Description = Resources.IdTag_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = "TAGNO"
                },

                new ValueParameterDefinition<string>
                {
                    Id = "UserReference",
                    Label = Resources.UserReference_Label,
                    Description = Resources.UserReference_Description,
                    Unit = "",
                    Editable = true,
                    Readable = true,
                    Writable = true,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = ""
                },

                new ValueParameterDefinition<string>
                {
                    Id = "UnitType",
                    Label = Resources.UnitType_Label,
                    Description = Resources.UnitType_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = ""
                },

                new ValueParameterDefinition<string>
                {
                    Id = "SerialNumber",
                    Label = Resources.SerialNumber_Label,
                    Description = Resources.SerialNumber_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = ""
                },

                new ValueParameterDefinition<string>
                {
                    Id = "Version",
                    Label = Resources.Version_Label,
                    Description = Resources.Version_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = ""
                },

                new ValueParameterDefinition<string>
                {
                    Id = "HardwareRevision",
                    Label = Resources.HardwareRevision_Label,
                    Description = Resources.HardwareRevision_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = ""
                },

                new ValueParameterDefinition<bool>
                {
                    Id = "Alarm1Tripped",
                    Label = Resources.Alarm1Tripped_Label,
                    Description = Resources.Alarm1Tripped_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = true
                },

                new ValueParameterDefinition<bool>
                {
                    Id = "Alarm2Tripped",
                    Label = Resources.Alarm2Tripped_Label,
                    Description = Resources.Alarm2Tripped_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = true
                },

                new ValueParameterDefinition<int>
                {
                    Id = "CJCTemperature",
                    Label = Resources.CJCTemperature_Label,
                    Description = Resources.CJCTemperature_Description,
                    Unit = "°C",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<uint>
                {
                    Id = "RawInputValue",
                    Label = Resources.RawInputValue_Label,
                    Description = Resources.RawInputValue_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<float>
                {
                    Id = "Alarm1Trip",
                    Label = Resources.Alarm1Trip_Label,
                    Description = Resources.Alarm1Trip_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 10
                },

                new ValueParameterDefinition<float>
                {
                    Id = "Alarm1Hysteresis",
                    Label = Resources.Alarm1Hysteresis_Label,
                    Description = Resources.Alarm1Hysteresis_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 2
                },

                new ValueParameterDefinition<float>
                {
                    Id = "Alarm1High",
                    Label = Resources.Alarm1High_Label,
                    Description = Resources.Alarm1High_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 12
                },

                new ValueParameterDefinition<float>
                {
                    Id = "Alarm1Low",
                    Label = Resources.Alarm1Low_Label,
                    Description = Resources.Alarm1Low_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 8
                },

                new ValueParameterDefinition<float>
                {
                    Id = "Alarm2Trip",
                    Label = Resources.Alarm2Trip_Label,
                    Description = Resources.Alarm2Trip_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 10
                },

                new ValueParameterDefinition<float>
                {
                    Id = "Alarm2Hysteresis",
                    Label = Resources.Alarm2Hysteresis_Label,
                    Description = Resources.Alarm2Hysteresis_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 2
                },

                new ValueParameterDefinition<float>
                {
                    Id = "Alarm2High",
                    Label = Resources.Alarm2High_Label,
                    Description = Resources.Alarm2High_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 12
                },

                new ValueParameterDefinition<float>
                {
                    Id = "Alarm2Low",
                    Label = Resources.Alarm2Low_Label,
                    Description = Resources.Alarm2Low_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = 8
                },

                new ValueParameterDefinition<float>
                {
                    Id = "InputValue",
                    Label = Resources.InputValue_Label,
                    Description = Resources.InputValue_Description,
                    Unit = "",
                    Editable = false,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<bool>
                {
                    Id = "Alarm2SameAsAlarm1",
                    Label = Resources.Alarm2SameAsAlarm1_Label,
                    Description = Resources.Alarm2SameAsAlarm1_Description,
                    Unit = "",
                    Editable = true,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = false
                },

                new ValueParameterDefinition<byte>
                {
                    Id = "Alarm1Status",
                    Label = Resources.Alarm1Status_Label,
                    Description = Resources.Alarm1Status_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<byte>
                {
                    Id = "Alarm2Status",
                    Label = Resources.Alarm2Status_Label,
                    Description = Resources.Alarm2Status_Description,
                    Unit = "",
                    Editable = false,
                    Readable = true,
                    Writable = false,
                    IsAvailableOffline = false,
                    IsDynamic = false,
                    DefaultValue = 0
                },

                new ValueParameterDefinition<string>
                {
                    Id = "OrderNumber",
                    Label = Resources.OrderNumber_Label,
                    Description = Resources.OrderNumber_Description,
                    Unit = "",
                    Editable = false,
                    Readable = false,
                    Writable = false,
                    IsAvailableOffline = true,
                    IsDynamic = false,
                    DefaultValue = ""
                },
            };
        }
    }
}
