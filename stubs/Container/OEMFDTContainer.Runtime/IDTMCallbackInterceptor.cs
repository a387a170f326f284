// Stands in for the container's IDTMCallbackInterceptor: an environment's hook into DTM callbacks (none of its members is called here).
namespace OEMFDTContainer.Runtime
{
    public interface IDTMCallbackInterceptor
    {
    }
}
