namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    /// <summary>
    /// Function ids of the user interface functions (the ids the GUI functions are registered with).
    /// </summary>
    internal enum UiFunctionId
    {
        Diagnosis = 4,
        ObserveGroup = 5,
        Observe = 6,
        OfflineParameterization = 8,
        Parameter = 10,
        ResetConditionMonitoring = Shared.Definitions.DefinedConstants.ResetConditionMonitoringDialogFunctionId
    }
}
