// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDeviceModelRoleAccess, an interface of the DTM component runtime: the parts of a device model one role may use (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDeviceModelRoleAccess
    {
        Cynorix.Dtm.DataAccess.IDeviceData DeviceData { get; }

        Cynorix.Dtm.DataAccess.IInstanceData InstanceData { get; }

        Cynorix.Dtm.Functions.ICommandFunction CommandFunction { get; }

        Cynorix.Dtm.Network.INetworkData NetworkData { get; }

        Cynorix.Dtm.IO.IProcessData ProcessData { get; }

        Cynorix.Dtm.IComparison Comparison { get; }

        Cynorix.Dtm.IReporting Reporting { get; }
    }
}
