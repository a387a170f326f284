// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IParentCommunicationChannel, an interface of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IParentCommunicationChannel
    {
        IParentCommunication Communication { get; }

        Cynorix.Communication.IScanning Scanning { get; }

        System.Collections.Generic.IEnumerable<Fdt.BusCategory> SupportedProtocols { get; }

        bool UseSequentialCommunication { get; set; }
    }
}
