// Stand-in for the FDT 2 standard's ModificationInDevice: whether the device's data was changed.
namespace Cynorix.Dtm.DataAccess
{
    public enum ModificationInDevice
    {
        NotModified,
        Modified
    }
}
