// Stand-in for the FDT 2 standard's Cynorix.Dtm.MessageType data type: names one message class by its
// assembly-qualified type string.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public class MessageType : FdtDatatype<MessageType>
    {
        [DataMember]
        public string MsgType { get; set; }
    }
}
