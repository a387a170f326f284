// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>Settings the frame keeps for a DTM.</summary>
    public interface IDtmCustomSettings
    {
    }
}
