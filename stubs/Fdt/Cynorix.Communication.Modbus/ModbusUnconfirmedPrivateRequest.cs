// Stand-in for Cynorix.Communication.Modbus.ModbusUnconfirmedPrivateRequest, a Modbus transaction request of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusUnconfirmedPrivateRequest : ModbusTransactionRequest
    {
        public ModbusUnconfirmedPrivateRequest()
        {
        }

        public ModbusUnconfirmedPrivateRequest(byte[] privateRequest)
        {
            PrivateRequest = privateRequest;
        }

        [DataMember]
        public byte[] PrivateRequest { get; set; }

        public override byte FunctionCode
        {
            get { throw new System.NotSupportedException("A private Modbus message has no standard function code."); }
        }
    }
}
