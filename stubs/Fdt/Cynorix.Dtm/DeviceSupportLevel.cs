// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>How fully a device type supports an identified device.</summary>
    public enum DeviceSupportLevel
    {
        Supported,
        SupportedWithFunctionalRestrictions,
        GenericSupport,
        SpecificSupport
    }
}
