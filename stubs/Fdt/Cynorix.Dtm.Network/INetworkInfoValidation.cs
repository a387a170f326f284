// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Network
{
    /// <summary>Checks network settings of a DTM.</summary>
    public interface INetworkInfoValidation
    {
    }
}
