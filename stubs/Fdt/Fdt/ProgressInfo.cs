// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt
{
    /// <summary>How far a long operation has come: percent done and a text for the user.</summary>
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
