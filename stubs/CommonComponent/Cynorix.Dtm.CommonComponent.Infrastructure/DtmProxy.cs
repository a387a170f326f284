// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Cynorix.Dtm.CommonComponent.Contract;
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

        public void Dispose()
        {
        }
    }
}
