/*
 * Builds the device identity that this configuration reports, so devices can be matched against
 * it. The constructor gives a new Act20mFreqAoData to the base class, and GetDeviceIdentInfo
 * combines fixed values with the caller's type name and bus protocol version.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Implementations;
using Telsarel.Datatypes.Cbx.Dtm;

namespace Telsarel.Act20mFrqAo.Dtm.Configuration
{
    [DtmConfiguration("Telsarel\\Act20mFrqAo")]
    public class DtmConfiguration : CoreDtmConfiguration
    {
        public DtmConfiguration() : base(new Act20mFreqAoData())
        {
        }

        /// <summary>
        /// Only the bus protocol version is read from d. The device type id comes from
        /// typeConfigName, so one class can report several type names.
        /// </summary>
        public override DeviceIdentInfo GetDeviceIdentInfo(CoreDeviceIdentInfo d, string typeConfigName)
        {
            DeviceSupportLevel deviceSupportLevel = DeviceSupportLevel.SpecificSupport;
            CbxDeviceIdentInfo cbxDeviceIdentInfo = new CbxDeviceIdentInfo();
            cbxDeviceIdentInfo.ManufacturerId = new DeviceIdentValue<string>("Weidmüller");
            cbxDeviceIdentInfo.DeviceTypeId = new DeviceIdentValue<string>(typeConfigName);
            cbxDeviceIdentInfo.BusProtocolVersion = new DeviceIdentValue<string>(d.BusProtocolVersion);
            // Allowed softwareRev versions
            cbxDeviceIdentInfo.SoftwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression> ( new RegularExpression("1.*")));
            // Allowed HardwareRevision Versions
            cbxDeviceIdentInfo.HardwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression("0*.*")));
            // Pairs the filled identity with SpecificSupport; revisions are pattern lists, not
            // single values.
            return new DeviceIdentInfo<CbxDeviceIdentInfo>(deviceSupportLevel, cbxDeviceIdentInfo);
        }
    }
}
