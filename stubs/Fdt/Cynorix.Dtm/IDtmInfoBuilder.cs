// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtmInfoBuilder interface.
namespace Cynorix.Dtm
{
    public interface IDtmInfoBuilder : IDtmInformation
    {
    }
}
