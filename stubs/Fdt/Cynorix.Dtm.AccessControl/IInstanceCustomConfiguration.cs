// Stand-in for Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration, the FDT 2 standard's custom configuration of the instance data (only what the parts call).
namespace Cynorix.Dtm.AccessControl
{
    public interface IInstanceCustomConfiguration : ICustomConfiguration
    {
    }
}
