// Stand-in for the container's OEM-logic interface: which device types enter the catalogue.
namespace OEMFDTContainer.Application.OEMLogicInterfaces
{
    public interface IDeviceCatalogCustomFilter
    {
        bool AllowAddToDeviceTypeCatalog(int majorFdtVersion);
    }
}
