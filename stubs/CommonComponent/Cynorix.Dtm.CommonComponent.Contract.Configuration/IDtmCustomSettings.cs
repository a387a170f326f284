// Stand-in for the DTM component runtime's IDtmCustomSettings: settings the frame keeps for a DTM.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
    /// <summary>Settings the frame keeps for a DTM.</summary>
    public interface IDtmCustomSettings
    {
    }
}
