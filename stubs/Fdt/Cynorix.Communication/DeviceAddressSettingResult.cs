// Stand-in for Cynorix.Communication.DeviceAddressSettingResult, an enumeration of the FDT 2 standard: what setting a
// child's address did (only what the parts use).
namespace Cynorix.Communication
{
    public enum DeviceAddressSettingResult
    {
        NoChange,
        Ok,
        NotOk,
        Successful,
        Failed,
        Cancelled
    }
}
