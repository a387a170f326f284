// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Functions
{
    /// <summary>The standard applications a function can stand for.</summary>
    public enum ApplicationId
    {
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
        FdtReportingTableXhtml
    }
}
