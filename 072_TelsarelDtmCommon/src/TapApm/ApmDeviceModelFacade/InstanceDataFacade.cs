/*
 * Wraps instance data and re-raises the core's two change events as this facade's own events.
 * ModifiedInDtm is read from the core on every access.
 */
using Cynorix.Dtm.DataAccess;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class InstanceDataFacade : DataFacade<IInstanceDataAsync>, IInstanceData
    {
        private readonly IInstanceDataAsync _instanceDataAsync;

        public InstanceDataFacade(IInstanceDataAsync instanceDataAsync) : base(instanceDataAsync)
        {
            _instanceDataAsync = instanceDataAsync;

            // The handlers are subscribed once in the constructor and invoke with ?., so a change
            // arriving while nobody listens is dropped. The lambdas capture this facade, so the
            // core's event list keeps it alive.
            instanceDataAsync.ModifiedInDtmChanged += (dtmSystemTag, modifiedInDtm) => ModifiedInDtmChanged?.Invoke(dtmSystemTag, modifiedInDtm);
            instanceDataAsync.DataValueChanged += (dtmSystemTag, changedAccessbileData) => DataValueChanged?.Invoke(dtmSystemTag, changedAccessbileData);
        }

        public ModificationInDtm ModifiedInDtm => _instanceDataAsync.ModifiedInDtm;

        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

        public event DataInfoChangedEventHandler DataValueChanged;
    }
}
