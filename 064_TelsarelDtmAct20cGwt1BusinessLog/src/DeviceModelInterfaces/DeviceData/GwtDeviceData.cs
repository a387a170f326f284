using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.DataAccess;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.BusinessLogic;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.DeviceData
{
    /// <summary>
    /// Class GwtDeviceData.
    /// </summary>
    /// <seealso cref="Telsarel.Dtm.Common.TapApm.TapDeviceModel.IDeviceDataAsync" />
    public class GwtDeviceData : IDeviceDataAsync
    {
        /// <summary>
        /// The DTM system tag
        /// </summary>
        private readonly Guid _dtmSystemTag;

        /// <summary>
        /// The modified in device
        /// </summary>
        private ModificationInDevice _modifiedInDevice;

        /// <summary>
        /// Initializes a new instance of the <see cref="GwtDeviceData"/> class.
        /// </summary>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="syncService">The synchronize service.</param>
        public GwtDeviceData(Guid dtmSystemTag, IEventAggregator eventAggregator, ISyncServiceAsync syncService)
        {
            this._dtmSystemTag = dtmSystemTag;

            // Register events
            eventAggregator.ParameterChanged += this.HandleParameterChanged;
            syncService.DatasetsSynced += this.HandleDatasetsSynced;
        }

        /// <summary>
        /// Occurs when [DATA information changed].
        /// </summary>
        public event DataInfoChangedEventHandler DataInfoChanged;

        /// <summary>
        /// Gets the modified in device.
        /// </summary>
        public ModificationInDevice ModifiedInDevice
        {
            get
            {
                return this._modifiedInDevice;
            }

            private set
            {
                // The event fires only on a transition between No and Yes, never on a repeated
                // assignment.
                if (value == this._modifiedInDevice)
                {
                    return;
                }

                this._modifiedInDevice = value;
                this.ModifiedInDeviceChanged?.Invoke(this._dtmSystemTag, this.ModifiedInDevice == ModificationInDevice.Modified);
            }
        }

        /// <summary>
        /// Occurs when [modified in device changed].
        /// </summary>
        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;

        /// <summary>
        /// Gets the DATA information asynchronous.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task.</returns>
        public Task<DataInfo> GetDataInfoAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // Device data is not accessed through this interface; callers get a faulted task.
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
        /// Handles the datasets were synchronized.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void HandleDatasetsSynced(object sender, EventArgs e)
        {
            // Datasets are in sync, there are no unwritten changes
            this.ModifiedInDevice = ModificationInDevice.NotModified;
        }

        /// <summary>
        /// Handles the parameter changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ParameterChangedEventArgs" /> instance containing the event data.</param>
        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Handle only online changes, we can keep track of unwritten changes
            if (e.DataSource == SydaRio.DtmManager.ParameterExposure.DataSource.Online && !e.TriggeredBySync &&
                e.ParameterValueChanged && e.TriggeredByDeviceDataRefresh == false)
            {
                this.ModifiedInDevice = ModificationInDevice.Modified;
            }
        }
    }
}
