// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.AccessControl
{
    /// <summary>Access to a device model for one role.</summary>
    public interface IDeviceModelRoleAccess
    {
    }
}
