// Stand-in for Cynorix.Dtm.DataAccess.ModificationInDevice, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public enum ModificationInDevice
    {
        Unchanged,
        UnknownState,
        NotModified,
        Modified,
        ConfigurationInDevice,
        UnknownConfiguration,
    Datasetequal,
    DataSetModified,
        ModifiedButNotStored,
        NotSet,
        Synchronized,
        NotSynchronized
    }
}
