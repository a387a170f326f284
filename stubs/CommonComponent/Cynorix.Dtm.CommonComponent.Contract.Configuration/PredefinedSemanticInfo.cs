// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>What an icon or bitmap shows.</summary>
    public enum PredefinedSemanticInfo
    {
        ConceptualImage,
        DeviceImage,
        Logo
    }
}
