// Stand-in for Cynorix.Dtm.IReporting, an interface of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm
{
    public interface IReporting
    {
    }
}
