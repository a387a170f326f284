// Stands in for the container's IEnvironmentCommChannels: the frame's own communication channels (shown as the environment node).
namespace OEMFDTContainer.Runtime
{
    public interface IEnvironmentCommChannels
    {
    }
}
