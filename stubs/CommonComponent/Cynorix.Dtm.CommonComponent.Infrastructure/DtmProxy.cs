// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Fdt.Frame;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>The frame's handle on a DTM instance of the project: its label and network data.</summary>
    public class DtmProxy : IDtmProxy
    {
        private readonly IDeviceModel _deviceModel;

        public DtmProxy(IDeviceModel deviceModel, string dtmSystemGuiLabel)
        {
            _deviceModel = deviceModel;
            DtmSystemGuiLabel = dtmSystemGuiLabel;
        }

        public string DtmSystemGuiLabel { get; }

        public INetworkData NetworkData => _deviceModel.NetworkData;

        public IComparison Comparison => _deviceModel.Comparison;

        public IDeviceData DeviceData => _deviceModel.DeviceData;

        public IInstanceData InstanceData => _deviceModel.InstanceData;

        public IHardwareInformation HardwareInformation => _deviceModel.HardwareInformation;

        public IPorts Ports => _deviceModel.Ports;

        public IProcessData ProcessData => _deviceModel.ProcessData;

        public IReporting Reporting => _deviceModel.Reporting;

        public IDtmMessaging DtmMessaging => _deviceModel.DtmMessageConnector == null ? null : new RuntimeDtmMessaging(_deviceModel.DtmMessageConnector);

        // Not kept by this stand-in: the DTM's type and role access.

        public Guid DtmSystemTag { get; set; }

        public TypeInfo DtmType => null;

        public IDtmProxyRoleAccess GetDtmProxyRoleAccess(Guid roleId) => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }
}
