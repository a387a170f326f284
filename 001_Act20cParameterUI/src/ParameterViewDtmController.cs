using System;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.DtmIntegration.Mapping;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System.Runtime.InteropServices;

namespace Act20cParameterUI
{
    internal class ParameterViewDtmController : DtmController
    {
        private const int UpdateReasonUpdateViewData = 100;
        private const int UpdateReasonUpdateViewByViewId = 101;
        private const int UpdateReasonUpdateViewByControlData = 102;

        private readonly IApplicationAreaModel ApplicationAreaModel;
        private bool DeviceTypeCheckExecuted;


        public ParameterViewDtmController(IDtm dtm, DtmUiViewModel viewModel, ViewModelMapper viewModelMapper, TextResources textResources, string invokeId, IApplicationAreaModel applicationAreaModel)
            : base(dtm, viewModel, viewModelMapper, textResources)
        {
            InvokeId = invokeId;
            ApplicationAreaModel = applicationAreaModel;
            ApplicationAreaModel.PrivateDialogEnabled = viewModel.PrivateDialogEnabled;
            ApplicationAreaModel.CurrentPageStateChanged += PageStateChanged;
            // Switching pages uses the same handler, so the OK button follows the newly shown
            // page's state.
            ApplicationAreaModel.PageChanged += PageStateChanged;
            ApplicationAreaModel.ApplicationAreaStateChanged += OnApplicationAreaStateChanged;
        }

        private void OnApplicationAreaStateChanged(object sender, EventArgs e)
        {
            ViewModel.StatusArea.ParameterState = ApplicationAreaModel.ApplicationAreaState;
        }

        private void PageStateChanged(object sender, EventArgs e)
        {
            // OK is enabled only while the current page holds changes by the user; an unchanged or invalid page
            // disables it.
            var okButtonEnabled = ApplicationAreaModel.CurrentPageState == ParameterState.ValueIsChangedByUser;

            if (ViewModel.ActionArea != null)
            {
                foreach (var button in ViewModel.ActionArea.StandardButtons)
                {
                    if (button.ButtonId == StandardActionButtonId.OK)
                    {
                        button.Enabled = okButtonEnabled;
                        // Only the first OK button found is updated.
                        return;
                    }
                }
            }
        }
    

        /// <summary>
        /// The invoke id is passed to the ApiDtm so it is able to identify this DTM.
        /// </summary>
        public string InvokeId { get; private set; }

        /// <summary>
        /// Must be called after the ViewModel was changed by the View.
        /// </summary>
        public void ApplyChanges()
        {
            // Apply only when the page has edits; otherwise this call does nothing.
            if (ApplicationAreaModel.CurrentPageState == ParameterState.ValueIsChangedByUser)
            {
                ApplicationAreaModel.ApplyChangesToCurrentPage();
            }
        }

        /// <summary>
        /// This method should be called if the user chooses to cancel the dialog.
        /// The DTM then clean up needed resources and raises the CloseRequest event.
        /// </summary>
        public void Close()
        {
            // A Dtm without IDTMBaseServices cannot be asked to close, so nothing happens.
            var dtmBaseServices = Dtm as IDTMBaseServices;
            if (dtmBaseServices != null)
            {
                try
                {
                    dtmBaseServices.CloseRequest(InvokeId);
                }
                catch (Exception exception)
                {
                    // If an CloseRequest error occurs, the exception will be logged.
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(SydaRio.DtmManager.DtmUi.ViewModel.LogLevel.Error, "MyDtmController.Close", exception.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Must be called if the user want to write the parameters to the device 
        /// and/or apply all changes to its parent DTM (e.g. ApplicationDtm). 
        /// </summary>
        public void OnOk()
        {
            var dtmBaseServices = Dtm as IDTMBaseServices;
            if (dtmBaseServices != null)
            {
                // While the whole area is Invalid, nothing is applied and no close is requested,
                // so the dialog stays open and shows the error.
                if (ApplicationAreaModel.ApplicationAreaState != ParameterState.InvalidValue)
                {
                    ApplicationAreaModel.ApplyChangesToAllPages();
                }
                else
                {
                    dtmBaseServices.SetItem("ShowErrorUserDialog", "ACTION_AREA_OK_NOT_POSSIBLE");
                    return;
                }

                try
                {
                    dtmBaseServices.CloseRequest(InvokeId);
                }
                catch (Exception exception)
                {
                    // If an CloseRequest error occurs, the exception will be logged.
                    if (ViewModel != null && ViewModel.LogService != null)
                    {
                        ViewModel.LogService.LogMessage(SydaRio.DtmManager.DtmUi.ViewModel.LogLevel.Error, "ParameterViewDtmController.OnOk", exception.ToString());
                    }
                }
            }
        }


        public void PerformDeviceTypeCheck()
        {
            var dtm = Dtm as IDTMBaseServices;
            if (dtm == null)
            {
                return;
            }

            var isOnline = Helper.IsDtmOnline(dtm.GetDTMInfo());
            if (isOnline.HasValue && isOnline.Value)
            {
                if (!DeviceTypeCheckExecuted)
                {
                    var dtmActOnline = Dtm as ACT20CInterfacesLib.IParameterAccess;
                    if (dtmActOnline != null)
                    {
                        try
                        {
                            dtmActOnline.UpdateModelRequest(ACT20CInterfacesLib.ERequestType.eReadAndCopyOnline);
                            // The flag is set only after a successful request. A COMException
                            // leaves it false, so the next update with reason 1 tries again.
                            DeviceTypeCheckExecuted = true;
                        }
                        catch (COMException) // device proxy does not exist or device type check failed
                        {
                        }
                    }
                }
            }
            else
            {
                // Going offline, or an unknown online state, clears the flag so the check runs
                // again after reconnecting.
                DeviceTypeCheckExecuted = false;
            }
        }

        protected override void OnControlValueChanged(ParameterControlViewModel parameterControlViewModel)
        {
            // until now no code is needed here
        }

        protected override bool OnUpdateUi(FdtActiveX.UpdateUiArgs args)
        {
            // Reason 1 triggers the device type check before the base class sees the request, so
            // the check runs even when the base class handles this reason.
            if (args.Reason == Constants.UpdateReason.DtmStatusChanged)
            {
                PerformDeviceTypeCheck();
            }

            // The base class gets the first chance; the reasons below are only reached when it
            // returns false.
            if (base.OnUpdateUi(args))
                return true;

            if (args.Reason == UpdateReasonUpdateViewData)
            {
                if (args.Details is string)
                {
                    UpdateViewData(args.Details.ToString());
                }
                // The request counts as handled even when Details is not a string; no view refresh
                // happens then.
                return true;
            }
            if (args.Reason == UpdateReasonUpdateViewByViewId)
            {
                // This updateReason is never used in this project.
                return true;
            }
            if (args.Reason == UpdateReasonUpdateViewByControlData)
            {
                if (args.Details is string)
                {
                    UpdateViewData(GetViewDataByControlData(args.Details.ToString()));
                }
                return true;
            }

            return false;
        }

        private string GetViewDataByControlData(string controlData)
        {
            // For example, "abc" becomes "<ViewData>abc</ViewData>".
            return "<ViewData>" + controlData + "</ViewData>";
        }
    }
}
