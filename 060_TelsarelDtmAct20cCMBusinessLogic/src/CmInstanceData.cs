/*
 * Tracks whether the offline parameter dataset holds changes that have not yet been synchronized,
 * and reports that state to the host. Two event subscriptions made at construction drive the
 * state. An offline edit not caused by synchronization moves it to Modified, and a completed
 * dataset sync moves it back to NotModified. The private setter of ModifiedInDtm is the single
 * place that changes the state and raises ModifiedInDtmChanged, and it does so only when the value
 * actually differs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using ModificationInDtmEnum = Cynorix.Dtm.DataAccess.ModificationInDtm;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    internal class CmInstanceData : IInstanceDataAsync
    {
        /// <summary>
        /// Identifies this instance in every ModifiedInDtmChanged notification and stays fixed for
        /// the object's lifetime.
        /// </summary>
        private readonly Guid _dtmSystemTag;
        private ModificationInDtm _modificationInDtm;

        /// <summary>
        /// Both handlers are attached immediately, so state tracking starts as soon as the object
        /// exists. The aggregator and sync service then keep this object reachable through their
        /// event lists.
        /// </summary>
        public CmInstanceData(Guid dtmSystemTag, IEventAggregator eventAggregator, ISyncServiceAsync syncService)
        {
            _dtmSystemTag = dtmSystemTag;

            eventAggregator.ParameterChanged += HandleParameterChanged;
            syncService.DatasetsSynced += HandleDatasetsSynced;
        }

        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;
        public event DataInfoChangedEventHandler DataValueChanged;
        public event DataInfoChangedEventHandler DataInfoChanged;

        public ModificationInDtm ModifiedInDtm
        {
            get
            {
                return _modificationInDtm;
            }

            private set
            {
                // Skipping unchanged values means a run of offline edits raises
                // ModifiedInDtmChanged once rather than once per parameter, until a sync resets
                // the state.
                if (_modificationInDtm == value)
                {
                    return;
                }

                _modificationInDtm = value;
                // The event carries the system tag and true only for Modified; any other state
                // reports false.
                ModifiedInDtmChanged?.Invoke(_dtmSystemTag, _modificationInDtm == ModificationInDtmEnum.Modified);
            }
        }

        public Task<DataInfo> GetDataInfoAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken) => Task.FromException<DataInfo>(new NotImplementedException());

        public Task<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>> ReadAsync(Fdt.FdtList<Cynorix.Dtm.DataAccess.ReadRequest> readRequests, IProgress<ProgressInfo<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>>> progress, CancellationToken cancellationToken) => Task.FromException<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>>(new NotImplementedException());

        public Task<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>> WriteAsync(Fdt.FdtList<Cynorix.Dtm.DataAccess.WriteRequest> writeRequests, IProgress<ProgressInfo<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>>> progress, CancellationToken cancellationToken) => Task.FromException<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>>(new NotImplementedException());

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Online values and values written by a synchronization are ignored. Without the
            // TriggeredBySync check, the values a sync writes into the offline dataset would
            // themselves mark the data as Modified.
            if (e.DataSource == SydaRio.DtmManager.ParameterExposure.DataSource.Offline
                && !e.TriggeredBySync)
            {
                ModifiedInDtm = ModificationInDtmEnum.Modified;
            }
        }

        private void HandleDatasetsSynced(object sender, EventArgs e)
        {
            // Runs after every sync whatever the prior state; if the state is already NotModified,
            // the setter suppresses the event.
            ModifiedInDtm = ModificationInDtmEnum.NotModified;
        }
    }
}
