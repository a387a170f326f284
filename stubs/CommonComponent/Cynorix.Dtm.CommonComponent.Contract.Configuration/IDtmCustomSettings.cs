// Stand-in for the DTM component runtime's IDtmCustomSettings: settings the frame keeps for a DTM.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    public interface IDtmCustomSettings
    {
    }
}
