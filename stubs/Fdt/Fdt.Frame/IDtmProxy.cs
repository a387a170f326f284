// Stand-in for the FDT 2 standard's Fdt.Frame.IDtmProxy interface.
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
    public interface IDtmProxy : IDisposable
    {
        Cynorix.Dtm.IComparison Comparison { get; }
        Cynorix.Dtm.DataAccess.IDeviceData DeviceData { get; }
        Cynorix.Dtm.IDtmMessaging DtmMessaging { get; }
        string DtmSystemGuiLabel { get; }
        System.Guid DtmSystemTag { get; }
        Cynorix.Dtm.TypeInfo DtmType { get; }
        Fdt.Frame.IDtmProxyRoleAccess GetDtmProxyRoleAccess(System.Guid roleId);
        Cynorix.Dtm.IHardwareInformation HardwareInformation { get; }
        Cynorix.Dtm.DataAccess.IInstanceData InstanceData { get; }
        Cynorix.Dtm.Network.INetworkData NetworkData { get; }
        Cynorix.Dtm.Network.IPorts Ports { get; }
        Cynorix.Dtm.IO.IProcessData ProcessData { get; }
        Cynorix.Dtm.IReporting Reporting { get; }
    }
}
