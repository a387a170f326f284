// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication.Hart
{
    /// <summary>The status bytes of a HART reply: device status, command status or communication error.</summary>
    public class HartStatus
    {
        public HartStatus(byte deviceStatus)
        {
            DeviceStatus = deviceStatus;
        }

        public byte DeviceStatus { get; }

        public int CommandStatus { get; set; }

        /// <summary>The communication error byte; null when the reply carries a command status.</summary>
        public int? CommunicationStatus { get; set; }
    }
}
