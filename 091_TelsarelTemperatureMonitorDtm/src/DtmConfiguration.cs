/*
 * Supplies the DTM's catalogue configuration: the base class gets a new temperature monitor data
 * set, and GetDeviceIdentInfo turns a core identity record plus a type configuration name into a
 * Cbx identity.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Implementations;
using Telsarel.Datatypes.Cbx.Dtm;
using Telsarel.TemperatureMonitor.Dtm.DataAccess;

namespace Telsarel.TemperatureMonitor.Dtm
{
    /// <summary>
    /// The catalogue entry of the DTM: identity and device types come from the data model.
    /// </summary>
    [DtmConfiguration("Telsarel\\TemperatureMonitor")]
    public class DtmConfiguration : CoreDtmConfiguration
    {
        public DtmConfiguration() : base(new TemperatureMonitorDataSet())
        {
        }

        /// <summary>
        /// d supplies the bus protocol version and both revision strings; the manufacturer id is a
        /// fixed literal, and the device type id is typeConfigName as passed in.
        /// </summary>
        public override DeviceIdentInfo GetDeviceIdentInfo(CoreDeviceIdentInfo d, string typeConfigName)
        {
            CbxDeviceIdentInfo cbxDeviceIdentInfo = new CbxDeviceIdentInfo();
            cbxDeviceIdentInfo.ManufacturerId = new DeviceIdentValue<string>("Telsarel");
            cbxDeviceIdentInfo.DeviceTypeId = new DeviceIdentValue<string>(typeConfigName);
            cbxDeviceIdentInfo.BusProtocolVersion = new DeviceIdentValue<string>(d.BusProtocolVersion);
            // Both revisions are passed as a one-item FdtList of RegularExpression built from d's
            // string, unlike the plain string values set above.
            cbxDeviceIdentInfo.SoftwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression(d.SoftwareRevision)));
            cbxDeviceIdentInfo.HardwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression(d.HardwareRevision)));
            // The support level ignores the input, so every call reports Supported.
            return new DeviceIdentInfo<CbxDeviceIdentInfo>(DeviceSupportLevel.Supported, cbxDeviceIdentInfo);
        }
    }
}
