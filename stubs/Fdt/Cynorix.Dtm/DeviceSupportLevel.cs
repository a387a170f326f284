// Stand-in for the FDT 2 standard's Cynorix.Dtm.DeviceSupportLevel: how closely a DTM supports a device it identifies.
namespace Cynorix.Dtm
{
    public enum DeviceSupportLevel
    {
        NotSupported,
        GenericSupport,
        ProfileSupport,
        BlockSpecificProfileSupport,
        DeviceSpecific,
        PlugAndPlay,
        Native,
        Full,
        Supported,
        SupportedWithFunctionalRestrictions,
        /// <summary>The device can be connected, but the DTM offers only its basic functions.</summary>
        Connectable,
        /// <summary>The DTM offers the simple functions only (e.g. a communication channel).</summary>
        SIMPLE,
        /// <summary>The DTM can set the device's state and parameters.</summary>
        SetStateParameter,
        SpecificSupport
    }
}
