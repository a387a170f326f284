/*
 * Contract that returns port information asynchronously and takes no arguments.
 */
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.Network;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IPortsAsync
    {
        Task<PortInfo> GetPortInfoAsync();
    }
}
