namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    using Communication;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.DataAccess;
    using Model;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.ParameterExposure;
    using System;

    /// <summary>
    /// Encapsulates the DeviceData model.
    /// </summary>
    public class DeviceData : DeviceDataBase
    {
        /// <summary>
        /// The <see cref="IEventAggregator"/> object.
        /// </summary>
        readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Kept for the injected dependency; this class itself raises no sync.
        /// </summary>
        readonly ISyncService _syncService;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceData"/> class.
        /// </summary>
        public DeviceData(DeviceModelBase deviceModel, ISyncService syncService, IEventAggregator eventAggregator)
            : base(deviceModel, DtmOperationExecutionType.Automatic)
        {
            _syncService = syncService;
            _eventAggregator = eventAggregator;
            // These subscriptions hold this object alive through the aggregator until Dispose
            // removes them.
            _eventAggregator.DatasetsSynced += HandleDatasetsSynced;
            _eventAggregator.ParameterChanged += HandleParameterChanged;
        }

        public void Dispose()
        {
            _eventAggregator.DatasetsSynced -= HandleDatasetsSynced;
            _eventAggregator.ParameterChanged -= HandleParameterChanged;
        }

        /// <summary>
        /// Handles an event after the datasets are synced.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> object.</param>
        void HandleDatasetsSynced(object sender, EventArgs e)
        {
            // Any completed upload or download marks the device data as in step with the device.
            SetDeviceDataState(ModificationInDevice.Synchronized);
        }

        /// <summary>
        /// Handles an event after a parameter was changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Model.ParameterChangedEventArgs"/> object.</param>
        void HandleParameterChanged(object sender, Model.ParameterChangedEventArgs e)
        {
            //only remote interface is changed locally
            if (e.DataSource == DataSource.DeviceDataInterface && !e.TriggeredBySync && e.ParameterValueChanged && !e.TriggeredByDeviceDataRefresh)
            {
                // Only a user edit of the device data interface counts; changes from a sync or a
                // device refresh must not clear the synchronized state.
                SetDeviceDataState(ModificationInDevice.NotSynchronized);
            }
        }
    }
}
