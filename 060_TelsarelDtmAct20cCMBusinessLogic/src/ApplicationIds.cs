/*
 * Maps the names of the functions offered to the frame to their numeric ids, most taken from
 * UiFunctionId and the factory-reset id from a shared constant.
 */
namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    /// <summary>
    /// Function ids of the DTM functions offered to the frame.
    /// </summary>
    internal static class ApplicationIds
    {
        public const int Diagnosis = (int)UiFunctionId.Diagnosis;
        /// <summary>
        /// Simulate takes the ObserveGroup id, so its value is 5.
        /// </summary>
        public const int Simulate = (int)UiFunctionId.ObserveGroup;
        public const int Observe = (int)UiFunctionId.Observe;
        public const int OfflineParameterize = (int)UiFunctionId.OfflineParameterization;
        public const int OnlineParameterize = (int)UiFunctionId.Parameter;
        public const int ResetToFactoryDefaults = Shared.Definitions.DefinedConstants.RestoreFactoryDefaultsDialogFunctionId;
        public const int ResetConditionMonitoring = (int)UiFunctionId.ResetConditionMonitoring;
    }
}
