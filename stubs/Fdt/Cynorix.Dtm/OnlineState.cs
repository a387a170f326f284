// Stand-in for the FDT 2 standard's OnlineState: the connection state of a DTM.
namespace Cynorix.Dtm
{
    public enum OnlineState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
        Disturbed,
        DisconnectionPhase1,
        Online,
        Synchronous,
        StandBy,
        ConnectedCheckingDevice,
        NotConnectedStandby,
        ConnectedOnline,
        NotConnectedDisturbed
    }
}
