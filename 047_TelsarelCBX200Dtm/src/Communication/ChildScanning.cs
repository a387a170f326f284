/*
 * Identifies the one device on the configured COM port by sending identification requests and
 * comparing the replies, and returns it as a CBX or Modbus scan result. Scan opens the port named
 * by the offline COMPortNumber parameter, refuses to run if the port is already open, then calls
 * PerformScanning. Its finally block closes only a port it opened and reports a result every time.
 * PerformScanning goes through the identification entries for the requested protocol and
 * reconfigures the shared serial port for each one. It stops at the first entry, or entry variant,
 * whose reply passes CompareResponse. Errors end as a logged, empty result rather than an
 * exception.
 */
namespace Telsarel.CBX200.Dtm.Communication
{
    using System;
    using System.IO.Ports;
    using System.Linq;
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Modbus;
    using Cynorix.Dtm.Network.Modbus;
    using SydaRio.DtmManager.Communication;
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
    using SydaRio.DtmManager.Parameter.Types.Offline;

    using Telsarel.Datatypes.Cbx.Dtm;
    using Telsarel.Datatypes.Cbx.Network;
    using Telsarel.CBX200.Dtm.Shared;

    /// <summary>
    /// The child scanning operation.
    /// </summary>
    internal class ChildScanning : ChildScanningBase
    {
        #region Fields

        /// <summary>
        /// The device model.
        /// </summary>
        private readonly DeviceModel _deviceModel;

        /// <summary>
        /// The serial port.
        /// </summary>
        private SerialPortAccess _serialPort;

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly IDtmLogger _logger;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildScanning"/> class.
        /// </summary>
        /// <param name="deviceModel">The device model for this specific instace of the DTM.</param>
        public ChildScanning(DeviceModel deviceModel)
            : base(deviceModel.DtmComponent.DtmOperation, DtmOperationExecutionType.Synchronous)
        {
            this._deviceModel = deviceModel;

            // The device model's accessor object is kept here, and PerformScanning also reads
            // through deviceModel.SerialPortAccessor, so both refer to the port object captured at
            // construction.
            this._serialPort = this._deviceModel.SerialPortAccessor;
            // The logger is used only by the catch in Scan, which is where every scan failure ends
            // up.
            this._logger = this._deviceModel.DtmComponent.Logger;
        }

        #region Methods
        /// <summary>
        /// The scan.
        /// </summary>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <param name="channelId">
        /// The channel id.
        /// </param>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        protected override void Scan(
            ManualDtmOperation<FdtList<DeviceScanInfo>> operation,
            DtmOperationCancellationToken cancellationToken,
            string channelId,
            ScanRequest request,
            ProgressCallback<FdtList<DeviceScanInfo>> progress)
        {
            // This list holds at most one entry, because PerformScanning stops at the first device
            // it identifies.
            FdtList<DeviceScanInfo> scanResult = new FdtList<DeviceScanInfo>();
            // This flag is set just before opening. If the port was already open and the exception
            // below is thrown, it stays false, so the finally block leaves that existing
            // connection open.
            bool portOpenedByScan = false;
            try
            {
                // The value true passed here is reset to false in the finally block, so the
                // setting is restored whether the scan succeeds, fails or is cancelled.
                this._serialPort.DoNoSubscribeToSerialPortEvents(true);
                cancellationToken.ThrowIfCancellationRequested();

                // The stored parameter value is converted with ToString and passed to OpenComPort
                // as the port name.
                OfflineValueParameter comPort =
                    (OfflineValueParameter)this._deviceModel.OfflineDataset.ParameterAccess.GetParameter(
                        "COMPortNumber");
                if (this._serialPort.IsComPortOpen())
                {
                    // This exception is caught a few lines below and only logged, so the operation
                    // completes with a null result instead of failing.
                    throw new Exception("DTM Already in Connected State");
                }

                portOpenedByScan = true;
                this._serialPort.OpenComPort(comPort.GetValue().ToString());

                // Any ProtocolId other than the CBX one selects the Modbus protocol name, so
                // identification entries are filtered by one of only two names.
                string cbxProtocolName = request.ProtocolId == Constants.CbxProtocolId
                                             ? Constants.CbxProtocolName
                                             : Constants.CbxModbusProtocolName;
                DeviceScanInfo foundDeviceScanInfo = null;

                // The ref argument is filled only when PerformScanning returns true. On false it
                // is set back to null.
                if (this.PerformScanning(ref foundDeviceScanInfo, cbxProtocolName, cancellationToken, progress))
                {
                    scanResult.Add(foundDeviceScanInfo);
                }
            }
            catch (Exception ex)
            {
                // Cancellation from PerformScanning also lands here, so a cancelled scan is logged
                // and reported like a scan that found nothing.
                this._logger.LogError(this, ex, ex.Message);
            }
            finally
            {
                // The port is closed only if this scan opened it and it is open, because opening
                // may have failed or never been reached.
                if (portOpenedByScan && this._serialPort.IsComPortOpen())
                {
                    this._serialPort.CloseComPort();
                }

                this._serialPort.DoNoSubscribeToSerialPortEvents(false);
                // An empty scan is reported as SetResult(null) rather than as an empty list.
                if (scanResult.Any())
                {
                    operation.SetResult(scanResult);
                }
                else
                {
                    operation.SetResult(null);
                }
            }
        }

