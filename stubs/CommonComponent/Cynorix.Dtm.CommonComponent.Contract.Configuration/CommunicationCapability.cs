// Stand-in for the DTM component runtime's CommunicationCapability: whether and how a device type talks to children.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public enum CommunicationCapability
    {
        None,
        Acyclic
    }
}
