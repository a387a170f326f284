/*
 * Answers port queries with an already completed task holding an empty port list, so callers find
 * no ports.
 */
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.Network;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
  public class GwtPorts : IPortsAsync
  {
    public Task<PortInfo> GetPortInfoAsync()
    {
      // Return an empty port list.
      return Task.FromResult(new PortInfo(new FdtList<Port>()));
    }
  }
}
