// Stand-in for the FDT 2 standard's Fdt.Frame.IDtmProxy interface.
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;

namespace Fdt.Frame
{
    public interface IDtmProxy : IDisposable
    {
        IComparison Comparison { get; }
        IDeviceData DeviceData { get; }
        IDtmMessaging DtmMessaging { get; }
        string DtmSystemGuiLabel { get; }
        System.Guid DtmSystemTag { get; }
        TypeInfo DtmType { get; }
        IDtmProxyRoleAccess GetDtmProxyRoleAccess(System.Guid roleId);
        IHardwareInformation HardwareInformation { get; }
        IInstanceData InstanceData { get; }
        INetworkData NetworkData { get; }
        IPorts Ports { get; }
        IProcessData ProcessData { get; }
        IReporting Reporting { get; }
    }
}
