/*
 * Wraps a network-info validation core for the synchronous INetworkInfoValidation interface that
 * DeviceModelFacadeBase exposes.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public partial class NetworkInfoValidationFacade : Facade<INetworkInfoValidationAsync>, INetworkInfoValidation
    {
        public NetworkInfoValidationFacade(INetworkInfoValidationAsync core) : base(core)
        {
        }
    }
}
