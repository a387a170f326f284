// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): device diagnosis state shown in the status area (NAMUR NE 107).
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public enum DeviceDiagnosisState
    {
        Ok,
        Failure,
        CheckFunction,
        OutOfSpecification,
        MaintenanceRequired
    }
}
