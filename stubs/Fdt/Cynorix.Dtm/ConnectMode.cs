// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>Why a DTM connects: normally, again after a disturbance, or to stay online.</summary>
    public enum ConnectMode
    {
        Normal,
        Reconnect,
        Permanentonline
    }
}
