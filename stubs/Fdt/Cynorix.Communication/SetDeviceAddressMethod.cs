// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Communication
{
    /// <summary>How a parent sets a child's address.</summary>
    public enum SetDeviceAddressMethod
    {
        None,
        Ask,
        AskUser,
        SetNext,
        UseAddress,
        UseFreeAddress
    }
}
