// Stand-in for the FDT 2 standard's Cynorix.Dtm.IHardwareInformation interface.
namespace Cynorix.Dtm
{
    public interface IHardwareInformation
    {
    }
}
