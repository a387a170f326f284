/*
 * Raises OnlineAddressParametersChanged with new empty arguments whenever
 * OnAddressParametersChanged is called; with no subscribers nothing happens.
 */
using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    class GwtEventAggregator : IGwtEventAggregator
    {
        public event EventHandler<EventArgs> OnlineAddressParametersChanged;

        public void OnAddressParametersChanged()
        {
            OnlineAddressParametersChanged?.Invoke(this, new EventArgs());
        }
    }
}
