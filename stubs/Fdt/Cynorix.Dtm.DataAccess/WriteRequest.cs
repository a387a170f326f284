// Stand-in for Cynorix.Dtm.DataAccess.WriteRequest, a class of the FDT 2 standard (only what the parts call).
using Cynorix.Datatypes;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    [DataContract]
    public class WriteRequest : FdtDatatype<WriteRequest>
    {
        public WriteRequest(string dataId, DataValue dataValue)
        {
            DataId = dataId;
            DataValue = dataValue;
        }

        [DataMember]
        public DataValue DataValue { get; private set; }
        [DataMember]
        public string DataId { get; private set; }
    }
}
