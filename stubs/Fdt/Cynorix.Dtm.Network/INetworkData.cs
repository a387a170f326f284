// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Network
{
    /// <summary>A DTM's network data: its protocols and its addresses in them.</summary>
    public interface INetworkData
    {
    }
}
