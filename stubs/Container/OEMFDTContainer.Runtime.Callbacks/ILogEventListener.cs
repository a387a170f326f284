// Stands in for the container's ILogEventListener: receives log lines of catalogue updates.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface ILogEventListener
    {
        void Log(string message);
    }
}
