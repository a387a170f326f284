using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Datatypes.Cbx.Dtm;

namespace Telsarel.Dtm.Act20pPriveLor.Configuration
{
    /// <summary>
    /// Contains the DTM configuration along the device type configurations.
    /// This class is mapped into the configuration manifest via the <see cref="DtmConfigurationAttribute"/>.
    /// </summary>
    [DtmConfiguration("Telsarel\\Act20pPriveLor")]
    public class DtmConfiguration : IDtmConfiguration
    {
        /// <summary>
        /// .NET Framework versions that are supported by this DTM.
        /// </summary>
        public const string SupportedClrVersions = "4.0";

        private const string VendorName = "Weidmüller";
        private const string DtmVersion = "1.0.6";

        private const string DeviceTypeVersion = "1.0.0";

        /// <summary>
        /// Parsed with new Guid in Initialize, so any text that is not in GUID form throws
        /// FormatException there.
        /// </summary>
        private const string ProtocolId = "CF811533-185F-4235-A1AE-9ED5B6F9E8FF";
        private const string ProtocolName = "Weidmüller CBX";

        private const string DeviceTypeName = "ACT20P-UI-AO-DO-LP";
        private const string DtmName = "ACT20P-UI-AO-DO-LP DTM";

        /// <summary>
        /// The DTM identifier information.
        /// </summary>
        public IdentityInfo DtmIdentity { get; private set; }

        /// <summary>
        /// The dataset formats that are supported by this DTM.
        /// </summary>
        public IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats { get; private set; }

        /// <summary>
        /// Stays null until Initialize runs, so the lookup methods must not be called before it.
        /// </summary>
        private List<TypeConfiguration> _typeConfigurations; 

        public void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger)
        {
            DtmIdentity = new IdentityInfo(Constants.DtmId, DtmName, VendorName, DtmVersion);
            CompatibleDatasetFormats = null;
            
            DeviceTypeConfiguration deviceTypeConfiguration = new DeviceTypeConfiguration(DeviceTypeCategory.Device, new IdentityInfo(Constants.DeviceTypeId, DeviceTypeName, VendorName, DeviceTypeVersion), new DatasetFormatId(Constants.DatasetFormatId), new BusCategory(new Guid(ProtocolId), ProtocolName), CommunicationCapability.None, new DeviceClassification() { DomainId = DeviceClassification.ClassificationDomainId.Controller, Id = DeviceClassification.ClassificationId.CBX_Node });
            _typeConfigurations = new List<TypeConfiguration>() { deviceTypeConfiguration };

            // A device matches only if every value agrees. The software revision must start with 0
            // or 1, then a dot and digits, e.g. "1.12" matches but "2.0" and "1." do not. The
            // hardware revision must be one capital letter, e.g. "B" but not "b" or "AB".
            DeviceIdentInfo<CbxDeviceIdentInfo> myCbxIdentInfo = new DeviceIdentInfo<CbxDeviceIdentInfo>(DeviceSupportLevel.Native, new CbxDeviceIdentInfo()
            {
                 BusProtocolVersion = new DeviceIdentValue<string>(@"1"),
                 ManufacturerId = new DeviceIdentValue<string>(VendorName),
                 DeviceTypeId = new DeviceIdentValue<string>(DeviceTypeName),
                 SoftwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>{ new RegularExpression(@"^[0-1]\.[0-9]+$") }),
                 HardwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>{ new RegularExpression(@"^[A-Z]$") }),
            });
            // Runs after the list is built and relies on it holding exactly one entry. Single()
            // throws if a second device type is added, and First() throws if the bus category list
            // is empty.
            this._typeConfigurations.Single().AddDeviceIdentInfo(this._typeConfigurations.Single().BusCategories.First(), myCbxIdentInfo);
        }

        /// <summary>
        /// Gets all device types that are provided by this DTM.
        /// </summary>
        /// <param name="progressCallback">The progress callback.</param>
        /// <returns>
        /// All device types that are provided by this DTM.
        /// </returns>
        public IEnumerable<TypeConfiguration> GetDeviceTypes(ProgressCallback progressCallback)
        {
            // Returns the same list object that is stored in the field, not a copy.
            return _typeConfigurations;
        }
        /// <summary>
        /// Gets the device type configuration for the specified identifier.
        /// </summary>
        /// <param name="identifier">The device type identifier.</param>
        /// <returns>
        /// The <see cref="TypeConfiguration"/> with the matching identification if a corresponding device type exists; otherwise null.
        /// </returns>
        public TypeConfiguration GetDeviceType(Guid identifier)
        {
            // Returns null when no entry's identity Id equals the given Guid, including
            // Guid.Empty.
            return _typeConfigurations.FirstOrDefault(tc => tc.Identity.Id == identifier);
        }
    }
}
