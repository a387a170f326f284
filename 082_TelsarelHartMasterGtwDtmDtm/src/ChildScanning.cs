/*
 * Scans one channel of a HART gateway for attached devices by running a scan on the gateway
 * through acyclic system-bus requests. The channel's polling-address range is read from instance
 * data and written to index 255 of the channel's port to start the scan. The same index is then
 * read again and again for status. Each status reply carries the scan state, the address being
 * scanned, a device count and a growing list of 14-byte device entries, which become HART scan
 * results and are passed to the progress callback as they arrive.
 */
using Cynorix.Communication.Hart;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Hart;
using Fdt;
using Fdt.Hart;
using System;
using System.Linq;
using Telsarel.Core;
using Telsarel.Core.Communications;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Interfaces;
using Telsarel.Datatypes.URSystemBus.Communication;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.Shared;

namespace Telsarel.HartMasterGtwDtm.Dtm
{
    /// <summary>
    ///This class defines childs supported scanning.
    /// </summary>
    public class ChildScanning : CoreChildScanning
    {
        /// <summary>
        /// Values are the raw status byte at Data[0] of a status reply; any other byte casts to an
        /// unnamed value, which also ends polling because only ScanInProgress keeps the loop
        /// running.
        /// </summary>
        private enum ScanStatus
        {
            NotScanning = 0, //no scan requested
            ScanInProgress = 1, //scan requested, and running
            ScanCompleted = 2 //scan requested, and completed
        }

