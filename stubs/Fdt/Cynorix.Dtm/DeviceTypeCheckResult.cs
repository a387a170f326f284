// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>The outcome of checking the connected device against the DTM's device type.</summary>
    public enum DeviceTypeCheckResult
    {
        Supported,
        ExpectedDevice,
        Unsupported,
        UnsupportedDevice,
        /// <summary>The connected device is of the expected type.</summary>
        TypeMatched,
        /// <summary>The connected device does not fit the device type.</summary>
        Incompatible
    }
}
