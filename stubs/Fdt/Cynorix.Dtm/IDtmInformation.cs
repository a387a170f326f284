// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmInformation interface.
namespace Cynorix.Dtm
{
    public interface IDtmInformation
    {
        DtmInfo GetDtmInfo();
    }
}
