// Stand-in for the FDT 2 standard's Cynorix.Communication.ICommunicationChannel interface.
namespace Cynorix.Communication
{
    public interface ICommunicationChannel
    {
    }
}
