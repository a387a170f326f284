// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>Asks to write a value to one data item.</summary>
    [DataContract]
    public class WriteRequest
    {
        public WriteRequest(string dataId, DataValue dataValue)
        {
            DataId = dataId;
            DataValue = dataValue;
        }

        [DataMember]
        public string DataId { get; set; }

        [DataMember]
        public DataValue DataValue { get; set; }
    }
}