        /// <summary>
        /// Selects the right response to use for device scanning and identification
        /// </summary>
        /// <param name="foundDeviceScanInfo">
        /// The found Device Scan Info
        /// </param>
        /// <param name="protocolName">
        /// The protocol Name.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation toke
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <returns>
        /// returns true if the device is identified else return false
        /// </returns>
        private bool PerformScanning(
            ref DeviceScanInfo foundDeviceScanInfo,
            string protocolName,
            DtmOperationCancellationToken cancellationToken,
            ProgressCallback<FdtList<DeviceScanInfo>> progress)
        {
            // This stays false on every path. A successful identification returns true directly
            // from inside the loop.
            bool channelScanResult = false;

            // Progress starts at 10 and rises by 5 when an entry is tried and by 5 more when its
            // reply matches. For example, if the first entry matches, the values are 15, then 20,
            // then a fixed 75 once the device is identified.
            int progressValue = 10;

            DeviceIdentificationInformationDetails dIDetails = new DeviceIdentificationInformationDetails();

            // Entries are tried in list order, so when two entries could both match the same
            // reply, the earlier one wins.
            foreach (var dII in dIDetails.GetDeviceInformationList())
            {
                try
                {
                    // Checking here lets a cancellation stop the scan between entries, before the
                    // port is reconfigured and written to.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    if (dII.BusProtocolName == protocolName)
                    {
                        // Each entry carries its own baud rate, timeout and RTS/DTR flow settings.
                        // The port is reconfigured before every attempt, so one entry's settings
                        // do not carry over to the next.
                        this._serialPort.ConfigureComPort(
                            dII.SerialBaudRate,
                            (int)dII.TransactionTimeOut,
                            StopBits.One,
                            Parity.None,
                            dII.FlowControlRts,
                            dII.FlowControlDtr);
                        // These three timing values are set on the accessor, which uses them for
                        // the write and read that follow.
                        this._serialPort.TransactionTimeOut = dII.TransactionTimeOut;
                        this._serialPort.IntercharTimeOut = dII.InterCharTimeOut;
                        this._serialPort.AfterWriteDelay = dII.CbxTransactionAfterWriteWaitTime;
                        progressValue = progressValue + 5;
                        progress.Invoke(new ProgressInfo<FdtList<DeviceScanInfo>>(progressValue), null);

                        byte[] request = HelperFunctions.DecodeBytes(dII.RequestBytes);
                        // For these four device names, the first five bytes of a fixed decoded
                        // sequence are written ahead of the identification request.
                        if (dII.DeviceName == "GWT1" || dII.DeviceName == "ACT20C-AI-AO-MTCP" || dII.DeviceName == "ITX" || dII.DeviceName == "ACT20PITX+")
                        {
                            this._serialPort.Write(HelperFunctions.DecodeBytes("0123456789"), 0, 5);
                        }

                        this._serialPort.Write(request, 0, request.Length);

                        // The number of bytes read is half the length of the expected response
                        // string. A 12-character ResponseBytes value reads 6 bytes within the
                        // entry's transaction timeout.
                        string response = HelperFunctions.EncodeBytes(
                            HelperFunctions.ReadDataWithKnownLength(
                                dII.TransactionTimeOut,
                                (uint)(dII.ResponseBytes.Length / 2),
                                this._deviceModel.SerialPortAccessor));
                        // A reply that does not match skips the variant check and goes straight on
                        // to the next identification entry.
                        if (this.CompareResponse(response, dII.ResponseBytes))
                        {
                            progressValue = progressValue + 5;
                            progress.Invoke(new ProgressInfo<FdtList<DeviceScanInfo>>(progressValue), null);
                            // When an entry has variants, matching the base reply is not enough.
                            // Each variant request is sent in turn, and the first matching variant
                            // decides the device type. If no variant matches, the loop moves on to
                            // the next entry.
                            if (dII.GetVariantList().Count > 0)
                            {
                                //if device has variants perform this block
                                foreach (DeviceVariantInformation deviceVariant in dII.GetVariantList())
                                {
                                    if (cancellationToken.IsCancellationRequested)
                                    {
                                        cancellationToken.ThrowIfCancellationRequested();
                                    }

                                    //select the variant device based on expected response
                                    request = HelperFunctions.DecodeBytes(deviceVariant.RequestBytes);
                                    this._serialPort.Write(request, 0, request.Length);
                                    // Variant replies are read with the parent entry's transaction
                                    // timeout, because a variant supplies only its own request and
                                    // response bytes.
                                    response = HelperFunctions.EncodeBytes(
                                        HelperFunctions.ReadDataWithKnownLength(
                                            dII.TransactionTimeOut,
                                            (uint)(deviceVariant.ResponseBytes.Length / 2),
                                            this._deviceModel.SerialPortAccessor));

                                    //perform a additional validation with variant response
                                    if (this.CompareResponse(response, deviceVariant.ResponseBytes))
                                    {
                                        progressValue = 75;
                                        progress.Invoke(new ProgressInfo<FdtList<DeviceScanInfo>>(progressValue), null);
                                        // The CBX result takes its device type from the variant's
                                        // DeviceVersionInfo. The Modbus result uses that same
                                        // value for model name, product code and product name.
                                        if (protocolName == Constants.CbxProtocolName)
                                        {
                                            CbxDeviceScanInfo cbxDeviceScanInfo = new CbxDeviceScanInfo();
                                            cbxDeviceScanInfo.Address = new CbxDeviceAddress();
                                            cbxDeviceScanInfo.BusProtocolVersion = dII.BusProtocolVersion;
                                            cbxDeviceScanInfo.DeviceTypeId = deviceVariant.DeviceVersionInfo;
                                            cbxDeviceScanInfo.HardwareRevision = dII.HardwareVersion;
                                            cbxDeviceScanInfo.SoftwareRevision = dII.SoftwareVersion;
                                            cbxDeviceScanInfo.ManufacturerId = "Weidmüller";
                                            foundDeviceScanInfo = new DeviceScanInfo<CbxDeviceScanInfo>(cbxDeviceScanInfo);
                                        }
                                        else
                                        {
                                            ModbusDeviceScanInfo modbusDeviceScanInfo = new ModbusDeviceScanInfo();
                                            // The Modbus result always uses serial address 1,
                                            // whatever device was found.
                                            modbusDeviceScanInfo.Address = new ModbusDeviceSerialAddress(1);
                                            modbusDeviceScanInfo.BusProtocolId = Constants.CbxModbusProtocolId;
                                            modbusDeviceScanInfo.MajorMinorRevision = dII.SoftwareVersion;
                                            modbusDeviceScanInfo.ModelName = deviceVariant.DeviceVersionInfo;
                                            modbusDeviceScanInfo.ProductCode = deviceVariant.DeviceVersionInfo;
                                            modbusDeviceScanInfo.ProductName = deviceVariant.DeviceVersionInfo;
                                            modbusDeviceScanInfo.VendorName = "Weidmüller";
                                            modbusDeviceScanInfo.VendorUrl = "www.telsarel.com";
                                            foundDeviceScanInfo = new DeviceScanInfo<ModbusDeviceScanInfo>(modbusDeviceScanInfo);
                                        }

                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                //if device does not have any variant perform this block
                                progressValue = 75;
                                progress.Invoke(new ProgressInfo<FdtList<DeviceScanInfo>>(progressValue), null);
                                if (protocolName == Constants.CbxProtocolName)
                                {
                                    CbxDeviceScanInfo cbxDeviceScanInfo = new CbxDeviceScanInfo();
                                    cbxDeviceScanInfo.Address = new CbxDeviceAddress();
                                    cbxDeviceScanInfo.BusProtocolVersion = dII.BusProtocolVersion;
                                    cbxDeviceScanInfo.DeviceTypeId = dII.DeviceVersionInfo;
                                    cbxDeviceScanInfo.HardwareRevision = dII.HardwareVersion;
                                    cbxDeviceScanInfo.SoftwareRevision = dII.SoftwareVersion;
                                    cbxDeviceScanInfo.ManufacturerId = "Weidmüller";
                                    foundDeviceScanInfo = new DeviceScanInfo<CbxDeviceScanInfo>(cbxDeviceScanInfo);
                                }
                                else
                                {
                                    ModbusDeviceScanInfo modbusDeviceScanInfo = new ModbusDeviceScanInfo();
                                    modbusDeviceScanInfo.Address = new ModbusDeviceSerialAddress(1);
                                    modbusDeviceScanInfo.BusProtocolId = Constants.CbxModbusProtocolId;
                                    modbusDeviceScanInfo.MajorMinorRevision = dII.SoftwareVersion;
                                    modbusDeviceScanInfo.ModelName = dII.DeviceVersionInfo;
                                    modbusDeviceScanInfo.ProductCode = dII.DeviceVersionInfo;
                                    modbusDeviceScanInfo.ProductName = dII.DeviceVersionInfo;
                                    modbusDeviceScanInfo.VendorName = "Weidmüller";
                                    modbusDeviceScanInfo.VendorUrl = "www.telsarel.com";
                                    foundDeviceScanInfo = new DeviceScanInfo<ModbusDeviceScanInfo>(modbusDeviceScanInfo);
                                }

                                return true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only this cancellation exception leaves the loop. Any other failure on an
                    // entry, such as a read or a comparison error, is swallowed and the next entry
                    // is tried.
                    if (ex is FdtOperationCancelledException)
                    {
                        throw;
                    }
                }
            }

            // This is reached only when no entry identified a device, so the caller gets false and
            // a null reference.
            foundDeviceScanInfo = null;
            return channelScanResult;
        }

        /// <summary>
        /// Comparison of the response
        /// </summary>
        /// <param name="receivedResponse">
        /// The received response.
        /// </param>
        /// <param name="expectedResponse">
        /// The expected response.
        /// </param>
        /// <returns>
        /// returns true if received and expected response are equal based on the the comparison done
        /// or false if the comparision does not match
        /// </returns>
        private bool CompareResponse(string receivedResponse, string expectedResponse)
        {
            // A '*' in the expected string marks where comparison stops. For example, "0A0B*"
            // gives index 4, so only the first four characters of both strings are compared.
            int index = expectedResponse.IndexOf('*');
            // A '*' at position 0, or no '*' at all, leaves index at 0 or -1, so this branch is
            // skipped and the whole strings must be equal.
            if (index > 0)
            {
                string expectedResponsePartial = expectedResponse.Substring(0, index);
                // If the received string is shorter than index, Substring throws. In
                // PerformScanning that exception is caught, and the scan moves on to the next
                // identification entry.
                string receivedResponsePartial = receivedResponse.Substring(0, index);
                return expectedResponsePartial == receivedResponsePartial;
            }

            return expectedResponse == receivedResponse;
        }

        #endregion
    }
}
