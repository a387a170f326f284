// Stand-in for Cynorix.Dtm.DataAccess.ReadRequest, a class of the FDT 2 standard (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    [DataContract]
    public class ReadRequest : FdtDatatype<ReadRequest>
    {
        public ReadRequest(string dataId)
        {
            DataId = dataId;
        }

        [DataMember]
        public string DataId { get; private set; }
    }
}
