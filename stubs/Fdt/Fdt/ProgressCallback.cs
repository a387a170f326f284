// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt
{
    /// <summary>Reports the progress of a long operation.</summary>
    public delegate void ProgressCallback(ProgressInfo progressInfo, object asyncState);
}
