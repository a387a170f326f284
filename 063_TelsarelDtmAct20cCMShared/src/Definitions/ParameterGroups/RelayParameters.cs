using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.Shared
{
    /// <summary>
    /// The parameters of the relay output; each names its parameter id.
    /// </summary>
    public static class RelayParameters
    {
        public static class RelayMode { public const string Id = ParameterIds.RelayMode; }
        public static class RelaySimulationActive { public const string Id = ParameterIds.RelaySimulationActive; }
        public static class RelaySimulationValue { public const string Id = ParameterIds.RelaySimulationValue; }
    }
}
