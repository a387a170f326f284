/*
 * Scans up to five configured IP address ranges for Modbus TCP devices and returns one scan entry
 * for each device that answers identification requests. Scan reads each range's start, end and
 * active flag from the instance data source, then calls ScanForDevices once for each active range,
 * in network order, and collects all results in one list. ScanForDevices probes each address of a
 * range in turn: it opens a TCP connection, sends Read Device Identification requests through the
 * device model's Modbus TCP controller and decodes the returned objects into a
 * ModbusDeviceScanInfo. Progress is reported to the caller's delegate before the first probe and
 * after every address.
 */
namespace Telsarel.ModbusCom.Dtm
{
    using System.Collections.Generic;
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;
    using Cynorix.Datatypes.Modbus;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Modbus;
    using Cynorix.Dtm.Network.Modbus;
    using Fdt.Modbus;
    using Telsarel.Core.Communications;
    using Telsarel.Core.DataAccess;
    using Telsarel.Core.Interfaces;
    using Telsarel.Core.Shared;

    /// <summary>
    /// Provides the API for implementing scanning for devices.
    /// </summary>
    public class ChildScanning : CoreChildScanning
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChildScanning"/> class.
        /// </summary>
        /// <param name="coreDeviceModel">The device model.</param>
        public ChildScanning(ICoreDeviceModel coreDeviceModel)
             : base(coreDeviceModel)
        {
        }

