// Stand-in for Cynorix.Dtm.OnlineState, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm
{
    public enum OnlineState
    {
        Connected,
        DisconnectionPhase1,
        Online,
        Synchronous
    }
}
