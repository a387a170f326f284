// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>Whether a device type can communicate with its device.</summary>
    public enum CommunicationCapability
    {
        None,
        Online,
        OnlineAndOffline
    }
}
