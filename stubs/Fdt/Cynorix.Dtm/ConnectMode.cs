// Stand-in for Cynorix.Dtm.ConnectMode, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm
{
    public enum ConnectMode
    {
        Normal,
        OnDemand,
        Permanent,
        Simulation,
        Reconnect,
        Permanentonline
    }
}
