namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Communication
{
  using System.Collections.Generic;
  using System.Text;

  using Telsarel.Dtm.Common.BusinessLogic.Communication;
  using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;
  using Telsarel.Dtm.Common.BusinessLogic.CanOpen;

  /// <summary>
  /// Bus mapping.
  /// </summary>
  internal class BusMappings : IBusMappings
  {
    /// <summary>
    /// Holds the canOpenMappings.
    /// </summary>
    private readonly IDictionary<string, CanOpenMapping> _canOpenMappings;

    [System.CodeDom.Compiler.GeneratedCode("T4", "x")]
    private static IDictionary<string, CanOpenMapping> CreateCanOpenMappings()
    {
      IDictionary<string, CanOpenMapping> result = new Dictionary<string, CanOpenMapping>();

      result.Add("HardwareVersion", new CanOpenMapping<string>
      {
        ParameterId = "HardwareVersion",
        Index = 0x1009,
        SubIndex = 0x00,
        Length = 32,
        EncodedData = 0x50,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToString,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromString,
      });
      result.Add("SoftwareVersion", new CanOpenMapping<string>
      {
        ParameterId = "SoftwareVersion",
        Index = 0x100A,
        SubIndex = 0x00,
        Length = 32,
        EncodedData = 0x50,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToString,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromString,
      });
      result.Add("RestoreAllFactoryDefaultValues", new CanOpenMapping<uint>
      {
        ParameterId = "RestoreAllFactoryDefaultValues",
        Index = 0x1011,
        SubIndex = 0x00,
        Length = 1,
        EncodedData = 0x03,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt32,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt32,
      });
      result.Add("SerialNumber", new CanOpenMapping<string>
      {
        ParameterId = "SerialNumber",
        Index = 0x2001,
        SubIndex = 0x00,
        Length = 32,
        EncodedData = 0x50,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToString,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromString,
      });
      result.Add("DeviceVersionNumber", new CanOpenMapping<string>
      {
        ParameterId = "DeviceVersionNumber",
        Index = 0x2003,
        SubIndex = 0x00,
        Length = 32,
        EncodedData = 0x50,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToString,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromString,
      });
      result.Add("DeviceTag", new CanOpenMapping<string>
      {
        ParameterId = "DeviceTag",
        Index = 0x2010,
        SubIndex = 0x00,
        Length = 32,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToString,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromString,
      });
      result.Add("DeviceOperationTime", new CanOpenMapping<uint>
      {
        ParameterId = "DeviceOperationTime",
        Index = 0x2020,
        SubIndex = 0x00,
        Length = 1,
        EncodedData = 0x03,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt32,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt32,
      });
      result.Add("NE107DeviceStatus", new CanOpenMapping<int>
      {
        ParameterId = "NE107DeviceStatus",
        Index = 0x2030,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToEnum,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromEnum,
      });
      result.Add("NE107PrimDiagStatus01To08", new CanOpenMapping<uint>
      {
        ParameterId = "NE107PrimDiagStatus01To08",
        Index = 0x2030,
        SubIndex = 0x06,
        Length = 1,
        EncodedData = 0x03,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt32,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt32,
      });
      result.Add("NE107PrimDiagSetup01To08", new CanOpenMapping<uint>
      {
        ParameterId = "NE107PrimDiagSetup01To08",
        Index = 0x2030,
        SubIndex = 0x02,
        Length = 1,
        EncodedData = 0x03,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt32,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt32,
      });
      result.Add("AlarmAndRelayStatus", new CanOpenMapping<byte>
      {
        ParameterId = "AlarmAndRelayStatus",
        Index = 0x2080,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt8,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt8,
      });
      result.Add("ConditionMonitoringResets", new CanOpenMapping<byte>
      {
        ParameterId = "ConditionMonitoringResets",
        Index = 0x2090,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt8,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt8,
      });
      result.Add("AIValue", new CanOpenMapping<int>
      {
        ParameterId = "AIValue",
        Index = 0x2100,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("AIRange", new CanOpenMapping<int>
      {
        ParameterId = "AIRange",
        Index = 0x2110,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToEnum,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromEnum,
      });
      result.Add("AIMeasuringMethod", new CanOpenMapping<int>
      {
        ParameterId = "AIMeasuringMethod",
        Index = 0x2112,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToEnum,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromEnum,
      });
      result.Add("AISimulationActive", new CanOpenMapping<bool>
      {
        ParameterId = "AISimulationActive",
        Index = 0x2121,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToBoolean,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromBoolean,
      });
      result.Add("AISimulationValue", new CanOpenMapping<int>
      {
        ParameterId = "AISimulationValue",
        Index = 0x2122,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("RelaySimulationActive", new CanOpenMapping<bool>
      {
        ParameterId = "RelaySimulationActive",
        Index = 0x2201,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToBoolean,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromBoolean,
      });
      result.Add("RelaySimulationValue", new CanOpenMapping<bool>
      {
        ParameterId = "RelaySimulationValue",
        Index = 0x2202,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToBoolean,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromBoolean,
      });
      result.Add("RelayMode", new CanOpenMapping<int>
      {
        ParameterId = "RelayMode",
        Index = 0x2203,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToEnum,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromEnum,
      });
      result.Add("AOValue", new CanOpenMapping<int>
      {
        ParameterId = "AOValue",
        Index = 0x2300,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("AOFaultBehavior", new CanOpenMapping<int>
      {
        ParameterId = "AOFaultBehavior",
        Index = 0x2306,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToEnum,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromEnum,
      });
      result.Add("AOSubstituteValue", new CanOpenMapping<int>
      {
        ParameterId = "AOSubstituteValue",
        Index = 0x2307,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("AORange", new CanOpenMapping<int>
      {
        ParameterId = "AORange",
        Index = 0x2310,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToEnum,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromEnum,
      });
      result.Add("AOSimulationActive", new CanOpenMapping<bool>
      {
        ParameterId = "AOSimulationActive",
        Index = 0x2321,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToBoolean,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromBoolean,
      });
      result.Add("AOSimulationValue", new CanOpenMapping<int>
      {
        ParameterId = "AOSimulationValue",
        Index = 0x2322,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("TransferFunction", new CanOpenMapping<int>
      {
        ParameterId = "TransferFunction",
        Index = 0x2400,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToEnum,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromEnum,
      });
      result.Add("HighHighLimitAlarmsCount", new CanOpenMapping<uint>
      {
        ParameterId = "HighHighLimitAlarmsCount",
        Index = 0x2501,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt16,
      });
      result.Add("LimitAlarmMaxValue", new CanOpenMapping<int>
      {
        ParameterId = "LimitAlarmMaxValue",
        Index = 0x2503,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighHighLimitAlarmLevel", new CanOpenMapping<int>
      {
        ParameterId = "HighHighLimitAlarmLevel",
        Index = 0x250A,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighHighLimitAlarmHysteresis", new CanOpenMapping<int>
      {
        ParameterId = "HighHighLimitAlarmHysteresis",
        Index = 0x250B,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighHighLimitAlarmOnDelay", new CanOpenMapping<int>
      {
        ParameterId = "HighHighLimitAlarmOnDelay",
        Index = 0x250C,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighHighLimitAlarmOffDelay", new CanOpenMapping<int>
      {
        ParameterId = "HighHighLimitAlarmOffDelay",
        Index = 0x250D,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighHighLimitAlarmRelayEnable", new CanOpenMapping<bool>
      {
        ParameterId = "HighHighLimitAlarmRelayEnable",
        Index = 0x250E,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToBoolean,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromBoolean,
      });
      result.Add("HighLimitAlarmsCount", new CanOpenMapping<uint>
      {
        ParameterId = "HighLimitAlarmsCount",
        Index = 0x2511,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt16,
      });
      result.Add("HighLimitAlarmLevel", new CanOpenMapping<int>
      {
        ParameterId = "HighLimitAlarmLevel",
        Index = 0x251A,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighLimitAlarmHysteresis", new CanOpenMapping<int>
      {
        ParameterId = "HighLimitAlarmHysteresis",
        Index = 0x251B,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighLimitAlarmOnDelay", new CanOpenMapping<int>
      {
        ParameterId = "HighLimitAlarmOnDelay",
        Index = 0x251C,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighLimitAlarmOffDelay", new CanOpenMapping<int>
      {
        ParameterId = "HighLimitAlarmOffDelay",
        Index = 0x251D,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("HighLimitAlarmRelayEnable", new CanOpenMapping<bool>
      {
        ParameterId = "HighLimitAlarmRelayEnable",
        Index = 0x251E,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToBoolean,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromBoolean,
      });
      result.Add("LowLimitAlarmsCount", new CanOpenMapping<uint>
      {
        ParameterId = "LowLimitAlarmsCount",
        Index = 0x2521,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt16,
      });
      result.Add("LowLimitAlarmLevel", new CanOpenMapping<int>
      {
        ParameterId = "LowLimitAlarmLevel",
        Index = 0x252A,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLimitAlarmHysteresis", new CanOpenMapping<int>
      {
        ParameterId = "LowLimitAlarmHysteresis",
        Index = 0x252B,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLimitAlarmOnDelay", new CanOpenMapping<int>
      {
        ParameterId = "LowLimitAlarmOnDelay",
        Index = 0x252C,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLimitAlarmOffDelay", new CanOpenMapping<int>
      {
        ParameterId = "LowLimitAlarmOffDelay",
        Index = 0x252D,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLimitAlarmRelayEnable", new CanOpenMapping<bool>
      {
        ParameterId = "LowLimitAlarmRelayEnable",
        Index = 0x252E,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToBoolean,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromBoolean,
      });
      result.Add("LowLowLimitAlarmsCount", new CanOpenMapping<uint>
      {
        ParameterId = "LowLowLimitAlarmsCount",
        Index = 0x2531,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt16,
      });
      result.Add("LimitAlarmMinValue", new CanOpenMapping<int>
      {
        ParameterId = "LimitAlarmMinValue",
        Index = 0x2533,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLowLimitAlarmLevel", new CanOpenMapping<int>
      {
        ParameterId = "LowLowLimitAlarmLevel",
        Index = 0x253A,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLowLimitAlarmHysteresis", new CanOpenMapping<int>
      {
        ParameterId = "LowLowLimitAlarmHysteresis",
        Index = 0x253B,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLowLimitAlarmOnDelay", new CanOpenMapping<int>
      {
        ParameterId = "LowLowLimitAlarmOnDelay",
        Index = 0x253C,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLowLimitAlarmOffDelay", new CanOpenMapping<int>
      {
        ParameterId = "LowLowLimitAlarmOffDelay",
        Index = 0x253D,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("LowLowLimitAlarmRelayEnable", new CanOpenMapping<bool>
      {
        ParameterId = "LowLowLimitAlarmRelayEnable",
        Index = 0x253E,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToBoolean,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromBoolean,
      });
      result.Add("ConnectedDeviceOperationState", new CanOpenMapping<int>
      {
        ParameterId = "ConnectedDeviceOperationState",
        Index = 0x2540,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x00,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToEnum,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromEnum,
      });
      result.Add("ConnectedDeviceOperationTime", new CanOpenMapping<uint>
      {
        ParameterId = "ConnectedDeviceOperationTime",
        Index = 0x2545,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x03,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt32,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt32,
      });
      result.Add("ConnectedDeviceStartsCount", new CanOpenMapping<uint>
      {
        ParameterId = "ConnectedDeviceStartsCount",
        Index = 0x2541,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt16,
      });
      result.Add("AIThresholdValue", new CanOpenMapping<int>
      {
        ParameterId = "AIThresholdValue",
        Index = 0x254A,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("AIThresholdHysteresis", new CanOpenMapping<int>
      {
        ParameterId = "AIThresholdHysteresis",
        Index = 0x254B,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x11,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromInt16,
      });
      result.Add("CommunicationParameterHash", new CanOpenMapping<uint>
      {
        ParameterId = "CommunicationParameterHash",
        Index = 0x5F01,
        SubIndex = 0x01,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt16,
      });
      result.Add("ApplicationParameterHash", new CanOpenMapping<uint>
      {
        ParameterId = "ApplicationParameterHash",
        Index = 0x5F01,
        SubIndex = 0x02,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt16,
      });
      result.Add("LockDevice", new CanOpenMapping<uint>
      {
        ParameterId = "LockDevice",
        Index = 0x5F02,
        SubIndex = 0x00,
        Length = 1,
        EncodedData = 0x01,
        ConvertToTargetType = CanOpenConversionFunctions.ConvertToUInt16,
        ConvertFromTargetType = CanOpenConversionFunctions.ConvertFromUInt16,
      });

      return result;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BusMappings" /> class.
    /// </summary>
    public BusMappings()
    {
      this._canOpenMappings = CreateCanOpenMappings();

      this.ModifyBusMappings();
    }

    /// <summary>
    /// Gets the modbus mappings.
    /// </summary>
    public IDictionary<string, ModbusMapping> ModbusMappings { get; private set; }

    /// <summary>
    /// Gets the can open mappings.
    /// </summary>
    public IDictionary<string, CanOpenMapping> CanOpenMappings { get { return this._canOpenMappings; } }

    /// <summary>
    /// Whether the Modbus interface supports a write mask register or not.
    /// </summary>
    public bool ModbusWriteMaskRegisterIsSupported
    {
      get
      {
        return false;
      }
    }

    public static string ConvertToUtf8String(byte[] rawData)
    {
      return Encoding.UTF8.GetString(rawData).TrimEnd('\0');
    }

    public static byte[] ConvertFromUtf8String(string value, uint length)
    {
      var rawData = Encoding.UTF8.GetBytes(value);
      var result = new byte[length];

      System.Buffer.BlockCopy(rawData, 0, result, 0, rawData.Length > length ? (int)length : rawData.Length);

      return result;
    }

    private void ModifyBusMappings()
    {
      var deviceTag = (CanOpenMapping<string>)this._canOpenMappings["DeviceTag"];
      deviceTag.ConvertFromTargetType = ConvertFromUtf8String;
      deviceTag.ConvertToTargetType = ConvertToUtf8String;
    }
  }
}
