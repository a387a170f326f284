/*
 * Runs a device command that, for function id 1, asks the user to confirm a factory calibration
 * reset, then opens a connection through the device model's communication provider, sends one
 * private Modbus request and checks the reply. Progress is reported at 10, 30, 70 and 100 percent.
 * Each Begin call is paired straight away with its End call, so the steps run one after another
 * inside the operation even though the base is configured for asynchronous execution. After
 * confirmation, the finally block always completes the operation with an empty FunctionResult, so
 * the result itself does not tell success from failure.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Fdt.Exceptions;
using SydaRio.DtmManager.FdtIntegration;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;
using System;
using System.Windows;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic
{
    public class CommandFunctionProvider : CommandFunctionBase
    {
        /// <summary>
        /// Same instance that is passed to the base constructor; every communication provider call
        /// in this class goes through it.
        /// </summary>
        private readonly DeviceModelBase _deviceModelBase;

        public CommandFunctionProvider(DeviceModelBase deviceModelBase) : base(deviceModelBase, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Asynchronous)
        {
            _deviceModelBase = deviceModelBase;
        }

        protected override void ExecuteCommand(ManualDtmOperation<FunctionResult> operation, DtmOperationCancellationToken token, int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress)
        {
            // Only function id 1 is handled; any other id returns without touching the operation.
            if (functionId == 1)
            {
                var frameUi = DeviceModel.DtmComponent.FrameApplication.FrameUi;
                // A null frame UI skips the prompt, so the reset goes ahead without confirmation;
                // only an explicit No cancels.
                if (frameUi != null && frameUi.ShowMessageBox(string.Format("{0}\r\n{1}\r\n{2}", CalibrationUiText.ResetFactoryCalibrationConfirmation, CalibrationUiText.ResetFactoryCalibrationInformation,CalibrationUiText.ResetFactoryCalibrationWarning),
                    CalibrationUiText.ResetFactoryCalibrationMessageBoxCaption, MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    // Cancelling still completes the operation with an empty result before
                    // returning.
                    operation.SetResult(new FunctionResult());
                    return;
                }

                // Guid.Empty means no connection is open yet, which lets the catch block decide
                // whether a close is needed.
                var connection = Guid.Empty;
                var progressInfo = new ProgressInfo(10);
                try
                {
                    if (progress != null)
                        progress(progressInfo, null);
                    // The Begin/End pair blocks until the connection is returned; if it throws,
                    // connection stays empty and the catch skips the close.
                    connection = _deviceModelBase.CommunicationProvider.EndGetConnection(_deviceModelBase.CommunicationProvider.BeginGetConnection(null, null));
                    progressInfo.PercentComplete = 30;
                    if (progress != null)
                        progress(progressInfo, null);
                    // The payload is a fixed three-byte private frame, sent exactly as written.
                    var request = new ModbusPrivateRequest(new byte[] { 70, 56, 1 });
                    var responses = _deviceModelBase.CommunicationProvider.EndCommunicationRequest
                        (_deviceModelBase.CommunicationProvider.BeginCommunicationRequest(new FdtList<TransactionRequest> { request }, connection, null, null, null));
                    // Only the first response is inspected; any value other than 5 at index 3 is
                    // treated as a device error, and throwing FdtException lets its message appear
                    // in the failure text.
                    if (((ModbusPrivateResponse)responses[0]) .PrivateResponse[3] != 5)
                        throw new FdtException("Device returned error");
                    progressInfo.PercentComplete = 70;
                    if (progress != null)
                        progress(progressInfo, null);
                    // The connection is closed before success is reported, so it is released while
                    // the success dialog is still open.
                    _deviceModelBase.CommunicationProvider.EndCloseConnection(_deviceModelBase.CommunicationProvider.BeginCloseConnection(connection, null));
                    progressInfo.Message = CalibrationUiText.ResetFactoryCalibrationSuccessMessage;
                    progressInfo.PercentComplete = 100;
                    if (progress != null)
                        progress(progressInfo, null);
                    if (frameUi != null)
                        frameUi.ShowMessageBox(CalibrationUiText.ResetFactoryCalibrationSuccessMessage, CalibrationUiText.ResetFactoryCalibrationMessageBoxCaption, MessageBoxButton.OK);
                }
                catch (Exception ex)
                {
                    if (connection != Guid.Empty)
                        _deviceModelBase.CommunicationProvider.EndCloseConnection(_deviceModelBase.CommunicationProvider.BeginCloseConnection(connection, null));
                    // Only FdtException messages are appended, after a blank line (for example
                    // "Device returned error" from the check above); any other exception shows
                    // only the generic fail text.
                    progressInfo.Message = string.Format("{0}{1}", CalibrationUiText.CalibrationFailMessage, ex is FdtException ? "\r\n\r\n" + ex.Message : string.Empty);
                    progressInfo.PercentComplete = 100;
                    if (progress != null)
                        progress(progressInfo, null);
                    if (frameUi != null)
                    frameUi.ShowMessageBox(Act20pPriveLor.Shared.Resources.InstructionAndOtherMessages.ConnectionDisturbedCheckConnection, string.Format("{0}{1}", CalibrationUiText.CalibrationFailMessage, ex is FdtException ? "\r\n\r\n" + ex.Message : string.Empty),
                        MessageBoxButton.OK);
                }
                finally
                {
                    // Runs for success and failure alike, completing the operation with an empty
                    // result.
                    operation.SetResult(new FunctionResult());
                }
            }
        }
    }
}
