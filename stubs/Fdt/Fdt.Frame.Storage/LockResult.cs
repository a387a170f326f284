// Stand-in for Fdt.Frame.Storage.LockResult, a class of the FDT 2 standard (only what the parts call).
namespace Fdt.Frame.Storage
{
    public class LockResult
    {
        public LockResult(bool isLocked)
        {
            IsLocked = isLocked;
        }

        public bool IsLocked { get; private set; }
        public string Message { get; set; }
    }
}
