/*
 * Describes which Modbus TCP device this DTM supports, for a host that matches devices through FDT
 * identification data. The constructor hands the base configuration a new ModbusComDtmData, and
 * GetDeviceIdentInfo returns a fixed identity built from constant manufacturer, type code, product
 * and revision values.
 */
namespace Telsarel.ModbusCom.Dtm.Configuration
{
    using System;
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.Modbus;
    using Fdt.Modbus;
    using Telsarel.Core.DataAccess.DataModel;
    using Telsarel.Core.Implementations;
    using Cynorix.Dtm.CommonComponent.Contract.Configuration;
    using Telsarel.ModbusCom.Dtm.DataAccess;

    /// <summary>
    /// Configuration class
    /// </summary>
    [DtmConfiguration("Telsarel\\MODBUSTCPCOM")]
    public class DtmConfiguration : CoreDtmConfiguration
    {
        /// <summary>
        /// Each configuration instance gets its own new data object, passed to the base class.
        /// </summary>
        public DtmConfiguration() : base(new ModbusComDtmData())
        {
        }

        /// <summary>
        /// query for the FDT data format to identify supported devices
        /// </summary>
        /// <param name="d">internal/parameter data</param>
        /// <param name="typeConfigName">config name of the DeviceType</param>
        /// <returns>filled in the DeviceIdentInfo</returns>
        public override DeviceIdentInfo GetDeviceIdentInfo(CoreDeviceIdentInfo d, string typeConfigName)
        {
            DeviceSupportLevel deviceSupportLevel = DeviceSupportLevel.SIMPLE;
            ModbusDeviceIdentInfo deviceInfo = new ModbusDeviceIdentInfo();

            deviceInfo.ManufacturerId = new DeviceIdentValue<string>("Telsarel");
            // The revision is a regular expression, so "V02.10" matches, while "V03.00" or
            // "v02.10" do not.
            deviceInfo.SoftwareRevision = new DeviceIdentValue<string>(new FdtList<RegularExpression>(new RegularExpression("V02.*")));
            // The bus protocol is Modbus TCP, given by the protocol id of ModbusTCPInfo.
            deviceInfo.BusProtocol = new DeviceIdentValue<Guid?>(ModbusTCPInfo.ProtocolId);
            deviceInfo.DeviceTypeCode = new DeviceIdentValue<string>("1334930000");
            deviceInfo.ProductName = new DeviceIdentValue<string>("MODBUS-TCP-COM-WI");
            deviceInfo.ModelName = new DeviceIdentValue<string>("MODBUS-TCP-COM-WI");
            // The result pairs the SIMPLE support level with the Modbus-specific identification.
            return new DeviceIdentInfo<ModbusDeviceIdentInfo>(deviceSupportLevel, deviceInfo);
        }
    }
}
