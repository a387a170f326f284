/*
 * Supplies the gateway DTM's device identification: the constructor passes a data-access object to
 * the base configuration, and GetDeviceIdentInfo builds a match pattern only for system-bus
 * devices.
 */
using Cynorix.Dtm;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.HartMasterGtw.Dtm.DataAccess;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Implementations;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Dtm;

namespace Telsarel.HartMasterGtw.Dtm.Configuration
{
	[DtmConfiguration("Telsarel\\UR20HARTGTW")]
	public class DtmConfiguration : CoreDtmConfiguration
	{
        public DtmConfiguration() : base(new HartMasterGtwData())
        {
        }

        public override DeviceIdentInfo GetDeviceIdentInfo(CoreDeviceIdentInfo d, string typeConfigName)
        {
            // any device 
            if (d.BusCategoryId == SystemBusInfo.ProtocolId)
            {
                // Matching devices are reported only as connectable.
                DeviceSupportLevel deviceSupportLevel = DeviceSupportLevel.Connectable;
                
                var identInfo = new SystemBusDeviceIdentInfo();

                // set device ident pattern
                identInfo.ManufacturerId = new DeviceIdentValue<string>("Telsarel");
                identInfo.DeviceTypeId = new DeviceIdentValue<string>(typeConfigName);
                // Copied from the queried device, so this field always matches that device.
                identInfo.BusProtocolVersion = new DeviceIdentValue<string>(d.BusProtocolVersion);
                // Software revision pattern matches revisions such as "01.03".
                identInfo.SoftwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression("01.*")));
                // Optional leading zero followed by anything, so revisions like "02" or "1" also
                // fit.
                identInfo.HardwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression("0?.*")));
                
                return new DeviceIdentInfo<SystemBusDeviceIdentInfo>(deviceSupportLevel, identInfo);
            }

            // Any other bus category yields null, so no ident info is offered.
            return null;
        }
    }
}
