// Stand-in for Cynorix.Communication.Modbus.ModbusAbortMessage, the FDT 2 Modbus annex's abort message (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusAbortMessage : AbortMessage
    {
        public ModbusAbortMessage(Guid communicationReference, FdtList<AbortDetails> details)
        {
            CommunicationReference = communicationReference;
            Details = details;
        }
    }
}
