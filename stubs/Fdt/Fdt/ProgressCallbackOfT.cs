// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt
{
    /// <summary>Reports the progress of a long operation together with its partial result.</summary>
    public delegate void ProgressCallback<T>(ProgressInfo<T> progressInfo, object asyncState);
}
