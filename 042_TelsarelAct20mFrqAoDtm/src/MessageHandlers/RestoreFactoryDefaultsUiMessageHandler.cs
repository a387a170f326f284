/*
 * Restores factory defaults on request from the UI. It reads the device's factory data block,
 * trims framing bytes from it, and writes the remainder back as configuration data together with a
 * SimConFlag write. The constructor registers the work for the restore topic. The work runs on a
 * thread-pool task and returns a response that echoes the request's id, topic and payload. The
 * result string is empty on success and otherwise holds one of two fixed error messages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.MessageHandlers;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Datatypes.Cbx.Communication;


namespace Telsarel.Act20mFrqAo.Dtm.MessageHandlers
{
    public class RestoreFactoryDefaultsUiMessageHandler : CoreMessageHandler
    {
        #region Readonly fields

        /// <summary>
        /// One logger shared by all instances, used only when an exception is caught.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<RestoreFactoryDefaultsUiMessageHandler>.GetLogger();

        /// <summary>
        /// Used both to reach the device communication, cast to the device-specific type for its
        /// command tables, and to notify the UI after a successful write.
        /// </summary>
        private readonly ICoreDeviceModel _coreDeviceModel;

        #endregion

        public RestoreFactoryDefaultsUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
            // Maps the restore topic to the handler so the base class can dispatch requests with
            // that topic.
            KnownMessageTypes.Add(Act20mFrqAoDtmConstant.RestoreFactoryDataTopic, async r => await RestoreDefaultModuleParameterValues(r));
        }

        #region Private methods

        private async Task<ICoreResponseMessage>

            RestoreDefaultModuleParameterValues(ICoreRequestMessage request)
        {
            // These request fields are captured before the background work so the response mirrors
            // the request's id, topic and payload.
            var requestId = request.RequestId;
            var responseTopic = request.Topic;
            var responsePayload = request.Payload;
            string result = await Task.Run(() =>
            {
                try
                {
                    const string ErrorMessage =
                        "Error restoring module parameters to default values";
                    // The FactoryData read command is invoked with a null argument, but its
                    // expected response length comes from the ConfigurationData read entry.
                    CbxTransactionRequest _request = new CbxTransactionRequest
                    {
                        Id = "FactoryData",
                        Data = ((Act20mFrqAoCommunication)_coreDeviceModel.CoreDeviceCommunication).ReadCommands["FactoryData"].Command
                            .Invoke(null),
                        ResponseLength = ((Act20mFrqAoCommunication)_coreDeviceModel.CoreDeviceCommunication).ReadCommands["ConfigurationData"].ResponseLength
                    };

                    // A null result here skips straight to the plain error message.
                    var response =
                        _coreDeviceModel.CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest>()
                            { _request }, true, 2);
                    if (response != null)
                    {
                        // First() throws on an empty response list, and the catch below turns that
                        // into the exception message.
                        var factoryDataResponse =
                            response.Cast<CbxTransactionResponse>().First();
                        if (factoryDataResponse.ErrorInformation == null && factoryDataResponse.Id == "FactoryData")
                        {
                            // The first 7 and, below, the last 2 bytes are removed; for example, a
                            // 29-byte reply leaves 20 parameter bytes to write.
                            var moduleParameterData = factoryDataResponse.Data.ToByteArray().Skip(7).ToArray();

                            // A reply shorter than 9 bytes makes the new length negative, and
                            // Array.Resize then throws, which ends in the catch.
                            Array.Resize(ref moduleParameterData, moduleParameterData.Length - 2);

                            // Both writes go in one batch: the parameters as a hex string to
                            // ConfigurationData, then the SimConFlag command with a null argument.
                            FdtList<TransactionRequest> requestList = new FdtList<TransactionRequest>()
                            {
                                new CbxTransactionRequest()
                                {
                                    Id = "ConfigurationData",
                                    Data = ((Act20mFrqAoCommunication)_coreDeviceModel.CoreDeviceCommunication).WriteCommands["ConfigurationData"].Command
                                        .Invoke(moduleParameterData.ToHexString()),
                                    ResponseLength = ((Act20mFrqAoCommunication)_coreDeviceModel.CoreDeviceCommunication).WriteCommands["ConfigurationData"].ResponseLength
                                },
                                new CbxTransactionRequest()
                                {
                                    Id = "SimConFlag",
                                    Data = ((Act20mFrqAoCommunication)_coreDeviceModel.CoreDeviceCommunication).WriteCommands["SimConFlag"].Command
                                        .Invoke(null),
                                    ResponseLength = ((Act20mFrqAoCommunication)_coreDeviceModel.CoreDeviceCommunication).WriteCommands["SimConFlag"].ResponseLength
                                }
                            };

                            var _writeResponse =
                                _coreDeviceModel.CoreDeviceCommunication.HandleCommunicationRequests(requestList, true, 2);
                            if (_writeResponse != null)
                            {
                                // Every write response must be free of errors before the UI is
                                // told the dataset was stored.
                                if (_writeResponse.All(writeResponse => writeResponse.ErrorInformation == null))
                                {
                                    _coreDeviceModel.SendUiTopic(UiTopics.DatasetStoredToDeviceTopic, null);
                                    return string.Empty;
                                }
                            }
                        }
                    }
                    // Reached on a null read or write result, a read error or unexpected Id, or
                    // any failed write.
                    return ErrorMessage;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged with the method name and reported with a message
                    // distinct from the plain failure message.
                    const string ErrorMessage =
                        "Exception while restoring module parameters to default values";
                    Logger.Error(ErrorMessage, ex, nameof(RestoreDefaultModuleParameterValues));
                    return ErrorMessage;
                }
            });
            // A response is built in every case; only the result string distinguishes success from
            // failure.
            return new CoreResponseMessage(requestId, responseTopic, responsePayload, result);
        }

        #endregion
    }
}
