// Stand-in for Cynorix.Dtm.DataAccess.DataAccessError, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public enum DataAccessError
    {
        GeneralError,
        NotAccessible,
        NotWriteable,
        OtherError,
        ValueUnchanged
    }
}
