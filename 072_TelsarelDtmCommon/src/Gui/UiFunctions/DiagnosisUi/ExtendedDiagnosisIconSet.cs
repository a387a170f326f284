/*
 * Icon states for extended diagnosis: Ok, Deactivated, and an active and an inactive form of four
 * status categories.
 */
namespace Telsarel.Dtm.Common.Gui.UiFunctions.DiagnosisUi
{
    public enum ExtendedDiagnosisIconSet
    {
        Ok,
        MaintenanceRequiredActive,
        OutOfSpecificationActive,
        FunctionCheckActive,
        FailureActive,
        Deactivated,
        MaintenanceRequiredInactive,
        OutOfSpecificationInactive,
        FunctionCheckInactive,
        FailureInactive
    }
}
