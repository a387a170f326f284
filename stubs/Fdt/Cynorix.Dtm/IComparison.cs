// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>Compares a DTM's data set with another data set or with the device.</summary>
    public interface IComparison
    {
    }
}
