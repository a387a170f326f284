/*
 * Describes one ParameterChanged notification: the changed parameter ids, their data source, and
 * flags telling whether a sync or device data refresh caused it and whether a value actually
 * changed.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class ParameterChangedEventArgs : EventArgs
    {
        public ParameterChangedEventArgs(IEnumerable<string> changedParameters, DataSource dataSource,
            bool triggeredBySync, bool parameterValueChanged, bool triggeredByDeviceDataRefresh)
        {
            this.TriggeredByDeviceDataRefresh = triggeredByDeviceDataRefresh;
            this.ParameterValueChanged = parameterValueChanged;
            this.TriggeredBySync = triggeredBySync;
            this.DataSource = dataSource;
            this.ChangedParameters = changedParameters;
        }

        /// <summary>
        /// Null when the aggregator is raised with a null list; otherwise the aggregator passes a
        /// non-empty array.
        /// </summary>
        public IEnumerable<string> ChangedParameters { get; private set; }
        public DataSource DataSource { get; private set; }
        public bool TriggeredBySync { get; private set; }
        public bool ParameterValueChanged { get; private set; }
        public bool TriggeredByDeviceDataRefresh { get; private set; }
    }
}
