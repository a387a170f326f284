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
        UnsupportedDevice
    }
}
