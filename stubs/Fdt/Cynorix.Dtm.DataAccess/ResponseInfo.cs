// Stand-in for Cynorix.Dtm.DataAccess.ResponseInfo, a class of the FDT 2 standard (only what the parts call).
using System;
using Cynorix.Datatypes;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    [DataContract]
    public class ResponseInfo : FdtDatatype<ResponseInfo>
    {
        public ResponseInfo(string dataId, DateTime timeStamp, QualityInfo quality)
        {
            DataId = dataId;
            TimeStamp = timeStamp;
            Quality = quality;
        }

        [DataMember]
        public QualityInfo Quality { get; private set; }
        [DataMember]
        public DateTime TimeStamp { get; private set; }
        [DataMember]
        public string DataId { get; private set; }
        [DataMember]
        public DataValue DataValue { get; set; }
        [DataMember]
        public DataAccessErrorInfo ErrorInfo { get; set; }
    }
}
