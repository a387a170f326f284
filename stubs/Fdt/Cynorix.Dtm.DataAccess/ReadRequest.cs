// Stand-in for Cynorix.Dtm.DataAccess.ReadRequest, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public class ReadRequest
    {
        public ReadRequest(string dataId)
        {
            DataId = dataId;
        }

        public string DataId { get; private set; }
    }
}
