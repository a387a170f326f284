/*
 * Base for a communication provider over a device model that also has to list its communication
 * channel configurations.
 */
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.Communication.Gateway
{
    public abstract class GatewayCommunicationControllerBase : CommunicationProviderBase
    {
        protected GatewayCommunicationControllerBase(DeviceModelBase deviceModel) : base(deviceModel)
        {}
        public abstract List<CommunicationChannelConfiguration> GetChannelConfigurations();
    }
}
