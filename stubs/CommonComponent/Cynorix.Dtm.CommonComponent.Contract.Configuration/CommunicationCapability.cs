// Stand-in for the DTM component runtime's CommunicationCapability: how a device type's DTM reaches its device.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public enum CommunicationCapability
    {
        None,
        DeviceToComDtm,
        Acyclic,
        Online,
        OnlineAndOffline
    }
}
