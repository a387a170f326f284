// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDeviceModel, an interface of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDeviceModel
    {
    }
}
