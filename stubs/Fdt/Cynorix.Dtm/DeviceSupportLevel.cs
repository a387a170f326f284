// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm
{
    /// <summary>How fully a device type supports an identified device.</summary>
    public enum DeviceSupportLevel
    {
        Supported,
        SupportedWithFunctionalRestrictions,
        GenericSupport,
        /// <summary>The device can be connected, but the DTM offers only its basic functions.</summary>
        Connectable,
        /// <summary>The DTM offers the simple functions only (e.g. a communication channel).</summary>
        SIMPLE,
        /// <summary>The DTM can set the device's state and parameters.</summary>
        SetStateParameter,
        SpecificSupport
    }
}
