// Stand-in for the FDT 2 standard's Cynorix.Dtm.Channels.IChannels interface.
namespace Cynorix.Dtm.Channels
{
    public interface IChannels
    {
    }
}
