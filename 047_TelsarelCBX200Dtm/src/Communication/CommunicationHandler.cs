namespace Telsarel.CBX200.Dtm.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.Topology;
    using SydaRio.DtmManager.Communication;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
    using SydaRio.DtmManager.Parameter.Types.Offline;
    using Telsarel.CBX200.Dtm.Shared;
    using Telsarel.CBX200.Dtm.Shared.Messages;
    using Telsarel.Datatypes.Cbx.Communication;

    /// <summary>
    /// The cbx communication handler.
    /// </summary>
    internal class CommunicationHandler : CommunicationHandlerBase
    {
        /// <summary>
        /// Stores the device model.
        /// </summary>
        private readonly DeviceModel _deviceModel;

        /// <summary>
        /// Port for cbx communication.
        /// </summary>
        private readonly SerialPortAccess _serialPortAccessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationHandler"/> class.
        /// </summary>
        /// <param name="deviceModel">The device model of the cbx communication DTM.</param>
        public CommunicationHandler(DeviceModel deviceModel)
            : base(deviceModel)
        {
            this._deviceModel = deviceModel;
            this._serialPortAccessor = deviceModel.SerialPortAccessor;
            // Detaching the adapter aborts all child connections. Availability changes go to the
            // UI and may change the stored port.
            this._serialPortAccessor.SerialPortDetached += this.AbortChildConnection;
            this._serialPortAccessor.CbxComPortAvailabilityChanged += this.SendComPortAvailabilityNotificationToUi;
        }

        public void AbortChildConnection()
        {
            // Nothing happens when there are no connections.
            if (this._deviceModel.ConnectionCount > 0)
            {
                // Each child gets its abort through the callback it registered, tagged with this
                // DTM's GUI label.
                foreach (var item in this._deviceModel.ActiveChildConnections)
                {
                    var abortCallBack = item.Value;
                    var abortMessage =
                        new CbxAbortMessage(
                            item.Key,
                            new FdtList<AbortDetails>(new AbortDetails("Child Disconnected", this._deviceModel.DtmComponent.RuntimeInformation.DtmSystemGuiLabel)));

                    abortCallBack(abortMessage);
                }

                // The flag is set and the port closed only after every callback has run. Clearing
                // comes last because the collection is enumerated above.
                this._deviceModel.CommunicationAborted = true;
                this._serialPortAccessor.CloseComPort();
                this._deviceModel.ActiveChildConnections.Clear();
            }
        }

        public List<CommunicationChannelConfiguration> GetChannelConfigurations()
        {
            List<CommunicationChannelConfiguration> channelConfigurations = new List<CommunicationChannelConfiguration>();

            // Get the device type information of the current device being worked upon
            Cynorix.Dtm.CommonComponent.Contract.Configuration.ITypeConfiguration
                deviceTypeInformation = this.DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(
                    this.DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType);

            // A single channel, using the same constant as id and name, with the bus categories of
            // the active device type.
            channelConfigurations.Add(new CommunicationChannelConfiguration(Constants.CbxChannelId, Constants.CbxChannelId, deviceTypeInformation.BusCategories));
            return channelConfigurations;
        }

        public void SendComPortAvailabilityNotificationToUi(IList<string> availableCbxComPorts)
        {
            CbxComPortAvailabilityChanged message = new CbxComPortAvailabilityChanged();

            message.ComPorts = availableCbxComPorts;
            this._deviceModel.DtmComponent.Functions.SendUiFunctionEvent(message);
            OfflineValueParameter comPort = (OfflineValueParameter)this._deviceModel.OfflineDataset.ParameterAccess.GetParameter("COMPortNumber");
            // Exactly one port is always selected. With several, the stored port is kept if it is
            // still listed, else the first is taken. With none, the selection is unchanged. For
            // example, ports COM3 and COM5 with COM7 stored give COM3.
            if (availableCbxComPorts.Count == 1)
            {
                comPort.SetValue(availableCbxComPorts[0]);
                this._deviceModel.SaveOfflineDatasetWithTransaction();
                this.SendSelectedComPortNotificationToUi(comPort.GetValue().ToString());
            }
            else if (availableCbxComPorts.Count > 1 && availableCbxComPorts.Contains(comPort.GetValue()) == false)
            {
                comPort.SetValue(availableCbxComPorts[0]);
                this._deviceModel.SaveOfflineDatasetWithTransaction();
                this.SendSelectedComPortNotificationToUi(comPort.GetValue().ToString());
            }
        }

        /// <summary>
        /// Send the notification to the UI that the currently selected COM-Port is changed.
        /// </summary>
        /// <param name="selectedPort">
        /// The currently selected port.
        /// </param>
        public void SendSelectedComPortNotificationToUi(string selectedPort)
        {
            SelectedComPortChanged message = new SelectedComPortChanged();
            message.SelectedPort = selectedPort;

            this._deviceModel.DtmComponent.Functions.SendUiFunctionEvent(message);
        }

        /// <summary>
        /// Scans the COM-Ports and starts the communication.
        /// </summary>
        /// <param name="onlineConnectMode">
        /// The online connect mode.
        /// </param>
        protected override void StartCommunication(ConnectMode onlineConnectMode)
        {
            // Port selection is updated before base.StartCommunication runs.
            this.ScanComPortForCommunication(0);
            base.StartCommunication(onlineConnectMode);
        }

        /// <summary>
        /// Scan the COM-Ports to check association should be performed
        /// </summary>
        /// <param name="numberOfAttempt">
        /// The number of times Com-Port scan was done re-attempted.
        /// </param>
        private void ScanComPortForCommunication(int numberOfAttempt)
        {
            try
            {
                IList<string> availableCbxComPorts = this._serialPortAccessor.FindAvailableComPorts().ToList();
                OfflineValueParameter comPortNumber = (OfflineValueParameter)this._deviceModel.OfflineDataset.ParameterAccess.GetParameter("COMPortNumber");
                // The same selection rule as for availability changes, except that no port raises
                // an error. That error is passed on, so StartCommunication does not go on with the
                // stored port.
                if (availableCbxComPorts.Count == 1)
                {
                    comPortNumber.SetValue(availableCbxComPorts[0]);
                    this._deviceModel.SaveOfflineDatasetWithTransaction();
                }
                else if (availableCbxComPorts.Count == 0)
                {
                    throw new FdtOperationFailedException(CBX200TextResources.NoCbx200ConnectedErrorMessage);
                }
                else if (availableCbxComPorts.Count > 1 && availableCbxComPorts.Contains(comPortNumber.GetValue()) == false)
                {
                    comPortNumber.SetValue(availableCbxComPorts[0]);
                    this._deviceModel.SaveOfflineDatasetWithTransaction();
                }

                /* This message is sent to update the UI config element in the DTM with
                   the selected COM-Port from offline dataset.
                 */
                this.SendSelectedComPortNotificationToUi(comPortNumber.GetValue().ToString());
            }
            catch (FdtOperationFailedException)
            {
                throw;
            }
            catch (Exception)
            {
            }
        }
    }
}
