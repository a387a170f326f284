// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmRoleAccess interface.
using System;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;

namespace Cynorix.Dtm
{
    public interface IDtmRoleAccess : IDisposable
    {
        ICommandFunction CommandFunction { get; }
        IComparison Comparison { get; }
        IDeviceData DeviceData { get; }
        IFunction Functions { get; }
        IInstanceData InstanceData { get; }
        INetworkData NetworkData { get; }
        IProcessData ProcessData { get; }
        IReporting Reporting { get; }
    }
}
