using System;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    /// <summary>
    /// Constants of the business logic: the device type ids of the catalogue, the parameter ids the
    /// scaling and validation rules read, and the property ids they address.
    /// </summary>
    internal static class Constants
    {
        public static readonly Guid Cmt10DeviceTypeId = Configuration.Constants.Cmt10DeviceTypeId;
        public static readonly Guid Cml10DeviceTypeId = Configuration.Constants.Cml10DeviceTypeId;
        public static readonly Guid Cmt60DeviceTypeId = Configuration.Constants.Cmt60DeviceTypeId;

        public const string AIRange = ParameterIds.AIRange;
        public const string AIMeasuringMethod = ParameterIds.AIMeasuringMethod;
        public const string AORange = ParameterIds.AORange;
        public const string AOFaultBehavior = ParameterIds.AOFaultBehavior;
        public const string AOSubstituteValue = ParameterIds.AOSubstituteValue;
        public const string HighLimitAlarmLevel = ParameterIds.HighLimitAlarmLevel;
        public const string LowLimitAlarmLevel = ParameterIds.LowLimitAlarmLevel;
        public const string LowLowLimitAlarmLevel = ParameterIds.LowLowLimitAlarmLevel;

        /// <summary>
        /// The device tag holds at most this many bytes in UTF-8 (the length the device model sets on it).
        /// </summary>
        public const int MaximumDeviceTagLength = 32;

        /// <summary>
        /// Property ids of a parameter.
        /// </summary>
        public static class ParameterPropertyIds
        {
            public const ushort Name = PropertyIds.Label;
            public const ushort Value = PropertyIds.Value;
            public const ushort Maximum = PropertyIds.MaximumValue;
            public const ushort Minimum = PropertyIds.MinimumValue;
            public const ushort ScaledValue = Model.CmPropertyIds.ScaledValue;
        }
    }
}
