/*
 * Lists the CANopen modules behind the gateway for a child scan. It opens one short connection and
 * refreshes the 32 slot status parameters into the online dataset in a single call. It then reads
 * each slot's status back from that dataset. For each slot that counts as present, three SDO
 * string reads fetch the name and versions, and one entry is added to the result. Progress rises
 * from 0 to 100 across the 32 slots, and the connection is closed before the list is returned.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;
    using Cynorix.Dtm;
    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using System;
    using System.Globalization;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Telsarel.CANopen.DataTypes.Communication;
    using Telsarel.CANopen.DataTypes.Dtm;
    using Telsarel.CANopen.DataTypes.Dtm.Network;
    using Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack;
    using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
    using SydaRio.DtmManager.Parameter.Model;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
    using Telsarel.Dtm.Common.BusinessLogic.Model;
    using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;

    internal class GwtChildScanning : IChildScanningAsync
    {
        /// <summary>
        /// Status parameter names for slots 1 to 32. The loop in ScanRequestAsync rebuilds each
        /// name with a two-digit suffix, so slot 7 gives CCDeviceNE107DeviceStatus07, and the names
        /// here must stay in step with that format.
        /// </summary>
        private static readonly string[] ModuleStatusParameters =
            new[]
                {
                    "CCDeviceNE107DeviceStatus01",
                    "CCDeviceNE107DeviceStatus02",
                    "CCDeviceNE107DeviceStatus03",
                    "CCDeviceNE107DeviceStatus04",
                    "CCDeviceNE107DeviceStatus05",
                    "CCDeviceNE107DeviceStatus06",
                    "CCDeviceNE107DeviceStatus07",
                    "CCDeviceNE107DeviceStatus08",
                    "CCDeviceNE107DeviceStatus09",
                    "CCDeviceNE107DeviceStatus10",
                    "CCDeviceNE107DeviceStatus11",
                    "CCDeviceNE107DeviceStatus12",
                    "CCDeviceNE107DeviceStatus13",
                    "CCDeviceNE107DeviceStatus14",
                    "CCDeviceNE107DeviceStatus15",
                    "CCDeviceNE107DeviceStatus16",
                    "CCDeviceNE107DeviceStatus17",
                    "CCDeviceNE107DeviceStatus18",
                    "CCDeviceNE107DeviceStatus19",
                    "CCDeviceNE107DeviceStatus20",
                    "CCDeviceNE107DeviceStatus21",
                    "CCDeviceNE107DeviceStatus22",
                    "CCDeviceNE107DeviceStatus23",
                    "CCDeviceNE107DeviceStatus24",
                    "CCDeviceNE107DeviceStatus25",
                    "CCDeviceNE107DeviceStatus26",
                    "CCDeviceNE107DeviceStatus27",
                    "CCDeviceNE107DeviceStatus28",
                    "CCDeviceNE107DeviceStatus29",
                    "CCDeviceNE107DeviceStatus30",
                    "CCDeviceNE107DeviceStatus31",
                    "CCDeviceNE107DeviceStatus32",
                };

        private readonly ISimpleInternalCommunicationAsync<ModbusTransactionRequest, ModbusTransactionResponse> _communication;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        /// <summary>
        /// The refresh done through _deviceCommunication lands here, and the scan reads slot
        /// statuses from this dataset, not from the connection.
        /// </summary>
        private readonly OnlineParameterModel _onlineDataset;

        public GwtChildScanning(ISimpleInternalCommunicationAsync<ModbusTransactionRequest, ModbusTransactionResponse> communication, IDeviceCommunicationAsync deviceCommunication, OnlineParameterModel onlineDataset)
        {
            _communication = communication;
            _deviceCommunication = deviceCommunication;
            _onlineDataset = onlineDataset;
        }

        public async Task<FdtList<DeviceScanInfo>> ScanRequestAsync(string channelId, ScanRequest request, IProgress<ProgressInfo<FdtList<DeviceScanInfo>>> progress, CancellationToken cancellationToken)
        {
            // Any other scan mode throws before progress is reported or a connection is opened.
            if (request.ScanMode != ScanMode.AllAddresses)
            {
                throw new NotImplementedException("Only ScanMode.AllAddresses is supported.");
            }

            progress.Report(new ProgressInfo<FdtList<DeviceScanInfo>>(0));

            var result = new FdtList<DeviceScanInfo>();

            using (var connection = await _communication.OpenShortTimeConnectionAsync(cancellationToken, "Scanning").ConfigureAwait(false))
            {
                // Must run before the loop, because the statuses read below come from the dataset
                // this call fills.
                await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(connection, ModuleStatusParameters).ConfigureAwait(false);

                var parameterAccess = _onlineDataset.ParameterAccess;
                
                for (int i = 1; i <= 32; i++)
                {
                    var deviceStatus = (NE107CCDeviceStatus)parameterAccess.GetParameterValue<int>("CCDeviceNE107DeviceStatus" + $"{i:D2}");

                    // Slots unused, missing or with diagnosis disabled are skipped without any
                    // SDO read; every other status counts as present, even a faulty one.
                    if ((deviceStatus != NE107CCDeviceStatus.AddressSlotUnused)
                        && (deviceStatus != NE107CCDeviceStatus.MissingCCDevice)
                        && (deviceStatus != NE107CCDeviceStatus.DiagnosisDisabled))
                    {
                        // Node IDs are offset by one from the slot number: slot 1 is node 2 and
                        // slot 32 is node 33, matching the lowest address 2 handed out by
                        // GwtChildSubTopology.
                        var nodeId = (byte)(i + 1);

                        // Objects 0x1008, 0x1009 and 0x100A at subindex 0 are each read with up to
                        // 32 bytes. A failed read gives an empty string, so a present module is
                        // still listed.
                        var deviceName = await ReadStringAsync(connection, nodeId, 0x1008, 0, 32, cancellationToken)
                                             .ConfigureAwait(false);

                        var hardwareVersion = await ReadStringAsync(connection, nodeId, 0x1009, 0, 32, cancellationToken)
                                                  .ConfigureAwait(false);

                        var softwareVersion = await ReadStringAsync(connection, nodeId, 0x100A, 0, 32, cancellationToken)
                                                  .ConfigureAwait(false);

                        var info = new CanOpenDeviceScanInfo(new CanOpenDeviceAddress(nodeId), deviceName, hardwareVersion, softwareVersion);

                        result.Add(new DeviceScanInfo<CanOpenDeviceScanInfo>(info));
                    }

                    // Reported after every slot, skipped or not; integer division gives 3 after
                    // slot 1, 50 after slot 16 and 100 after slot 32.
                    progress.Report(new ProgressInfo<FdtList<DeviceScanInfo>>((100 * i) / 32));
                }
            }

            return result;
        }

        /// <summary>
        /// Uploads one SDO object through the Modbus-to-CANopen path and decodes the bytes as
        /// ASCII. The request Id is the node ID as invariant-culture decimal text, and the same
        /// node ID is passed to the call.
        /// </summary>
        private static async Task<string> ReadStringAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, byte nodeId, ushort index, byte subIndex, byte length, CancellationToken cancellationToken)
        {
            var request = new CanOpenSdoUploadRequest(index, subIndex, length, 0, 80)
            {
                Id = nodeId.ToString(CultureInfo.InvariantCulture)
            };

            try
            {
                var response = await ModbusCanOpenInterconnectionAsync.PerformSdoCommunicationAsync(deviceConnection, CanOpenDefinitions.CanOpenType.SdoUpload, request, Guid.Empty, nodeId, cancellationToken).ConfigureAwait(false);
                
                var sdoUploadResponse = (CanOpenSdoUploadResponse)response;

                // Remove \0 at the end
                return Encoding.ASCII.GetString(sdoUploadResponse.SdoData).TrimEnd('\0');
            }
            catch (Exception)
            {
                // Any exception from the SDO exchange, the cast or the decoding ends here, so the
                // scan loop never sees a read failure.
                return string.Empty;
            }
        }
    }
}
