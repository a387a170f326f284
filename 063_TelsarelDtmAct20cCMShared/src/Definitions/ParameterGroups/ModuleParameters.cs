using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.Shared
{
    /// <summary>
    /// The parameters of the module (identification and parameter hash); each names its parameter id.
    /// </summary>
    public static class ModuleParameters
    {
        public static class ApplicationParameterHash { public const string Id = ParameterIds.ApplicationParameterHash; }
        public static class DeviceTag { public const string Id = ParameterIds.DeviceTag; }
        public static class HardwareVersion { public const string Id = ParameterIds.HardwareVersion; }
        public static class SerialNumber { public const string Id = ParameterIds.SerialNumber; }
    }
}
