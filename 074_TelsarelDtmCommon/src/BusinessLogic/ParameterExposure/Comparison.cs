/*
 * Compares the device's live parameter values with the values held offline in the DTM and reports
 * each difference with a readable label path. DeviceDataCompare first asks the device
 * communication to re-read every online parameter. It then pairs offline and online parameters by
 * Id and turns enumeration values into captions and float arrays into text. It adds a detail entry
 * wherever values or units differ and updates the instance and device data states. GetLabelPath
 * searches the online screen definition tree to build the label shown for a differing parameter.
 * Instance-data comparison is not supported and throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Types.Online;
using SydaRio.DtmManager.Parameter.Types.Offline;
using System.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Implementation of Comparison.
    /// </summary>
    class Comparison : ComparisonBase
    {
        #region Fields

        /// <summary>
        /// Used only to refresh online values from the device before they are compared.
        /// </summary>
        private readonly IDeviceCommunication _deviceCommunication;
        /// <summary>
        /// Supplies the online screen tree that GetLabelPath searches to label differences.
        /// </summary>
        private readonly IScreenDefinitions _screenDefinitions;
        private readonly DeviceModelBase _deviceModel;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Comparison" /> class.
        /// </summary>
        /// <param name="dtmOperationController">The DTM-operation controller.</param>
        /// <param name="deviceModel">The device model.</param>
        /// <param name="deviceCommunication">The device communication interface.</param>
        /// <param name="screenDefinitions">The screen definitions</param>
        public Comparison(Cynorix.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController dtmOperationController, DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication, IScreenDefinitions screenDefinitions): base(dtmOperationController)
        {
            _deviceModel = deviceModel;
            _deviceCommunication = deviceCommunication;
            _screenDefinitions = screenDefinitions;
        }


        #endregion

        #region Properties

        private DeviceModelBase DeviceModel { get { return _deviceModel; } }

        #endregion

        #region Public methods

        /// <summary>
        /// Runs synchronously inside the DtmOperation that the base class starts. Every difference,
        /// whether in value or in unit, becomes one ComparisonDetails entry holding the label path,
        /// the offline text and the online text. The result is flagged by whether that list is
        /// non-empty. The progress callback and cancellation token are not consulted, so the loop
        /// always runs to the end once it has started.
        /// </summary>
        protected override ComparisonResult DeviceDataCompare(Fdt.ProgressCallback progressCallback, DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken)
        {
            // Read all parameters from device
            FdtList<ComparisonDetails> comparisonDetailsList = new FdtList<ComparisonDetails>();

            // Refresh the Online Data'
            RefreshOnlineData();

            var offlineParameterAccess = DeviceModel.OfflineDataset.ParameterAccess;
            var onlineParameterAccess = DeviceModel.OnlineDataset.ParameterAccess;

            // Join is an inner join on Id, so a parameter that exists in only one dataset is
            // skipped. The casts go through object, so any joined parameter that is not an
            // OnlineValueParameter or OfflineValueParameter throws InvalidCastException.
            foreach (var parameter in offlineParameterAccess.AllParameters.Join(onlineParameterAccess.AllParameters, 
                parameter => parameter.Id, 
                parameter => parameter.Id, 
                (parameter, parameter1) => new { OnlineParameter = (OnlineValueParameter)(object)parameter1, OfflineParameter = (OfflineValueParameter)(object)parameter }))
            {
                var onlineValue = parameter.OnlineParameter.GetValue();
                var offlineValue = parameter.OfflineParameter.GetValue();

                // Enumerations are compared by caption text and not by raw value. Both sides are
                // looked up in the online parameter's entries.
                var enumerationParameter = parameter.OnlineParameter as EnumerationOnlineParameter;
                if (enumerationParameter != null)
                {
                    // A value with no matching entry becomes an empty string, so two different
                    // unmatched values compare as equal.
                    offlineValue = GetEnumerationCaption(enumerationParameter, offlineValue);
                    onlineValue = GetEnumerationCaption(enumerationParameter, onlineValue);
                }


                // check if parameter is a float array
                if (offlineValue.GetType() == typeof(float[]))
                {
                    // convert array of float to string representation
                    float[] offlineFloatArray = (float[])offlineValue;
                    // This cast assumes the online value is a float array whenever the offline one
                    // is; if it is not, it throws InvalidCastException.
                    float[] onlineFloatArray = (float[])onlineValue;

                    // Elements are formatted in the current culture and joined with commas. For
                    // example, {1.5f, 2f} becomes "1.5,2" under a culture that uses a period as
                    // the decimal separator.
                    string offlineValueString = string.Join(",", offlineFloatArray.Select(f => f.ToString(CultureInfo.CurrentCulture)));
                    string onlineValueString = string.Join(",", onlineFloatArray.Select(f => f.ToString(CultureInfo.CurrentCulture)));


                    // compare string representations
                    if (offlineValueString.Trim() != onlineValueString.Trim())
                    {
                        // A parameter not found in the screen tree gets an empty label path, and
                        // its difference is still recorded.
                        string labelPath = GetLabelPath(_screenDefinitions.OnlinScreenDefinition.Children, parameter.OnlineParameter.Id, parameter.OnlineParameter.Label.ConstantValue);
                        string unitOnline = parameter.OnlineParameter.Unit.ConstantValue;
                        string unitOffline = parameter.OfflineParameter.Unit.ConstantValue;

                        // Each side is shown as value, space, unit, for example "1.5,2 mA", using
                        // that side's own unit.
                        comparisonDetailsList.Add(new ComparisonDetails(labelPath, string.Format("{0} {1}", offlineValueString, unitOffline), string.Format("{0} {1}", onlineValueString, unitOnline)));
                    }
                }

                // check if not float array
                if (offlineValue.ToString().Trim() != onlineValue.ToString().Trim() || parameter.OfflineParameter.Unit.ConstantValue != parameter.OnlineParameter.Unit.ConstantValue)
                {
                    // This check also runs for float arrays. Their ToString gives the same type
                    // name on both sides, so for arrays it adds an entry only when the units
                    // differ. For other values, a unit mismatch alone counts as a difference even
                    // when the values are equal.
                    string labelPath = GetLabelPath(_screenDefinitions.OnlinScreenDefinition.Children, parameter.OnlineParameter.Id, parameter.OnlineParameter.Label.ConstantValue);
                    string unitOnline = parameter.OnlineParameter.Unit.ConstantValue;
                    string unitOffline = parameter.OfflineParameter.Unit.ConstantValue;

                    // Values are formatted with their default ToString, so an enumeration shows
                    // its caption.
                    comparisonDetailsList.Add(new ComparisonDetails(labelPath, string.Format("{0} {1}", offlineValue, unitOffline), string.Format("{0} {1}", onlineValue, unitOnline)));
                }

                // Check if there are differences
                if (comparisonDetailsList.Any())
                {
                    // Journey 0000000019 Synchronized status is wrongly updated when device parameter are changed - start
                    // we always have to set instance and device data state to unsynced as soon as we found a difference
                    ((InstanceData)DeviceModel.InstanceData).SetInstanceDataState(Cynorix.Dtm.DataAccess.ModificationInDtm.NotSynchronized);
                    ((DeviceData)DeviceModel.DeviceData).SetDeviceDataState(Cynorix.Dtm.DataAccess.ModificationInDevice.ModifiedButNotStored);
                    // Journey 0000000019 Synchronized status is wrongly updated when device parameter are changed - end
                }
                else
                {
                    ((InstanceData)DeviceModel.InstanceData).SetInstanceDataState(Cynorix.Dtm.DataAccess.ModificationInDtm.Synchronized);
                    ((DeviceData)DeviceModel.DeviceData).SetDeviceDataState(Cynorix.Dtm.DataAccess.ModificationInDevice.NotSet);
                }
            }


            // The data states were set inside the loop from the list as it stood after each
            // parameter. The list only grows, so the last state set matches whether any difference
            // was found at all. With no joined parameters the loop never runs and both states are
            // left unchanged.
            var comparisonResult = new ComparisonResult(comparisonDetailsList.Any()) { Details = comparisonDetailsList };

            return comparisonResult;
        }

        private static string GetEnumerationCaption(EnumerationOnlineParameter enumeration, object value)
        {

            // Entries are matched with the entry value's Equals, so the boxed types must agree;
            // for example, a boxed int 1 does not equal a boxed long 1.
            EnumerationEntry entry = enumeration.Entries.FirstOrDefault(e => e.Value.Equals(value));
            if (entry == null)
            {
                return string.Empty;
            }
            // Returns the caption's constant text, not a localized or computed value.
            return entry.Caption.ConstantValue;
        }

        /// <summary>
        /// Gets the label path of parameter to return e.g. «Device Definition>Baud Rate (Node-ID)>Bus termination».
        /// </summary>
        /// <param name="screenItems">The screen items.</param>
        /// <param name="parameterId">The parameter identifier.</param>
        /// <param name="parameterLabel">The parameter label.</param>
        /// <returns></returns>
        private static string GetLabelPath(IEnumerable<Gui.PresentationModel.ScreenItem> screenItems, string parameterId, string parameterLabel)
        {
            // loop through all screen items.
            foreach (var screenItem in screenItems)
            {
                // The search is depth-first: an item's children are searched before the item's own
                // ParameterId is checked.
                if (screenItem.Children != null)
                {
                    var groupLabel = GetLabelPath(screenItem.Children, parameterId, parameterLabel);
                    if (!String.IsNullOrEmpty(groupLabel))
                    {
                        // Each enclosing group that has a label adds a prefix on the way back up
                        // the recursion. For example, group "Device" holding group "Bus" holding
                        // the parameter labeled "Termination" gives "Device -> Bus ->
                        // Termination". Groups without a label add nothing.
                        return string.IsNullOrEmpty(screenItem.GroupLabel) ? groupLabel : string.Format("{0} -> {1}", screenItem.GroupLabel, groupLabel);
                    }
                }
                // On a match the label passed in by the caller is returned, not text taken from
                // the screen item.
                if (screenItem.ParameterId == parameterId)
                {
                    return parameterLabel;
                }
            }
            // An empty string signals "not found in this subtree", and the recursive caller relies
            // on that to keep searching.
            return string.Empty;
        }

        protected override ComparisonResult InstanceDataCompare(IDataset datasetToCompare, Fdt.ProgressCallback progressCallback, DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken)
        {
            // Throws whenever it is called, so an instance comparison started through
            // BeginInstanceDataCompare ends with this exception.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Refreshes the parameter values of online data.
        /// </summary>
        private void RefreshOnlineData()
        {
            // Requests a device read for the Id of every online parameter. The values compared
            // afterwards come from the online dataset that this read is meant to update.
            _deviceCommunication.ReadParametersFromDevice(DeviceModel.OnlineDataset.ParameterAccess.AllParameters.Select(parameter => parameter.Id));
        }

        #endregion
    }
}
