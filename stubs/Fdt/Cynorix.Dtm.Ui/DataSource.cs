// Stand-in for the FDT 2 standard's DataSource: where a user interface takes its values from.
namespace Cynorix.Dtm.Ui
{
    public enum DataSource
    {
        Dtm,
        Device,
        DataSet,
        DataSetLocked,
        DeviceLocked,
        DeviceAndDataSet,
        DeviceAndDataSetLocked,
        Offline,
        Online,
        Comparison,
        DtmMemory,
        LastParametersFromDtm,
        LastParametersOnDevice,
        PreferOnline,
        SystemGui,
        CachedOnline,
        Both
    }
}
