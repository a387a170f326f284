// Stands in for the container's ICommChannelNode: a communication channel of the environment at the topology root.
using Fdt;

namespace OEMFDTContainer.Runtime
{
    public interface ICommChannelNode : ITopologyNode
    {
        BusCategory[] SupportedProtocols { get; }
    }
}
