/*
 * Nests one static class per analog input parameter, each holding its parameter id as Id, so
 * callers write AIParameters.AIRange.Id.
 */
using Telsarel.Dtm.Act20cCM.Shared.Definitions;

namespace Telsarel.Dtm.Act20cCM.Shared
{
    /// <summary>
    /// The parameters of the analog input; each names its parameter id.
    /// </summary>
    public static class AIParameters
    {
        public static class AIMeasuringMethod { public const string Id = ParameterIds.AIMeasuringMethod; }
        /// <summary>
        /// Same id as Constants.AIRange in the business logic, since both read
        /// ParameterIds.AIRange.
        /// </summary>
        public static class AIRange { public const string Id = ParameterIds.AIRange; }
        public static class AISimulationActive { public const string Id = ParameterIds.AISimulationActive; }
        public static class AISimulationValue { public const string Id = ParameterIds.AISimulationValue; }
        public static class AIState { public const string Id = ParameterIds.AIState; }
        public static class AIThresholdHysteresis { public const string Id = ParameterIds.AIThresholdHysteresis; }
        /// <summary>
        /// This parameter's value rule in DependencyImplementationCore takes the AI range as input.
        /// </summary>
        public static class AIThresholdValue { public const string Id = ParameterIds.AIThresholdValue; }
        public static class AIValue { public const string Id = ParameterIds.AIValue; }
    }
}
