/*
 * Tracks whether device data has changed in the device since the last dataset sync, and reports
 * each change of that flag together with the DTM system tag. A parameter change that came from the
 * device marks it Modified, unless a sync or a device data refresh caused it or the value stayed
 * the same. A finished dataset sync marks it NotModified. Reading, writing and data info are not
 * supported.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using SydaRio.DtmManager.ParameterExposure;
using Cynorix.Dtm.DataAccess;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    public sealed class CmDeviceData : IDeviceDataAsync, IDataAsync
    {
        private readonly Guid _dtmSystemTag;
        private ModificationInDevice _modifiedInDevice;

        public CmDeviceData(Guid dtmSystemTag, IEventAggregator eventAggregator, ISyncServiceAsync syncService)
        {
            _dtmSystemTag = dtmSystemTag;
            eventAggregator.ParameterChanged += HandleParameterChanged;
            syncService.DatasetsSynced += HandleDatasetsSynced;
        }
        
        /// <summary>
        /// Returns a faulted task rather than throwing, so the NotImplementedException surfaces
        /// when the caller awaits; ReadAsync and WriteAsync do the same.
        /// </summary>
        public Task<DataInfo> GetDataInfoAsync(IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            return Task.FromException<DataInfo>(new NotImplementedException());
        }

        public Task<FdtList<ResponseInfo>> ReadAsync(FdtList<ReadRequest> readRequests, IProgress<ProgressInfo<FdtList<ResponseInfo>>> progress, CancellationToken cancellationToken)
        {
            return Task.FromException<FdtList<ResponseInfo>>(new NotImplementedException());
        }

        public Task<FdtList<ResponseInfo>> WriteAsync(FdtList<WriteRequest> writeRequests, IProgress<ProgressInfo<FdtList<ResponseInfo>>> progress, CancellationToken cancellationToken)
        {
            return Task.FromException<FdtList<ResponseInfo>>(new NotImplementedException());
        }
        public ModificationInDevice ModifiedInDevice
        {
            get
            {
                return _modifiedInDevice;
            }

            private set
            {
                // Repeated values raise nothing, so several device changes in a row give a single
                // event.
                if (value == _modifiedInDevice)
                {
                    return;
                }

                _modifiedInDevice = value;
                // Handlers receive true for Modified and false for any other value.
                ModifiedInDeviceChanged?.Invoke(_dtmSystemTag, ModifiedInDevice == ModificationInDevice.Modified);
            }
        }
        public event DataInfoChangedEventHandler DataInfoChanged;

        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;
        
        private void HandleDatasetsSynced(object sender, EventArgs e)
        {
            ModifiedInDevice = ModificationInDevice.NotModified;
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            if (e.DataSource == DataSource.Device && e.TriggeredBySync == false && e.ParameterValueChanged && e.TriggeredByDeviceDataRefresh == false)
            {
                ModifiedInDevice = ModificationInDevice.Modified;
            }
        }
    }
}
