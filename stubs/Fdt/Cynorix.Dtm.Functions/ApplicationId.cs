// Stands in for the FDT 2 standard's ApplicationId (Cynorix.Dtm.Functions): the standard function ids.
namespace Cynorix.Dtm.Functions
{
    public enum ApplicationId
    {
        fdtConfiguration = 400,
        fdtParameterize = 401,
        fdtObserve = 402,
        fdtDiagnosis = 403,
        fdtOfflineCompare = 404,
        fdtOnlineCompare = 405,
        fdtAuditTrail = 406,
        fdtPrint = 407,
        fdtOnlineParameterize = 408,
        DeviceConfiguration,
        Diagnostics,
        None,
        OnlineParameterization,
        OfflineParameterization,
        Observe,
        Diagnosis,
        Compare,
        ConfigurationReport,
        OfflineParameterReport,
        OnlineParameterReport,
        FdtReportingXhtml1,
        FdtReportingTableXhtml,
        HW_CUSTOM
    }
}
