/*
 * Pairs five events with five On methods named after them. They cover connection state, device
 * lock state, error state, parameter changes and data set synchronisation.
 */
using System;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public interface IEventAggregator
    {
        event EventHandler<EventArgs> ConnectionStateChanged;

        event EventHandler<DeviceLockStateChangedEventArgs> DeviceLockStateChanged;

        event EventHandler<ErrorConditionEventArgs> ErrorStateChanged;

        event EventHandler<ParameterChangedEventArgs> ParameterChanged;

        event EventHandler<EventArgs> DatasetsSynced;

        void OnConnectionStateChanged();

        void OnDeviceLockStateChanged(DeviceLockState newDeviceLockState);

        void OnErrorConditionChanged(bool isInErrorState, string errrorDescription);

        /// <summary>
        /// When omitted, the optional flags mean: not triggered by sync, value changed, and not
        /// triggered by a device data refresh.
        /// </summary>
        void OnParameterChanged(System.Collections.Generic.IEnumerable<string> changedParameters,
                                    SydaRio.DtmManager.ParameterExposure.DataSource dataSource, bool triggeredBySync = false, bool parameterValueChanged = true, bool triggeredByDeviceDataRefresh = false);

        void OnDatasetsSynced();
    }
}
