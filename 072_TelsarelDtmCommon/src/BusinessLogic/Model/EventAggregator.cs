/*
 * Gathers the model's notifications as events and offers one raise method per event, so publishers
 * call a method here and subscribers attach handlers here. Each raise method passes this
 * aggregator as sender and builds the matching event args. ParameterChanged is the only one that
 * filters its input and keeps handler exceptions from the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class EventAggregator : IEventAggregator
    {
        public event EventHandler<EventArgs> ConnectionStateChanged;
        public event EventHandler<ParameterChangedEventArgs> ParameterChanged;

        public event EventHandler<EventArgs> DatasetsSynced;

        public event EventHandler<DeviceLockStateChangedEventArgs> DeviceLockStateChanged;

        public event EventHandler<ErrorConditionEventArgs> ErrorStateChanged;

        public void OnDeviceLockStateChanged(Messages.DeviceLockState newDeviceLockState)
        {
            // The null-conditional call reads the delegate once, so a handler detached between the
            // check and the call causes no null reference.
            DeviceLockStateChanged?.Invoke(this, new DeviceLockStateChangedEventArgs(newDeviceLockState));
        }

        public void OnErrorConditionChanged(bool isInErrorState, string errorDescription)
        {
            ErrorStateChanged?.Invoke(this, new ErrorConditionEventArgs(isInErrorState, errorDescription));
        }

        public void OnDatasetsSynced()
        {
            DatasetsSynced?.Invoke(this, EventArgs.Empty);
        }

        public void OnConnectionStateChanged()
        {
            if (this.ConnectionStateChanged != null)
            {
                this.ConnectionStateChanged(this, new EventArgs());
            }
        }

        public void OnParameterChanged(IEnumerable<string> changedParameters, DataSource dataSource, bool triggeredBySync = false, bool parameterValueChanged = true, bool triggeredByDeviceDataRefresh = false)
        {
            string[] parameterArray = null;

            if (changedParameters != null)
            {
                // An array is reused as is; any other sequence is enumerated once into an array,
                // so handlers get a fixed list.
                parameterArray = changedParameters as string[] ?? changedParameters.ToArray();

                if (!parameterArray.Any())
                {
                    //If changedParameters are initialized but don't contain any parameters, don't call the invocationList
                    return;
                }
            }

            // A null changedParameters is not filtered out: the event is still raised, with
            // ChangedParameters null.
            if (this.ParameterChanged != null)
            {
                // An exception thrown by a handler is caught and discarded here, so it never
                // reaches the caller; handlers after it in the invocation list are not run.
                try
                {
                    this.ParameterChanged(this, new ParameterChangedEventArgs(parameterArray, dataSource, triggeredBySync, parameterValueChanged, triggeredByDeviceDataRefresh));
                }

                catch (Exception) { }
            }
        }
    }
}
