// Stand-in for Fdt.ApplicationId, an enum of the FDT 2 standard (only what the parts call).
namespace Fdt
{
    public enum ApplicationId
    {
        Standard,
        Parameterization,
        OfflineParameterization,
        OnlineParameterization,
        Diagnosis,
        Diagnostics,
        Monitor,
        MonitoringFunction,
        Simulation,
        SimulationFunction,
        CalibrationFunction,
        ConfigurationFunction,
        OnlineConfigurationFunction,
        OnlineComparisonFunction,
        DeviceConfiguration,
        ConfigurationReport,
        OfflineParameterReport,
        OnlineParameterReport,
        FdtReportingXhtml1,
        FdtReportingTableXhtml,
        Engineering,
        Inspector,
        Operator,
        HW_CUSTOM,
        fdtConfiguration = 400,
        fdtParameterize = 401,
        fdtObserve = 402,
        fdtDiagnosis = 403,
        fdtOfflineCompare = 404,
        fdtOnlineCompare = 405,
        fdtAuditTrail = 406,
        fdtPrint = 407,
        fdtOnlineParameterize = 408
    }
}
