// Stand-in for Cynorix.Dtm.Network.IPorts, an interface of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.Network
{
    public interface IPorts
    {
    }
}
