// Stand-in for the FDT 2 standard's CommunicationError: why a connection went offline.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public class CommunicationError : FdtDatatype<CommunicationError>
    {
        [DataMember]
        public string Description { get; set; }
    }
}
