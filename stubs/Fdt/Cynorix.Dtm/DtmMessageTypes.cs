// Stand-in for the FDT 2 standard's Cynorix.Dtm.DtmMessageTypes data type: the request, response and event
// message types a DTM exchanges.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public class DtmMessageTypes : FdtDatatype<DtmMessageTypes>
    {
        [DataMember]
        public FdtList<MessageType> RequestMessageTypes { get; set; }

        [DataMember]
        public FdtList<MessageType> ResponseMessageTypes { get; set; }

        [DataMember]
        public FdtList<MessageType> EventMessageTypes { get; set; }
    }
}
