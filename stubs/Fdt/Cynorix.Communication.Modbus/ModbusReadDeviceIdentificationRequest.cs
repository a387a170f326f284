// Stand-in for Cynorix.Communication.Modbus.ModbusReadDeviceIdentificationRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadDeviceIdentificationRequest : ModbusTransactionRequest
    {
        public ModbusReadDeviceIdentificationRequest()
        {
        }

        public ModbusReadDeviceIdentificationRequest(byte readDeviceIdCode, byte objectId)
        {
            ReadDeviceIdCode = readDeviceIdCode;
            ObjectId = objectId;
        }

        [DataMember]
        public byte ReadDeviceIdCode { get; set; }

        [DataMember]
        public byte ObjectId { get; set; }
        public override byte FunctionCode => 43;
    }
}
