// Stand-in for the FDT 2 standard's ProgressInfo<T>: progress with a partial result.
namespace Fdt
{
    public class ProgressInfo<T> : ProgressInfo
    {
        public ProgressInfo(int percentComplete)
            : base(percentComplete)
        {
        }

        public T IntermediateResult { get; set; }
    }
}
