// Stand-in for the FDT 2 standard's Fdt.Frame.IDtmProxyRoleAccess interface.
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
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
