using Cynorix.Dtm.Network;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    /// <summary>
    /// Task-based counterpart of <see cref="Cynorix.Dtm.CommonComponent.Contract.IDeviceModelRoleAccess"/>:
    /// the parts of the device model a role may use. A part the role may not use is null.
    /// </summary>
    public interface IDeviceModelRoleAccessAsync
    {
        IDeviceDataAsync DeviceData { get; }

        IInstanceDataAsync InstanceData { get; }

        ICommandFunctionAsync CommandFunction { get; }

        INetworkData NetworkData { get; }

        IProcessDataAsync ProcessData { get; }

        IComparisonAsync Comparison { get; }

        IReportingAsync Reporting { get; }
    }
}
