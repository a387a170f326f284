// Stand-in for Cynorix.Dtm.DataAccess.ResponseInfo, a class of the FDT 2 standard (only what the parts call).
using System;
using Cynorix.Datatypes;

namespace Cynorix.Dtm.DataAccess
{
    public class ResponseInfo
    {
        public ResponseInfo(string dataId, DateTime timeStamp, QualityInfo quality)
        {
            DataId = dataId;
            TimeStamp = timeStamp;
            Quality = quality;
        }

        public QualityInfo Quality { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public string DataId { get; private set; }
        public DataValue DataValue { get; set; }
        public DataAccessErrorInfo ErrorInfo { get; set; }
    }
}
