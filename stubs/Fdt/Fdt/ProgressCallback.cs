// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt
{
    /// <summary>Reports the progress of a long operation (percent 0..100, text).</summary>
    public delegate void ProgressCallback(int percent, string message);
}
