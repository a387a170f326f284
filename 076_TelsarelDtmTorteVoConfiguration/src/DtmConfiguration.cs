/*
 * Describes to the FDT framework the one device type this DTM supports and how devices of that
 * type are recognized. Initialize must run first: it sets the DTM identity and builds a single
 * device type configuration from the shared identifier constants and the local name and version
 * constants. It then attaches CBX identification data to that type. GetDeviceTypes and
 * GetDeviceType only read the list Initialize filled, so before Initialize runs GetDeviceTypes
 * returns null and GetDeviceType throws ArgumentNullException from FirstOrDefault.
 */
using Fdt;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Datatypes.Cbx;
using Telsarel.Datatypes.Cbx.Dtm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Dtm.TorteVo.Configuration
{
    [DtmConfiguration("Telsarel\\TorteVo", null)]
    public class DtmConfiguration : IDtmConfiguration
    {
        
        public const String SupportedClrVersions = "4.0";

        #region DTM constants
        private const string VendorName = "Weidmüller";
        private const string DtmVersion = "1.0.9"; // equals to current DTM version
        private const string DeviceTypeVersion = "1.08";
        private const string ProtocolId = "CF811533-185F-4235-A1AE-9ED5B6F9E8FF";
        private const string ProtocolName = "Weidmüller CBX";
        private const string DeviceTypeName = "ACT20P-UI-2RCO";
        private const string DtmName = "ACT20P-UI-2RCO DTM";
        #endregion DTM constants

        #region FDT objects
        /// <summary>
        /// Initialize fills this with exactly one entry; it stays null until then.
        /// </summary>
        private List<TypeConfiguration> _typeConfigurations = null;
        #endregion FDT objects

        #region Properties

        public IdentityInfo DtmIdentity { get; private set; }

        public IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats { get; private set; }

        #endregion Properties

        #region Implementation IDtmConfiguration
        public void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger)
        {
            DtmIdentity = new IdentityInfo(Constants.DtmId, DtmName, VendorName, DtmVersion);
            // No dataset formats are declared compatible, and callers get null here rather than an
            // empty sequence.
            CompatibleDatasetFormats = null;
            var deviceType = new DeviceTypeConfiguration(DeviceTypeCategory.Configuration,
                                                         new IdentityInfo(Constants.DeviceTypeId, DeviceTypeName, VendorName, DeviceTypeVersion),
                                                         new DatasetFormatId(Constants.DatasetFormatId),
                                                         new BusCategory(new Guid(ProtocolId), ProtocolName),
                                                         CommunicationCapability.Acyclic,
                                                         new DeviceClassification() { DomainId = DeviceClassification.ClassificationDomainId.Communication,
                                                             Id = DeviceClassification.ClassificationId.Adapter});
            _typeConfigurations = new List<TypeConfiguration>() { deviceType };

            // Identification uses fixed values for bus protocol version "1", the vendor name and
            // the device type name, while the ".*" patterns accept any software or hardware
            // revision.
            var deviceIdent = new DeviceIdentInfo<CbxDeviceIdentInfo>(DeviceSupportLevel.Full,
                  new CbxDeviceIdentInfo()
                  {
                      BusProtocolVersion = new DeviceIdentValue<string>("1"),
                      ManufacturerId = new DeviceIdentValue<string>(VendorName),
                      DeviceTypeId = new DeviceIdentValue<string>(DeviceTypeName),
                      SoftwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression(".*"))),
                      HardwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression(".*")))
                  });
            // Single depends on the list above holding exactly one entry, and the cast holds
            // because that entry was built as a DeviceTypeConfiguration; the ident info is
            // attached under the type's first bus category.
            var deviceTypeConfig = (DeviceTypeConfiguration) _typeConfigurations.Single();
            var deviceTypeBusCategory = deviceTypeConfig.BusCategories.First();
            deviceTypeConfig.AddDeviceIdentInfo(deviceTypeBusCategory, deviceIdent);
        }

        /// <summary>
        /// Returns the internal list itself and ignores the progress callback.
        /// </summary>
        public IEnumerable<TypeConfiguration> GetDeviceTypes(Fdt.ProgressCallback progressCallback)
        {
            return _typeConfigurations;
        }

        /// <summary>
        /// Yields null for any Guid that matches no configured type's identity id.
        /// </summary>
        public TypeConfiguration GetDeviceType(Guid identifier)
        {
            return _typeConfigurations.FirstOrDefault(tc => tc.Identity.Id == identifier);
        }
        #endregion Implementation IDtmConfiguration
    }
}
