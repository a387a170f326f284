// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Communication;
using Fdt;

namespace Cynorix.Communication.Modbus
{

    /// <summary>Tells that a Modbus connection was aborted.</summary>
    public class ModbusAbortMessage : AbortMessage
    {
        public ModbusAbortMessage(Guid communicationReference, FdtList<AbortDetails> details)
        {
            CommunicationReference = communicationReference;
            Details = details;
        }
    }
}
