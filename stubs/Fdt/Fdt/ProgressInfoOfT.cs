// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt
{
    /// <summary>Progress of a long operation with the result gathered so far.</summary>
    public class ProgressInfo<T> : ProgressInfo
    {
        public ProgressInfo() : base(0)
        {
        }

        public T IntermediateResult { get; set; }
    }
}
