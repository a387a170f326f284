using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    /// <summary>
    /// Wraps each part of the task-based role access in its begin/end adapter; a part the core does
    /// not offer stays null.
    /// </summary>
    public partial class DeviceModelRoleAccessFacade
    {
        public DeviceModelRoleAccessFacade(IDeviceModelRoleAccessAsync core)
        {
            DeviceData = core.DeviceData == null ? null : new DeviceDataFacade(core.DeviceData);
            InstanceData = core.InstanceData == null ? null : new InstanceDataFacade(core.InstanceData);
            CommandFunction = core.CommandFunction == null ? null : new CommandFunctionFacade(core.CommandFunction);
            NetworkData = core.NetworkData;
            ProcessData = core.ProcessData == null ? null : new ProcessDataFacade(core.ProcessData);
            Comparison = core.Comparison == null ? null : new ComparisonFacade(core.Comparison);
            Reporting = core.Reporting == null ? null : new ReportingFacade(core.Reporting);
        }
    }
}
