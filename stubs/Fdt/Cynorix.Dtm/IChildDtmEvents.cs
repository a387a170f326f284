// Stand-in for the FDT 2 standard's Cynorix.Dtm.IChildDtmEvents interface.
namespace Cynorix.Dtm
{
    public interface IChildDtmEvents
    {
    }
}
