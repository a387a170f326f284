// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt.Frame.Storage
{
    /// <summary>The outcome of asking the frame to lock a dataset.</summary>
    public class LockResult
    {
        public LockResult(bool isLocked, string message = null)
        {
            IsLocked = isLocked;
            Message = message;
        }

        public bool IsLocked { get; }

        public string Message { get; }
    }
}
