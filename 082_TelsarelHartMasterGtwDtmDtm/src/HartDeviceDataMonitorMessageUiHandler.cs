/*
 * Answers two UI request topics for a HART gateway DTM: the active device type, taken straight
 * from the device model's core data, and station data, gathered by reading four channels from the
 * device. Station reading sends one acyclic read per channel through the device model's
 * communication. It keeps a response only if it carries no error and echoes the request's port,
 * index and sub-index. It then splits the response data into five 33-byte records and turns each
 * record with a nonzero long address into a grouped set of display values. Any exception during
 * reading yields an empty station result with an error text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Telsarel.Core;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.MessageHandlers;
using Telsarel.Core.Properties;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Datatypes.URSystemBus.Communication;
using Telsarel.HartMasterGtw.Dtm.DataAccess;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Telsarel.HartMasterGtwDtm.Dtm
{
    /// <summary>
    /// MessageHandler for HART device data monitor messages, e.g. active device type and station data.
    /// </summary>
    public class HartDeviceDataMonitorMessageUiHandler : CoreMessageHandler
    {
        /// <summary>
        /// Used only by ReadOnlineData, to log a failed station read.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<HartDeviceDataMonitorMessageUiHandler>.GetLogger();

        /// <summary>
        /// Device Model specific to this device DTM
        /// </summary>
        private readonly ICoreDeviceModel _coreDeviceModel;

        /// <summary>
        /// Creates a new instance of the <see cref="HartDeviceDataMonitorMessageUiHandler"/> class.
        /// </summary>
        public HartDeviceDataMonitorMessageUiHandler(ICoreDeviceModel coreDeviceModel)
        {
            // Shared by both handlers: ActiveDeviceType comes from its CoreData, and channel reads
            // go through its DtmComponent and CoreDeviceCommunication.
            _coreDeviceModel = coreDeviceModel;
            // Each topic maps to the handler that builds its response; a station-data request is
            // served by ReadOnlineData, which wraps ReadStationData with error handling.
            KnownMessageTypes.Add(Topics.ReadActiveDeviceTypeTopic, async r => await ReadActiveDeviceType(r));
            KnownMessageTypes.Add(Topics.ReadStationDataTopic, async r => await ReadOnlineData(r));
        }

        /// <summary>
        /// Wraps the active device type in a response carrying the request's id and topic; the
        /// error text stays empty because nothing here reports a failure.
        /// </summary>
        private async Task<ICoreResponseMessage> ReadActiveDeviceType(ICoreRequestMessage request)
        {
            string Error = string.Empty;
            return await Task.Run(() =>
            {
                return new CoreResponseMessage(request.RequestId, request.Topic, _coreDeviceModel.CoreData.ActiveDeviceType, Error);
            }
                

            );

        }


        /// <summary>
        /// Any exception from ReadStationData is logged and turned into a response with an empty
        /// CoreStationData and the error text. This includes an exception from a response too short
        /// for the record offsets. Records parsed before the failure are dropped.
        /// </summary>
        private async Task<ICoreResponseMessage> ReadOnlineData(ICoreRequestMessage request)
        {
            string Error = string.Empty;
            // Replaced only when ReadStationData completes; otherwise it is sent back empty.
            CoreStationData result = new CoreStationData();
            try
            {
                result = await ReadStationData();
            }
            catch (Exception ex)
            {
                Error = "Error reading online data";
                Logger.Error(Error, ex, nameof(this.ReadOnlineData));
            }

            // Built on both paths, so the requester always gets a reply; a nonempty error text
            // marks the failure.
            return new CoreResponseMessage(request.RequestId, request.Topic, result, Error);
        }

        private async Task<CoreStationData> ReadStationData()
        {
            return await Task.Run(() =>
            {
                // Channels are read one after another on a worker thread; channels 0 to 3 go to
                // ports 1 to 4 in SendChRequest.
                var stationData = new CoreStationData();

                //Lese jeden Kanal aus und kategorisiere Online
                for (byte chNum = 0; chNum <= 3; chNum++)
                {
                    // Execute runs SendChRequest for this channel under the component's DTM
                    // operation, labelled by channel, and End returns its typed result, which is
                    // null when SendChRequest rejected the response.
                    var response = DtmOperation<SystemBusIoLinkCallAcyclicReadResponse>.End(
                                _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                                    (c, t) => {
                                       return SendChRequest(chNum);
                                    },
                                    null,
                                    null,
                                    default(DtmOperationExecutionType),
                                    default(DtmOperationThreadType),
                                    $"HART Ch {chNum}",
                                    "ReadStationData"));
                   
                    //necessary, do not change
                    if (response != null)
                    {
                        // Taken as a list so GetRange can cut fixed slices; five 33-byte records
                        // need at least 165 bytes, else GetRange throws and the whole station read
                        // fails.
                        var vals = response.Data.ToList();

                        // Record i starts at byte i*33. Byte 0 is the short address, bytes 1-5 the
                        // long address, 6-7 the HART status and 8-11 the current. Four
                        // unit-code/value pairs follow at 12/13-16, 17/18-21, 22/23-26 and
                        // 27/28-31, and byte 32 is the communication status. For example, record 2
                        // starts at 66, so its long address is bytes 67-71.
                        for (var i = 0; i < 5; i++)
                        {
                            // A record counts as a present device only if any long address byte is
                            // nonzero; all-zero records are skipped and add no entry.
                            if (vals.GetRange(i * 33 + 1, 5).Any(b => b != 0x00))
                            { //KF Device on Ch
                                // Set once any record on any channel holds a device; a channel
                                // with no response or only empty records adds nothing.
                                stationData.StationDataAvailable = true;
                                // One entry per detected record, grouped by channel name, so four
                                // channels of five records give at most 20 entries. Unit codes
                                // found in HartUnitMapping show their mapped text, and others show
                                // the raw number. The communication status byte is looked up in
                                // HartDeviceStatusCodes for its text and description, falls back
                                // to Unknown, and marks the value invalid when it is 0 or 3.
                                stationData.StationDeviceDataInfo.Add(new DeviceDataInfos()
                                {
                                    Group = $"{Resources.Channel} {chNum}",
                                    DevDataInfo1 = new DeviceDataInfo()
                                    {
                                        Label = Resources.ShortAddress,
                                        Value = BitConverter.ToString(vals.GetRange(i * 33, 1).ToArray()),
                                        Descriptor = Resources.HartDeviceShortAddressLabel,
                                        DataCategory = DataCategory.Device,
                                        Invalid = false,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    },
                                    DevDataInfo2 = new DeviceDataInfo()
                                    {
                                        Label = Resources.LongAddress,
                                        Value = BitConverter.ToString(vals.GetRange(i * 33 + 1, 5).ToArray()),
                                        Descriptor = Resources.SetHartDeviceLongAddress,
                                        DataCategory = DataCategory.Device,
                                        Invalid = false,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    },

                                    DevDataInfo3 = new DeviceDataInfo()
                                    {
                                        Label = Resources.HARTStatus,
                                        Value = BitConverter.ToString(vals.GetRange(i * 33 + 6, 2).ToArray()),
                                        Descriptor = CoreHartUtilities.GetHartStatus(vals.GetRange(i * 33 + 6, 2).ToArray()),
                                        DataCategory = DataCategory.Alarm,
                                        Invalid = false,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    },
                                    DevDataInfo4 = new DeviceDataInfo()
                                    {
                                        Label = Resources.Current,
                                        Value = ((float)(vals.GetRange(i * 33 + 8, 4).ToArray().ConvertToType(typeof(float), DataFormat.Byte))).ToString(),
                                        Descriptor = "mA",
                                        DataCategory = DataCategory.Measurement,
                                        Invalid = false,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    },
                                    DevDataInfo5 = new DeviceDataInfo()
                                    {
                                        Label = Resources.PV,
                                        Value = ((float)(vals.GetRange(i * 33 + 13, 4).ToArray().ConvertToType(typeof(float), DataFormat.Byte))).ToString(),
                                        Descriptor = CoreHartUtilities.HartUnitMapping.ContainsKey(vals[i * 33 + 12]) ? CoreHartUtilities.HartUnitMapping[vals[i * 33 + 12]] : vals[i * 33 + 12].ToString(),
                                        DataCategory = DataCategory.Measurement,
                                        Invalid = false,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    },
                                    DevDataInfo6 = new DeviceDataInfo()
                                    {
                                        Label = Resources.SV,
                                        Value = ((float)(vals.GetRange(i * 33 + 18, 4).ToArray().ConvertToType(typeof(float), DataFormat.Byte))).ToString(),
                                        Descriptor = CoreHartUtilities.HartUnitMapping.ContainsKey(vals[i * 33 + 17]) ? CoreHartUtilities.HartUnitMapping[vals[i * 33 + 17]] : vals[i * 33 + 17].ToString(),
                                        DataCategory = DataCategory.Measurement,
                                        Invalid = false,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    },
                                    DevDataInfo7 = new DeviceDataInfo()
                                    {
                                        Label = Resources.TV,
                                        Value = ((float)(vals.GetRange(i * 33 + 23, 4).ToArray().ConvertToType(typeof(float), DataFormat.Byte))).ToString(),
                                        Descriptor = CoreHartUtilities.HartUnitMapping.ContainsKey(vals[i * 33 + 22]) ? CoreHartUtilities.HartUnitMapping[vals[i * 33 + 22]] : vals[i * 33 + 22].ToString(),
                                        DataCategory = DataCategory.Measurement,
                                        Invalid = false,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    },
                                    DevDataInfo8 = new DeviceDataInfo()
                                    {
                                        Label = Resources.FV,
                                        Value = ((float)(vals.GetRange(i * 33 + 28, 4).ToArray().ConvertToType(typeof(float), DataFormat.Byte))).ToString(),
                                        Descriptor = CoreHartUtilities.HartUnitMapping.ContainsKey(vals[i * 33 + 27]) ? CoreHartUtilities.HartUnitMapping[vals[i * 33 + 27]] : vals[i * 33 + 27].ToString(),
                                        DataCategory = DataCategory.Measurement,
                                        Invalid = false,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    },
                                    DevDataInfo9 = new DeviceDataInfo()
                                    {
                                        Label = Resources.CommunicationStatus,
                                        Value = HartMasterGtwConstant.HartDeviceStatusCodes.ContainsKey((uint)(vals.GetRange(i * 33 + 32, 1).ToArray()).ConvertToType(typeof(uint))) ? HartMasterGtwConstant.HartDeviceStatusCodes[(uint)(vals.GetRange(i * 33 + 32, 1).ToArray()).ConvertToType(typeof(uint))].Item1 : "Unknown",
                                        Descriptor = HartMasterGtwConstant.HartDeviceStatusCodes.ContainsKey((uint)(vals.GetRange(i * 33 + 32, 1).ToArray()).ConvertToType(typeof(uint))) ? HartMasterGtwConstant.HartDeviceStatusCodes[(uint)(vals.GetRange(i * 33 + 32, 1).ToArray()).ConvertToType(typeof(uint))].Item2 : "Unknown",
                                        DataCategory = DataCategory.Device,
                                        Invalid = (uint)(vals.GetRange(i * 33 + 32, 1).ToArray()).ConvertToType(typeof(uint)) == 0 || (uint)(vals.GetRange(i * 33 + 32, 1).ToArray()).ConvertToType(typeof(uint)) == 3,
                                        Availability = true,
                                        Group = $"{Resources.Channel} {chNum}"
                                    }
                                });
                            }
                        }


                    }

                }

                // If no channel yields a device, the result is returned as constructed, with an
                // empty list and StationDataAvailable never set here.
                return stationData;
            }

            );
        }

        /// <summary>
        /// Sends a single acyclic read with DevIndex 255 and SubIndex 1 to the channel's port. It
        /// returns the first acyclic read response only if it has no error information and matches
        /// the request's port, DevIndex and SubIndex; otherwise it returns null.
        /// </summary>
        private SystemBusIoLinkCallAcyclicReadResponse SendChRequest(byte chNum)
        {
            // Port is one above the channel number, e.g. channel 2 is sent to port 3.
            SystemBusIoLinkCallAcyclicReadRequest request = new SystemBusIoLinkCallAcyclicReadRequest
            {
                Port = (byte)(chNum + 1),
                DevIndex = 255,
                SubIndex = 1,

            };

            // The request goes out as a one-item list; responses of other types are dropped by
            // OfType, and an empty result falls through FirstOrDefault to null.
            return _coreDeviceModel.CoreDeviceCommunication.HandleCommunicationRequests(
                            new Fdt.FdtList<Cynorix.Communication.TransactionRequest>{
                                                    request
                            },
                            true,
                            1
                        ).OfType<SystemBusIoLinkCallAcyclicReadResponse>().FirstOrDefault() 
                            is SystemBusIoLinkCallAcyclicReadResponse response 
                    && response.ErrorInformation == null 
                    && response.DevIndex == request.DevIndex 
                    && response.SubIndex == request.SubIndex 
                    && response.Port == request.Port 
                    ? response : null;
        }
    }
}
