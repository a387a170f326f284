/*
 * Describes one gateway device type to the host DTM framework. Initialize builds the DTM identity,
 * then one device type configuration. That configuration has a Modbus TCP main bus category, a CBX
 * category and a standard protocol category, plus device identification patterns for Modbus TCP
 * and CBX scanning. The result is cached in a list that GetDeviceTypes and GetDeviceType only
 * read, so Initialize must run before either lookup; until then the list is null and both lookups
 * fail or return null.
 */
namespace Telsarel.Dtm.Act20cGwt1.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
	
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.Configuration;
    using Cynorix.Dtm.Modbus;
    using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
    using Telsarel.Datatypes.Cbx;
    using Telsarel.Datatypes.Cbx.Dtm;

    [DtmConfiguration("Telsarel\\Act20cGwt1")]
    public class DtmConfiguration : IDtmConfiguration
    {
        /// <summary>
        /// Allows CLR versions 4.0 and higher to load this assembly.
        /// </summary>
        public const string SupportedClrVersions = "4.0";
        
        #region private Constants

        /// <summary>
        /// Used in the DTM identity, the device type identity and as the CBX vendor ident value, so
        /// changing it also changes what CBX scans accept.
        /// </summary>
        private const string VendorName = "Galvitec";
        private const string DtmVersion = "1.1.4";
        private const string DeviceTypeVersion = "HW 1.0.* / SW 1.0.*";
        private const string SupportedProtocolId = "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893";
        private const string SupportedProtocolName = "Galvitec Local Bus";

        #endregion

        /// <summary>
        /// Assigned only by Initialize; holds exactly one entry afterwards.
        /// </summary>
        private List<TypeConfiguration> _typeConfigurations;

        /// <summary>
        /// The device type name.
        /// </summary>
        public const string DeviceTypeName = "ACT20C-GTW-100-MTCP";

        /// <summary>
        /// The Dtm name.
        /// </summary>
        public const string DtmName = "ACT20C-GTW-100-MTCP DTM";

        public IdentityInfo DtmIdentity { get; private set; }

        /// <summary>
        /// Initialize sets this to null rather than an empty sequence, so callers must handle null.
        /// </summary>
        public IEnumerable<CompatibleDatasetFormat> CompatibleDatasetFormats { get; private set; }


        /// <see cref="Fdt.Dtm.CommonComponent.Contract.Configuration.IDtmConfiguration.Initialize"/>
        public void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger)
        {
            DtmIdentity = new IdentityInfo(Constants.DtmId, DtmName, VendorName, DtmVersion);
            
            CompatibleDatasetFormats = null;

            // This category is both the device type's main dataset bus and the key under which the
            // Modbus ident info is registered below.
            var datasetbcategory = new BusCategory(Fdt.Modbus.ModbusTCPInfo.ProtocolId, "Modbus TCP", BusCategory.CategoryType.DataExchange);
            var cbxbcategory = new BusCategory(CbxInfo.ProtocolId, "Galvitec CBX", BusCategory.CategoryType.DataExchange);


            var act20cGwt10Preconfiguration = new DeviceTypeConfiguration(
                DeviceTypeCategory.Main,
                new IdentityInfo(Constants.DeviceTypeId, DeviceTypeName, VendorName, DeviceTypeVersion),
                new DatasetFormatId(Constants.DatasetFormatId),
                datasetbcategory,
                CommunicationCapability.DeviceToComDtm ,
                new DeviceClassification() { DomainId = DeviceClassification.ClassificationDomainId.CommunicationDevice,Id= DeviceClassification.ClassificationId.Router })
            {
                Descriptor = GeneratedResources.DeviceDescription
            };

            // Adds CBX as a second data exchange category so the CBX ident info can be registered
            // under it.
            act20cGwt10Preconfiguration.AddBusCategory(cbxbcategory);

            // new Guid parses the constant string; a malformed value would throw FormatException
            // here and abort Initialize.
            var supportedModbusStandardProtocol = new BusCategory(new Guid(SupportedProtocolId), SupportedProtocolName, BusCategory.CategoryType.StandardProtocol);

            act20cGwt10Preconfiguration.AddBusCategory(supportedModbusStandardProtocol);

            
            var exprcompanyName="Telsarel";
            var exprModbusTCP = Fdt.Modbus.ModbusTCPInfo.ProtocolId;
            // Anchored at both ends, so only the exact ident text matches, not a longer value
            // containing it.
            var exprInfoIdentIOS = "^1510370000$";
            // Anchored at the start, so "1.0.0" and "1.0.12" match while "1.1.0" and "11.0.1" do
            // not.
            var exprVersionIOS = @"^1\.0\..*$";
            // The same support level is used for both the Modbus and the CBX ident info.
            var bciDevSupLev = DeviceSupportLevel.PlugAndPlay;

            // Matches Modbus TCP devices whose vendor is "Telsarel", ident is exactly 1510370000
            // and version starts with 1.0. (e.g. 1.0.3); the last four values are fixed
            // placeholders.
            var modbusDeviceIdentInfo = new ModbusDeviceIdentInfo(
                new DeviceIdentValue<Guid?>(exprModbusTCP ),
                new DeviceIdentValue<string>(exprcompanyName) ,
                new DeviceIdentValue<string>( new Fdt.FdtList<RegularExpression>(new RegularExpression(exprInfoIdentIOS))) , 
                new DeviceIdentValue<string>( new Fdt.FdtList<RegularExpression>(new RegularExpression( exprVersionIOS))),
                new DeviceIdentValue<string>("dummy"),
                new DeviceIdentValue<string>("dummy"),
                new DeviceIdentValue<string>("dummy"),
                new DeviceIdentValue<string>("dummy")
                );

           // Ident info is paired with the bus category it belongs to; registering it under the
           // CBX category would mismatch the protocol.
           act20cGwt10Preconfiguration.AddDeviceIdentInfo(
                datasetbcategory,
                new DeviceIdentInfo<ModbusDeviceIdentInfo>(bciDevSupLev,
                modbusDeviceIdentInfo));
            
            // The CBX device name is given as the type name itself, as a plain value rather than a
            // pattern.
            var exprDevName =DeviceTypeName;
   
            var exprProfID =   "1";
            var exprDomID= "1";


            // Software and hardware revision take the version pattern, as for Modbus TCP.
            var cbxDeviceIdentInfo = new CbxDeviceIdentInfo(
                new DeviceIdentValue<string>(exprProfID) ,
                new DeviceIdentValue<string>(VendorName) ,
                new DeviceIdentValue<string>(exprDevName) ,
                new DeviceIdentValue<string>( new Fdt.FdtList<RegularExpression>(new RegularExpression( exprVersionIOS))) ,
                new DeviceIdentValue<string>( new Fdt.FdtList<RegularExpression>(new RegularExpression( exprVersionIOS))) ); 

            act20cGwt10Preconfiguration.AddDeviceIdentInfo(
                cbxbcategory,
                new DeviceIdentInfo<CbxDeviceIdentInfo >
                    (bciDevSupLev,cbxDeviceIdentInfo));

            // A single-element list; every later lookup reads this instance.
            _typeConfigurations = new List<TypeConfiguration>()
                                  {
                                      act20cGwt10Preconfiguration,
                                  };
        }

        /// <summary>
        /// Returns the cached list directly, without a copy and without using the progress
        /// callback.
        /// </summary>
        public IEnumerable<TypeConfiguration> GetDeviceTypes(Fdt.ProgressCallback progressCallback)
        {
            return _typeConfigurations;
        }

        public TypeConfiguration GetDeviceType(Guid identifier)
        {
            // Matches by identity Id and yields null when no configuration matches, for example
            // for any Guid other than the device type id.
            return _typeConfigurations.FirstOrDefault(tc => tc.Identity.Id == identifier);
        }
    }
}
