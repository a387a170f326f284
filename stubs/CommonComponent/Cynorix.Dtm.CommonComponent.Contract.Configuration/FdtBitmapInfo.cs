// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>A bitmap a DTM offers, by id.</summary>
    public class FdtBitmapInfo
    {
        public FdtBitmapInfo(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public PredefinedSemanticInfo SemanticInfo { get; set; }
    }
}
