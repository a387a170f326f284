// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.DataAccess
{
    /// <summary>A DTM's data as read from and written to the device.</summary>
    public interface IDeviceData : IData
    {
        ModificationInDevice ModifiedInDevice { get; }

        event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;
    }
}
