/*
 * Lists the device and module categories an FDT device extension can carry, as a data-contract
 * enum whose members are all marked for data-contract serialization through their EnumMember
 * attributes.
 */
using System;
using System.Runtime.Serialization;

namespace lorveZa.Model.Device.Fdt
{
    /// <summary>
    /// Members carry no explicit values, so each takes its place in declaration order, with Flow at
    /// zero and Gateway last; inserting, removing or reordering members shifts the number of every
    /// later member, which matters wherever the value is stored or sent as a number rather than a
    /// name.
    /// </summary>
    [DataContract]
    [Flags]
    public enum DeviceClassification
    {
        /// <summary>
        /// Flow is value zero, so it is also what a defaulted DeviceClassification holds, for
        /// instance the Classifications property of a newly built extension before anything assigns
        /// it.
        /// </summary>
        [EnumMember]
        Flow,
        [EnumMember]
        Level,
        [EnumMember]
        Pressure,
        [EnumMember]
        Temperature,
        [EnumMember]
        Valve,
        [EnumMember]
        Positioner,
        [EnumMember]
        Actuator,
        [EnumMember]
        Nc_rc,
        [EnumMember]
        Encoder,
        [EnumMember]
        SpeedDrive,
        [EnumMember]
        Hmi,
        [EnumMember]
        AnalogInput,
        [EnumMember]
        AnalogOutput,
        [EnumMember]
        DigitalInput,
        [EnumMember]
        DigitalOutput,
        [EnumMember]
        ElectrochemicalAnalyser,
        [EnumMember]
        Specific,
        [EnumMember]
        Universal,
        [EnumMember]
        Analyser,
        [EnumMember]
        RemoteIO,
        [EnumMember]
        AnalogCombinedIO,
        [EnumMember]
        DigitalCombinedIO,
        [EnumMember]
        Recorder,
        [EnumMember]
        Controller,
        [EnumMember]
        Angle,
        [EnumMember]
        LimitSwitch,
        [EnumMember]
        Converter,
        [EnumMember]
        Motor,
        [EnumMember]
        Switchboard,
        [EnumMember]
        CircuitBreaker,
        [EnumMember]
        PowerMonitoring,
        [EnumMember]
        DistributionPanel,
        [EnumMember]
        Contactor,
        [EnumMember]
        ProtectionStarter,
        [EnumMember]
        SoftStarter,
        [EnumMember]
        Drive,
        [EnumMember]
        AxisControl,
        [EnumMember]
        MotorControlCenter,
        [EnumMember]
        ControlValve,
        [EnumMember]
        Electrical,
        [EnumMember]
        Density,
        [EnumMember]
        Quality,
        [EnumMember]
        SpeedOrRotaryFrequency,
        [EnumMember]
        Radiation,
        [EnumMember]
        WeightMass,
        [EnumMember]
        DistanceOrPositionPresence,
        [EnumMember]
        PushButton,
        [EnumMember]
        Joystick,
        [EnumMember]
        Keypad,
        [EnumMember]
        PilotLight,
        [EnumMember]
        StackLight,
        [EnumMember]
        Display,
        [EnumMember]
        CombinedButtonsAndLights,
        [EnumMember]
        OperatorStation,
        [EnumMember]
        GeneralInput,
        [EnumMember]
        GeneralOutput,
        [EnumMember]
        CombinedInputOutput,
        [EnumMember]
        Relay,
        [EnumMember]
        Timer,
        [EnumMember]
        Scanner,
        [EnumMember]
        ProgrammableController,
        [EnumMember]
        CommunicationAdapter,
        /// <summary>
        /// A member left without EnumMember would be dropped from the data contract, so new members
        /// need the attribute like these, and adding them at the end keeps existing numbers
        /// unchanged.
        /// </summary>
        [EnumMember]
        Gateway,
    }
}
