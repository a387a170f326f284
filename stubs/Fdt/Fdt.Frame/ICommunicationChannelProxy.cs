// Stand-in for the FDT 2 standard's Fdt.Frame.ICommunicationChannelProxy interface.
namespace Fdt.Frame
{
    public interface ICommunicationChannelProxy
    {
    }
}
