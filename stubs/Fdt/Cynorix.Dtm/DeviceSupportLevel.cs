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
    }
}
