// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): log levels.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum LogLevel
    {
        All = 0,
        Debug = 1,
        Warning = 2,
        Error = 3
    }
}
