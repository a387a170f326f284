/*
 * Handles two UI request topics for a Modbus coupler, each by writing one fixed 32-bit value to
 * the device through the injected device model's communication object. The constructor maps each
 * topic to its handler in KnownMessageTypes. Each handler builds a single function 0x10 request,
 * sends it on a background task and inspects the first Modbus response. A missing or failed
 * response, or a thrown exception, becomes an error string. That string is empty on success and is
 * returned with the request's id, topic and payload.
 */
namespace Telsarel.ModbusCouplerGtw.Dtm.MessageHandlers
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Fdt;
    using Telsarel.Core;
    using Telsarel.Core.DataAccess.Interfaces;
    using Telsarel.Core.DataAccess.Messages;
    using Telsarel.Core.Interfaces;
    using Telsarel.Core.MessageHandlers;
    using Telsarel.Core.Shared;
    using Telsarel.Core.Shared.Interfaces;
    using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;

    public class ModuleParameterizeUiMessageHandler : CoreMessageHandler
    {
        /// <summary>
        /// Its CoreDeviceCommunication supplies the device data format and sends the requests; the
        /// handlers use it from a Task.Run thread.
        /// </summary>
        private readonly ICoreDeviceModel _coreDeviceModel;

        private static readonly ICoreLogger Logger = LogManager<ModuleParameterizeUiMessageHandler>.GetLogger();

        public ModuleParameterizeUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            this._coreDeviceModel = coreDeviceModel;
            this.KnownMessageTypes.Add(ModbusCouplerGtwConstant.SaveModuleParameterTopic, async r => await this.SaveModuleParameterValues(r));
            this.KnownMessageTypes.Add(ModbusCouplerGtwConstant.RestoreDefaultModuleParameterTopic, async r => await this.RestoreDefaultModuleParameterValues(r));
        }

        private async Task<ICoreResponseMessage> RestoreDefaultModuleParameterValues(ICoreRequestMessage request)
        {
            // Request fields are read up front so the response echoes the same id, topic and
            // payload whatever happens inside the task.
            Guid requestId = request.RequestId;
            Topic topic = request.Topic;
            object payload = request.Payload;
            // The blocking device exchange runs on a thread-pool task and yields only an error
            // text, with an empty string meaning success.
            string errorMsg = await Task.Run(() =>
            {
                var msg = string.Empty;
                try
                {
                    var writeRequest = CoreModbusCommunicationFunctions.GetFunction(0x10)
                        .CreateModbusRequest(
                            4412,
                            2,
                            0x4C4F4144u,
                            this._coreDeviceModel.CoreDeviceCommunication.DeviceDataFormat, typeof(uint));

                    // Responses of other types are dropped, and only the first Modbus response
                    // decides success.
                    var result = this._coreDeviceModel.CoreDeviceCommunication.HandleCommunicationRequests(
                            new FdtList<Cynorix.Communication.TransactionRequest> { writeRequest }, true)
                        .OfType<Cynorix.Communication.Modbus.ModbusTransactionResponse>().FirstOrDefault();
                    // A null result covers both an empty response list and one without a Modbus
                    // response.
                    if (result == null || result.ErrorInformation != null)
                    {
                        msg = "Error restoring module parameters to default values";
                    }

                }
                catch (Exception e)
                {
                    msg = "Error restoring module parameters to default values";
                    // Only exceptions are logged, while a failed response just sets the message.
                    Logger.Error(msg, e, nameof(RestoreDefaultModuleParameterValues));
                }

                return msg;
            });
            // The original payload is returned unchanged; callers detect failure from a non-empty
            // error message.
            return new CoreResponseMessage(requestId, topic, payload, errorMsg);
        }

        private async Task<ICoreResponseMessage> SaveModuleParameterValues(ICoreRequestMessage request)
        {
            Guid requestId = request.RequestId;
            Topic topic = request.Topic;
            object payload = request.Payload;
            string errorMsg = await Task.Run(() =>
            {
                var msg = string.Empty;
                try
                {
                    // Same flow as the restore handler, with a different register address and
                    // value.
                    var writeRequest = CoreModbusCommunicationFunctions.GetFunction(0x10)
                        .CreateModbusRequest(4414, 2,
                            0x53415645u,
                            this._coreDeviceModel.CoreDeviceCommunication.DeviceDataFormat, typeof(uint));

                    var result = this._coreDeviceModel.CoreDeviceCommunication.HandleCommunicationRequests(
                            new FdtList<Cynorix.Communication.TransactionRequest> { writeRequest }, true)
                        .OfType<Cynorix.Communication.Modbus.ModbusTransactionResponse>().FirstOrDefault();
                    if (result == null || result.ErrorInformation != null)
                    {
                        msg = "Error saving module parameters ";
                    }

                }
                catch (Exception e)
                {
                    msg = "Error saving module parameters";
                    Logger.Error(msg, e, nameof(SaveModuleParameterValues));
                }

                return msg;
            });
            return new CoreResponseMessage(requestId, topic, payload, errorMsg);
        }
    }
}
