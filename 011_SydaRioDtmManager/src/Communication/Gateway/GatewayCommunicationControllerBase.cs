/*
 * Abstract base for gateway communication providers, which adds a required channel-configuration
 * query to CommunicationProviderBase and passes its constructor arguments on unchanged.
 */
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.Communication.Gateway
{
    public abstract class GatewayCommunicationControllerBase : CommunicationProviderBase
    {
        /// <summary>
        /// Gets the channel configurations.
        /// </summary>
        /// <returns>Channel config list.</returns>
        public abstract List<CommunicationChannelConfiguration> GetChannelConfigurations();

        /// <summary>
        /// Protected, so only derived gateway controllers can build it; both arguments go straight
        /// to the base constructor with no checks here.
        /// </summary>
        protected GatewayCommunicationControllerBase(DeviceModelBase deviceModel, NetworkDataBase networkDataBase)
            : base(deviceModel, networkDataBase)
        {
        }
    }
}
