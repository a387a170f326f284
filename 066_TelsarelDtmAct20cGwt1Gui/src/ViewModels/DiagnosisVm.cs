/*
 * Top-level diagnosis view model that spreads one GwtDiagnosisData snapshot across the LED
 * properties, a gateway tab and a station tab, and also carries identification data and a
 * connection-disturbed flag. Callers construct it once and then call Update for each new snapshot.
 * The child view models are created in the constructor and never replaced.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    using Common.BusinessLogic.ParameterExposure;
    using Common.Gui.Controls;
    using Common.TapApm.TapDtmComponent;
    using SydaRio.DtmManager.Gui.ViewModel;
    using Shared.Definitions.Enumerations;
    using Shared.Messages;

    internal class DiagnosisVm : ViewModelElement
    {
        private readonly IdentificationAreaVm _identificationAreaVm = GwtGuiFactory.CreateIdentificationAreaVm();

        public DiagnosisVm(IUserInterfaceFunctionComponentAsync component)
        {
            // A null component is allowed. The identification area then keeps the visibility it
            // got from the factory, and the child view models receive null as well.
            if (component != null)
            {
                _identificationAreaVm.ShowIdentificationArea = component.Function.ShowIdentificationArea;
            }

            GatewayDiagnosisVm = new GatewayDiagnosisVm(component);
            StationDiagnosisVm = new StationDiagnosisVm(component);
        }

        public IIdentificationAreaVm IdentificationAreaVm
        {
            get { return _identificationAreaVm; }
        }

        public LEDStatus PwrLedStatus { get; private set; }

        public LEDStatus SstatLedStatus { get; private set; }

        public GatewayDiagnosisVm GatewayDiagnosisVm { get; }

        public StationDiagnosisVm StationDiagnosisVm { get; }

        public bool ConnectionIsDisturbed { get; private set; }

        /// <summary>
        /// LedInfo feeds both the LED properties here and the station tab, so the same snapshot
        /// values appear in both places.
        /// </summary>
        public void Update(GwtDiagnosisData gwtDiagnosisData)
        {
            UpdateLeds(gwtDiagnosisData.LedInfo);
            GatewayDiagnosisVm.Update(gwtDiagnosisData.DiagnosisInfo, gwtDiagnosisData.TotalOperationHours);
            StationDiagnosisVm.Update(gwtDiagnosisData.StationDiagnosisInfo, gwtDiagnosisData.LedInfo);
        }

        public void UpdateIdentificationData(IdentificationData identificationData)
        {
            _identificationAreaVm.UpdateData(identificationData);
        }

        /// <summary>
        /// Raises a change notification only when the flag actually flips, so repeated reports of
        /// the same state do not cause redundant UI updates.
        /// </summary>
        public void UpdateConnectionState(bool isDisturbed)
        {
            if (ConnectionIsDisturbed != isDisturbed)
            {
                ConnectionIsDisturbed = isDisturbed;
                InvokePropertyChanged(nameof(ConnectionIsDisturbed));
            }
        }

        /// <summary>
        /// Unlike UpdateConnectionState, this raises both LED notifications on every update, even
        /// when the values are unchanged.
        /// </summary>
        private void UpdateLeds(GwtLedInfo ledInfo)
        {
            PwrLedStatus = ledInfo.PwrLed;
            SstatLedStatus = ledInfo.SstatLed;

            InvokePropertyChanged(nameof(PwrLedStatus));
            InvokePropertyChanged(nameof(SstatLedStatus));
        }
    }
}
