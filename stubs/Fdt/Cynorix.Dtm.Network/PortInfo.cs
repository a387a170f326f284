// Stand-in for Cynorix.Dtm.Network.PortInfo, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Network
{
    public class PortInfo
    {
    }
}
