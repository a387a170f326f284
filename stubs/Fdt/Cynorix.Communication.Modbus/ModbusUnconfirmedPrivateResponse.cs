// Stand-in for Cynorix.Communication.Modbus.ModbusUnconfirmedPrivateResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusUnconfirmedPrivateResponse : ModbusTransactionResponse
    {
        public ModbusUnconfirmedPrivateResponse()
        {
        }

        public ModbusUnconfirmedPrivateResponse(Guid communicationReference)
        {
            CommunicationReference = communicationReference;
        }

        public override byte FunctionCode
        {
            get { throw new System.NotSupportedException("A private Modbus message has no standard function code."); }
        }
    }
}
