/*
 * Describes one DTM and the device types it supports through the IDtmConfiguration members. The
 * constructor builds one DeviceTypeConfiguration per variant with CreateDeviceTypeConfig, and it
 * also sets the DTM identity. Each entry combines an identity, a dataset format and a bus category
 * with the name and revision regular expressions from Constants. The list stays the same after
 * construction. GetDeviceTypes returns it unchanged, and GetDeviceType searches it by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.CANopen.DataTypes.Dtm;

namespace Telsarel.Dtm.Act20cCM.Configuration
{
    [DtmConfiguration(@"Telsarel\Act20cCM")]
    public class DtmConfiguration : IDtmConfiguration
    {
        /// <summary>
        /// Filled once in the constructor with three entries and never reassigned, so every call
        /// reads the same configuration objects.
        /// </summary>
        private readonly IEnumerable<TypeConfiguration> _typeConfigurations;

        public const string SupportedClrVersions = "4.0";

        private const string DtmVersion = @"1.1.4";
        private const string DtmCommonName = @"ACT20C-CM DTM";
        private const string VendorName = @"Weidmüller";
        private const string DeviceTypeName = @"ACT20C-CMT-10-AO-RC";
        /// <summary>
        /// Version range text shared by the CMT-10 and CMT-60 entries. It goes into each identity's
        /// version field, apart from the revision regular expressions given to the identification
        /// info.
        /// </summary>
        private const string DeviceTypeVersionCmt = @"1.0.0 - 2.0.*";
        private const string DeviceTypeNameCmt10A = @"ACT20C-CMT-10-AO-RC";
        private const string DeviceTypeNameCmt60A = @"ACT20C-CMT-60-AO-RC";
        private const string DeviceTypeVersionCml = @"1.0.*";
        private const string DeviceTypeNameCml10A = @"ACT20C-CML-10-AO-RC";
        private const string DtmName = @"ACT20C-CMT-10-AO-RC DTM";
        /// <summary>
        /// Parsed into a new Guid on every CreateDeviceTypeConfig call, so all three entries carry
        /// a bus category with this same id.
        /// </summary>
        private const string ProtocolId = "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893";
        private const string ProtocolName = "Weidmüller Local Bus";

        public DtmConfiguration()
        {
            // This order is the order GetDeviceTypes yields and the order GetDeviceType scans. The
            // three type ids differ, so a lookup finds at most one entry.
            _typeConfigurations = new List<TypeConfiguration>
            {
                CreateDeviceTypeConfig(
                    Constants.DeviceTypeIdCmt10A,
                    DeviceTypeNameCmt10A,
                    DeviceTypeVersionCmt,
                    Constants.DatasetFormatIdCmt10A,
                    Constants.DeviceTypeNameRegexCmt10A,
                    Constants.DeviceTypeVersionRegexCmt10A
                    ),
                    CreateDeviceTypeConfig(
                    Constants.DeviceTypeIdCml10A,
                    DeviceTypeNameCml10A,
                    DeviceTypeVersionCml,
                    Constants.DatasetFormatIdCml10A,
                    Constants.DeviceTypeNameRegexCml10A,
                    Constants.DeviceTypeVersionRegexCml10A
                    ),
                    CreateDeviceTypeConfig(
                    Constants.DeviceTypeIdCmt60A,
                    DeviceTypeNameCmt60A,
                    DeviceTypeVersionCmt,
                    Constants.DatasetFormatIdCmt60A,
                    Constants.DeviceTypeNameRegexCmt60A,
                    Constants.DeviceTypeVersionRegexCmt60A
                    )};

            // The DTM's own id and version, combined with the same vendor name used by every
            // device type identity.
            DtmIdentity = new IdentityInfo(
                Constants.DtmId,
                DtmCommonName,
                VendorName,
                DtmVersion
            );
        }

        public IdentityInfo DtmIdentity { get; private set; }

        public IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats => null;

        /// <summary>
        /// The arguments are ignored and everything is built in the constructor, so the getters
        /// give the same results whether or not this has run.
        /// </summary>
        public void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger)
        {
            // NOP
        }

        /// <summary>
        /// The progress callback is never invoked. The prebuilt list is returned at once, and each
        /// call returns the same instance.
        /// </summary>
        public IEnumerable<TypeConfiguration> GetDeviceTypes(ProgressCallback progressCallback)
        {
            return _typeConfigurations;
        }

        /// <summary>
        /// Compares the requested id with each entry's Identity.Id in list order. An id that
        /// matches no entry returns null through FirstOrDefault.
        /// </summary>
        public TypeConfiguration GetDeviceType(Guid identifier)
        {
            return _typeConfigurations.FirstOrDefault(tc => tc.Identity.Id == identifier);
        }

        /// <summary>
        /// Builds one module entry from an identity, a dataset format and a bus category. It then
        /// attaches protocol-specific identification keyed by that same bus category object.
        /// </summary>
        private static DeviceTypeConfiguration CreateDeviceTypeConfig(string deviceTypeId, string deviceTypeName, string deviceTypeVersion, string datasetFormatId, string deviceNameRegex, string softwareHardwareRevisionRegex)
        {
            var protocolCat = new BusCategory(new Guid(ProtocolId), ProtocolName, BusCategory.CategoryType.Standard);

            var deviceTypeConfiguration = new DeviceTypeConfiguration(
                DeviceTypeCategory.Module,
                new IdentityInfo(deviceTypeId, deviceTypeName, VendorName, deviceTypeVersion),
                new DatasetFormatId(datasetFormatId),
                                    protocolCat,
                                    communicationCapability: CommunicationCapability.None,
                           deviceClassification: new DeviceClassification
                                                         {
                                                             DomainId = DeviceClassification.ClassificationDomainId.Proprietary,
                                                             Id = DeviceClassification.ClassificationId.InputOutputModule
                                                         });

            //Special part for protocol specific device identification.

            var deviceIdentInfo = new DeviceIdentInfo<CanOpenDeviceIdentInfo>(DeviceSupportLevel.DeviceSpecific,
                                              new CanOpenDeviceIdentInfo(
                                                  new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression(deviceNameRegex))),
                                                  new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression(softwareHardwareRevisionRegex))),
                                                  new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression(softwareHardwareRevisionRegex)))
                                                  ));

            // The identification matches device names against deviceNameRegex, and the revision
            // pattern fills both remaining CanOpenDeviceIdentInfo values. It is registered under
            // the same protocolCat instance given to the constructor above.
            deviceTypeConfiguration.AddDeviceIdentInfo(protocolCat, deviceIdentInfo);

            return deviceTypeConfiguration;
        }
    }
}
