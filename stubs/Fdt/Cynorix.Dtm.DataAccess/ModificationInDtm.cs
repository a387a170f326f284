// Stand-in for the FDT 2 standard's ModificationInDtm: whether the DTM's data set was changed.
namespace Cynorix.Dtm.DataAccess
{
    public enum ModificationInDtm
    {
        NotModified,
        Modified
    }
}
