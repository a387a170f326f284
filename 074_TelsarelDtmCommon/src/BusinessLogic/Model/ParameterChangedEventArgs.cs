using System;
using System.Collections.Generic;
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class ParameterChangedEventArgs : EventArgs
    {
        public ParameterChangedEventArgs(IEnumerable<string> changedParameters, DataSource dataSource, bool triggeredBySync, bool parameterValueChanged, bool triggeredByDeviceDataRefresh)
        {
            TriggeredByDeviceDataRefresh = triggeredByDeviceDataRefresh;
            ParameterValueChanged = parameterValueChanged;
            TriggeredBySync = triggeredBySync;
            DataSource = dataSource;
            ChangedParameters = changedParameters;
        }

        /// <summary>
        /// The IDs of the parameters that have been changed.
        /// </summary>
        public IEnumerable<string> ChangedParameters { get; private set; }
        /// <summary>
        /// The DataSource that has been updated.
        /// </summary>
        public DataSource DataSource { get; private set; }

        /// <summary>
        /// False when the change event carries no change of the value property itself.
        /// </summary>
        public bool ParameterValueChanged { get; private set; }

        /// <summary>
        /// Did the parameter value change trigger by a read from the DeviceDataRefresh function
        /// </summary>
        public bool TriggeredByDeviceDataRefresh { get; private set; }

        ///Was the parameter value changed trigger by synching the Online <-->Offline
        ///Dataset. May want to treat "drag drop" events differently (e.g. connect to device) from "sync" events.
        public bool TriggeredBySync { get; private set; }
    }
}
