// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDeviceModelRoleAccess, a interface of the DTM component runtime (only what the parts call).
using System;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDeviceModelRoleAccess
    {
    }
}
