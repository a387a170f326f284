/*
 * Extends the data contract with a device-side modification state and an event raised when that
 * state changes.
 */
using Cynorix.Dtm.DataAccess;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IDeviceDataAsync : IDataAsync
    {
        ModificationInDevice ModifiedInDevice { get; }
    
        event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;
    }
}
