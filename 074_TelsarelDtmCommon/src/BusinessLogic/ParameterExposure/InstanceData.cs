/*
 * Keeps the instance-data modification state in step with events from the event aggregator. A
 * completed dataset sync marks the data Synchronized. An offline parameter edit that changed a
 * value and did not come from a sync marks it NotSynchronized. The constructor subscribes both
 * handlers, and Dispose has to be called to remove them; until then the aggregator keeps a
 * reference to this object.
 */
using System;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;
using Cynorix.Dtm.DataAccess;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class InstanceData : InstanceDataBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ISyncService _syncService;

        public InstanceData(DeviceModelBase deviceModel, ISyncService syncService, IEventAggregator eventAggregator)
            : base(deviceModel, DtmOperationExecutionType.NonBlocking)
        {
            _syncService = syncService;
            _eventAggregator = eventAggregator;
            _eventAggregator.DatasetsSynced += HandleDatasetsSynced;
            _eventAggregator.ParameterChanged += HandleParameterChanged;
        }

        /// <summary>
        /// Only unsubscribes the two handlers; calling it twice is harmless because removing a
        /// handler that is not subscribed does nothing.
        /// </summary>
        public void Dispose()
        {
            _eventAggregator.DatasetsSynced -= HandleDatasetsSynced;
            _eventAggregator.ParameterChanged -= HandleParameterChanged;
        }

        private void HandleDatasetsSynced(object sender, EventArgs e)
        {
            SetInstanceDataState(ModificationInDtm.Synchronized);
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Online changes and writes caused by a sync are ignored, so a sync that copies values
            // into the offline dataset does not mark the data out of sync.
            if (e.DataSource == DataSource.Offline && !e.TriggeredBySync)
            {
                if (e.ParameterValueChanged)
                {
                    SetInstanceDataState(ModificationInDtm.NotSynchronized);
                }
            }
        }
    }
}
