// Stand-in for Cynorix.Dtm.DataAccess.IDeviceData, the FDT 2 standard's access to the data in the device (only what the parts call).
namespace Cynorix.Dtm.DataAccess
{
    public interface IDeviceData : IData
    {
        event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;

        ModificationInDevice ModifiedInDevice { get; }
    }
}
