// Stand-in for the container's running frame: hands out its catalogue (read-only or read-write alike).
using OEMFDTContainer.Runtime.Callbacks;

namespace OEMFDTContainer.Runtime
{
    public class RuntimeFrame : IRuntimeFrame
    {
        public RuntimeFrame(DTMCatalog catalog)
        {
            Catalog = catalog;
        }

        public DTMCatalog Catalog { get; private set; }

        /// <summary>Each call hands out a new catalogue object over the same installed device types.</summary>
        public IDTMCatalog GetDTMCatalog(DataAccessModeEnum accessMode, ILogEventListener logEventListener)
        {
            return new DTMCatalog(Catalog.DeviceTypes);
        }
    }
}
