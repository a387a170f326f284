// Stand-in for the FDT 2 standard's Cynorix.Dtm.DeviceSupportLevel: how far a DTM supports a device.
namespace Cynorix.Dtm
{
    public enum DeviceSupportLevel
    {
        Native,
        Full
    }
}
