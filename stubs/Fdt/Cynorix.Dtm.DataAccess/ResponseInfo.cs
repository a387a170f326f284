// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>The answer for one data item: its id, time, quality and value.</summary>
    [DataContract]
    public class ResponseInfo
    {
        public ResponseInfo(string dataId, DateTime timeStamp, QualityInfo quality)
        {
            DataId = dataId;
            TimeStamp = timeStamp;
            Quality = quality;
        }

        [DataMember]
        public string DataId { get; set; }

        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public QualityInfo Quality { get; set; }

        [DataMember]
        public DataValue DataValue { get; set; }
    }
}
