// Stand-in for the FDT 2 standard's ProgressInfo: progress of a running operation.
namespace Fdt
{
    public class ProgressInfo
    {
        public ProgressInfo(int percentComplete)
        {
            PercentComplete = percentComplete;
        }

        public int PercentComplete { get; set; }

        public string Message { get; set; }
    }
}
