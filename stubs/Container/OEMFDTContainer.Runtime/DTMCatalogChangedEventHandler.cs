// Stands in for the container's DTMCatalogChangedEventHandler: the catalogue's contents have changed.
namespace OEMFDTContainer.Runtime
{
    public delegate void DTMCatalogChangedEventHandler(object sender);
}
