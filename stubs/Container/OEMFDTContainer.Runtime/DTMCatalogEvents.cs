// Stands in for the container's catalogue events: update progress, update finished, contents changed.
namespace OEMFDTContainer.Runtime
{
    public class DTMCatalogEvents
    {
        public event DTMCatalogUpdatedEventHandler Updated;

        public event DTMCatalogChangedEventHandler Changed;

        public event ProgressEventHandler Progress;

        public void OnUpdated(object sender, string message)
        {
            Updated?.Invoke(sender, message);
        }

        public void OnChanged(object sender)
        {
            Changed?.Invoke(sender);
        }

        public void OnProgress(object sender, ProgressEventArgs args)
        {
            Progress?.Invoke(sender, args);
        }
    }
}
