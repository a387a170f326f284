// Stand-in for the FDT 2 standard's Fdt.Frame.IDtmProxyRoleAccess interface.
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;

namespace Fdt.Frame
{
    public interface IDtmProxyRoleAccess : IDisposable
    {
        IComparison Comparison { get; }
        IDeviceData DeviceData { get; }
        IInstanceData InstanceData { get; }
        INetworkData NetworkData { get; }
        IProcessData ProcessData { get; }
        IReporting Reporting { get; }
    }
}
