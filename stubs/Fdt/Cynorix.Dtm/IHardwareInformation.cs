// Stand-in for Cynorix.Dtm.IHardwareInformation, an interface of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm
{
    public interface IHardwareInformation
    {
    }
}
