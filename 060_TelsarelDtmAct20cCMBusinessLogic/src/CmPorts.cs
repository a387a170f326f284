/*
 * Reports the device's ports as an already-completed task carrying an empty port list.
 */
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.Network;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    internal class CmPorts : IPortsAsync
    {
        public Task<PortInfo> GetPortInfoAsync()
        {
            return Task.FromResult(new PortInfo(new FdtList<Port>()));
        }
    }
}
