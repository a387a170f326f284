// Stand-in for the FDT 2 standard's Cynorix.Communication.ISubTopology interface.
namespace Cynorix.Communication
{
    public interface ISubTopology
    {
    }
}
