// Stand-in for Cynorix.Dtm.DataAccess.DataAccessErrorInfo, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public class DataAccessErrorInfo
    {
        public DataAccessErrorInfo(DataAccessError error)
        {
            Error = error;
        }

        public DataAccessError Error { get; private set; }
        public string Descriptor { get; set; }
    }
}
