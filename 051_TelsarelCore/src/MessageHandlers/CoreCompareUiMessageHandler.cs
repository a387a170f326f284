/*
 * Bridges UI requests for device comparison and dataset transfer to the device model. The
 * constructor registers three topics in the base handler's table. Each handler wraps a Begin/End
 * pair of the device model in a task, awaits it and returns a CoreResponseMessage that echoes the
 * request's id and topic. Failures are caught and returned as the response's error text rather
 * than thrown. The comparison handler also updates the device model's shared modification flags,
 * which the offline handler's sync-status topic later reads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Dtm.DataAccess;
using Fdt.Exceptions;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.MessageHandlers
{
    public class CoreCompareUiMessageHandler : CoreMessageHandler
    {
        private static readonly ICoreLogger Logger = LogManager<CoreCompareUiMessageHandler>.GetLogger();

        private readonly ICoreDeviceModel _coreDeviceModel;

        public CoreCompareUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
            // The lambdas only forward to the private methods; the base class finds them by topic
            // Id when it dispatches a request.
            KnownMessageTypes.Add(Topics.ReadOnlineDeviceComparisonDataTopic, async r => await ReadComparisonData(r));
            KnownMessageTypes.Add(Topics.LoadDatasetFromDeviceTopic, async r => await LoadDatasetFromDeviceTopic(r));
            KnownMessageTypes.Add(Topics.StoreDatasetToDeviceTopic, async r => await StoreDatasetToDeviceTopic(r));
        }

        private async Task<ICoreResponseMessage> ReadComparisonData(ICoreRequestMessage request)
        {
            var error = string.Empty;

            var comparisonResultData = new ComparisonData();
            try
            {
                // FromAsync turns the Begin/End comparison into an awaitable task. The progress
                // and completion callbacks do nothing and the state is null, so the result comes
                // only from EndDeviceDataCompare.
                var comparisonResult = await Task.Factory.FromAsync(
                    _coreDeviceModel.Comparison.BeginDeviceDataCompare((info, state) => { }, ar => { }, null),
                    r => _coreDeviceModel.Comparison.EndDeviceDataCompare(r));

                // Details may be null, in which case ComparisonDetails stays empty and only
                // IsDifferent is reported.
                comparisonResult.Details?.ForEach(r =>
                {
                    // Splits "Group -> Name" into a group label and a label. For example, "Output
                    // -> Range" gives GroupLabel "Output" and Label "Range", and "A -> B -> C"
                    // gives "A" and "C" with the middle part dropped. A label without an arrow
                    // gives an empty group, and a literal "|" in a label also acts as a separator.
                    var split = r.Label.Replace(" -> ", "|").Split('|').ToList();
                    comparisonResultData.ComparisonDetails.Add(new ComparisonDetail
                    {
                        GroupLabel = split.Count > 1 ? split.First() : string.Empty,
                        Label = split.Last(),
                        Descriptor = r.Descriptor,
                        ValueInInstanceDataSet = r.ValueInInstanceDataSet,
                        ValueInReference = r.ValueInReference
                    });
                });

                comparisonResultData.IsDifferent = comparisonResult.IsDifferent;

                // When a difference is found, both flags are set to modified only if the device
                // was marked unmodified or the DTM side was already modified; in any other state
                // the flags stay as they are.
                if (comparisonResultData.IsDifferent)
                {
                    if (_coreDeviceModel.DeviceData.ModifiedInDevice == ModificationInDevice.NotModified ||
                        _coreDeviceModel.InstanceData.ModifiedInDtm == ModificationInDtm.ModifiedInDtm)
                    {
                        _coreDeviceModel.SetModifiedInDevice(ModificationInDevice.ModifiedInDevice);
                        _coreDeviceModel.SetModifiedInDtm(ModificationInDtm.ModifiedInDtm);
                    }
                }
                else
                {
                    // With no difference, the DTM flag becomes ModifiedInDevice, which
                    // GetSyncStatus in the offline handler reads as in sync, and the device flag
                    // is cleared.
                    _coreDeviceModel.SetModifiedInDtm(ModificationInDtm.ModifiedInDevice);
                    _coreDeviceModel.SetModifiedInDevice(ModificationInDevice.NotModified);
                }
            }
            catch (Exception e)
            {
                // On failure the response still carries comparisonResultData, which may hold
                // details added before the exception.
                error = e.Message;
                Logger.Error(e, "ReadComparisonData");
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, comparisonResultData, error);
        }

        private async Task<ICoreResponseMessage> LoadDatasetFromDeviceTopic(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                // Reads the device dataset into the model. The payload is not used and is returned
                // unchanged, so the caller learns the outcome only from the error text, which
                // stays empty on success.
                await Task.Factory.FromAsync(
                    _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, ar => { }, null),
                    result => { _coreDeviceModel.OnlineOperations.EndReadDataFromDevice(result); });
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }

        private async Task<ICoreResponseMessage> StoreDatasetToDeviceTopic(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                await Task.Factory.FromAsync(
                    _coreDeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) => { }, ar => { }, null),
                    result => { _coreDeviceModel.OnlineOperations.EndWriteDataToDevice(result); });
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }
    }
}
