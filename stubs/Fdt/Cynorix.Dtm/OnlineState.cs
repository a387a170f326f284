// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>The connection state of a DTM to its device.</summary>
    public enum OnlineState
    {
        NotConnectedStandby,
        ConnectedCheckingDevice,
        ConnectedOnline,
        Disconnecting,
        NotConnectedDisturbed
    }
}
