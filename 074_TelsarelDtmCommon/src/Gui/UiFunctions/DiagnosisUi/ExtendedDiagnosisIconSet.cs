namespace Telsarel.Dtm.Common.Gui.UiFunctions.DiagnosisUi
{
    /// <summary>
    /// Defines the Iconset for the extended diagnosis visualisation.
    /// </summary>
    public enum ExtendedDiagnosisIconSet
    {
        /// <summary>
        /// States end in Active or Inactive; Deactivated stands alone.
        /// </summary>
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
