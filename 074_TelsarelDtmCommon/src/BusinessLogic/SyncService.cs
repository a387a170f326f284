/*
 * Moves parameter values between the device and the model's datasets. Loading reads every readable
 * online parameter from the device and copies the online values into the offline dataset. It then
 * stamps the configuration parameters, saves the offline dataset, and announces the changed ids.
 * Storing copies each offline value into a working copy of the online dataset and hands every
 * online id to device communication for download. Both pause cyclic updates and resume them in
 * finally, even if a step throws. Both end by raising ParameterChanged and then DatasetsSynced,
 * which marks device data as synchronized in listeners such as DeviceData.
 */
namespace Telsarel.Dtm.Common.BusinessLogic
{
    using Communication;
    using Model;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using SydaRio.DtmManager.Parameter.Types.Offline;
    using SydaRio.DtmManager.Parameter.Types.Online;
    using SydaRio.DtmManager.ParameterExposure;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class provides functionality to upload and download data to/ from device.
    /// </summary>
    public class SyncService : ISyncService
    {
        /// <summary>
        /// The <see cref="IDeviceCommunication"/> object.
        /// </summary>
        readonly IDeviceCommunication _deviceCommunication;
        /// <summary>
        /// The <see cref="SydaRio.DtmManager.FdtIntegration.DeviceModelBase"/> object.
        /// </summary>
        readonly SydaRio.DtmManager.FdtIntegration.DeviceModelBase _deviceModel;
        /// <summary>
        /// The <see cref="EventAggregator"/>.
        /// </summary>
        readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The <see cref="CyclicUpdatesController"/>.
        /// </summary>
        readonly ICyclicUpdatesController _cyclicUpdatesController;

        /// <summary>
        /// Initializes a new instance of the <see cref="SyncService"/> class.
        /// </summary>
        public SyncService(SydaRio.DtmManager.FdtIntegration.DeviceModelBase deviceModel, IEventAggregator eventAggregator, IDeviceCommunication deviceCommunication, ICyclicUpdatesController cyclicUpdatesController)
        {
            _deviceModel = deviceModel;
            _eventAggregator = eventAggregator;
            _deviceCommunication = deviceCommunication;
            _cyclicUpdatesController = cyclicUpdatesController;
        }

        /// <summary>
        /// Loads the data from the device.
        /// </summary>
        public void LoadDataFromDevice()
        {
            try
            {
                _cyclicUpdatesController.PauseUpdates();
                // Only readable parameters are requested. The query is deferred and materialized
                // into an array at the read call.
                var readableParameterIds = _deviceModel.OnlineDataset.ParameterAccess.AllParameters.OfType<OnlineValueParameter>()
                                                       .Where(parameter => parameter.IsReadable)
                                                       .Select(parameter => parameter.Id);
                // Returns the ids whose values changed; they are announced below with Device as
                // the source.
                var changedParameters = _deviceCommunication.ReadParametersFromDevice(readableParameterIds.ToArray());
                // Must follow the read so the online values copied are the fresh ones, and precede
                // the save so the stored offline dataset includes them.
                SynchronizeOfflineDataset();
                _deviceModel.SaveOfflineDatasetWithTransaction();
                _eventAggregator.OnParameterChanged(changedParameters, DataSource.Device, true, true, false);
                _eventAggregator.OnDatasetsSynced();
            }
            finally
            {
                _cyclicUpdatesController.ResumeUpdates();
            }
        }

        /// <summary>
        /// Stores the data into the device.
        /// </summary>
        public void StoreDataToDevice()
        {
            try
            {
                _cyclicUpdatesController.PauseUpdates();
                var changedParameterIds = new List<string>();
                // The working copy takes the DeviceDataInterface value source and receives each
                // offline value under the same parameter id.
                var workingCopy = _deviceModel.OnlineDataset.CreateWorkingCopy(ValueSource.DeviceDataInterface);

                foreach (var parameterPair in GetParameterPairs(p => true))
                {
                    workingCopy.ParameterAccess.SetParameterValue<object>(parameterPair.Item1.Id, parameterPair.Item1.GetValue());
                }

                // All online ids are passed, not only those whose value differs, so the download
                // and the change event cover every parameter.
                changedParameterIds.AddRange(_deviceModel.OnlineDataset.ParameterAccess.AllParameters.Select(p => p.Id));
                _deviceCommunication.HandleChangedParameters(changedParameterIds, workingCopy, T("DownloadParameters"));
                _eventAggregator.OnParameterChanged(changedParameterIds, DataSource.DeviceDataInterface, true, true, false);
                _eventAggregator.OnDatasetsSynced();
            }
            finally
            {
                _cyclicUpdatesController.ResumeUpdates();
            }
        }

        /// <summary>
        /// Returns a list of parameter pairs.
        /// </summary>
        /// <param name="condition">The condition parameter.</param>
        /// <returns>List of parameter pairs.</returns>
        IEnumerable<Tuple<OfflineValueParameter, OnlineValueParameter>> GetParameterPairs(Func<OnlineValueParameter, bool> condition)
        {
            // Pairs are formed by an inner join on Id, so parameters present in only one dataset
            // are dropped, and duplicate ids produce one pair per combination. The join is
            // deferred, and enumeration throws InvalidCastException if any online or joined
            // offline parameter is not a value parameter.
            var offlineParameters = _deviceModel.OfflineDataset.ParameterAccess.AllParameters;
            var onlineParameters = _deviceModel.OnlineDataset.ParameterAccess.AllParameters.Cast<OnlineValueParameter>().Where(condition);

            return offlineParameters.Join(
                    onlineParameters,
                    parameter => parameter.Id,
                    parameter => parameter.Id,
                    (offlineParameter, onlineParameter) => new Tuple<OfflineValueParameter, OnlineValueParameter>((OfflineValueParameter)offlineParameter, onlineParameter)
            );
        }

        /// <summary>
        /// Synchronizes the parameter with the value of the online device.
        /// </summary>
        void SynchronizeOfflineDataset()
        {
            foreach (var parameterPair in GetParameterPairs(p => true))
            {
                var offlineParameter = parameterPair.Item1;
                var onlineParameter = parameterPair.Item2;
                offlineParameter.SetValue(onlineParameter.GetValue());
            }

            // Who configured the device and when is kept by the devices that hold these parameters.
            ((StringOfflineParameter)_deviceModel.OfflineDataset.ParameterAccess.GetParameter("ConfiguredBy"))?.SetValue(Environment.UserName);
            ((StringOfflineParameter)_deviceModel.OfflineDataset.ParameterAccess.GetParameter("LastConfigDate"))?.SetValue(DateTime.Today.ToShortDateString());
            ((BoolOfflineParameter)_deviceModel.OfflineDataset.ParameterAccess.GetParameter("OfflineDataInitialized")).Value = true;
        }

        /// <summary>
        /// Wraps a token name in a ResourceToken, used as the download caption.
        /// </summary>
        private ResourceToken T(string token)
        {
            return new ResourceToken("", token);
        }
    }
}
