/*
 * Nests one static class per analog output parameter, each holding its parameter id as Id.
 */
using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.Shared
{
    /// <summary>
    /// The parameters of the analog output; each names its parameter id.
    /// </summary>
    public static class AOParameters
    {
        /// <summary>
        /// The value rules for fault behavior and substitute value both take the AO range as input.
        /// </summary>
        public static class AOFaultBehavior { public const string Id = ParameterIds.AOFaultBehavior; }
        /// <summary>
        /// Same id as Constants.AORange and CmConstants.Parameters.COParameters.AORange.
        /// </summary>
        public static class AORange { public const string Id = ParameterIds.AORange; }
        public static class AOSimulationActive { public const string Id = ParameterIds.AOSimulationActive; }
        public static class AOSimulationValue { public const string Id = ParameterIds.AOSimulationValue; }
        public static class AOSubstituteValue { public const string Id = ParameterIds.AOSubstituteValue; }
        public static class TransferFunction { public const string Id = ParameterIds.TransferFunction; }
    }
}
