using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.DataAccess;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.BusinessLogic;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.InstanceData
{
    /// <summary>
    /// Class GwtInstanceData.
    /// </summary>
    /// <seealso cref="Telsarel.Dtm.Common.TapApm.TapDeviceModel.IInstanceDataAsync" />
    internal class GwtInstanceData : IInstanceDataAsync
    {
        /// <summary>
        /// The DTM system tag
        /// </summary>
        private readonly Guid _dtmSystemTag;

        /// <summary>
        /// The modified in DTM
        /// </summary>
        private ModificationInDtm _modifiedInDtm;

        /// <summary>
        /// Initializes a new instance of the <see cref="GwtInstanceData"/> class.
        /// </summary>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="syncService">The synchronize service.</param>
        public GwtInstanceData(Guid dtmSystemTag, IEventAggregator eventAggregator, ISyncServiceAsync syncService)
        {
            this._dtmSystemTag = dtmSystemTag;

            // Register events
            eventAggregator.ParameterChanged += this.HandleParameterChanged;
            syncService.DatasetsSynced += this.HandleDatasetsSynced;
        }

        /// <summary>
        /// Gets the modification in DTM.
        /// </summary>
        public ModificationInDtm ModifiedInDtm
        {
            get
            {
                return this._modifiedInDtm;
            }

            private set
            {
                // The event fires only on a real transition, so repeated offline edits raise it
                // once.
                if (this._modifiedInDtm == value)
                {
                    return;
                }

                this._modifiedInDtm = value;
                // The flag sent is true only for Modified; every other state is sent as false.
                this.ModifiedInDtmChanged?.Invoke(this._dtmSystemTag,
                    this._modifiedInDtm == ModificationInDtm.Modified);
            }
        }

        /// <summary>
        /// Occurs when [modified in DTM changed].
        /// </summary>
        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

        /// <summary>
        /// Occurs when [data value changed].
        /// </summary>
        public event DataInfoChangedEventHandler DataValueChanged;

        /// <summary>
        /// Occurs when [data information changed].
        /// </summary>
        public event DataInfoChangedEventHandler DataInfoChanged;

        /// <summary>
        /// Gets the DATA information asynchronous.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task.</returns>
        public Task<DataInfo> GetDataInfoAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // The instance data is not read or written through this interface; every call returns
            // a faulted task.
            return Task.FromException<DataInfo>(new NotImplementedException());
        }

        /// <summary>
        /// Reads the asynchronous.
        /// </summary>
        /// <param name="readRequests">The read requests.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task.</returns>
        public Task<FdtList<ResponseInfo>> ReadAsync(FdtList<ReadRequest> readRequests,
            IProgress<ProgressInfo<FdtList<ResponseInfo>>> progress, CancellationToken cancellationToken)
        {
            return Task.FromException<FdtList<ResponseInfo>>(new NotImplementedException());
        }

        /// <summary>
        /// Writes the asynchronous.
        /// </summary>
        /// <param name="writeRequests">The write requests.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task.</returns>
        public Task<FdtList<ResponseInfo>> WriteAsync(FdtList<WriteRequest> writeRequests,
            IProgress<ProgressInfo<FdtList<ResponseInfo>>> progress, CancellationToken cancellationToken)
        {
            return Task.FromException<FdtList<ResponseInfo>>(new NotImplementedException());
        }

        /// <summary>
        /// Handles the parameter changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ParameterChangedEventArgs" /> instance containing the event data.</param>
        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Handle only offline changes, set DTM status to 'modified'
            if (e.DataSource == SydaRio.DtmManager.ParameterExposure.DataSource.Offline && !e.TriggeredBySync &&
                e.ParameterValueChanged)
            {
                this.ModifiedInDtm = ModificationInDtm.Modified;
            }
        }

        /// <summary>
        /// Handles the datasets were synchronized.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void HandleDatasetsSynced(object sender, EventArgs e)
        {
            // Reset dtm status, datasets are in sync now
            this.ModifiedInDtm = ModificationInDtm.NotModified;
        }
    }
}
