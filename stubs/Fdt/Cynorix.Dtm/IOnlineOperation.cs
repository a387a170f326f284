// Stand-in for the FDT 2 standard's Cynorix.Dtm.IOnlineOperation interface.
namespace Cynorix.Dtm
{
    public interface IOnlineOperation
    {
    }
}
