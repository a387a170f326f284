/*
 * Builds a ChildCommunicationChannel by wrapping task-based child communication, sub-topology and,
 * optionally, scanning objects in their facades, and exposes that channel with a pass-through for
 * its sequential-communication switch.
 */
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public sealed class ChildCommunicationChannelAsync
    {
		public ChildCommunicationChannelAsync(IChildCommunicationAsync communication, IChildSubTopologyAsync subTopology)
        {
			ChildCommunicationChannel = new ChildCommunicationChannel(new ChildCommunicationFacade(communication), new ChildSubTopologyFacade(subTopology));
        }

		/// <summary>
		/// This form also wraps scanning, while the two-argument form builds the channel without a
		/// scanning facade.
		/// </summary>
		public ChildCommunicationChannelAsync(IChildCommunicationAsync communication, IChildSubTopologyAsync subTopology, IChildScanningAsync scanning)
        {
			ChildCommunicationChannel = new ChildCommunicationChannel(new ChildCommunicationFacade(communication), new ChildSubTopologyFacade(subTopology), new ChildScanningFacade(scanning));
        }

        /// <summary>
        /// Holds no value of its own: reads and writes go straight to the wrapped channel, so this
        /// property and the channel always agree.
        /// </summary>
        public bool UseSequentialCommunication {
			get { return ChildCommunicationChannel.UseSequentialCommunication; }
			set { ChildCommunicationChannel.UseSequentialCommunication = value; }
		}

		public ChildCommunicationChannel ChildCommunicationChannel { get; }
    }
}
