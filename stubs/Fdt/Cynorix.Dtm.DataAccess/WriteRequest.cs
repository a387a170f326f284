// Stand-in for Cynorix.Dtm.DataAccess.WriteRequest, a class of the FDT 2 standard (only what the parts call).
using Cynorix.Datatypes;

namespace Cynorix.Dtm.DataAccess
{
    public class WriteRequest
    {
        public WriteRequest(string dataId, DataValue dataValue)
        {
            DataId = dataId;
            DataValue = dataValue;
        }

        public DataValue DataValue { get; private set; }
        public string DataId { get; private set; }
    }
}
