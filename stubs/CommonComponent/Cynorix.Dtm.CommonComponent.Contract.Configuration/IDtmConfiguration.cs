// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>A DTM's catalogue part ([DtmConfiguration]): its identity and device types.</summary>
    public interface IDtmConfiguration
    {
        void Initialize(string dtmRootPath, IDtmCustomSettings customSettings, IDtmLogger dtmLogger);
    }
}
