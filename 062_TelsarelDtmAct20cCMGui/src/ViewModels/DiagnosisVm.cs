/*
 * View model of the diagnosis window that combines an identification area on online data with a CM
 * device diagnosis part. Callers push new diagnosis data, identification data and the connection
 * state through the three update methods, and each one forwards to its matching part.
 */
namespace Telsarel.Dtm.Act20cCM.Gui.ViewModels
{
    using Common.BusinessLogic.ParameterExposure;
    using Common.Gui.Controls;
    using Common.TapApm.TapDtmComponent;
    using SydaRio.DtmManager.Gui.ViewModel;
    using SydaRio.DtmManager.ParameterExposure;
    using Shared.Messages;

    /// <summary>
    /// Diagnosis window: identification area, the device's diagnosis and the connection state.
    /// </summary>
    internal class DiagnosisVm : ViewModelElement
    {
        private readonly IdentificationAreaVm _identificationAreaVm;

        public DiagnosisVm(IUserInterfaceFunctionComponentAsync component)
        {
            _identificationAreaVm = CmGuiFactory.CreateIdentificationAreaViewModel(component, DataSource.Online);
            // Whether the area is shown comes from the function's setting, read once here at
            // construction.
            _identificationAreaVm.ShowIdentificationArea = component.Function.ShowIdentificationArea;
            DeviceDiagnosisVm = new CmDeviceDiagnosisVm(component);
        }

        /// <summary>
        /// The view sees only the interface, while updates go through the concrete field.
        /// </summary>
        public IIdentificationAreaVm IdentificationAreaVm
        {
            get { return _identificationAreaVm; }
        }

        public CmDeviceDiagnosisVm DeviceDiagnosisVm { get; }

        /// <summary>
        /// Starts false, the bool default, until UpdateConnectionState reports otherwise.
        /// </summary>
        public bool ConnectionIsDisturbed { get; private set; }

        public void Update(CmDiagnosisData cmDiagnosisData)
        {
            // Only the diagnosis info, LED info and total operation hours of the data reach the
            // diagnosis part.
            DeviceDiagnosisVm.Update(cmDiagnosisData.DiagnosisInfo, cmDiagnosisData.LedInfo, cmDiagnosisData.TotalOperationHours);
        }

        public void UpdateIdentificationData(IdentificationData identificationData)
        {
            _identificationAreaVm.UpdateData(identificationData);
        }

        /// <summary>
        /// Raises PropertyChanged only when the state flips, so false then false raises nothing and
        /// false then true raises once.
        /// </summary>
        public void UpdateConnectionState(bool isDisturbed)
        {
            if (ConnectionIsDisturbed != isDisturbed)
            {
                ConnectionIsDisturbed = isDisturbed;
                InvokePropertyChanged(nameof(ConnectionIsDisturbed));
            }
        }
    }
}
