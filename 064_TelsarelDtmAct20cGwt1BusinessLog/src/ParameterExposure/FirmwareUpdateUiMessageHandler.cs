using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt.Frame.Ui;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using System.Timers;
using System.Resources;
using Fdt.Exceptions;
using Telsarel.Datatypes.Cbx;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Handle all firmware update requests from UI and controls the execution of the firmware update.
    /// Contains some interfaces for callbac-functions used by the Firmwareupdate-Class e.g. showing or updating progress.
    /// </summary>
    internal class FirmwareUpdateUiMessageHandler : IUiMessageHandler, IFirmwareUpdateHandler, IFirmwareUpdateMessageHandler
    {

        #region FIELDS

        /// <summary>
        /// Implementation of the Firmware update on which all requests will be performed
        /// </summary>
        private readonly FirmwareUpdateImpl _firmwareUpdateImpl;

        /// <summary>
        /// The application device communication implementation
        /// </summary>
        private readonly IDeviceCommunicationAsync _deviceCommunication;

        /// <summary>
        /// The DTM Component
        /// </summary>
        private readonly IDtmComponentAsync _dtmComponent;

        /// <summary>
        /// Low level modbus communication 
        /// </summary>
        private readonly IInternalModbusCommunication _internalCommunication;

        /// <summary>
        /// True if CBX is used
        /// </summary>
        private readonly bool _isCbxProtocolUsed;

        /// <summary>
        /// Offset for the progress-bar to simulate a slower progress at %15 
        /// </summary>
        private int _offset;

        /// <summary>
        /// For updating the progress-bar continously
        /// </summary>
        private System.Timers.Timer _progressbarTimer;

        /// <summary>
        /// The Progress bar UI
        /// </summary>
        private IProgressUi _progressUi;

        /// <summary>
        /// Simple lock for firmware update
        /// </summary>
        private IDisposable _exlusivLock;

        /// <summary>
        /// System tag of the gateway device
        /// </summary>
        private readonly Guid _dtmSystemTag;

        /// <summary>
        /// The online data set of the gateway
        /// </summary>
        private readonly OnlineParameterModel _onlineDataset;

        /// <summary>
        /// The Gateway communication controller
        /// </summary>
        private readonly GwtCommunicationControllerAsync _gwtCommunicationController;

        #endregion




        #region CONSTRUCTOR

        /// <summary>
        /// Cretes a Firmware update messaghe handler and intialize the communication parameters
        /// </summary>
        /// <param name="dtmComponent">DTM componente</param>
        /// <param name="deviceCommunication">Device commumincation</param>
        /// <param name="internalCommunication">DTM communication</param>
        /// <param name="activeProtocolId">Protocol id</param>
        /// <param name="onlineDataset">online dataset</param>
        /// <param name="gwtCommunicationController">gateway communciation controller</param>
        public FirmwareUpdateUiMessageHandler(IDtmComponentAsync dtmComponent, IDeviceCommunicationAsync deviceCommunication, IInternalModbusCommunication internalCommunication, 
            Guid activeProtocolId, OnlineParameterModel onlineDataset, GwtCommunicationControllerAsync gwtCommunicationController)
        {
            // Only the CBX protocol is accepted; any other protocol shows an error box and aborts
            // construction by throwing.
            if (activeProtocolId != CbxInfo.ProtocolId)
            {
                dtmComponent.FrameApplication.FrameUi.ShowMessageBox(CwtGuiResources.FirmwareUpdate_Protocol_MessageBox_Text,
                                                     CwtGuiResources.FirmwareUpdate_Protocol_MessageBox_Caption,
                                                      System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    throw new FdtOperationFailedException(CwtGuiResources.FirmwareUpdate_Protocol_MessageBox_Text);
            }

            this._firmwareUpdateImpl = new FirmwareUpdateImpl(this);
            this._dtmComponent = dtmComponent;
            this._internalCommunication = internalCommunication;
            this._onlineDataset = onlineDataset;
            this._gwtCommunicationController = gwtCommunicationController;
            this._deviceCommunication = deviceCommunication;
            this._dtmSystemTag = this._dtmComponent.RuntimeInformation.DtmSystemTag;

            // Always true once past the protocol check above.
            this._isCbxProtocolUsed = activeProtocolId == CbxInfo.ProtocolId;

            // Ticks every 300 ms and pushes the current progress to the progress UI. The timer
            // stays off until an update starts.
            _progressbarTimer = new System.Timers.Timer(300);
            _progressbarTimer.Elapsed += TimerCallback;
        }

        #endregion

        #region METHODS


        /// <inheritdoc/>
        public Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, System.Threading.CancellationToken cancellationToken)
        {
            var request = requestMessage as FirmwareUpdateRequest;

            if (request == null)
            {
                // Only FirmwareUpdateRequest messages are handled; any other message comes back as
                // a faulted task rather than a thrown exception.
                return Task.FromException<DtmResponseMessage>(new NotImplementedException());
            }

            // Runs on the thread pool so message boxes and device calls don't block the caller.
            // The token only cancels before the work starts.
            return Task.Run(() =>
            {
                return ProcessFirmwareRequest(request);
            }, cancellationToken);
        }

        /// <inheritdoc/>
        public void Unregister()
        {
            // Each resource is disposed and then set to null, so calling this twice is harmless.
            if (this._progressbarTimer != null)
            {
                _progressbarTimer.Dispose();
                _progressbarTimer = null;
            }

            if (this._progressUi != null)
            {
                this._progressUi.Dispose();
                this._progressUi = null;
            }

            if (this._exlusivLock != null)
            {
                this._exlusivLock.Dispose();
                this._exlusivLock = null;
            }
        }

        /// <summary>
        /// Update timer for progress bar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimerCallback(object sender, ElapsedEventArgs e)
        {
            // Between 15 and 29 percent the bar moves by one point every ten ticks. At 300 ms a
            // tick, that is one point every 3 s, so a stall there takes up to about 45 s.
            if (_firmwareUpdateImpl.Progress >= 15 && _firmwareUpdateImpl.Progress < 30)
            {
                _offset++;
                if (_offset == 10)
                {
                    _firmwareUpdateImpl.Progress = _firmwareUpdateImpl.Progress + 1;
                    _offset = 0;
                }
            }

            // Assumes _progressUi is set; the timer is only enabled after ShowProgress has been
            // called.
            _progressUi.UpdateProgress(new Fdt.ProgressInfo(_firmwareUpdateImpl.Progress));
        }


        /// <summary>
        ///  Processes the firmware request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private async Task<DtmResponseMessage> ProcessFirmwareRequest(FirmwareUpdateRequest request)
        {
            var result = new FirmwareUpdateResponse();

            switch (request.Command)
            {
                case FirmwareUpdateCommands.DownloadFilePath:
                    // A valid image gets "imageVersion;deviceVersion" back; an invalid one shows a
                    // message and closes the progress UI.
                    if (LoadImageFile(request.Data))
                    {
                        result.Command = FirmwareUpdateCommands.UploadSoftwareVersion;
                        result.Data = await GetVersionsAsync().ConfigureAwait(false);
                    }
                    else
                    {
                        ShowInvalidImageFileMessage();
                        result.Command = FirmwareUpdateCommands.InvalidImageFile;
                    }

                    break;
                case FirmwareUpdateCommands.StartUpdate:
                    // Any failure in the update is turned into a WithErrors response after a
                    // message box, so the exception never reaches the UI caller.
                    try
                    {
                        await StartFirmwareUpdateAsync().ConfigureAwait(false);
                        result.Command = FirmwareUpdateCommands.UploadFinished;
                    }
                    catch (Exception)
                    {
                        ShowErrorMessage();
                        result.Command = FirmwareUpdateCommands.CommunicationError;
                    }
                    break;
                case FirmwareUpdateCommands.Finish:

                    // Close method for firmware update
                    this._progressbarTimer.Enabled = false;
                    // Stops the timer before disposing the UI so no tick updates a disposed
                    // progress bar. Unlike Close(), the timer is not closed here, so a later Start
                    // can enable it again.
                    this._progressUi?.Dispose();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Shows the error message.
        /// </summary>
        private void ShowErrorMessage()
        {
            ShowMessage(BusinessLogicResources.FirmwareUpdateErrorMessage, BusinessLogicResources.FirmwareUpdateErrorCaption);
            Close();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        private void Close()
        {
            // The timer is closed here and replaced by a new one, so a later Start request in the
            // same handler can enable it again.
            this._progressbarTimer.Enabled = false;
            this._progressbarTimer.Close();
            _progressbarTimer = new System.Timers.Timer(300);
            _progressbarTimer.Elapsed += TimerCallback;
            this._progressUi?.Dispose();
        }

        /// <summary>
        /// Shows the invalid image file message.
        /// </summary>
        private void ShowInvalidImageFileMessage()
        {
            ShowMessage(BusinessLogicResources.FirmwareUpdateInvalidImageFileMessage, BusinessLogicResources.FirmwareUpdateInvalidImageFileCaption);
            Close();
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        private void ShowMessage(string message, string caption)
        {
            _dtmComponent.FrameApplication.FrameUi?.ShowMessageBox(message, caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }

        /// <summary>
        /// Starts the firmware update.
        /// </summary>
        private async Task StartFirmwareUpdateAsync()
        {			
			// NOTE: the communication from the gateway device we have to stop before
			//		 the firmware update DTM and restart after it finishs.
			//		 As simple solution we use a own sub communication controller which replace the current
			//		 main communication controller only for the time of firmware update.

			//remember the old communciation controller and change to firmware communication controller
			ISubCommunicationController<IParentCommunicationAsync> oldMainController = this._gwtCommunicationController.MainController;
			// The gateway's normal traffic is stopped by swapping in this do-nothing controller.
			// The update then goes through its parent communication, which SetMainControllerAsync
			// is expected to assign.
			var fwUpdateCommController = new FirmwareUpdateCommunicationController();
			await this._gwtCommunicationController.SetMainControllerAsync(fwUpdateCommController).ConfigureAwait(false);

			try
			{

				// The progress UI and timer are not stopped on success; the UI's Close command
				// does that.
				_progressUi = _dtmComponent.FrameApplication.FrameUi.ShowProgress(BusinessLogicResources.FirmwareUpdateInProgress, null);
				this._progressbarTimer.Enabled = true;

				//changing the cbx communication behavior for not beeing catched with a ping
				await ChangeCbxConnectionDetectionAsync("false", fwUpdateCommController.ParentCommunication).ConfigureAwait(false);


				// Start firmwareupdate
				await StartBootLoaderAsync(fwUpdateCommController.ParentCommunication).ConfigureAwait(false);


				//communication behavior back
				await ChangeCbxConnectionDetectionAsync("true", fwUpdateCommController.ParentCommunication).ConfigureAwait(false);
			}
			finally
			{
				// Always puts the previous controller back, even if the update throws, so normal
				// communication can resume.
				await this._gwtCommunicationController.SetMainControllerAsync(oldMainController);
			}
        }


        /// <summary>
        /// Changing the command channel connection detection values
        /// </summary>
        /// <param name="value"></param>
        /// <param name="communication"></param>
        /// <returns></returns>
		private async Task ChangeCbxConnectionDetectionAsync(string value, IParentCommunicationAsync communication )
        {
            // Each change opens its own connection, sends one request and disconnects. If the send
            // fails, the disconnect is skipped.
            var changeCbxConnectionDetection = new CbxChangeConnectionDetectionRequest { Data = value };
			ConnectResponse connection = await ConnectToDeviceAsync(communication).ConfigureAwait(false);
			await SendRequestAsync(communication, connection, changeCbxConnectionDetection).ConfigureAwait(false);
			await DisconnectFromDeviceAsync(communication, connection).ConfigureAwait(false);
		}


		/// <summary>
		/// Gets the versions of the image file and the device .
		/// </summary>
		/// <returns></returns>
		public async Task<string> GetVersionsAsync()
		{
			var deviceVersion = await GetDeviceVersionAsync().ConfigureAwait(false);
			// The semicolon separates image and device version for the UI to split, e.g.
			// "1.2.0;1.1.5".
			return this._firmwareUpdateImpl.ImageSoftwareVersion + ";" + deviceVersion;
		}


		/// <summary>
		/// Gets the device version.
		/// </summary>
		/// <returns></returns>
		public async Task<string> GetDeviceVersionAsync()
		{
			try
			{
				// A short-lived connection read only for the version refresh, closed by the using
				// block before the value is read.
				using (var connectionHandle = await this._internalCommunication.OpenShortTimeConnectionAsync(System.Threading.CancellationToken.None, "ReadDeviceVersion").ConfigureAwait(false))
				{
					await this._deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(connectionHandle, "SoftwareVersion").ConfigureAwait(false);
				}

				return _onlineDataset.ParameterAccess.GetParameterValue<string>("SoftwareVersion");
			}
			catch
			{
				// Any failure while reading gives the fixed text instead of an exception, so
				// loading an image never fails on the version check.
				return "unkown";
			}
		}


		/// <summary>
		/// Loads the image file with given absolut path.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>true if file is valid</returns>
		public bool LoadImageFile(string path)
		{
			return _firmwareUpdateImpl.LoadImage(path);
		}

		/// <summary>
		/// Starts the boot loader
		/// </summary>
		/// <param name="communication">communication</param>
		public async Task StartBootLoaderAsync(IParentCommunicationAsync communication)
		{
		    // The update object uses this communication and connection, so both must be set before
		    // ExecuteUpdateAsync.
		    this._firmwareUpdateImpl.Communication = communication;
            var connectResponse = await ConnectToDeviceAsync(this._firmwareUpdateImpl.Communication).ConfigureAwait(false);
		    this._firmwareUpdateImpl.Connection = connectResponse;
			await this._firmwareUpdateImpl.ExecuteUpdateAsync().ConfigureAwait(false);
			
		    // Only reached when the update succeeds; on an exception the connection stays open
		    // while the controller is restored.
		    await DisconnectFromDeviceAsync(this._firmwareUpdateImpl.Communication, this._firmwareUpdateImpl.Connection).ConfigureAwait(false);
		}

		private static async Task DisconnectFromDeviceAsync(IParentCommunicationAsync communication, ConnectResponse connection)
		{
			await communication.DisconnectAsync(new CbxDisconnectRequest(connection.CommunicationReference, false), new Progress<Fdt.ProgressInfo>(info => { })).ConfigureAwait(false);
			
		}

		private Task<ConnectResponse> ConnectToDeviceAsync(IParentCommunicationAsync communication)
		{
			// Every connection uses this gateway's system tag and the fixed device identifier.
			ConnectRequest connectRequest = new CbxConnectRequest(_dtmSystemTag, "ACT20C-GTW-100-MTCP");
			return communication.ConnectAsync(connectRequest, (s => { }), new Progress<Fdt.ProgressInfo>(info => { }), System.Threading.CancellationToken.None);
		}

		public async Task<string> SendRequestAsync(IParentCommunicationAsync communication, ConnectResponse connection, TransactionRequest request)
		{
			var transactionResponses = await communication.CommunicationRequestAsync(new FdtList<TransactionRequest> { request }, connection.CommunicationReference, new Progress<Fdt.ProgressInfo<FdtList<TransactionResponse>>>(info => { }), System.Threading.CancellationToken.None).ConfigureAwait(false);

			// Only the first response is read, since exactly one request is sent. A response of
			// another type gives an empty string.
			var response = transactionResponses[0] as CbxTransactionResponse;
            
			return response != null ? response.Data : string.Empty;
		}
		#endregion
	}
}
