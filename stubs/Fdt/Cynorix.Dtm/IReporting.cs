// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>Creates a DTM's reports.</summary>
    public interface IReporting
    {
    }
}
