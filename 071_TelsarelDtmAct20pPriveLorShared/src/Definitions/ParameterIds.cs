namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions
{
    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("T4", "x")]
    public static class ParameterIds
    {
        public const System.String SensorType = "SensorType";
        public const System.String EngineeringUnit = "EngineeringUnit";
        public const System.String CJCTemperatureUnit = "CJCTemperatureUnit";
        public const System.String ThreeWireSensing = "ThreeWireSensing";
        public const System.String InputLow = "InputLow";
        public const System.String InputHigh = "InputHigh";
        public const System.String InputCalibrationSource = "InputCalibrationSource";
        public const System.String DampingFactor = "DampingFactor";
        public const System.String DecimationADC = "DecimationADC";
        public const System.String SincFilterADC = "SincFilterADC";
        public const System.String IpBufferADC = "IpBufferADC";
        public const System.String OutputLow = "OutputLow";
        public const System.String OutputHigh = "OutputHigh";
        public const System.String OutputLowClamp = "OutputLowClamp";
        public const System.String OutputHighClamp = "OutputHighClamp";
        public const System.String OutputCalibrationSource = "OutputCalibrationSource";
        public const System.String OutputAction = "OutputAction";
        public const System.String TransferFunction = "TransferFunction";
        public const System.String BurnOutAction = "BurnOutAction";
        public const System.String AlarmType = "AlarmType";
        public const System.String AlarmTrip = "AlarmTrip";
        public const System.String AlarmHysteresis = "AlarmHysteresis";
        public const System.String AlarmHigh = "AlarmHigh";
        public const System.String AlarmLow = "AlarmLow";
        public const System.String AlarmWindow = "AlarmWindow";
        public const System.String AlarmTripDelay = "AlarmTripDelay";
        public const System.String AlarmResetDelay = "AlarmResetDelay";
        public const System.String AlarmOutputType = "AlarmOutputType";
        public const System.String AlarmBurnoutAction = "AlarmBurnoutAction";
        public const System.String DeviceTag = "DeviceTag";
        public const System.String UnitType = "UnitType";
        public const System.String SerialNumber = "SerialNumber";
        public const System.String HardwareRevision = "HardwareRevision";
        public const System.String SoftwareRevision = "SoftwareRevision";
        public const System.String UserReference = "UserReference";
        public const System.String Initials = "Initials";
        public const System.String ConfiguredBy = "ConfiguredBy";
        public const System.String LastConfigDate = "LastConfigDate";
        public const System.String UnitAddress = "UnitAddress";
        public const System.String InputValue = "InputValue";
        public const System.String OutputValue = "OutputValue";
        public const System.String CJCTemperature = "CJCTemperature";
        public const System.String AlarmStatus = "AlarmStatus";
        public const System.String ConfigurationPassword = "ConfigurationPassword";
        public const System.String CalibrationPassword = "CalibrationPassword";
        public const System.String FactoryPassword = "FactoryPassword";
        public const System.String OrderNumber = "OrderNumber";
    }
}
