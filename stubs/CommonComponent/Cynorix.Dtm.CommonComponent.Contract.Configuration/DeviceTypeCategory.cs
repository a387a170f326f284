// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.Configuration
{
    /// <summary>What a device type is in the network.</summary>
    public enum DeviceTypeCategory
    {
        Device,
        Gateway,
        Communication,
        Module
    }
}
