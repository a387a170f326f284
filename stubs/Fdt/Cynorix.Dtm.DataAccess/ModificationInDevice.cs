// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.DataAccess
{
    /// <summary>Whether the device's data was changed outside the DTM.</summary>
    public enum ModificationInDevice
    {
        NotModified,
        Modified,
        ConfigurationInDevice,
        UnknownConfiguration,
    Datasetequal,
    DataSetModified
    }
}
