/*
 * Builds the device type manager's identity and its device type configurations from the parameter
 * data model, and serves them together with icon data to the host. Initialize loads the identity
 * and the type configurations. GetDeviceTypes and GetDeviceType then return that stored list.
 * Subclasses supply GetDeviceIdentInfo, which turns each data-model identification entry into a
 * host identification record or rejects it by returning null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Network;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    public abstract class CoreDtmConfiguration : IDtmConfiguration
    {
        /// <summary>
        /// Parameter data holding the data model and the device icon. It is also available to
        /// subclasses.
        /// </summary>
        protected readonly ICoreParameterData _data;
        /// <summary>
        /// Filled by LoadTypeConfigurations and returned as-is by GetDeviceTypes.
        /// </summary>
        private readonly List<TypeConfiguration> _typeConfigurations;

        /// <summary>
        /// Returning null leaves that identification entry out of the type configuration.
        /// </summary>
        public abstract DeviceIdentInfo GetDeviceIdentInfo(CoreDeviceIdentInfo d, string typeConfigName);

        #region Constructor

        protected CoreDtmConfiguration(ICoreParameterData parameterData)
        {
            _typeConfigurations = new List<TypeConfiguration>();
            _data = parameterData;
        }

        #endregion

        #region Implementation of IDtmConfiguration

        /// <summary>
        /// The identity and types must be loaded before the resource methods are used, because the
        /// list is empty until then.
        /// </summary>
        public void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger)
        {
            LoadDtmIdentity();
            LoadTypeConfigurations();
            CompatibleDatasetFormats = null;
        }

        #endregion

        #region Implementation of IDtmResources

        public IEnumerable<TypeConfiguration> GetDeviceTypes(ProgressCallback progressCallback)
        {
            return _typeConfigurations;
        }

        public TypeConfiguration GetDeviceType(Guid identifier)
        {
            // Matches on the identity id, and returns null when no type has that id.
            return _typeConfigurations.FirstOrDefault(c => c.Identity.Id == identifier);
        }

        public IdentityInfo DtmIdentity { get; private set; }
        public IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats { get; private set; }

        #endregion

        #region Private methods
        private void LoadDtmIdentity()
        {
            DtmIdentity = new IdentityInfo(
                _data.DataModel.CoreDtmConfigurationInfo.CoreIdentityInfo.Id.ToString(),
                _data.DataModel.CoreDtmConfigurationInfo.CoreIdentityInfo.Name,
                _data.DataModel.CoreDtmConfigurationInfo.CoreIdentityInfo.Vendor,
                _data.DataModel.CoreDtmConfigurationInfo.CoreIdentityInfo.Version);
        }

        /// <summary>
        /// The first bus category becomes each type's primary category, and First() throws if the
        /// list is empty. Any further categories are added in order.
        /// </summary>
        private void LoadTypeConfigurations()
        {
            var coreBusCategories = _data.DataModel.CoreDtmConfigurationInfo.CoreBusCategories;
            foreach (var coreTypeConfiguration in _data.DataModel.CoreDtmConfigurationInfo.CoreTypeConfigurations)
            {
                var typeConfig = new DeviceTypeConfiguration(
                    coreTypeConfiguration.DeviceTypeCategory.ToEnum<DeviceTypeCategory>(),
                    new IdentityInfo(
                        coreTypeConfiguration.Id.ToString(), 
                        coreTypeConfiguration.Name,
                        coreTypeConfiguration.Vendor, 
                        coreTypeConfiguration.Version),
                    new DatasetFormatId(coreTypeConfiguration.DatasetFormatId),
                    new BusCategory(
                        coreBusCategories.First().Id, 
                        coreBusCategories.First().Name,
                        coreBusCategories.First().CommunicationType.ToEnum<BusCategory.CategoryType>()),
                    coreTypeConfiguration.CommunicationCapability.ToEnum<CommunicationCapability>(),
                    new DeviceClassification(coreTypeConfiguration.DeviceClassification.ToEnum<DeviceClassification.ClassificationId>()));

                if (coreBusCategories.Count > 1)
                {
                    var extendedCategories = coreBusCategories.Skip(1);
                    foreach (var b in extendedCategories)
                        typeConfig.AddBusCategory(new BusCategory(b.Id, b.Name, b.CommunicationType.ToEnum<BusCategory.CategoryType>()));
                }

                // Each identification entry is attached under the bus category whose id matches
                // its BusCategoryId. Entries with no matching category are skipped, and so are
                // entries the subclass maps to null.
                foreach (var coreDeviceIdentInfo in coreTypeConfiguration.CoreDeviceIdentInfos)
                {
                    var bus = coreBusCategories.Find(b => b.Id == coreDeviceIdentInfo.BusCategoryId);
                    if (bus != null)
                    {
                        var busCategory = new BusCategory(bus.Id, bus.Name, bus.CommunicationType.ToEnum<BusCategory.CategoryType>());
                        var device = GetDeviceIdentInfo(coreDeviceIdentInfo, typeConfig.Identity.Name);
                        if (device != null)
                            typeConfig.AddDeviceIdentInfo(busCategory, device);
                    }
                }

                _typeConfigurations.Add(typeConfig);
            }
        }

        public IEnumerable<FdtBitmapInfo> GetFdtBitmaps(Guid deviceTypeId)
        {
            // No bitmaps are provided for any device type.
            return null;
        }

        public IEnumerable<FdtIconInfo> GetFdtIcons(Guid deviceTypeId)
        {
            // Every device type gets the same single icon id, marked as a conceptual image.
            return new List<FdtIconInfo>() { new FdtIconInfo("DeviceIcon") { SemanticInfo = PredefinedSemanticInfo.ConceptualImage } };
        }

        public Icon GetIcon(string iconId)
        {
            // The icon id is not consulted, so any id returns the parameter data's device icon.
            return _data.DeviceIcon;
        }

        public Bitmap GetBitmap(string bitmapId)
        {
            // Converts the same device icon to a bitmap, whatever bitmap id is requested.
            return _data.DeviceIcon.ToBitmap();
        }

        #endregion

    }
}
