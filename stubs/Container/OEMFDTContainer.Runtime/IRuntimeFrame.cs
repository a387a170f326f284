// Stands in for the container's IRuntimeFrame: the running frame application that hands out the DTM catalogue.
using OEMFDTContainer.Runtime.Callbacks;

namespace OEMFDTContainer.Runtime
{
    public interface IRuntimeFrame
    {
        IDTMCatalog GetDTMCatalog(DataAccessModeEnum accessMode, ILogEventListener logEventListener);
    }
}
