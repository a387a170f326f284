// Stands in for the container's IClrExtensionManager: an environment's manager of .NET DTM extensions (none of its members is called here).
namespace OEMFDTContainer.Runtime
{
    public interface IClrExtensionManager
    {
    }
}
