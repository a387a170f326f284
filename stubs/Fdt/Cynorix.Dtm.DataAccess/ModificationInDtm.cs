// Stand-in for Cynorix.Dtm.DataAccess.ModificationInDtm, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public enum ModificationInDtm
    {
        ModifiedInDtm,
        OfflineDataChanged
    }
}