        /// <summary>
        /// Receives notification when a scan operation is being requested.
        /// </summary>
        /// <param name="channelId">The identifier for the channel.</param>
        /// <param name="request">The scan request.</param>
        /// <param name="progress">Progress delegate where scan status is supplied. Progress delegate supplies the reference to IScanInfo.</param>
        /// <param name="cancellationToken">Provides support for cooperative cancellation.</param>
        /// <returns>
        /// Reference to the created collection of <see cref="DeviceScanInfo" /> as soon as scanning has found devices.
        /// </returns>
        protected override FdtList<DeviceScanInfo> Scan(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress, DtmOperationCancellationToken cancellationToken)
        {
             // Holds the results of every active range, appended in network order from 1 to 5, and
             // is the value returned to the caller.
             FdtList<DeviceScanInfo> deviceScanInfos = new FdtList<DeviceScanInfo>();

            // The keys name the fifteen parameters to fetch, a start IP, end IP and active flag
            // for each of five networks; the values are left null for the read to fill in.
            var coreParameterDataIdValue = new CoreParameterDataIdValue(new Dictionary<string, string> { 
                                                                                {"TargetNetwork1StartIp", null},
                                                                                {"TargetNetwork1EndIp",  null},
                                                                                {"IsTargetNetwork1Active", null},
                                                                                {"TargetNetwork2StartIp", null},
                                                                                {"TargetNetwork2EndIp",  null},
                                                                                {"IsTargetNetwork2Active", null},
                                                                                {"TargetNetwork3StartIp", null},
                                                                                {"TargetNetwork3EndIp",  null},
                                                                                {"IsTargetNetwork3Active", null},
                                                                                {"TargetNetwork4StartIp", null},
                                                                                {"TargetNetwork4EndIp",  null},
                                                                                {"IsTargetNetwork4Active", null},
                                                                                {"TargetNetwork5StartIp", null},
                                                                                {"TargetNetwork5EndIp",  null},
                                                                                {"IsTargetNetwork5Active", null},
                                                                      });
             // Blocks on the task's Result until the read completes. Each indexer below throws
             // KeyNotFoundException if the returned dictionary lacks the key it asks for.
             Dictionary<string, string> instanceParameterDatas = CoreDeviceModel.InstanceDataSource.ReadData(coreParameterDataIdValue).Result;
            // Each index i selects network i + 1 through the switch, so the five ranges are
            // scanned one after another and never in parallel. The default branch is never reached
            // with these loop bounds.
            for (int i = 0; i < 5; i++)
            {
                switch (i)
                {
                    case 0:
                        // A network is scanned only when its active flag converts to exactly 1;
                        // any other value skips the range and adds nothing to the results.
                        if ((int)instanceParameterDatas["IsTargetNetwork1Active"].ConvertTo(typeof(int)) == 1)
                        {
                            string scanIpAddressLowRange = instanceParameterDatas["TargetNetwork1StartIp"];
                            string scanIpAddressHighRange = instanceParameterDatas["TargetNetwork1EndIp"];

                            // The same progress delegate serves every range, so the percentage
                            // starts again at 0 for each active network.
                            List<ModbusDeviceScanInfo> modbusDeviceScanInfos = ScanForDevices(scanIpAddressLowRange, scanIpAddressHighRange, progress, cancellationToken);
                            foreach (ModbusDeviceScanInfo modbusDeviceScanInfo in modbusDeviceScanInfos)
                            {
                                // Wraps each Modbus result in the generic DeviceScanInfo type that
                                // the returned list holds.
                                deviceScanInfos.Add(new DeviceScanInfo<ModbusDeviceScanInfo>(modbusDeviceScanInfo));
                            }
                        }

                        break;
                    case 1:
                        if ((int)instanceParameterDatas["IsTargetNetwork2Active"].ConvertTo(typeof(int)) == 1)
                        {
                            string scanIpAddressLowRange = instanceParameterDatas["TargetNetwork2StartIp"];
                            string scanIpAddressHighRange = instanceParameterDatas["TargetNetwork2EndIp"];

                            List<ModbusDeviceScanInfo> modbusDeviceScanInfos = ScanForDevices(scanIpAddressLowRange, scanIpAddressHighRange, progress, cancellationToken);
                            foreach (ModbusDeviceScanInfo modbusDeviceScanInfo in modbusDeviceScanInfos)
                            {
                                deviceScanInfos.Add(new DeviceScanInfo<ModbusDeviceScanInfo>(modbusDeviceScanInfo));
                            }
                        }

                        break;
                    case 2:
                        if ((int)instanceParameterDatas["IsTargetNetwork3Active"].ConvertTo(typeof(int)) == 1)
                        {
                            string scanIpAddressLowRange = instanceParameterDatas["TargetNetwork3StartIp"];
                            string scanIpAddressHighRange = instanceParameterDatas["TargetNetwork3EndIp"];

                            List<ModbusDeviceScanInfo> modbusDeviceScanInfos = ScanForDevices(scanIpAddressLowRange, scanIpAddressHighRange, progress, cancellationToken);
                            foreach (ModbusDeviceScanInfo modbusDeviceScanInfo in modbusDeviceScanInfos)
                            {
                                deviceScanInfos.Add(new DeviceScanInfo<ModbusDeviceScanInfo>(modbusDeviceScanInfo));
                            }
                        }

                        break;
                    case 3:
                        if ((int)instanceParameterDatas["IsTargetNetwork4Active"].ConvertTo(typeof(int)) == 1)
                        {
                            string scanIpAddressLowRange = instanceParameterDatas["TargetNetwork4StartIp"];
                            string scanIpAddressHighRange = instanceParameterDatas["TargetNetwork4EndIp"];

                            List<ModbusDeviceScanInfo> modbusDeviceScanInfos = ScanForDevices(scanIpAddressLowRange, scanIpAddressHighRange, progress, cancellationToken);
                            foreach (ModbusDeviceScanInfo modbusDeviceScanInfo in modbusDeviceScanInfos)
                            {
                                deviceScanInfos.Add(new DeviceScanInfo<ModbusDeviceScanInfo>(modbusDeviceScanInfo));
                            }
                        }

                        break;
                    case 4:
                        if ((int)instanceParameterDatas["IsTargetNetwork5Active"].ConvertTo(typeof(int)) == 1)
                        {
                            string scanIpAddressLowRange = instanceParameterDatas["TargetNetwork5StartIp"];
                            string scanIpAddressHighRange = instanceParameterDatas["TargetNetwork5EndIp"];

                            List<ModbusDeviceScanInfo> modbusDeviceScanInfos = ScanForDevices(scanIpAddressLowRange, scanIpAddressHighRange, progress, cancellationToken);
                            foreach (ModbusDeviceScanInfo modbusDeviceScanInfo in modbusDeviceScanInfos)
                            {
                                deviceScanInfos.Add(new DeviceScanInfo<ModbusDeviceScanInfo>(modbusDeviceScanInfo));
                            }
                        }

                        break;
                    default:
                        break;
                }
            }

            return deviceScanInfos;
        }

