// Stand-in for the FDT 2 standard's Cynorix.Dtm.IO.IProcessData interface.
namespace Cynorix.Dtm.IO
{
    public interface IProcessData
    {
    }
}
