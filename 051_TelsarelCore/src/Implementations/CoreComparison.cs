/*
 * Compares parameter values read live from the device with those stored in the instance data set,
 * and reports the visible parameters that differ. BeginDeviceDataCompare runs
 * GetDeviceComparisonResult as a DTM operation on a worker thread. Callers pass the IAsyncResult
 * it returns to EndDeviceDataCompare to get the result, or to CancelDeviceDataCompare to cancel
 * it. GetDeviceComparisonResult fills two fresh parameter-data instances, one from the device and
 * one from the instance data source. CompareData then walks them in definition order and builds
 * one detail row per mismatch.
 */
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;
using System;
using System.Linq;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    public partial class CoreComparison : Cynorix.Dtm.IComparison
    {
        /// <summary>
        /// Supplies the parameter-data factory, the online read operations, the instance data
        /// source and the DTM operation runner that the methods here use.
        /// </summary>
        private readonly ICoreDeviceModel _coreDeviceModel;

        private static readonly ICoreLogger Logger = LogManager<CoreComparison>.GetLogger();

        public CoreComparison(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
        }

        public IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The work passed in never checks the cancellation token, and
            // GetDeviceComparisonResult takes none.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute<ComparisonResult>(
                    (context, token) => // token used for cancellation
                    {
                        return GetDeviceComparisonResult();
                    },
                    callback,
                    asyncState,
                    DtmOperationExecutionType.Active,
                    DtmOperationThreadType.WorkerThread,
                    "BeginDeviceDataCompare",
                    "BeginDeviceDataCompare"
                );
        }

        public void CancelDeviceDataCompare(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
        {
            return DtmOperation<ComparisonResult>.End(asyncResult);
        }

        /// <summary>
        /// Blocks the current thread twice: first on the device read through Wait on the Task built
        /// from the Begin/End pair, then on the instance read through Result. When the device read
        /// leaves ParameterDetails null, it returns a result built with false and with null
        /// Details, so callers cannot assume Details is a list.
        /// </summary>
        internal ComparisonResult GetDeviceComparisonResult()
        {
            var deviceData = _coreDeviceModel.CoreData.CreateInstance();

            var instanceData = _coreDeviceModel.CoreData.CreateInstance();

            // The device side requests only online parameters, while the instance side requests
            // device and global parameters. CompareData later indexes the instance properties with
            // each device key.
            var deviceParameterData = deviceData.GetParameterDataIdAndValues(Shared.Filter.OnlineParameter);

            var instanceParameterData = instanceData.GetParameterDataIdAndValues(Shared.Filter.DeviceParameter | Shared.Filter.GlobalParameter);

            var deviceParameterDataIdValues = new CoreParameterDataIdValue(new System.Collections.Generic.Dictionary<string, string>());

            //Read the values from the device (PLC)
            System.Threading.Tasks.Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginReadDataFromDevice(
                    (info, state) =>
                    {
                    },
                    null, deviceParameterData
            ), new Action<System.IAsyncResult>(_coreDeviceModel.OnlineOperations.EndReadDataFromDevice)).Wait();

            if (deviceParameterData.ParameterDetails != null)
            {
                // Each value that was read is matched by key to the property with that name and
                // stored with SetInternalValue.
                deviceParameterData.ParameterDetails.ForEach(a =>
                {
                    deviceData.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name).SetInternalValue(a.Value);
                });

                //Read the values from the instance
                deviceParameterDataIdValues.ParameterDetails = _coreDeviceModel.InstanceDataSource.ReadData(instanceParameterData).Result;

                // The instance values are read into the holder created above and copied the same
                // way, by property name, into instanceData.
                deviceParameterDataIdValues.ParameterDetails.ForEach(a =>
                {
                    instanceData.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name).SetInternalValue(a.Value);
                });

                return CompareData(deviceData, instanceData);
            }

            return new ComparisonResult(false)
            {
                Details = null
            };
        }

        /// <summary>
        /// Walks the device properties sorted by Order. Each visible one whose name lacks the
        /// "special:" prefix and that is neither a process value nor device-only is compared with
        /// the instance property under the same key.
        /// </summary>
        private ComparisonResult CompareData(ICoreParameterData deviceData, ICoreParameterData instanceData)
        {
            ComparisonResult result = new ComparisonResult();

            result.Details = new FdtList<ComparisonDetails>();

            //Ordering the parameters to have the same order as it is defined in the TDC file and not from the DB
            // If not ordered, the comparison list will be useless.
            deviceData.CoreDataProperties.OrderBy(p => p.Value.Order)
                .ForEach(c =>
                {
                    //Only comparing visible and real parameters
                    if (c.Value.DataItem.Visible && !c.Value.DataItem.Name.StartsWith("special:") && !c.Value.DataItem.ProcessValue && !c.Value.DataItem.DeviceOnlyParameter)
                    {
                        // Adds a row when either the displayed value or the unit differs. The !=
                        // operator on strings is case-sensitive, so "ON" against "on" adds a row.
                        if (instanceData.CoreDataProperties[c.Key].ValueDisplay != c.Value.ValueDisplay
                            || instanceData.CoreDataProperties[c.Key].DataItem.Unit != c.Value.DataItem.Unit)
                        {
                            // The label reads "panel -> label". The instance value and the device
                            // value each get their unit appended and are trimmed, so a value "5"
                            // with an empty unit becomes "5", not "5 ".
                            result.Details.Add(
                                new ComparisonDetails(
                                    $"{c.Value.ParameterPanelName} -> {c.Value.DataItem.Label}",
                                    $"{instanceData.CoreDataProperties[c.Key].ValueDisplay} {instanceData.CoreDataProperties[c.Key].DataItem.Unit}".Trim(),
                                    $"{c.Value.ValueDisplay} {c.Value.DataItem.Unit}".Trim()
                                    )
                                );
                        }
                    }
                })
                ;

            // Rows are counted ignoring case here, so rows whose stored values differ only in
            // letter case, such as "ON" and "on", do not by themselves make IsDifferent true.
            result.IsDifferent = result.Details.Any(
                c => !c.ValueInInstanceDataSet.Equals(c.ValueInReference, StringComparison.OrdinalIgnoreCase)
                );

            Logger.Info($"Compare device and instance data: {(result.IsDifferent ? "Different" : "Same")}", "CompareData");

            return result;
        }
    }
}
