using System;
using System.Collections.Generic;
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// This interface exposes all events
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Event publishing a connection state changed
        /// </summary>
        event EventHandler<EventArgs>? ConnectionStateChanged;

        /// <summary>
        /// Event publishing a parameter change.
        /// </summary>
        event EventHandler<ParameterChangedEventArgs>? ParameterChanged;

        /// <summary>
        /// Raises the <see cref="ConnectionStateChanged"/> event of thie service. 
        /// </summary>
        void OnConnectionStateChanged();

        /// <summary>Raised when the offline and online datasets were synchronized.</summary>
        event EventHandler<EventArgs>? DatasetsSynced;

        /// <summary>Raises <see cref="DatasetsSynced"/>.</summary>
        void OnDatasetsSynced();

        /// <summary>
        /// Raises the <see cref="ParameterChanged"/> event of the service.
        /// </summary>
        /// <param name="changedParameters">List of changed parameters</param>
        void OnParameterChanged(IEnumerable<string> changedParameters, DataSource dataSource, bool triggeredBySync = false, bool parameterValueChanged = true, bool triggeredByDeviceDataRefresh = false);

        /// <summary>Raised when the lock state of the device changed (synchronous device model).</summary>
        event EventHandler<DeviceLockStateChangedEventArgs>? DeviceLockStateChanged;

        /// <summary>Raised when the error state of the communication changed (synchronous device model).</summary>
        event EventHandler<ErrorConditionEventArgs>? ErrorStateChanged;

        void OnDeviceLockStateChanged(Messages.DeviceLockState newDeviceLockState);

        void OnErrorConditionChanged(bool isInErrorState, string errorDescription);
    }
}
