// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>The channel a parent DTM offers its children: communication, sub-topology and scanning.</summary>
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
