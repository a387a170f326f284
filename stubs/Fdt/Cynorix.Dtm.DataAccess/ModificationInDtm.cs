// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.DataAccess
{
    /// <summary>Whether a DTM's data set was changed and not yet written to the device.</summary>
    public enum ModificationInDtm
    {
        NotModified,
        PendingModification,
        Modified,
        Offline,
        ModifiedByDevice,
        ModifiedByLocalUi,
        Synchronized
    }
}
