// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>Asks for the value of one data item.</summary>
    [DataContract]
    public class ReadRequest
    {
        public ReadRequest(string dataId)
        {
            DataId = dataId;
        }

        [DataMember]
        public string DataId { get; set; }
    }
}
