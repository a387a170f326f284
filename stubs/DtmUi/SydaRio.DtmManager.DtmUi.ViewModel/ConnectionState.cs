// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): connection state of the DTM.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum ConnectionState
    {
        Offline,
        GoingOnline,
        Online,
        GoingOffline,
        CommunicationSet,
        Aborted,
    }
}
