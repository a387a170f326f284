using System;

namespace Telsarel.Core.Shared
{
    /// <summary>
    /// Selects which parameters a read or write covers. The values up to Simulation are the selections
    /// of CoreParameterData.GetParameterDataIdAndValues; the flag values from DActive on are combined by
    /// the views (device/instance data set active). ProtocolInfoTC: the details a device type check compares.
    /// </summary>
    [Flags]
    public enum Filter
    {
        None = 0,
        ProtocolInfo = 1,
        ProtocolInfoTC = 2,
        Special = 3,
        Modified = 4,
        ProcessValue = 5,
        Diagnosis = 6,
        Standard = 7,
        ModifiedStandard = 8,
        Simulation = 9,
        All = 10,
        Online = 11,
        WritableUnlocked = 12,
        ConfigurationItems = 13,
        ProcessDataItems = 14,
        ParameterDataItems = 15,
        ModifiedDataItems = 16,
        DataItems = 17,
        ReadableOnly = 18,
        WritableOnly = 19,
        DeviceFilter = 21,
        OnlineData = 22,
        OfflineData = 23,
        OfflineDataOnly = 24,
        ChangedOfflineDataOnly = 25,
        FunctionComparison = 26,
        SynchronizeDeviceAddress = 27,
        NoFilter = 28,
        Observe = 29,
        OnlineParameter = 30,
        OnlyMappable = 31,
        CheckDevice = 32,
        Device = 33,
        DActive = 0x100,
        IActive = 0x200,
        DeviceParameter = 0x400,
        GlobalParameter = 0x800,
        CommunicationChannel = 0x1000,
        Properties = 0x2000
    }
}
