/*
 * Turns the device parameter data into the DTM's identity and device-type catalogue, and serves
 * the device icon as a resource. The constructor only stores the parameter data. Initialize must
 * run before GetDeviceTypes or GetDeviceType return anything, because it fills DtmIdentity and the
 * type list. Every type shares the single core bus category. Each type gets one device ident entry
 * per configured revision record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Shared;
using Telsarel.Datatypes.Cbx.Dtm;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// Core DTM configuration.
    /// </summary>
    public class CoreDtmConfiguration : IDtmConfiguration, IDtmResources
    {
        private readonly ICoreParameterData _data;
        /// <summary>
        /// Filled only by LoadTypeConfigurations and never cleared, so it is empty before
        /// Initialize and each further Initialize call appends the types again.
        /// </summary>
        private readonly List<TypeConfiguration> _typeConfigurations;

        /// <summary>
        /// Create a new <see cref="CoreDtmConfiguration"/> instance.
        /// </summary>
        /// <param name="parameterData">The <see cref="ICoreParameterData"/> which holds all other information.</param>
        public CoreDtmConfiguration(ICoreParameterData parameterData)
        {
            _typeConfigurations = new List<TypeConfiguration>();
            _data = parameterData;
        }

        /// <inheritdoc />
        /// <remarks>Initializes the properties <see cref="DtmIdentity"/> and <see cref="CompatibleDatasetFormats"/>.</remarks>
        public void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger)
        {
            // The root path, custom settings and logger arguments are not used; everything is read
            // from the parameter data given to the constructor.
            LoadDtmIdentity();
            LoadTypeConfigurations();
            CompatibleDatasetFormats = null; // We don't want to handle storables here, so simply return null.
        }

        /// <inheritdoc />
        public IEnumerable<TypeConfiguration> GetDeviceTypes(ProgressCallback progressCallback)
        {
            // Returns the field itself rather than a copy; the progress callback is not invoked.
            return _typeConfigurations;
        }

        /// <inheritdoc />
        public TypeConfiguration GetDeviceType(Guid identifier)
        {
            // Returns the first type whose Identity.Id matches, or null when none matches, which
            // includes every call before Initialize.
            return _typeConfigurations.FirstOrDefault(c => c.Identity.Id == identifier);
        }

        /// <inheritdoc />
        public IdentityInfo DtmIdentity { get; private set; }

        /// <inheritdoc />
        public IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats { get; private set; }

        private void LoadDtmIdentity()
        {
            // The configured id is passed in its string form, while name, vendor and version pass
            // through unchanged.
            DtmIdentity = new IdentityInfo(
                _data.DataModel.CoreDtmConfigurationInfo.CoreIdentityInfo.Id.ToString(),
                _data.DataModel.CoreDtmConfigurationInfo.CoreIdentityInfo.Name,
                _data.DataModel.CoreDtmConfigurationInfo.CoreIdentityInfo.Vendor,
                _data.DataModel.CoreDtmConfigurationInfo.CoreIdentityInfo.Version
            );
        }

        private void LoadTypeConfigurations()
        {
            // Read once outside the loop, so every type reports the same bus id and name.
            var coreBus = _data.DataModel.CoreDtmConfigurationInfo.CoreBusCategory;

            foreach (var typeConfiguration in _data.DataModel.CoreDtmConfigurationInfo.CoreTypeConfigurations)
            {
                // Category, communication capability and classification are converted with ToEnum
                // from the data model into the DTM library's enums.
                var type = new DeviceTypeConfiguration(
                    typeConfiguration.DeviceTypeCategory.ToEnum<DeviceTypeCategory>(),
                    new IdentityInfo(typeConfiguration.Id.ToString(), typeConfiguration.Name, typeConfiguration.Vendor,
                        typeConfiguration.Version),
                    new DatasetFormatId(typeConfiguration.DatasetFormatId),
                    new BusCategory(coreBus.Id, coreBus.Name),
                    typeConfiguration.CommunicationCapability.ToEnum<Cynorix.Dtm.CommunicationCapability>(),
                    new DeviceClassification(typeConfiguration.DeviceClassification
                        .ToEnum<DeviceClassification.ClassificationId>()));

                foreach (var coreDeviceIdent in typeConfiguration.CoreDeviceIdentInfos)
                {
                    // Ties each entry to the type's first bus category and marks it
                    // SupportedWithFunctionalRestrictions. Manufacturer and device type ids repeat
                    // the type's vendor and name. Protocol, software and hardware revisions come
                    // from the ident record. A type with no ident records gets no entries.
                    type.AddDeviceIdentInfo(type.BusCategories.First(), new DeviceIdentInfo<CbxDeviceIdentInfo>(DeviceSupportLevel.SupportedWithFunctionalRestrictions,
                        new CbxDeviceIdentInfo
                        {
                            ManufacturerId = new DeviceIdentValue<string>(type.Identity.Vendor),
                            DeviceTypeId = new DeviceIdentValue<string>(type.Identity.Name),
                            BusProtocolVersion = new DeviceIdentValue<string>(coreDeviceIdent.BusProtocolVersion),
                            SoftwareRevision = new DeviceIdentValue<string>(coreDeviceIdent.SoftwareRevision),
                            HardwareRevision = new DeviceIdentValue<string>(coreDeviceIdent.HardwareRevision),
                        }));
                }

                _typeConfigurations.Add(type);
            }
        }

        /// <inheritdoc />
        public IEnumerable<Cynorix.Dtm.FdtBitmapInfo> GetFdtBitmaps(Guid deviceTypeId)
        {
            // No bitmap list is offered for any device type; callers get null, not an empty
            // sequence.
            return null;
        }

        #region IDtmResources implementation

        /// <inheritdoc />
        public IEnumerable<Cynorix.Dtm.FdtIconInfo> GetFdtIcons(Guid deviceTypeId)
        {
            // Offers one icon with the id DeviceIcon for every device type; GetIcon and GetBitmap
            // ignore the id they receive, so it always resolves to the parameter data's icon.
            return new List<Cynorix.Dtm.FdtIconInfo>
            {
                new Cynorix.Dtm.FdtIconInfo("DeviceIcon")
                {
                    SemanticInfo = PredefinedSemanticInfo.ConceptualImage
                }
            };
        }

        /// <inheritdoc />
        public System.Drawing.Icon GetIcon(string iconId)
        {
            return _data.DeviceIcon;
        }

        /// <inheritdoc />
        public System.Drawing.Bitmap GetBitmap(string bitmapId)
        {
            // Ignores the bitmap id and converts the same icon on each call, yielding a new Bitmap
            // every time.
            return _data.DeviceIcon.ToBitmap();
        }

        #endregion
    }
}
