// Stand-in for Cynorix.Dtm.DataAccess.ModificationInDtm, an enum of the FDT 2 standard (only what the parts call):
// whether the DTM's data set was changed.
namespace Cynorix.Dtm.DataAccess
{
    public enum ModificationInDtm
    {
        NotModified,
        Modified,
        ModifiedInDtm,
        OfflineDataChanged,
        ModificationInDtmSupported,
        PendingModification,
        Offline,
        ModifiedByDevice,
        ModifiedByLocalUi,
        Synchronized,
        NotSynchronized,
        Worked
    }
}
