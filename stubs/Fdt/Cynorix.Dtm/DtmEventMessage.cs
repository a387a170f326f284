// Stand-in for Cynorix.Dtm.DtmEventMessage, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm
{
    public class DtmEventMessage
    {
    }
}
