// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.IO
{
    /// <summary>A DTM's process data (I/O signals).</summary>
    public interface IProcessData
    {
    }
}