        /// <summary>
        /// Probes every address from the low to the high bound, inclusive, and returns the devices
        /// whose identification gave a user application name that is not an empty string. An
        /// address that refuses the connection is skipped, but it still counts toward progress.
        /// </summary>
        private List<ModbusDeviceScanInfo> ScanForDevices(string scanIpAddressLowRange, string scanIpAddressHighRange, ProgressCallback<FdtList<DeviceScanInfo>> progress, DtmOperationCancellationToken cancellationToken)
        {
            List<ModbusDeviceScanInfo> modbusDeviceScanInfos = new List<ModbusDeviceScanInfo>();

            // A single progress object is created here and reused for every report of this range,
            // with its message and percentage overwritten each time.
            ProgressInfo<FdtList<DeviceScanInfo>> progressInfo = new ProgressInfo<FdtList<DeviceScanInfo>>();
            // Adding 1 includes both ends of the range. For example, a difference of 9 gives 10
            // addresses, and a difference of 0 (low equals high) still scans one address.
            uint totalScanCount = Utilities.FindDifferenceBetweenIpAddress(scanIpAddressLowRange, scanIpAddressHighRange) + 1;
            var currentScanIpAddress = scanIpAddressLowRange;
            // Keeps the starting count as the fixed denominator, because totalScanCount is
            // decremented as the scan goes.
            var totalScanCountStartValue = totalScanCount;

            progressInfo.Message = Telsarel.Core.Properties.Resources.Range + ":" + scanIpAddressLowRange + "-" + scanIpAddressHighRange + ", " + Telsarel.Core.Properties.Resources.Scanning + ":" + currentScanIpAddress;
            progressInfo.PercentComplete = 0;
            // Reports 0 percent before the first connection attempt, so the caller sees the range
            // and the first address straight away.
            progress(progressInfo, null);

            // Counts down once per address, so the loop runs exactly totalScanCountStartValue
            // times whatever each probe finds.
            while (totalScanCount > 0)
            {
                // Connects with 500 as the second argument. A null result means no connection was
                // made, and the address is then passed over.
                var tcpClient = ((CoreModbusTcpCommunicationController)this.CoreDeviceModel.CoreDeviceCommunication).TcpConnect(new ModbusDeviceTcpAddress(currentScanIpAddress), 500);
                try
                {
                    // The cancellation check sits inside the try, so the finally block still
                    // closes an open client when cancellation throws. The exception then leaves
                    // Scan as well, and results gathered so far are not returned.
                    cancellationToken.ThrowIfCancellationRequested();

                    if (tcpClient != null)
                    {
                        ModbusDeviceScanInfo modbusDeviceScanInfo = new ModbusDeviceScanInfo();
                        modbusDeviceScanInfo.Address = new ModbusDeviceTcpAddress(currentScanIpAddress);
                        // Tags the entry with the Modbus TCP protocol id, so it is tied to the TCP
                        // address set just above.
                        modbusDeviceScanInfo.BusProtocolId = ModbusTCPInfo.ProtocolId;

                        // Passed by ref to both requests on this connection, so the controller can
                        // carry the transaction identifier from one request to the next.
                        ushort transactionIdentifier = 0x0;

                        // Issue Read Device Identification Multiple Objects
                        for (byte readDeviceIdCode = 0x01; readDeviceIdCode <= 0x02; readDeviceIdCode++)
                        {
                            // Read device ID code 1 asks for the basic identification objects and
                            // code 2 for the regular ones. Object id 0 makes each request start
                            // from the first object.
                            ModbusReadDeviceIdentificationRequest readDeviceIdentification = new ModbusReadDeviceIdentificationRequest();
                            readDeviceIdentification.ObjectId = 0x00;
                            readDeviceIdentification.ReadDeviceIdCode = readDeviceIdCode;

                            // The as-cast yields null when the controller returns something other
                            // than an identification response, and that request then adds nothing.
                            ModbusReadDeviceIdentificationResponse response =
                                ((CoreModbusTcpCommunicationController)this.CoreDeviceModel.CoreDeviceCommunication).HandleCommunicationRequests(readDeviceIdentification, tcpClient, new int?(0), ref transactionIdentifier) as
                                ModbusReadDeviceIdentificationResponse;

                            if (response != null)
                            {
                                // Objects are matched by the standard Modbus identification ids 0
                                // to 6; any other id is ignored. If both requests return the same
                                // id, the later one overwrites the earlier value.
                                for (int i = 0; i < response.ModbusIdentificationObjects.Count; i++)
                                {
                                    ModbusIdentificationObject modbusIdentificationObject = response.ModbusIdentificationObjects[i];
                                    if (modbusIdentificationObject.ObjectId == 0x00)
                                    {
                                        // Each object value is decoded as ASCII bytes into the
                                        // matching text property.
                                        modbusDeviceScanInfo.VendorName = System.Text.Encoding.ASCII.GetString(response.ModbusIdentificationObjects[i].ObjectValue);
                                    }
                                    else if (modbusIdentificationObject.ObjectId == 0x01)
                                    {
                                        modbusDeviceScanInfo.ProductCode = System.Text.Encoding.ASCII.GetString(response.ModbusIdentificationObjects[i].ObjectValue);
                                    }
                                    else if (modbusIdentificationObject.ObjectId == 0x02)
                                    {
                                        modbusDeviceScanInfo.MajorMinorRevision = System.Text.Encoding.ASCII.GetString(response.ModbusIdentificationObjects[i].ObjectValue);
                                    }
                                    else if (modbusIdentificationObject.ObjectId == 0x03)
                                    {
                                        modbusDeviceScanInfo.VendorUrl = System.Text.Encoding.ASCII.GetString(response.ModbusIdentificationObjects[i].ObjectValue);
                                    }
                                    else if (modbusIdentificationObject.ObjectId == 0x04)
                                    {
                                        modbusDeviceScanInfo.ProductName = System.Text.Encoding.ASCII.GetString(response.ModbusIdentificationObjects[i].ObjectValue);
                                    }
                                    else if (modbusIdentificationObject.ObjectId == 0x05)
                                    {
                                        modbusDeviceScanInfo.ModelName = System.Text.Encoding.ASCII.GetString(response.ModbusIdentificationObjects[i].ObjectValue);
                                    }
                                    else if (modbusIdentificationObject.ObjectId == 0x06)
                                    {
                                        // The user application name is a regular object (id 6), so
                                        // only the code 2 request can supply it.
                                        modbusDeviceScanInfo.UserApplicationName = System.Text.Encoding.ASCII.GetString(response.ModbusIdentificationObjects[i].ObjectValue);
                                    }
                                }
                            }
                        }

                        // Only devices whose user application name is not an empty string are
                        // kept; an address that connected but failed this test is not returned.
                        if (modbusDeviceScanInfo.UserApplicationName != string.Empty)
                        {
                            modbusDeviceScanInfos.Add(modbusDeviceScanInfo);
                        }
                    }
                }
                finally
                {
                    if (tcpClient != null)
                    {
                        // Closing here, in the finally, releases the connection whether the probe
                        // succeeded, found nothing or threw.
                        tcpClient.Close();
                    }
                }

                totalScanCount--;
                // Moves on by one address. The progress message below therefore names the next
                // address to probe, not the one just finished.
                currentScanIpAddress = Utilities.GetNextIpAddress(currentScanIpAddress, 1);
                progressInfo.Message = Telsarel.Core.Properties.Resources.Range + ":" + scanIpAddressLowRange + "-" + scanIpAddressHighRange + ", " + Telsarel.Core.Properties.Resources.Scanning + ":" + currentScanIpAddress;
                // The float casts avoid integer division, which would give 0 until the very end.
                // For example, with 10 addresses the first report after a probe is (10 - 9) / 10 *
                // 100 = 10, and the last is 100.
                progressInfo.PercentComplete = (int)(((float)(totalScanCountStartValue - totalScanCount) / (float)totalScanCountStartValue) * 100);
                progress(progressInfo, null);
            }

            // The list can be empty when no address in the range connected or identified itself.
            return modbusDeviceScanInfos;
        }
    }
}
