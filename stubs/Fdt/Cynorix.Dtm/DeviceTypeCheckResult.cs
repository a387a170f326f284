// Stand-in for Cynorix.Dtm.DeviceTypeCheckResult, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Dtm
{
    public enum DeviceTypeCheckResult
    {
        CheckError,
        CouldNotBeChecked,
        Identical,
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
