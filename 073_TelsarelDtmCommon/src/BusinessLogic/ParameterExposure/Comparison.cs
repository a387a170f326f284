/*
 * Compares the offline dataset of the device model with values read back from the device,
 * parameter by parameter. DeviceDataCompare asks the device communication to read all online
 * parameters, pairs offline and online parameters by id, shows enumeration values as captions and
 * float arrays as joined text, and records a ComparisonDetails entry for each mismatch in value or
 * unit. GetLabelPath labels each entry with a path built from the online screen definition tree.
 * The outcome also updates the instance data and device data states of the shared device model.
 * Comparing against a given dataset is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui.PresentationModel;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Comparison concept of the DTM server.
    /// </summary>
    internal class Comparison : ComparisonBase
    {
        #region Fields

        /// <summary>
        /// Shared device model; its offline and online datasets are both cast to ParameterModelBase
        /// during comparison, so they must be of that type.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;
        private readonly IDeviceCommunication _deviceCommunication;
        /// <summary>
        /// Supplies the online screen tree whose group labels form the path shown for each
        /// difference.
        /// </summary>
        private readonly IScreenDefinitions _screenDefinitions;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of the Comparison implementation.
        /// </summary>
        /// <param name="dtmOperationController">The operation controller for DtmOperations.</param>
        /// <param name="deviceModel">The device model of the application.</param>
        /// <param name="deviceCommunication">Instance of the device com service.</param>
        /// <param name="screenDefinitions">The screen definitions used to build the label paths.</param>
        public Comparison(IDtmOperationController dtmOperationController, DeviceModelBase deviceModel,
            IDeviceCommunication deviceCommunication, IScreenDefinitions screenDefinitions)
            : base(dtmOperationController)
        {
            _deviceModel = deviceModel;
            _deviceCommunication = deviceCommunication;
            _screenDefinitions = screenDefinitions;
        }

        #endregion

        #region Properties

        private DeviceModelBase DeviceModel => _deviceModel;

        #endregion

        #region Methods

        #region ComparisonBase

        protected override ComparisonResult InstanceDataCompare(IDataset datasetToCompare, ProgressCallback progressCallback,
            DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken)
        {
            // Comparing against a supplied dataset is rejected here; only the device comparison
            // below produces results.
            throw new NotSupportedException();
        }

        protected override ComparisonResult DeviceDataCompare(ProgressCallback progressCallback,
            DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken)
        {
            // Holds one entry per detected difference; whether it is empty decides the resulting
            // states and the result flag.
            FdtList<ComparisonDetails> comparisonDetailsList = new FdtList<ComparisonDetails>();

            // Requests a read of every online parameter id from the device before any online value
            // is taken.
            RefreshOnlineData();

            IParameterAccess offlineParameterAccess = ((ParameterModelBase)_deviceModel.OfflineDataset).ParameterAccess;
            IParameterAccess onlineParameterAccess = ((ParameterModelBase)_deviceModel.OnlineDataset).ParameterAccess;

            // Inner join on Id: a parameter present in only one dataset is skipped, and an id
            // repeated in a dataset pairs with every match. Each side is cast to its value
            // parameter type, so a non-value parameter with a matching id throws
            // InvalidCastException.
            var parameters = offlineParameterAccess.AllParameters.Join(onlineParameterAccess.AllParameters,
                                                parameter => parameter.Id,
                                                parameter => parameter.Id,
                                                (parameter, parameter1) =>
                                                new
                                                {
                                                    OnlineParameter =
                                                        (OnlineValueParameter)parameter1,
                                                    OfflineParameter =
                                                        (OfflineValueParameter)parameter
                                                });

            foreach (var param in parameters)
            {
                var onlValue = param.OnlineParameter.GetValue();
                var offValue = param.OfflineParameter.GetValue();

                // Both values are mapped through the online parameter's entries, so enumerations
                // are compared and shown by caption; a value with no entry becomes an empty
                // string, so two different unmapped values compare equal.
                var enumeration = param.OnlineParameter as EnumerationOnlineParameter;
                if (enumeration != null)
                {
                    offValue = GetEnumerationCaption(enumeration, offValue);
                    onlValue = GetEnumerationCaption(enumeration, onlValue);
                }

                // Float arrays are joined with the current culture, e.g. {1.5f, 2f} gives "1.5,2"
                // in an English culture. A differing array adds a detail showing the joined values with units, and
                // then falls through to the general check below as well.
                if (offValue.GetType() == typeof(float[]))
                {
                    var arrayOffline = (float[])offValue;
                    var arrayOnline = (float[])onlValue;

                    var stringOffline = string.Join(",", arrayOffline.Select(f => f.ToString(CultureInfo.CurrentCulture)));
                    var stringOnline = string.Join(",", arrayOnline.Select(f => f.ToString(CultureInfo.CurrentCulture)));

                    // Contents are compared as formatted text, so values that format the same in
                    // the current culture count as equal.
                    if (stringOffline.Trim() != stringOnline.Trim())
                    {
                        var labelPath = GetLabelPath(_screenDefinitions.OnlinScreenDefinition.Children,
                            param.OnlineParameter.Id, param.OnlineParameter.Label.ConstantValue);

                        var onlineUnit = param.OnlineParameter.Unit.ConstantValue;
                        var offlineUnit = param.OfflineParameter.Unit.ConstantValue;

                        comparisonDetailsList.Add(new ComparisonDetails(labelPath, $@"{stringOffline} {offlineUnit}", $@"{stringOnline} {onlineUnit}"));
                    }
                }

                // For a float array ToString yields the type name on both sides, so for arrays
                // this check only reports differing units. For other values, text such as "Pump "
                // and "Pump" matches after trimming, while units "mA" against "A" report a
                // difference even when the values match.
                if (offValue.ToString().Trim() != onlValue.ToString().Trim() ||
                    param.OfflineParameter.Unit.ConstantValue != param.OnlineParameter.Unit.ConstantValue)
                {
                    var labelPath = GetLabelPath(_screenDefinitions.OnlinScreenDefinition.Children,
                            param.OnlineParameter.Id, param.OnlineParameter.Label.ConstantValue);

                    var onlineUnit = param.OnlineParameter.Unit.ConstantValue;
                    var offlineUnit = param.OfflineParameter.Unit.ConstantValue;

                    comparisonDetailsList.Add(new ComparisonDetails(labelPath,
                        $@"{offValue} {offlineUnit}",
                        $@"{onlValue} {onlineUnit}"));
                }
            }

            // Any difference marks the instance data as differing from the device and the device
            // data as modified; otherwise both are set to equal and unmodified.
            if (comparisonDetailsList.Any())
            {
                DeviceModel.InstanceData.SetInstanceDataState(ModificationInDtm.DeviceDataDifferent);
                DeviceModel.DeviceData.SetDeviceDataState(ModificationInDevice.Modified);
            }
            else
            {
                DeviceModel.InstanceData.SetInstanceDataState(ModificationInDtm.DeviceDataEqual);
                DeviceModel.DeviceData.SetDeviceDataState(ModificationInDevice.Unmodified);
            }

            // The flag passed to the constructor tells whether differences were found; Details is
            // empty when all paired parameters match.
            return new ComparisonResult(comparisonDetailsList.Any()) { Details = comparisonDetailsList };
        }

        #endregion

        private static string GetEnumerationCaption(EnumerationOnlineParameter enumeration, object value)
        {
            // The first entry whose value equals the given value supplies the caption, so with
            // duplicate entry values the earlier entry wins.
            var entry = enumeration.Entries.FirstOrDefault(e => e.Value.Equals(value));
            if (entry == null)
            {
                return string.Empty;
            }

            return entry.Caption.ConstantValue;
        }

        /// <summary>
        /// Searches the screen tree depth first, checking an item's children before its own
        /// ParameterId, and prefixes each enclosing non-empty group label. Example: parameter "P1"
        /// labelled "Range" inside group "Output" inside group "Setup" yields "Setup -&gt; Output
        /// -&gt; Range".
        /// </summary>
        private static string GetLabelPath(IEnumerable<ScreenItem> screenItems, string parameterId, string parameterLabel)
        {
            foreach (var parameterGroup in screenItems)
            {
                if (parameterGroup.Children != null)
                {
                    var path = GetLabelPath(parameterGroup.Children, parameterId, parameterLabel);
                    // An empty result means not found in this subtree, so a parameter whose label
                    // is empty is also treated as not found and the search moves on.
                    if (!string.IsNullOrEmpty(path))
                    {
                        return string.IsNullOrEmpty(parameterGroup.GroupLabel) ? path : $"{parameterGroup.GroupLabel} -> {path}";
                    }
                }

                if (parameterGroup.ParameterId == parameterId)
                {
                    return parameterLabel;
                }
            }

            return string.Empty;
        }

        private void RefreshOnlineData()
        {
            _deviceCommunication.ReadParametersFromDevice(((ParameterModelBase)DeviceModel.OnlineDataset).ParameterAccess.AllParameters.Select(parameter => parameter.Id));
        }

        #endregion
    }
}
