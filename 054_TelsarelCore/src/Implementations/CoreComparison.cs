/*
 * Compares parameter values read from the connected device with those stored in the instance data
 * set. Only the device comparison is implemented; the instance data comparison calls throw
 * NotSupportedException. BeginDeviceDataCompare runs GetDeviceComparisonResult as a DTM operation,
 * CancelDeviceDataCompare cancels it and EndDeviceDataCompare returns its ComparisonResult.
 * GetDeviceComparisonResult fills one fresh parameter set from the device and another from the
 * instance data source, and CompareData walks the device set in display order, adding a detail
 * entry for each differing visible parameter.
 */
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    public class CoreComparison : IComparison
    {
        private static readonly ICoreLogger Logger = LogManager<CoreComparison>.GetLogger();

        private readonly ICoreDeviceModel _coreDeviceModel;

        public CoreComparison(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
        }

        public IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void CancelInstanceDataCompare(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Marked Asynchronous, unlike the synchronous command calls, but still run on the
            // adapter main thread.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                (context, token) =>
                {
                    return GetDeviceComparisonResult();
                }, callback, asyncState,
                DtmOperationExecutionType.Asynchronous,
                  DtmOperationThreadType.AdapterMain,
                  groupName: "BeginDeviceDataCompare",
                  callerName: "BeginDeviceDataCompare");
        }

        public void CancelDeviceDataCompare(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
        {
            return DtmOperation<ComparisonResult>.End(asyncResult);
        }

        internal ComparisonResult GetDeviceComparisonResult()
        {
            // Two separate instances let device values and stored values be loaded side by side
            // without overwriting each other.
            ICoreParameterData deviceData = _coreDeviceModel.CoreData.CreateInstance();
            ICoreParameterData instanceData = _coreDeviceModel.CoreData.CreateInstance();

            ICoreParameterDataIdValue deviceKeyValue = deviceData.GetParameterDataIdAndValues();
            // Only the instance key set is narrowed by Filter.DeviceFilter; the device key set is
            // unfiltered.
            ICoreParameterDataIdValue instanceKeyValue = instanceData.GetParameterDataIdAndValues(Filter.DeviceFilter);

            var result = new CoreParameterDataIdValue(new Dictionary<string, string>());

            // Blocks until the device read ends; the empty lambda ignores its reports, and
            // deviceKeyValue is passed in so its ParameterDetails can be checked afterwards.
            Task.Factory.FromAsync(
                _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, null, deviceKeyValue),
                _coreDeviceModel.OnlineOperations.EndReadDataFromDevice).Wait();

            // If the read left ParameterDetails null, nothing is compared and the result reports
            // no difference with null Details.
            if (deviceKeyValue.ParameterDetails != null)
            {
                // Values are matched to properties by name; a key with no matching property leaves
                // FirstOrDefault returning null, and the SetInternalValue call on it throws.
                deviceKeyValue.ParameterDetails.ForEach(a => deviceData.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name).SetInternalValue(a.Value));

                // Result blocks on the stored-data read; the result object only serves as a holder
                // for these details.
                result.ParameterDetails = _coreDeviceModel.InstanceDataSource.ReadData(instanceKeyValue).Result;
                result.ParameterDetails.ForEach(a =>
                    instanceData.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name)
                        .SetInternalValue(a.Value));

                return CompareData(deviceData, instanceData);
            }

            return new ComparisonResult(isDifferent: false)
            {
                Details = null
            };
        }

        private ComparisonResult CompareData(ICoreParameterData deviceData, ICoreParameterData instanceData)
        {
            ComparisonResult compareResult = new ComparisonResult()
            {
                Details = new FdtList<ComparisonDetails>()
            };

            // Sorting by Order makes Details appear in display order.
            deviceData.CoreDataProperties.OrderBy(p => p.Value.Order).ForEach(c =>
            {
                // Only visible parameters whose name does not start with "special:", that are
                // neither process values nor device-only, have a panel name and exist in both
                // offline and online data are compared.
                if (c.Value.DataItem.Visible && !c.Value.DataItem.Name.StartsWith("special:")
                    && !c.Value.DataItem.ProcessValue && !c.Value.DataItem.DeviceOnlyParameter
                    && !String.IsNullOrEmpty(c.Value.ParameterPanelName)
                    && c.Value.AvailableInOfflineData && c.Value.AvailableInOnlineData
                    )
                {
                    // A difference counts when the instance copy is visible and its display text
                    // differs, or when the units differ whatever the visibility; a key missing
                    // from instanceData makes the indexer throw KeyNotFoundException.
                    if ((instanceData.CoreDataProperties[c.Key].DataItem.Visible && instanceData.CoreDataProperties[c.Key].ValueDisplay != c.Value.ValueDisplay)
                        || instanceData.CoreDataProperties[c.Key].DataItem.Unit != c.Value.DataItem.Unit)
                    {
                        // For example panel "Output", label "Range", instance "10 mA" and device
                        // "20 mA" give the name "Output -> Range" and values "10 mA" and "20 mA";
                        // Trim drops the trailing space when the unit is empty.
                        compareResult.Details.Add(new ComparisonDetails(
                            c.Value.ParameterPanelName + " -> " + c.Value.DataItem.Label,
                            (instanceData.CoreDataProperties[c.Key].ValueDisplay + " " + instanceData.CoreDataProperties[c.Key].DataItem.Unit).Trim(),
                            (c.Value.ValueDisplay + " " + c.Value.DataItem.Unit).Trim()));
                    }
                }
            });

            // The case-insensitive check means an entry added only because display texts differ in
            // case, such as "ON" against "on", leaves IsDifferent false.
            compareResult.IsDifferent = compareResult.Details.Any(c => !c.ValueInInstanceDataSet.Equals(c.ValueInReference, StringComparison.OrdinalIgnoreCase));

            Logger.Info("Compare device and instance data: " + (compareResult.IsDifferent ? "Different" : "Same"));

            return compareResult;
        }
    }
}
