// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt
{
    /// <summary>The outcome of setting a child's address.</summary>
    public enum DeviceAddressSettingResult
    {
        Ok,
        NotOk,
        NoChange,
        Successful,
        Failed,
        Cancelled
    }
}
