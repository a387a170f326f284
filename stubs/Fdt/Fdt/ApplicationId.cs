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
    }
}
