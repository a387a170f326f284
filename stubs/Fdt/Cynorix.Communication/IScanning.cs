// Stand-in for the FDT 2 standard's Cynorix.Communication.IScanning interface.
namespace Cynorix.Communication
{
    public interface IScanning
    {
    }
}
