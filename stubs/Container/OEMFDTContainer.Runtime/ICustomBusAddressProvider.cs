// Stands in for the container's ICustomBusAddressProvider: an environment's source of bus addresses (none of its members is called here).
namespace OEMFDTContainer.Runtime
{
    public interface ICustomBusAddressProvider
    {
    }
}
