// Stand-in for the FDT 2 standard's Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration interface.
namespace Cynorix.Dtm.AccessControl
{
    public interface IInstanceCustomConfiguration : ICustomConfiguration
    {
    }
}
