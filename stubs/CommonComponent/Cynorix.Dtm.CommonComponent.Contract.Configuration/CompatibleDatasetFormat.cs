// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>A data set format a DTM can also read.</summary>
    public class CompatibleDatasetFormat
    {
    }
}
