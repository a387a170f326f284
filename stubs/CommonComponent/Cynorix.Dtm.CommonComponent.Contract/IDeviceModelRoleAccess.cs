// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDeviceModelRoleAccess, an interface of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDeviceModelRoleAccess
    {
    }
}
