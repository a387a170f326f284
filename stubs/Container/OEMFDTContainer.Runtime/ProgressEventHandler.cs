// Stands in for the container's ProgressEventHandler: progress of a long operation.
namespace OEMFDTContainer.Runtime
{
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs args);
}
