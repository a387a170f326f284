// Stands in for the container's ICommChannelProxy: one communication channel of a DTM.
using Fdt;

namespace OEMFDTContainer.Runtime
{
    public interface ICommChannelProxy
    {
        string ChannelID { get; }

        string ChannelLabel { get; }

        BusCategory[] SupportedProtocols { get; }
    }
}
