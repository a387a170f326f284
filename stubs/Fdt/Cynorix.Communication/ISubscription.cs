// Stand-in for the FDT 2 standard's Cynorix.Communication.ISubscription interface.
namespace Cynorix.Communication
{
    public interface ISubscription
    {
    }
}
