// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): where the shown data come from.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum DataSource
    {
        Device,
        DeviceOffline,
        DeviceOnline,
        LocalOffline,
        LocalOnline,
        Preset,
    }
}
