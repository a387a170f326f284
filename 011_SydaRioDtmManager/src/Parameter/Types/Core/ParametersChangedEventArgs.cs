/*
 * Event data carrying the ids of changed parameters as a read-only collection, set once in the
 * constructor.
 */
using System;
using System.Collections.ObjectModel;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    public class ParametersChangedEventArgs : EventArgs
    {
        public ParametersChangedEventArgs(ReadOnlyCollection<string> parameterIds)
        {
            ParameterIds = parameterIds;
        }

        public ReadOnlyCollection<string> ParameterIds { get; private set; }
    }
}
