/*
 * Device model that hands the core base class this device's data and communication objects, then
 * adds UI message handlers for factory-default restore and the simulation page under their
 * function ids.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Act20mFrqAo.Dtm.MessageHandlers;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;

namespace Telsarel.Act20mFrqAo.Dtm
{
    [DtmDeviceModel]
    public class DeviceModel : CoreDeviceModel
    {
        public DeviceModel()
            : base(new Act20mFreqAoData(),
                   new Act20mFrqAoCommunication())
        {
        }
        
        protected override void Initialize(ICoreDeviceModel coreDeviceModel)
        {
            // Base initialization runs first, so the handlers are added to the
            // FunctionMessageHandlers it sets up.
            base.Initialize(coreDeviceModel);
            // Each handler receives this model, through which it reaches the device communication
            // object.
            FunctionMessageHandlers.Add(Constant.ResetFactoryFunctionId, new RestoreFactoryDefaultsUiMessageHandler(this));
            FunctionMessageHandlers.Add(Constant.SimulationPageFunctionId, new SimulationUiMessageHandler(this));
        }
    }
}
