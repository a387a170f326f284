/*
 * Serves UI requests that compare the DTM's instance data set with the device and that load the
 * data set from or store it to the device. The constructor registers three topics in
 * KnownMessageTypes. Each handler wraps a Begin/End pair of the device model into a Task with
 * Task.Factory.FromAsync, passes empty progress and completion callbacks, and turns any exception
 * into the response's error text. The comparison handler also updates the model's modification
 * states from the result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Dtm.DataAccess;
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
    private static readonly ICoreLogger Logger = Telsarel.Core.Shared.LogManager<CoreCompareUiMessageHandler>.GetLogger();
    private readonly ICoreDeviceModel _coreDeviceModel;

    public CoreCompareUiMessageHandler(ICoreDeviceModel coreDeviceModel)
    {
      _coreDeviceModel = coreDeviceModel;

      // Register the actions for the specific command handlers.
      KnownMessageTypes.Add(Topics.ReadOnlineDeviceComparisonDataTopic, async (r) => await ReadComparisonData(r));
      KnownMessageTypes.Add(Topics.LoadDatasetFromDeviceTopic, async (r) => await LoadDatasetFromDeviceTopic(r));
      KnownMessageTypes.Add(Topics.StoreDatasetToDeviceTopic, async (r) => await StoreDatasetToDeviceTopic(r));
    }

    #region Handlers

    private async Task<ICoreResponseMessage> ReadComparisonData(ICoreRequestMessage request)
    {
      var error = string.Empty;
      var comparisonResultData = new ComparisonData();
      try
      {
        // FromAsync awaits the IAsyncResult from BeginDeviceDataCompare and calls
        // EndDeviceDataCompare to obtain the result; the callbacks given to Begin do nothing.
        var result = await Task<Cynorix.Dtm.Comparison.ComparisonResult>.Factory.FromAsync(
              _coreDeviceModel.Comparison.BeginDeviceDataCompare((info, state) => { }, (ar) => { }, null),
              (r) => _coreDeviceModel.Comparison.EndDeviceDataCompare(r));

        result.Details?.ForEach((r) =>
            {
              // Labels are split at " -> ": "Group -> Param" gives GroupLabel "Group" and Label
              // "Param", a label without the arrow gives an empty GroupLabel, and "A -> B -> C"
              // keeps only A and C.
              var splitted = r.Label.Replace(" -> ", "|").Split('|').ToList();
              comparisonResultData.ComparisonDetails.Add(
                new ComparisonDetail { GroupLabel = splitted.Count > 1 ? splitted.First() : string.Empty, Label = splitted.Last(), Descriptor = r.Descriptor, ValueInInstanceDataSet = r.ValueInInstanceDataSet, ValueInReference = r.ValueInReference });
            });

        comparisonResultData.IsDifferent = result.IsDifferent;

        if (comparisonResultData.IsDifferent)
        {
          // A difference marks the device configuration unknown and the DTM modified, but only if
          // the device was marked unmodified or the DTM data was already modified; other device
          // states are left as they are.
          if (_coreDeviceModel.DeviceData.ModifiedInDevice == ModificationInDevice.NotModified || _coreDeviceModel.InstanceData.ModifiedInDtm == ModificationInDtm.Modified)
          {
            _coreDeviceModel.SetModifiedInDevice(ModificationInDevice.UnknownConfiguration);
            _coreDeviceModel.SetModifiedInDtm(ModificationInDtm.Modified);
          }
        }
        else
        {
          // No difference means both sides hold the same data, so the DTM is set synchronized and
          // the device not modified.
          _coreDeviceModel.SetModifiedInDtm(ModificationInDtm.Synchronized);
          _coreDeviceModel.SetModifiedInDevice(ModificationInDevice.NotModified);
        }
      }
      catch (Exception ex)
      {
        error = ex.Message;
        // Details gathered before the failure are still sent along with the error.
        Logger.Error(ex,nameof(ReadComparisonData));
      }

      return new CoreResponseMessage(request.RequestId, request.Topic, comparisonResultData, error);
    }

    private async Task<ICoreResponseMessage> LoadDatasetFromDeviceTopic(ICoreRequestMessage request)
    {
      var error = string.Empty;
      try
      {
        await Task.Factory.FromAsync(
            _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, (ar) => { }, null),
            (result) => { _coreDeviceModel.OnlineOperations.EndReadDataFromDevice(result); });
      }
      catch (Exception ex)
      {
        error = ex.Message;
      }

      // The response echoes the request payload rather than any data read from the device.
      return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
    }

    private async Task<ICoreResponseMessage> StoreDatasetToDeviceTopic(ICoreRequestMessage request)
    {
      var error = string.Empty;
      try
      {
        await Task.Factory.FromAsync(
            _coreDeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) => { }, (ar) => { }, null),
            (result) => { _coreDeviceModel.OnlineOperations.EndWriteDataToDevice(result); });
      }
      catch (Exception ex)
      {
        error = ex.Message;
      }

      return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
    }

    #endregion
  }
}
