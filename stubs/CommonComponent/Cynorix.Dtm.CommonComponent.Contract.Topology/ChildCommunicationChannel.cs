// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.ChildCommunicationChannel, a class of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public class ChildCommunicationChannel
    {
        public ChildCommunicationChannel(IChildCommunication communication, IChildSubTopology subTopology, IChildScanning scanning = null)
        {
            Communication = communication;
            SubTopology = subTopology;
            Scanning = scanning;
        }

        public IChildCommunication Communication { get; }

        public IChildSubTopology SubTopology { get; }

        public IChildScanning Scanning { get; }

        /// <summary>True: the children's communication requests are handled one after another.</summary>
        public bool UseSequentialCommunication { get; set; }
    }
}
