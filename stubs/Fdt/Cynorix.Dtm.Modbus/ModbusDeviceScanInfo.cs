// Stand-in for Cynorix.Dtm.Modbus.ModbusDeviceScanInfo, the FDT 2 Modbus annex's identification of a scanned Modbus device.
using System;
using Cynorix.Dtm.Network.Modbus;

namespace Cynorix.Dtm.Modbus
{
    public class ModbusDeviceScanInfo
    {
        public ModbusDeviceScanInfo(ModbusDeviceAddress deviceAddress, string vendorName, string productCode, string majorMinorRevision, string vendorUrl, string productName, string modelName, string userApplicationName)
        {
            DeviceAddress = deviceAddress;
            VendorName = vendorName;
            ProductCode = productCode;
            MajorMinorRevision = majorMinorRevision;
            VendorUrl = vendorUrl;
            ProductName = productName;
            ModelName = modelName;
            UserApplicationName = userApplicationName;
        }

        public ModbusDeviceAddress DeviceAddress { get; private set; }

        public string VendorName { get; private set; }

        public string ProductCode { get; private set; }

        public string MajorMinorRevision { get; private set; }

        public string VendorUrl { get; private set; }

        public string ProductName { get; private set; }

        public string ModelName { get; private set; }

        public string UserApplicationName { get; private set; }

        public Guid BusProtocolId { get; set; }
    }
}
