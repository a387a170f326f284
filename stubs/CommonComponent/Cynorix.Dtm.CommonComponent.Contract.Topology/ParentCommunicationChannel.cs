// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>The channel of the parent DTM that this DTM communicates through.</summary>
    public class ParentCommunicationChannel : IParentCommunicationChannel
    {
        public ParentCommunicationChannel(IParentCommunication communication)
        {
            Communication = communication;
        }

        public IParentCommunication Communication { get; }

        public Cynorix.Communication.IScanning Scanning { get; set; }

        public System.Collections.Generic.IEnumerable<Fdt.BusCategory> SupportedProtocols { get; set; }

        public bool UseSequentialCommunication { get; set; }
    }
}
