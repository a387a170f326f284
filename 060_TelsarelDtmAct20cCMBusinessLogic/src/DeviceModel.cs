/*
 * Wraps a new DeviceModelAsync in the facade base class and marks this class as the DTM's device
 * model.
 */
using Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    [Cynorix.Dtm.CommonComponent.Contract.Configuration.DtmDeviceModel]
    public class DeviceModel : DeviceModelFacadeBase
    {
        public DeviceModel() : base(new DeviceModelAsync())
        {
        }
    }
}
