// Stand-in for the FDT 2 standard's Cynorix.Communication.ScanRequest data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class ScanRequest : FdtDatatype<ScanRequest>
    {
        /// <summary>Gets or sets the protocol the frame asks to scan with.</summary>
        public System.Guid ProtocolId { get; set; }

        /// <summary>Gets or sets whether all addresses or one are scanned.</summary>
        public ScanMode ScanMode { get; set; }
    }
}
