// Stands in for the container's project events: progress of long project operations.
namespace OEMFDTContainer.Runtime
{
    public class FrameProjectEvents
    {
        public event ProgressEventHandler Progress;

        public void OnProgress(object sender, ProgressEventArgs args)
        {
            Progress?.Invoke(sender, args);
        }
    }
}
