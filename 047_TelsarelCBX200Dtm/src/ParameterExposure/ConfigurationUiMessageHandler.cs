/*
 * Answers offline user-guide requests for the COM port configuration page. For a port-list request
 * it asks the serial accessor for candidate ports; if the port is already open it appends that
 * port's name, otherwise it reconciles the stored COMPortNumber parameter with the list. That
 * reconciliation can save the offline dataset. Communication-state requests are answered from the
 * device model's communication handler. Initialization requests get an extended response carrying
 * identification data, and all other requests go to the base handler.
 */
namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using System;
    using System.IO.Ports;
    using System.Linq;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using SydaRio.DtmManager.DtmUiMessages;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.Parameter.Types.Offline;
    using SydaRio.DtmManager.ParameterExposure;
    using Telsarel.CBX200.Dtm.Shared;
    using Shared.Messages;
    using Telsarel.Dtm.TorteVo.Shared;
    using IdentificationData = Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IdentificationData;

    /// <summary>
    /// Provides handling of offline ui messages for com port configuration DTM user guide.
    /// </summary>
    public class ConfigurationUiMessageHandler : OfflineUiMessageHandlerBase
    {
        private readonly DeviceModel _deviceModel;
        private readonly IIdentificationDataService _identificationDataService;
        private readonly SerialPortAccess _serialPortAccessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationUiMessageHandler"/> class.
        /// </summary>
        /// <param name="deviceModel">Device model of the device.</param>
        public ConfigurationUiMessageHandler(DeviceModel deviceModel)
            : base(deviceModel)
        {
            _deviceModel = deviceModel;
            // The accessor is the device model's own instance, so the open or closed state seen
            // here is the same port the rest of the device model uses.
            _serialPortAccessor = deviceModel.SerialPortAccessor;
            _identificationDataService = new IdentificationDataService();
        }

        /// <summary>
        /// Initializes DTM ui request, reads out data needed for device specific DTM user guides.
        /// </summary>
        /// <param name="initializeDtmUiRequest">Initializes DTM Ui request.</param>
        /// <returns>Response containing device related data for arrange DTM user guide.</returns>
        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // The base response is used only for its DeviceName; the cast below throws
            // InvalidCastException if the base handler returns a different response type.
            DtmResponseMessage response = base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);
            IdentificationData identificationData = _identificationDataService.GetIdentificationData(GetWorkingCopy(initializeDtmUiRequest.InvokeId).ParameterAccess);
            identificationData.DeviceName = ((InitializeDtmUiResponse)response).DeviceName;

            return new ExtendedInitializeDtmUiResponse { IdentificationData = identificationData };
        }

        /// <summary>
        /// Processes requests from offline user guides.
        /// </summary>
        /// <param name="request">Offline ui request.</param>
        /// <param name="progressCallback">Callback for progress notification.</param>
        /// <returns>Request response.</returns>
        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, Fdt.ProgressCallback<Fdt.FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is GetAvailableComPortsRequest)
            {
                // GetConfiguredSerialPort returns null whenever the port is closed, so a non-null
                // value means a port is currently open.
                SerialPort serialPort = _serialPortAccessor.GetConfiguredSerialPort();
                GetAvailableComPortsResponse getAvailableComPortsResponse = new GetAvailableComPortsResponse();
                if (serialPort != null)
                {
                    getAvailableComPortsResponse.ComPortEntries = _serialPortAccessor.FindAvailableComPorts().ToList();
                    // The open port's name is appended to the discovered list, the same pattern
                    // the USB attach and detach handlers use. SelectedComPort is left unset in
                    // this branch.
                    getAvailableComPortsResponse.ComPortEntries.Add(serialPort.PortName);
                }
                else
                {
                    getAvailableComPortsResponse.ComPortEntries = _serialPortAccessor.FindAvailableComPorts().ToList();
                    OfflineValueParameter selectedComPortParameter = (OfflineValueParameter)_deviceModel.OfflineDataset.ParameterAccess.GetParameter("COMPortNumber");

                    if (getAvailableComPortsResponse.ComPortEntries.Count > 0)
                    {
                        // Contains<object> uses object equality, so a stored string value matches
                        // an entry with the same text.
                        if (getAvailableComPortsResponse.ComPortEntries.Contains<object>(selectedComPortParameter.GetValue()))
                        {
                            getAvailableComPortsResponse.SelectedComPort = selectedComPortParameter.GetValue().ToString();
                        }
                        else
                        {
                            // A stale or missing selection falls back to the first entry and is
                            // persisted. For example, entries COM3 and COM7 with a stored COM5
                            // select COM3, write it to the parameter and save. An empty list
                            // leaves SelectedComPort unset and the parameter untouched.
                            getAvailableComPortsResponse.SelectedComPort = getAvailableComPortsResponse.ComPortEntries[0];
                            selectedComPortParameter.SetValue(getAvailableComPortsResponse.SelectedComPort);
                            _deviceModel.SaveOfflineDatasetWithTransaction();
                        }
                    }
                }

                return getAvailableComPortsResponse;
            }
            else if (request is GetDtmCommunicationStateRequest)
            {
                return new GetDtmCommunicationStateResponse { IsDtmOnline = _deviceModel.CommunicationHandler.IsDtmOnline() };
            }

            // The override above is called directly for initialization requests so the extended
            // response is returned instead of whatever the base handler would produce.
            if (request is InitializeDtmUiRequest)
            {
                return HandleInitializeDtmUiRequest((InitializeDtmUiRequest)request);
            }

            return base.ProcessRequest(request, progressCallback);
        }
    }
}
