/*
 * Exports a device catalog filter that admits every device type, whatever major FDT version it
 * reports.
 */
using System.ComponentModel.Composition;
using OEMFDTContainer.Application.OEMLogicInterfaces;

namespace WIManager.OEMLogic
{
    [Export(typeof(IDeviceCatalogCustomFilter))]
    public class DeviceCatalogCustomFilter : IDeviceCatalogCustomFilter
    {
        public bool AllowAddToDeviceTypeCatalog(int majorFdtVersion)
        {
            return true;
        }
    }
}
