// Stand-in for Cynorix.Communication.SetDeviceAddressMethod, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Communication
{
    public enum SetDeviceAddressMethod
    {
        None,
        Ask,
        AskUser,
        SetNext,
        UseAddress,
        UseFreeAddress,
        MacIdBasedNextUniqueAddress,
        AllPartnersAssignNextUniqueAddress,
        IndividualPartnerAssignNextUniqueAddress
    }
}
