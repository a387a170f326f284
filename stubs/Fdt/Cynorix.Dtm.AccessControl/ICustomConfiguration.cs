// Stand-in for Cynorix.Dtm.AccessControl.ICustomConfiguration, the FDT 2 base of a DTM's custom (access-control) configuration (only what the parts call).
namespace Cynorix.Dtm.AccessControl
{
    public interface ICustomConfiguration
    {
    }
}
