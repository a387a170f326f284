// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.Functions
{
    /// <summary>Runs a DTM's command functions.</summary>
    public interface ICommandFunction
    {
    }
}
