// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract
{
    /// <summary>How a DTM instance's data set came about: new, loaded, or inserted as part of a snippet.</summary>
    public enum DatasetState
    {
        New,
        Existing,
        Snippet
    }
}
