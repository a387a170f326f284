// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.ChildCommunicationChannel, the DTM component runtime's channel a communication DTM offers its children (communication, sub-topology, optional scanning).
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public class ChildCommunicationChannel
    {
        public ChildCommunicationChannel(IChildCommunication communication, IChildSubTopology subTopology)
            : this(communication, subTopology, null)
        {
        }

        public ChildCommunicationChannel(IChildCommunication communication, IChildSubTopology subTopology, IChildScanning scanning)
        {
            Communication = communication;
            SubTopology = subTopology;
            Scanning = scanning;
        }

        public IChildCommunication Communication { get; private set; }

        public IChildSubTopology SubTopology { get; private set; }

        public IChildScanning Scanning { get; private set; }

        /// <summary>Gets or sets whether the children's requests are handed on one after another.</summary>
        public bool UseSequentialCommunication { get; set; }
    }
}
