using System;
using System.Collections.Generic;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class DeviceLockStateChangedEventArgs : EventArgs
    {
        public DeviceLockStateChangedEventArgs(DeviceLockState newDeviceLockState)
        {
            this.NewDeviceLockState = newDeviceLockState;
        }

        public DeviceLockState NewDeviceLockState { get; private set; }
    }

    public class ErrorConditionEventArgs : EventArgs
    {
        public ErrorConditionEventArgs(bool isInErrorState, string errorDescription)
        {
            this.ErrorDescription = errorDescription;
            this.IsInErrorState = isInErrorState;
        }

        public string ErrorDescription { get; private set; }

        public bool IsInErrorState { get; private set; }
    }

    /// <summary>
    /// EventAggregator implementation.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        #region IEventAggregator Members

        /// <summary>
        /// Occurs once when the connection is made, an once more if it is lost again.
        /// </summary>
        public event EventHandler<EventArgs> ConnectionStateChanged;

        /// <summary>
        /// Occurs when the device lock state has been chagned.
        /// </summary>
        public event EventHandler<DeviceLockStateChangedEventArgs> DeviceLockStateChanged;

        /// <summary>
        /// Occurs when the error state of a DevicePresenter or ConfigurationPresenter has been changed.
        /// When this event is triggered, the connection should be reset, so data transfer can continue.
        /// </summary>
        public event EventHandler<ErrorConditionEventArgs> ErrorStateChanged;

        /// <summary>
        /// Occurs when the value of a parameter has been chagned.
        /// </summary>
        public event EventHandler<ParameterChangedEventArgs> ParameterChanged;

        /// <summary>
        /// Occurs when the two datasets HAVE been synced.
        /// </summary>
        public event EventHandler<EventArgs> DatasetsSynced;

        /// <summary>
        /// Method that raises the ConnectionStateChanged event.
        /// </summary>
        public void OnConnectionStateChanged()
        {
            if (this.ConnectionStateChanged != null)
            {
                ConnectionStateChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Method that raises the DeviceLockStateChanged event.
        /// </summary>
        public void OnDeviceLockStateChanged(DeviceLockState newDeviceLockState)
        {
            if (this.DeviceLockStateChanged != null)
            {
                try
                {
                    // Exceptions from handlers are swallowed, so one failing subscriber also stops
                    // later subscribers in the invocation list without any trace.
                    this.DeviceLockStateChanged(this, new DeviceLockStateChangedEventArgs(newDeviceLockState));
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Method that raises the ErrorStateChanged event.
        /// </summary>
        public void OnErrorConditionChanged(bool errorState, string errorDescription)
        {
            if (this.ErrorStateChanged != null)
            {
                // Unlike the lock and parameter events, a throwing handler here propagates to the
                // caller.
                this.ErrorStateChanged(this, new ErrorConditionEventArgs(errorState, errorDescription));
            }
        }

        /// <summary>
        /// Method that raises the ParameterChanged event.
        /// </summary>
        public void OnParameterChanged(IEnumerable<string> changedParameters, DataSource dataSource, bool triggeredBySync = false, bool parameterValueChanged = true, bool triggeredByDeviceDataRefresh = false)
        {
            if (this.ParameterChanged != null)
            {
                try
                {
                    // Handler exceptions are swallowed; a failure in one subscriber stops the rest
                    // of the list silently.
                    this.ParameterChanged(this, new ParameterChangedEventArgs(changedParameters, dataSource, triggeredBySync, parameterValueChanged, triggeredByDeviceDataRefresh));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Raises DatasetsSynced; handler exceptions reach the caller.
        /// </summary>
        public void OnDatasetsSynced()
        {
            if (this.DatasetsSynced != null)
            {
                DatasetsSynced(this, new EventArgs());
            }
        }
        #endregion
    }
}
