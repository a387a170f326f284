/*
 * Sets up the shared online data update service for this device. It passes the model, device
 * communication, event aggregator and communication provider to the base, together with the fixed
 * value 1000, and adds nothing of its own.
 */
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication
{
    public class Act20pPriveLorOnlineDataUpdateService : Common.BusinessLogic.OnlineDataUpdateService
    {
        public Act20pPriveLorOnlineDataUpdateService(
            DeviceModelBase deviceModel, 
            IDeviceCommunication deviceCommunication, 
            IEventAggregator eventAggregator, 
            CommunicationProviderBase communicationProvider) 
            : base(deviceModel, deviceCommunication, 1000, eventAggregator, communicationProvider)
        {
        }
    }
}
