// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmMessaging interface.
namespace Cynorix.Dtm
{
    public interface IDtmMessaging
    {
    }
}
