// Stands in for the container's DTMStateEnum: the life and communication state of a DTM instance.
// Values below csOnline are offline states (the network view enables "online" for them).
namespace OEMFDTContainer.Runtime
{
    public enum DTMStateEnum
    {
        csUndefined = 0,
        csRunning = 1,
        csOffline = 2,
        csOnline = 3,
        csOnlineExtended = 4,
        csBusy = 5
    }
}
