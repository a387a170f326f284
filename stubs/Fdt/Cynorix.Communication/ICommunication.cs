// Stand-in for the FDT 2 standard's Cynorix.Communication.ICommunication interface.
namespace Cynorix.Communication
{
    public interface ICommunication
    {
    }
}
