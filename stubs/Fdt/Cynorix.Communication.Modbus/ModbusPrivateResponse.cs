// Stand-in for Cynorix.Communication.Modbus.ModbusPrivateResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusPrivateResponse : ModbusTransactionResponse
    {
        public ModbusPrivateResponse()
        {
        }

        public ModbusPrivateResponse(Guid communicationReference, byte[] privateResponse)
        {
            CommunicationReference = communicationReference;
            PrivateResponse = privateResponse;
        }

        [DataMember]
        public byte[] PrivateResponse { get; set; }

        public override byte FunctionCode
        {
            get { throw new System.NotSupportedException("A private Modbus message has no standard function code."); }
        }
    }
}
