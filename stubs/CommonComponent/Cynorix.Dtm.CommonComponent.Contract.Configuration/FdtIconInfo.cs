// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>An icon a DTM offers, by id.</summary>
    public class FdtIconInfo
    {
        public FdtIconInfo(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public PredefinedSemanticInfo SemanticInfo { get; set; }
    }
}
