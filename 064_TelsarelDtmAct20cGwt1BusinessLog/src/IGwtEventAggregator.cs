using System;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
  internal interface IGwtEventAggregator
  {
    /// <summary>
    /// Raised when address parameters change while online.
    /// </summary>
    event EventHandler<EventArgs> OnlineAddressParametersChanged;

    /// <summary>
    /// Called when the Address parameters have changed.
    /// </summary>
    void OnAddressParametersChanged();
  }
}
