// Stand-in for the FDT 2 standard's Cynorix.Dtm.DataAccess.IDeviceData interface.
namespace Cynorix.Dtm.DataAccess
{
    public interface IDeviceData : IData
    {
        ModificationInDevice ModifiedInDevice { get; }
        event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;
    }
}
