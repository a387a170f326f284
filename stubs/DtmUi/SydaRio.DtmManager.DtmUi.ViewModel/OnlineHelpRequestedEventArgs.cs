// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a help request for a help context (the shown view's HelpContextId).
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class OnlineHelpRequestedEventArgs : EventArgs
    {
        public OnlineHelpRequestedEventArgs(string helpContextId)
        {
            HelpContextId = helpContextId;
        }

        public string HelpContextId { get; private set; }
    }
}
