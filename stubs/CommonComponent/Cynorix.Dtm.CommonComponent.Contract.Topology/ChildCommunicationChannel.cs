// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.ChildCommunicationChannel, the DTM component runtime's channel a communication DTM offers its children (communication, sub-topology, optional scanning).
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
