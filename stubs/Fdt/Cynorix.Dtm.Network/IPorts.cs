// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Network
{
    /// <summary>The ports (connection points) of a DTM.</summary>
    public interface IPorts
    {
    }
}
