// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract
{
    /// <summary>The runtime's log a DTM may write to.</summary>
    public interface IDtmLogger
    {
    }
}
