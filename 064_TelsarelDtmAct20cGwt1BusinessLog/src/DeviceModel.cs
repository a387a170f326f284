/*
 * Marks this device model with DtmDeviceModel, and its facade base is built on a new
 * DeviceModelAsync instance.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    [DtmDeviceModel]
    public sealed class DeviceModel : DeviceModelFacadeBase
    {
        public DeviceModel() : base(new DeviceModelAsync())
        {
        }
    }
}
