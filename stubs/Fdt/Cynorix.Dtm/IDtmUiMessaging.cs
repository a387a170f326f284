// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmUiMessaging interface.
namespace Cynorix.Dtm
{
    public interface IDtmUiMessaging
    {
    }
}
