// Stands in for the container's ConnectMode: how a DTM goes online.
namespace OEMFDTContainer.Runtime
{
    public enum ConnectMode
    {
        cmOnline,
        cmOnlineExtended
    }
}
