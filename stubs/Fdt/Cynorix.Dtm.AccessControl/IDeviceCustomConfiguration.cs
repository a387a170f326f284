// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.AccessControl
{
    /// <summary>Device-specific access settings of a DTM.</summary>
    public interface IDeviceCustomConfiguration
    {
    }
}
