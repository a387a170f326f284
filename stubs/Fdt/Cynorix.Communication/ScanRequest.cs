// Stand-in for Cynorix.Communication.ScanRequest, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Communication
{
    public class ScanRequest
    {
        /// <summary>Gets or sets the protocol the frame asks to scan with.</summary>
        public System.Guid ProtocolId { get; set; }
    }
}