        public ChildScanning(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        /// <summary>
        /// Returns an empty list when the start write gets no matching reply; otherwise returns
        /// every device entry collected across all status polls.
        /// </summary>
        protected override FdtList<DeviceScanInfo> Scan(string channelId, Cynorix.Communication.ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, DtmOperationCancellationToken cancellationToken)
        {
            FdtList<DeviceScanInfo> scanResult = new FdtList<DeviceScanInfo>();
            var scanProgressInfo = new ProgressInfo<FdtList<DeviceScanInfo>>();
            byte c_ScanResponseLength = 14; //PollingAddress(1) + ManufacturerId(1) + DeviceTypeCode(1) + DeviceId(3) + TagName(8)             
            // The channel number is the last space-separated token of channelId, so "Channel 3"
            // gives 3; a token that is not a number from 0 to 255 makes Convert.ToByte throw.
            byte ChannelNumber = Convert.ToByte(channelId.Split(' ').Last());

            // Reads the per-channel range keys, for example Ch3ScanStartAddress and
            // Ch3ScanEndAddress, blocking on the task result.
            var ReadInstanceModelData = CoreDeviceModel.InstanceDataSource.ReadData(
                new CoreParameterDataIdValue(new System.Collections.Generic.Dictionary<string, string> {
                    { $"Ch{ChannelNumber}ScanStartAddress", null },
                    { $"Ch{ChannelNumber}ScanEndAddress", null } })).Result;

            byte startAddress = Convert.ToByte(ReadInstanceModelData[$"Ch{ChannelNumber}ScanStartAddress"]);
            byte endAddress = Convert.ToByte(ReadInstanceModelData[$"Ch{ChannelNumber}ScanEndAddress"]);

            // 1. Try to trigger a scan process on the JB
            var scanRequest = new SystemBusIoLinkCallAcyclicWriteRequest();
            // Port is the channel number plus one, so channel 0 maps to port 1; the status request
            // below uses the same port.
            scanRequest.Port = (byte)(Convert.ToByte(channelId.Split(' ').Last()) + 1);                 // Device (not Master port) number to read from
            scanRequest.DevIndex = 255;                            // Index to read
            scanRequest.SubIndex = 0x00;                       // Sub-Index to read
            scanRequest.Data = new byte[] { startAddress, endAddress };  // PollingAddress Start, PollingAddress End

            cancellationToken.ThrowIfCancellationRequested();
            var scanResponse = CoreDeviceModel.CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<Cynorix.Communication.TransactionRequest> { scanRequest }, true, 1).OfType<SystemBusIoLinkCallAcyclicWriteResponse>().FirstOrDefault();
            // The write counts as accepted only when the reply echoes the same port, index and
            // sub-index; otherwise no polling happens.
            if (scanResponse != null && (scanResponse.DevIndex == scanRequest.DevIndex && scanResponse.SubIndex == scanRequest.SubIndex && scanResponse.Port == scanRequest.Port))
            {
                var statusRequest = new SystemBusIoLinkCallAcyclicReadRequest();
                statusRequest.Port = (byte)(Convert.ToByte(channelId.Split(' ').Last()) + 1);                // Device (not Master port) number to read from
                statusRequest.DevIndex = 255;                            // Index to read
                statusRequest.SubIndex = 0x00;                       // Sub-Index to read

                // If the first status read fails validation, status stays NotScanning and the loop
                // ends after one pass; once an in-progress reply has been seen, failed reads keep
                // that status and polling goes on.
                ScanStatus status = ScanStatus.NotScanning;

                scanProgressInfo.Message = Telsarel.Core.Properties.Resources.ScanProgress+ " - " + channelId + " ";
                scanProgressInfo.PercentComplete = 1;
                // Byte offset in the device-entry block up to which entries have already become
                // results; it lasts across polls so each entry of the cumulative list is added
                // only once.
                var previous_count = 0;

                do
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    progress(scanProgressInfo, null);
                    var statusResponse = CoreDeviceModel.CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<Cynorix.Communication.TransactionRequest> { statusRequest }, true, 1).OfType<SystemBusIoLinkCallAcyclicReadResponse>().FirstOrDefault();
                    // A reply needs at least four header bytes: state, current polling address, an
                    // unread byte, and device count.
                    if (statusResponse != null && statusResponse.ErrorInformation == null && statusResponse.DevIndex == statusRequest.DevIndex && statusResponse.SubIndex == statusRequest.SubIndex && statusResponse.Port == statusRequest.Port
                        && statusResponse.Data != null && statusResponse.Data.Length >= 4)
                    {
                        status = (ScanStatus)statusResponse.Data[0];

                        byte polling_address = statusResponse.Data[1];
                        byte devices_count = statusResponse.Data[3];
                        scanProgressInfo.Message = $"{channelId} - {Telsarel.Core.Properties.Resources.ScanAddress}: {polling_address} , {Telsarel.Core.Properties.Resources.NumOfDevicesScanned}: {devices_count}";

                        // Progress is the current address over the end address, e.g. address 15
                        // with end 63 gives 23 after truncation, capped at 100.
                        scanProgressInfo.PercentComplete = (int)(((float)polling_address / (float)endAddress) * 100);
                        scanProgressInfo.PercentComplete = scanProgressInfo.PercentComplete > 100 ? 100 : scanProgressInfo.PercentComplete;

                        if (devices_count > 0)
                        {
                            // Only entries wholly present in the reply are read: with 32 data
                            // bytes, (32-4)/14 = 2 entries even if the count says more.
                            int available_count = (statusResponse.Data.Length - 4) / c_ScanResponseLength;
                            int entries_count = Math.Min(devices_count, available_count);
                            var scan_device = statusResponse.Data.ToList().GetRange(4, entries_count * c_ScanResponseLength).ToArray();
                            // Resumes at previous_count, e.g. after 2 entries (28 bytes) a later
                            // reply with 3 entries handles only bytes 28 to 41; addr advances
                            // through previous_count, which the body raises first.
                            for (int addr = previous_count; addr < scan_device.Length; addr = previous_count)
                            {
                                previous_count += c_ScanResponseLength;

                                // create a HartDeviceScanInfo object (holding Hart specific device identifier)
                                var myHartDeviceScanInfo = new HartDeviceScanInfo();
                                myHartDeviceScanInfo.BusProtocolId = HartBasicInfo.ProtocolId;
                                myHartDeviceScanInfo.ManufacturerIdentificationCode = scan_device[addr + 1];   // Manufacturer id
                                myHartDeviceScanInfo.DeviceTypeCode = scan_device[addr + 2];                   // Device type
                                myHartDeviceScanInfo.ScannedPhysicalLayer = PhysicalLayer.CreateUnknownPhysicalLayer();
                                // Entry layout: byte 0 polling address, bytes 1 to 5 the long
                                // address (manufacturer, device type, 3-byte device id), bytes 6
                                // to 13 an ASCII tag.
                                myHartDeviceScanInfo.Address = new HartDeviceAddress
                                    (scan_device[addr],                                            // PollingAddress
                                    System.Text.Encoding.ASCII.GetString(scan_device.ToList().GetRange(addr + 6, 8).ToArray()),     // TagName (down the scan chain ), and Hart unique address (for display purpose only)
                                    "ltag",                                                        // Loop Tag
                                    HartDeviceAddress.AddressingModeSelection.LongAddress,         // Addressing mode
                                    new HartLongAddress(scan_device[addr + 1], scan_device[addr + 2], scan_device[addr + 3], scan_device[addr + 4], scan_device[addr + 5]) // Long Address
                                    );                                               
                                // add it to list of scanned devices
                                scanResult.Add(new DeviceScanInfo<HartDeviceScanInfo>(myHartDeviceScanInfo));
                                // The whole list so far is sent as the intermediate result after
                                // each new device.
                                scanProgressInfo.IntermediateResult = scanResult;
                                progress(scanProgressInfo, null);
                            }
                        }
                    }
                } while (status == ScanStatus.ScanInProgress);
            }
            return scanResult;
        }
    }
}
