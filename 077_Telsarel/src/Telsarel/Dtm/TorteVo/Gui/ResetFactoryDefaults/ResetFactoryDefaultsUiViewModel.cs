/*
 * Drives the factory reset dialog. The bound command receives the dialog's button value: "OK"
 * marks the view model busy and sends one ResetFactoryDefaultsRequest asynchronously, and anything
 * else closes the dialog at once. The send callback passes the responses to HandleResponse in a
 * new DTM operation. HandleResponse shows a success or error message box, forwards other messages
 * to ProcessMessages, and then sets an empty modal result and closes. Initialize must run before
 * the command is used, because the component is dereferenced without a null check.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.TorteVo.Shared.Messages;
using Telsarel.Dtm.TorteVo.Shared.Resources;

namespace Telsarel.Dtm.TorteVo.Gui.ResetFactoryDefaults
{
    public class ResetFactoryDefaultsUiViewModel : UiFunctionViewModelBase
    {
        private IUserInterfaceFunctionComponent _userInterfaceFunctionComponent;


        /// <summary>
        /// Backs IsBusy, which is set while a reset request is outstanding and cleared in the send
        /// callback.
        /// </summary>
        private bool _isBusy;

        public ResetFactoryDefaultsUiViewModel(IEnumerable<ParameterDefinition> parameterModel)
            : base(OperationMode.DirectMode, SydaRio.DtmManager.ParameterExposure.DataSource.Device)
        {
            IsBusy = false;

            // The command can always execute, so the command parameter alone decides between
            // resetting and cancelling.
            RestoreFactoryDefaultsCommand = new MyCommand(ResetFactoryDefaults, () => true);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                InvokePropertyChanged(nameof(IsBusy));
            }
        }

        public MyCommand RestoreFactoryDefaultsCommand { get; private set; }

        /// <summary>
        /// Falls back to Guid.Empty until Initialize has supplied a component with a Function.
        /// </summary>
        private Guid InvokeId => _userInterfaceFunctionComponent?.Function != null
                                     ? _userInterfaceFunctionComponent.Function.InvokeId
                                     : Guid.Empty;

        public void Initialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
        }

        private void HandleResponse(IEnumerable<DtmResponseMessage> responseMessages)
        {
            foreach (var responseMessage in responseMessages)
            {
                // A null entry ends handling at once, so the modal result and close request below
                // are skipped for that batch.
                if (responseMessage == null)
                {
                    return;
                }

                if (responseMessage is ResetFactoryDefaultsResponse)
                {
                    _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(CalibrationUiText.ResetFactoryCalibrationSuccessMessage,
                        CalibrationUiText.ResetFactoryCalibrationMessageBoxCaption,
                        MessageBoxButton.OK);
                }
                else if (responseMessage is ErrorResponse)
                {
                    var errorResponse = responseMessage as ErrorResponse;

                    // For example, an error description "Could not connect to device" is replaced
                    // by the shared connection-issues text, while any other description is shown
                    // unchanged.
                    var errorMessage = errorResponse.ErrorDescription.Contains("Could not connect") ? InstructionAndOtherMessages.ErrorMessage_ConnectionIssues : errorResponse.ErrorDescription;

                    _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(errorMessage, CalibrationUiText.ResetFactoryCalibrationMessageBoxCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    ProcessMessages(responseMessage);
                }
            }

            // This is reached after every response has been handled, so the dialog closes with an
            // empty result whether the reset succeeded or failed.
            _userInterfaceFunctionComponent.Function.SetModalResult(new FunctionResult());

            // Need to call close frame from DTM provided ui.
            _userInterfaceFunctionComponent.Function.SendCloseRequest();
        }

        private void ResetFactoryDefaultRequestCallback(IAsyncResult ar)
        {
            try
            {
                // EndSendMessages pairs with BeginSendMessages below. If it throws, the exception
                // is logged and no response handling or close happens.
                var responses = _userInterfaceFunctionComponent.DtmUiMessaging.EndSendMessages(ar);

                var operation = new DtmOperation("HandleResponses",
                    context =>
                    {
                        HandleResponse(responses);
                    });
                _userInterfaceFunctionComponent.DtmOperation.Start(operation);
            }
            catch (Exception ex)
            {
                LogException(nameof(ResetFactoryDefaultRequestCallback), ex);
            }

            // IsBusy is cleared on both paths. On success this happens as soon as the handling
            // operation is started, not when it finishes.
            IsBusy = false;
        }

        private void ResetFactoryDefaults(object parameter)
        {
            // Only the exact text "OK" starts the reset.
            if (parameter.ToString() == "OK")
            {
                IsBusy = true;
                SendResetFactoryDefaultDataRequest();
            }
            else
            {
                _userInterfaceFunctionComponent.Function.SetModalResult(new FunctionResult());

                _userInterfaceFunctionComponent.Function.SendCloseRequest();
            }
        }

        private void SendResetFactoryDefaultDataRequest()
        {
            var request = new ResetFactoryDefaultsRequest(InvokeId);
            // Sends a one-element request list. The call returns immediately, and
            // ResetFactoryDefaultRequestCallback receives the result.
            _userInterfaceFunctionComponent.DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage>(request), null, ResetFactoryDefaultRequestCallback, null);
        }
    }
}
