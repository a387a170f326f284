// Stand-in for Cynorix.Dtm.DataAccess.IDeviceData, an interface of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public interface IDeviceData
    {
    }
}
