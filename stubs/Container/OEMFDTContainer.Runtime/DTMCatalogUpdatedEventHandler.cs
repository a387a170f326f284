// Stands in for the container's DTMCatalogUpdatedEventHandler: a catalogue update has finished, with a summary.
namespace OEMFDTContainer.Runtime
{
    public delegate void DTMCatalogUpdatedEventHandler(object sender, string message);
}
